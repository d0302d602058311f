/*
 * Describes the table tblAnbTe in code and builds the select text used to read it. fktGetTableDef
 * fills a fresh DataSet with one row in "Tab", one row per column in "Col" and one row per foreign
 * key in "Ref". Both query methods call it and turn the "Col" names, in row order, into the column
 * list. tblAnbTe has no AufGw_ID column of its own, so the queries left-join tblStkLs through
 * StkLs_ID and filter on that table's AufGw_ID, written as the parameter name held in
 * eeAufGwPlaceholder. Compiler warning 1591, which reports public members without XML
 * documentation, is off for the whole file.
 */
#pragma warning disable 1591
namespace renviNo
{
    /// <summary>
    /// Keeps no state apart from the public static fields at the end. Each call to fktGetTableDef
    /// builds a new DataSet, so a caller that changes the returned rows does not affect later calls
    /// or the query text.
    /// </summary>
    public static class chk_tblAnbTe
    {

        //-----------------------
        //Public Methods
        //-----------------------
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds "Select tblAnbTe.<col>, ... from tblAnbTe left outer join tblStkLs on
            // StkLs_ID = ID_StkLs". When addAufGwWhere is true it adds the AufGw filter. The
            // column names come from the definition, not from the database.
            string strReturn = "";
            // The definition is rebuilt on every call, so the select list always follows the
            // current order of the "Col" rows in fktGetTableDef.
            System.Data.DataSet dtst = fktGetTableDef();
            // Starts as the single entry "*". That entry stays only if the DataSet has no "Col"
            // table, and then the select reads "Select tblAnbTe.*".
            System.Collections.Generic.List<string> columnNames = new System.Collections.Generic.List<string>(new string[] { "*" });

            // Contains checks by table name, so a renamed column table would silently fall back to
            // "*" rather than fail.
            if (dtst.Tables.Contains("Col"))
            {
                // Replaces the "*" fallback, so only the defined column names appear.
                columnNames = new System.Collections.Generic.List<string>();
                for (int i = 0; i < dtst.Tables["Col"].Rows.Count; i++)
                {
                    // ColumnName is read through ToString, so each name appears exactly as written
                    // in fktGetTableDef, umlauts such as Länge included.
                    string cName_i = dtst.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A name already in the list is skipped, keeping its first position.
                    // List.Contains compares case-sensitively, so names that differ only in case
                    // would both be kept.
                    if (!columnNames.Contains(cName_i)) columnNames.Add(cName_i);
                }
            }
            //Get select statement
            strReturn = "Select tblAnbTe." + string.Join(", tblAnbTe.", columnNames);
            // string.Join puts the separator only between items, so the literal "Select tblAnbTe."
            // prefixes the first name. With ID_AnbTe and TeileNr first, this gives "Select
            // tblAnbTe.ID_AnbTe, tblAnbTe.TeileNr, ...". The fragments that follow each start with
            // a space, which keeps the keywords apart. With the filter on, the text ends "... on
            // StkLs_ID = ID_StkLs  where tblStkLs.AufGw_ID = @AufGwID".
            strReturn = strReturn ?? "";
            //Get table name
            strReturn += " from tblAnbTe ";
            //Join principal table
            strReturn += " left outer join tblStkLs on StkLs_ID = ID_StkLs ";
            //Filter
            if (addAufGwWhere) strReturn = strReturn + " where tblStkLs.AufGw_ID = " + eeAufGwPlaceholder;
            //return
            return strReturn;
        }

        //_____________________
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds exactly the same text as fktGetSqlQuery by the same steps. A change to one
            // has to be repeated in the other for the two to stay alike.
            string strReturn = "";
            System.Data.DataSet dtst = fktGetTableDef();
            System.Collections.Generic.List<string> columnNames = new System.Collections.Generic.List<string>(new string[] { "*" });

