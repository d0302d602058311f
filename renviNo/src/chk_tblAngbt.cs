/*
 * Describes the table tblAngbt in code and builds the select text used to read it. fktGetTableDef
 * fills a fresh DataSet with one "Tab" row, one "Col" row per column and one "Ref" row per foreign
 * key. Both query methods call it and list the "Col" names, in row order, after "Select
 * tblAngbt.". tblAngbt has its own non-nullable AufGw_ID column, so the optional filter needs no
 * join and compares that column with the parameter name in eeAufGwPlaceholder. Warning 1591 for
 * undocumented public members is off for the whole file.
 */
#pragma warning disable 1591
namespace renviNo
{
    
    /// <summary>
    /// Holds no instance state. The only shared state is the public static fields at the end, which
    /// are read each time a query is built.
    /// </summary>
    public static class chk_tblAngbt
    {

        //-----------------------
        //Public Methods
        //-----------------------
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds "Select tblAngbt.<col>, ... from tblAngbt" and, when addAufGwWhere is true,
            // adds "where tblAngbt.AufGw_ID = @AufGwID". There is no join, so the result has
            // exactly the columns in the definition.
            string strReturn = "";
            System.Data.DataSet dtst = fktGetTableDef();
            // "*" remains only if the DataSet lacks a "Col" table, and then the select reads
            // "Select tblAngbt.*".
            System.Collections.Generic.List<string> columnNames = new System.Collections.Generic.List<string>(new string[] { "*" });