            // Same column-list rule as in fktGetSqlQuery: "*" only without a "Col" table,
            // otherwise the names in row order, without repeats.
            if (dtst.Tables.Contains("Col"))
            {
                columnNames = new System.Collections.Generic.List<string>();
                for (int i = 0; i < dtst.Tables["Col"].Rows.Count; i++)
                {
                    string cName_i = dtst.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnNames.Contains(cName_i)) columnNames.Add(cName_i);
                }
            }
            //Get select statement
            strReturn = "Select tblAnbTe." + string.Join(", tblAnbTe.", columnNames);
            // With the filter on, the left outer join behaves like an inner join. A tblAnbTe row
            // with no matching tblStkLs row has a null AufGw_ID, the comparison is not true for
            // it, and the row is left out.
            strReturn = strReturn ?? "";
            //Get table name
            strReturn += " from tblAnbTe ";
            //Join principal table
            strReturn += " left outer join tblStkLs on StkLs_ID = ID_StkLs ";
            //Filter
            if (addAufGwWhere) strReturn = strReturn + " where tblStkLs.AufGw_ID = " + eeAufGwPlaceholder;
            //return
            return strReturn;
        }

        //_____________________
        public static System.Data.DataSet fktGetTableDef()
        {
            #region tableDef
            // The new zClassDsEmptyTableDef instance supplies the "Tab", "Col" and "Ref" tables
            // indexed below. Nothing is shared between calls.
            System.Data.DataSet dtstReturn = new zClassDsEmptyTableDef();
            // dr holds the table row. Every "Col" and "Ref" row copies its ID_Tables value as
            // Tables_ID, which ties them all to this table entry.
            System.Data.DataRow dr = null;
            // drCol is reused for each column row and later for each reference row. Every NewRow
            // call gives a fresh row, so no values carry over between them.
            System.Data.DataRow drCol = null;

            //Table
            #region tableDef_Tab
            dr = dtstReturn.Tables["Tab"].NewRow();
            dr["TableName"] = "tblAnbTe";

            // The table row is added before any column row reads dr["ID_Tables"]. Each later row
            // therefore sees the value the row holds once it is in "Tab".
            dtstReturn.Tables["Tab"].Rows.Add(dr);
            #endregion

            #region tableDef_Cols
            //Column ID_AnbTe   
            drCol = dtstReturn.Tables["Col"].NewRow();
            // The order in which column rows are added here sets the column order of the select
            // text in both query methods.
            drCol["ColumnName"] = "ID_AnbTe";
            // isPK, PKname, AutoIncStart and AutoInc are set only on this key column. AutoIncStart
            // holds the seed and AutoInc the step. Flags such as isPK and isNullable are stored as
            // text.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblAnbTe";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            drCol["AutoIncStart"] = 1200000000;
            drCol["AutoInc"] = 1;

            // A column row counts only once Rows.Add is called. A row that gets NewRow and values
            // but no Add would not reach the query methods.
            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column TeileNr
            drCol = dtstReturn.Tables["Col"].NewRow();
            // Columns after the key carry only name, type, table link, length and nullability. For
            // VARCHAR columns the length is the one given in ColumnLength, here 50.
            drCol["ColumnName"] = "TeileNr";            
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Bezeichnung            
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung";            
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Typ
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Typ";            
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column TeileIndex
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "TeileIndex";            
            // Types without a length, such as TINYINT, FLOAT and UNIQUEIDENTIFIER, get
            // ColumnLength 0. INT columns use 10.
            drCol["ColumnType"] = "TINYINT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Länge
            drCol = dtstReturn.Tables["Col"].NewRow();
            // Names keep their umlauts, so the select list contains tblAnbTe.Länge,
            // tblAnbTe.VersandLänge and tblAnbTe.VersandHöhe exactly as written here.
            drCol["ColumnName"] = "Länge";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Breite
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Breite";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column StapNr
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "StapNr";            
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column GewichtSonder
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "GewichtSonder";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column GewichtBrutto
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "GewichtBrutto";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column GewichtNetto
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "GewichtNetto";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column GewichtVOB
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "GewichtVOB";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column MantelFlSonder
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MantelFlSonder";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column MantelFlBrutto
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MantelFlBrutto";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column MantelFlNetto
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MantelFlNetto";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column MantelFlVOB
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MantelFlVOB";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column VersandLänge
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "VersandLänge";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column VersandBreite
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "VersandBreite";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column VersandHöhe
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "VersandHöhe";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Bemerkung
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bemerkung";            
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 256;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Prdkt_ID
            drCol = dtstReturn.Tables["Col"].NewRow();
            // Prdkt_ID, StkLs_ID, Wksto_ID, BGwrk_ID, HInSt_ID and LagKl_ID each have a matching
            // "Ref" row below. StkLs_ID is also the column the queries join on.
            drCol["ColumnName"] = "Prdkt_ID";            
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column StkLs_ID
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "StkLs_ID";            
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column rowguid
            drCol = dtstReturn.Tables["Col"].NewRow();
            // rowguid and ID_AnbTe are the only columns marked not nullable. rowguid is the only
            // column with a DefaultValue: the SQL Server function newsequentialid(), which
            // supplies sequential GUIDs when no value is given.
            drCol["ColumnName"] = "rowguid";            
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "(newsequentialid())";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Wksto_ID
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Wksto_ID";            
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column BGwrk_ID
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BGwrk_ID";            
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column HInSt_ID
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "HInSt_ID";            
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Anzeige1
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Anzeige1";            
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Anzeige2
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Anzeige2";            
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column LagKl_ID
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "LagKl_ID";            
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "true";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Achse
            drCol = dtstReturn.Tables["Col"].NewRow();
            // Achse and Ebene are the widest text columns, each VARCHAR with ColumnLength 500.
            drCol["ColumnName"] = "Achse";            
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 500;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Ebene
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Ebene";            
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 500;
            drCol["isNullable"] = "True";

            dtstReturn.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region tableDef_Refs
            // Each "Ref" row records one foreign key: ColumnName in this table points to
            // RefColumnName in RefTableName, under ConstraintName. The six target tables appear in
            // eeListReferenceTables in the same order. Nothing here keeps the two in step, so
            // adding or removing a reference means editing both.
            drCol = dtstReturn.Tables["Ref"].NewRow();
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ConstraintName"] = "FK_tblAnbTe_tblWksto";
            drCol["ColumnName"] = "Wksto_ID";
            drCol["RefTableName"] = "tblWksto";
            drCol["RefColumnName"] = "ID_Wksto";


            dtstReturn.Tables["Ref"].Rows.Add(drCol);

            drCol = dtstReturn.Tables["Ref"].NewRow();
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ConstraintName"] = "FK_tblAnbTe_tblBimGwerk";
            drCol["ColumnName"] = "BGwrk_ID";
            drCol["RefTableName"] = "tblBimGwerk";
            drCol["RefColumnName"] = "ID_BGwrk";


            dtstReturn.Tables["Ref"].Rows.Add(drCol);

            drCol = dtstReturn.Tables["Ref"].NewRow();
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ConstraintName"] = "FK_tblAnbTe_tblPrdkt";
            drCol["ColumnName"] = "Prdkt_ID";
            drCol["RefTableName"] = "tblPrdkt";
            drCol["RefColumnName"] = "ID_Prdkt";


            dtstReturn.Tables["Ref"].Rows.Add(drCol);

            // This reference matches the join in the query methods: StkLs_ID points to
            // tblStkLs.ID_StkLs.
            drCol = dtstReturn.Tables["Ref"].NewRow();
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ConstraintName"] = "FK_tblAnbTe_tblStkLs";
            drCol["ColumnName"] = "StkLs_ID";
            drCol["RefTableName"] = "tblStkLs";
            drCol["RefColumnName"] = "ID_StkLs";


            dtstReturn.Tables["Ref"].Rows.Add(drCol);

            drCol = dtstReturn.Tables["Ref"].NewRow();
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ConstraintName"] = "FK_tblAnbTe_tblHobInStu";
            drCol["ColumnName"] = "HInSt_ID";
            drCol["RefTableName"] = "tblHobInStu";
            drCol["RefColumnName"] = "ID_HInSt";


            dtstReturn.Tables["Ref"].Rows.Add(drCol);

            drCol = dtstReturn.Tables["Ref"].NewRow();
            drCol["Tables_ID"] = dr["ID_Tables"];
            // tblLagerKlasse is referenced here and is included in eeListReferenceTables
            // below.
            drCol["ConstraintName"] = "FK_tblAnbTe_tblLagerKlasse";
            drCol["ColumnName"] = "LagKl_ID";
            drCol["RefTableName"] = "tblLagerKlasse";
            drCol["RefColumnName"] = "ID_LagKl";


            dtstReturn.Tables["Ref"].Rows.Add(drCol);
            #endregion
#endregion
            // By this point the method has added one "Tab" row, 31 "Col" rows and six "Ref" rows
            // to the new DataSet.
            return dtstReturn;
        }

        //-----------------------
        //Public Fields
        //-----------------------
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>(new string[] { "tblWksto", "tblBimGwerk", "tblPrdkt", "tblStkLs", "tblHobInStu", "tblLagerKlasse" });
        /// <summary>
        /// The queries concatenate this text into the where clause as a parameter name, not a
        /// value. The AufGw value therefore has to be supplied as a parameter of this name when the
        /// text is run. Because this is a public static field, changing it changes every query
        /// built afterwards.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

    }
}
#pragma warning restore 1591