            if (dtst.Tables.Contains("Col"))
            {
                columnNames = new System.Collections.Generic.List<string>();
                for (int i = 0; i < dtst.Tables["Col"].Rows.Count; i++)
                {
                    // Names are taken in row order. A repeated name is skipped by a case-sensitive
                    // check, so its first occurrence fixes its position.
                    string cName_i = dtst.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnNames.Contains(cName_i)) columnNames.Add(cName_i);
                }
            }
            //Get select statement
            strReturn = "Select tblAngbt." + string.Join(", tblAngbt.", columnNames);
            // string.Join puts the separator only between names, so the literal prefix covers the
            // first one. With ID_Angbt and WeSta_ID_Typ first, this yields "Select
            // tblAngbt.ID_Angbt, tblAngbt.WeSta_ID_Typ, ...".
            strReturn = strReturn ?? "";
            //Get table name
            strReturn += " from tblAngbt ";
            //Filter
            strReturn = strReturn ?? "";
            // "where" has no leading space; the trailing space of " from tblAngbt " keeps the two
            // apart. Without that space the text would read "tblAngbtwhere". With the filter on,
            // the result ends "from tblAngbt where tblAngbt.AufGw_ID = @AufGwID".
            if (addAufGwWhere) strReturn += "where tblAngbt.AufGw_ID = " + eeAufGwPlaceholder;
            //return
            return strReturn;
        }

        //_____________________
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the same text as fktGetSqlQuery by identical steps. Keep the two alike when
            // changing either.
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
            strReturn = "Select tblAngbt." + string.Join(", tblAngbt.", columnNames);
            strReturn = strReturn ?? "";
            //Get table name
            strReturn += " from tblAngbt ";
            //Filter
            strReturn = strReturn ?? "";
            // Relies on the same trailing space after the table name as fktGetSqlQuery, and
            // produces the same parameter name in the where clause.
            if (addAufGwWhere) strReturn += "where tblAngbt.AufGw_ID = " + eeAufGwPlaceholder;
            //return
            return strReturn;
        }


        //_____________________
        public static System.Data.DataSet fktGetTableDef()
        {
            #region tableDef
            // Each call starts from a new zClassDsEmptyTableDef and fills its "Tab", "Col" and
            // "Ref" tables, so a caller may change the result without affecting other calls.
            System.Data.DataSet dtstReturn = new zClassDsEmptyTableDef();
            // dr is the table row. Every "Col" and "Ref" row copies its ID_Tables value as
            // Tables_ID, read only after the row has been added to "Tab".
            System.Data.DataRow dr = null;
            // drCol is reused for every column row and then for every reference row. Each NewRow
            // call starts a fresh row.
            System.Data.DataRow drCol = null;

            //Table
            #region tableDef_Tab
            dr = dtstReturn.Tables["Tab"].NewRow();
            dr["TableName"] = "tblAngbt";

            dtstReturn.Tables["Tab"].Rows.Add(dr);
            #endregion

            #region tableDef_Cols
            //Column ID_Angbt   
            drCol = dtstReturn.Tables["Col"].NewRow();
            // Rows are added in the order the select list shows them, so moving a block here moves
            // that column in the query text.
            drCol["ColumnName"] = "ID_Angbt";
            // Flags are stored as text. isPK, PKname, AutoIncStart and AutoInc are set only on
            // this key column, with seed 1 and step 1.
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblAngbt";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column WeSta_ID_Typ     
            drCol = dtstReturn.Tables["Col"].NewRow();
            // WeSta_ID_Typ, WeSta_ID_Kateg and WeSta_ID all point to tblWebStatu.ID_WeSta, each
            // through its own "Ref" row below.
            drCol["ColumnName"] = "WeSta_ID_Typ";            
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column WeSta_ID_Kateg     
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "WeSta_ID_Kateg";            
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Nummer         
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Nummer";            
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column NummerIntern   
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "NummerIntern";            
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            // The definition marks five columns as not nullable: NummerIntern, ID_Angbt, Perso_ID,
            // Datum and AufGw_ID.
            drCol["isNullable"] = "FALSE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column WeSta_ID       
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "WeSta_ID";            
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column LvPLv_ID       
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "LvPLv_ID";            
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Perso_ID       
            drCol = dtstReturn.Tables["Col"].NewRow();
            // Perso_ID, Perso_ID_Verant and Perso_ID_Pruefer each reference tblPerso.ID_Perso. Of
            // the three, only Perso_ID is marked not nullable.
            drCol["ColumnName"] = "Perso_ID";            
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Perso_ID_Verant       
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID_Verant";            
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Firma_ID_Pruefer       
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Firma_ID_Pruefer";            
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Angebotsdatum      
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Angebotsdatum";            
            // Date columns use SMALLDATETIME (Angebotsdatum, Datum) or DATE (Pruefdatum), all with
            // ColumnLength 0.
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Datum      
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Datum";            
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Bemerkung      
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bemerkung";            
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column SummeNetto     
            drCol = dtstReturn.Tables["Col"].NewRow();
            // SummeNetto, SummeBrutto, SummeNettoBestaetigt, MwSt, Nachlass and Skonto are all
            // nullable FLOAT columns with ColumnLength 0.
            drCol["ColumnName"] = "SummeNetto";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column SummeBrutto        
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "SummeBrutto";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column SummeNettoBestaetigt       
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "SummeNettoBestaetigt";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column MwSt       
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MwSt";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Nachlass       
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Nachlass";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Skonto     
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Skonto";            
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Perso_ID_Pruefer       
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID_Pruefer";            
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Pruefdatum     
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Pruefdatum";            
            drCol["ColumnType"] = "DATE";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column AufGw_ID       
            drCol = dtstReturn.Tables["Col"].NewRow();
            // AufGw_ID is the column the optional where clause compares. It is marked not nullable
            // and references tblAuftrGwerk.ID_AufGw.
            drCol["ColumnName"] = "AufGw_ID";            
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);

            //Column Firma_ID_Ersteller     
            drCol = dtstReturn.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Firma_ID_Ersteller";            
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";

            dtstReturn.Tables["Col"].Rows.Add(drCol);
            #endregion
            #region tableDef_Refs
            // Each "Ref" row records one foreign key: ColumnName in this table points to
            // RefColumnName in RefTableName, under ConstraintName. The ten rows reach five tables.
            // eeListReferenceTables names each of those five once, in order of first use, and has
            // to be edited by hand when a reference to a new table is added.
            drCol = dtstReturn.Tables["Ref"].NewRow();
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ConstraintName"] = "FK__tblAngbt__AufGw___2A7A902E";
            drCol["ColumnName"] = "AufGw_ID";
            drCol["RefTableName"] = "tblAuftrGwerk";
            drCol["RefColumnName"] = "ID_AufGw";


            dtstReturn.Tables["Ref"].Rows.Add(drCol);

            drCol = dtstReturn.Tables["Ref"].NewRow();
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ConstraintName"] = "FK__tblAngbt__WeSta___0B01E4D5";
            drCol["ColumnName"] = "WeSta_ID_Typ";
            drCol["RefTableName"] = "tblWebStatu";
            drCol["RefColumnName"] = "ID_WeSta";


            dtstReturn.Tables["Ref"].Rows.Add(drCol);

            drCol = dtstReturn.Tables["Ref"].NewRow();
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ConstraintName"] = "FK__tblAngbt__WeSta___0BF6090E";
            drCol["ColumnName"] = "WeSta_ID_Kateg";
            drCol["RefTableName"] = "tblWebStatu";
            drCol["RefColumnName"] = "ID_WeSta";


            dtstReturn.Tables["Ref"].Rows.Add(drCol);

            drCol = dtstReturn.Tables["Ref"].NewRow();
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ConstraintName"] = "FK__tblAngbt__WeSta___0CEA2D47";
            drCol["ColumnName"] = "WeSta_ID";
            drCol["RefTableName"] = "tblWebStatu";
            drCol["RefColumnName"] = "ID_WeSta";


            dtstReturn.Tables["Ref"].Rows.Add(drCol);

            drCol = dtstReturn.Tables["Ref"].NewRow();
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ConstraintName"] = "FK__tblAngbt__LvPLv___0DDE5180";
            drCol["ColumnName"] = "LvPLv_ID";
            drCol["RefTableName"] = "tblLstVzPrjLv";
            drCol["RefColumnName"] = "ID_LvPLv";


            dtstReturn.Tables["Ref"].Rows.Add(drCol);

            drCol = dtstReturn.Tables["Ref"].NewRow();
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ConstraintName"] = "FK__tblAngbt__Perso___0ED275B9";
            drCol["ColumnName"] = "Perso_ID";
            drCol["RefTableName"] = "tblPerso";
            drCol["RefColumnName"] = "ID_Perso";


            dtstReturn.Tables["Ref"].Rows.Add(drCol);

            drCol = dtstReturn.Tables["Ref"].NewRow();
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ConstraintName"] = "FK__tblAngbt__Perso___0FC699F2";
            drCol["ColumnName"] = "Perso_ID_Verant";
            drCol["RefTableName"] = "tblPerso";
            drCol["RefColumnName"] = "ID_Perso";


            dtstReturn.Tables["Ref"].Rows.Add(drCol);

            drCol = dtstReturn.Tables["Ref"].NewRow();
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ConstraintName"] = "FK__tblAngbt__Perso___11AEE264";
            drCol["ColumnName"] = "Perso_ID_Pruefer";
            drCol["RefTableName"] = "tblPerso";
            drCol["RefColumnName"] = "ID_Perso";


            dtstReturn.Tables["Ref"].Rows.Add(drCol);

            drCol = dtstReturn.Tables["Ref"].NewRow();
            drCol["Tables_ID"] = dr["ID_Tables"];
            // Firma_ID_Pruefer and Firma_ID_Ersteller both point to tblFirma.ID_Firma, so tblFirma
            // appears only once in eeListReferenceTables.
            drCol["ConstraintName"] = "FK__tblAngbt__Firma___10BABE2B";
            drCol["ColumnName"] = "Firma_ID_Pruefer";
            drCol["RefTableName"] = "tblFirma";
            drCol["RefColumnName"] = "ID_Firma";


            dtstReturn.Tables["Ref"].Rows.Add(drCol);

            drCol = dtstReturn.Tables["Ref"].NewRow();
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ConstraintName"] = "FK__tblAngbt__Firma___2F3F454B";
            drCol["ColumnName"] = "Firma_ID_Ersteller";
            drCol["RefTableName"] = "tblFirma";
            drCol["RefColumnName"] = "ID_Firma";


            dtstReturn.Tables["Ref"].Rows.Add(drCol);
            #endregion
#endregion
            // By this point the method has added one "Tab" row, 23 "Col" rows and ten "Ref" rows
            // to the new DataSet.
            return dtstReturn;
        }

        //-----------------------
        //Public Fields
        //-----------------------
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>(new string[] { "tblAuftrGwerk", "tblWebStatu", "tblLstVzPrjLv", "tblPerso", "tblFirma" });
        /// <summary>
        /// This placeholder is defined for a uniform interface, and the queries in this class insert
        /// it into the AufGw_ID where clause when addAufGwWhere is true.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

    }
}
#pragma warning restore 1591
