/*
 * Describes the tblHobBaute table in code and derives a select statement from that description.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one "Tab" row naming the table, seven
 * "Col" rows for its columns and one "Ref" row for its foreign key to tblAuftrGwerk. Both query
 * methods call fktGetTableDef on every call and read the column names back out of "Col" in
 * insertion order to form the select list. Adding, removing or reordering a column in the
 * definition therefore changes the generated SQL directly. The public static fields are shared by
 * every caller of the class.
 */
using System;
using System.Collections.Generic;

namespace renviNo
{
    /// <summary>
    /// All members are static, and the fields are plain mutable statics. Reassigning
    /// eeAufGwPlaceholder changes the where clause of every later query from both methods.
    /// </summary>
    public static class chk_tblHobBaute
    {
        // List all table names which were used to generate the query
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk" };

        // Defined Placeholders for switching of a definitive value in is()
        public static string eeAufGwPlaceholder = "@AufGwID";

        // Attribut, um Tabellenbezeichung in einem Benutzerfreundlichen Namen in eeColumnDefinition zu ändern
        public static string eeTableNameUserDescription = null;

        // ColumnDefinition Überschreibung für Datgaidview, ComboBox und List
        public static string eeColumnDefinition = null;




        /// <summary>
        /// Returns SQL text, not results. With addAufGwWhere true (the default), the statement ends
        /// in a comparison of AufGw_ID with the placeholder text, so the caller must bind a
        /// parameter of that name before running it. With false, it selects every row of
        /// tblHobBaute.
        /// </summary>
        public static string fktGetSqlQuery(
          Boolean addAufGwWhere = true,
          sqlQueryParameter param = null)
        {
            string functionReturnValue = "";
            // A fresh definition is built on each call, so the select list always follows whatever
            // fktGetTableDef currently writes.
            System.Data.DataSet ds = chk_tblHobBaute.fktGetTableDef();
            // The "*" fallback would survive only if the dataset had no "Col" table.
            // fktGetTableDef has already added rows to "Col", so here the list is always rebuilt
            // from it.
            List<string> columnList = new List<string> { "*" };

            // Nur Spalten aus dem Dataset lesen erstellen
            if ((ds.Tables.Contains("Col")))
            {
                columnList = new List<string> { };
                // Walks the Col rows in the order fktGetTableDef added them, and that order
                // becomes the column order of the select.
                for (int i = 0; i <= ds.Tables["Col"].Rows.Count - 1; i++)
                {
                    var cName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A repeated column name is skipped and keeps its first position, so a column
                    // entered twice in the definition is selected only once.
                    if ((!columnList.Contains(cName)))
                        columnList.Add(cName);
                }
            }

            // Join places the table prefix between names, and the literal supplies the first one.
            // For the seven columns this gives "Select tblHobBaute.ID_Hbaut, tblHobBaute.Bez,
            // tblHobBaute.AufGw_ID, tblHobBaute.Barcode, tblHobBaute.rowguid, tblHobBaute.Nr,
            // tblHobBaute.Codetext".
            functionReturnValue = "Select " + "tblHobBaute." + string.Join(", tblHobBaute.", columnList);
            // Adds a constant empty-string column named zuord. Classes such as chk_tblHobEtage
            // fill zuord from a joined table, but no join is made here.
            functionReturnValue += " " + "," + " '' as zuord" + " ";
            functionReturnValue += " " + "from" + " " + "tblHobBaute" + " ";
            functionReturnValue = functionReturnValue ?? "";
            // With the filter, the whole text reads "Select tblHobBaute.ID_Hbaut, ...,
            // tblHobBaute.Codetext , '' as zuord  from tblHobBaute  where AufGw_ID = @AufGwID".
            // The doubled spaces do not change its meaning.
            if ((addAufGwWhere))
                functionReturnValue = functionReturnValue + " " + "where" + " " + "AufGw_ID" + " " + "=" + " " + eeAufGwPlaceholder;
            return functionReturnValue;
        }
        /// <summary>
        /// Builds exactly the same text as fktGetSqlQuery for this table, whichever of the two a
        /// caller picks.
        /// </summary>
        public static string fktGetAlternateSqlQuery(
          Boolean addAufGwWhere = true,
          sqlQueryParameter param = null)
        {
            string functionReturnValue = "";
            System.Data.DataSet ds = chk_tblHobBaute.fktGetTableDef();
            List<string> columnList = new List<string> { "*" };

            // Nur Spalten aus dem Dataset lesen erstellen
            if ((ds.Tables.Contains("Col")))
            {
                columnList = new List<string> { };
                for (int i = 0; i <= ds.Tables["Col"].Rows.Count - 1; i++)
                {
                    var cName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if ((!columnList.Contains(cName)))
                        columnList.Add(cName);
                }
            }

            functionReturnValue = "Select " + "tblHobBaute." + string.Join(", tblHobBaute.", columnList);
            functionReturnValue += " " + "," + " '' as zuord" + " ";
            functionReturnValue += " " + "from" + " " + "tblHobBaute" + " ";
            functionReturnValue = functionReturnValue ?? "";
            if ((addAufGwWhere))
                functionReturnValue = functionReturnValue + " " + "where" + " " + "AufGw_ID" + " " + "=" + " " + eeAufGwPlaceholder;
            return functionReturnValue;
        }
        /// <summary>
        /// Each call returns a new dataset, so a caller may change it without affecting later
        /// calls. The Tab row comes first because every Col and Ref row copies its ID_Tables value
        /// into Tables_ID to tie itself to this table.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet ds = new zClassDsEmptyTableDef();
            System.Data.DataRow dr;
            System.Data.DataRow drcol;

            dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblHobBaute";
            ds.Tables["Tab"].Rows.Add(dr);

            // Columns ##########################################
            drcol = ds.Tables["Col"].NewRow();
            // Sole primary key column. isPK and isNullable are written as the strings "True" and
            // "False", not as booleans.
            drcol["ColumnName"] = "ID_Hbaut";
            drcol["isPK"] = "True";
            drcol["PKname"] = "PK_tblHobBaute";
            drcol["ColumnType"] = "INT";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 10;
            drcol["isNullable"] = "False";
            // AutoIncStart and AutoInc are set only on this key column; the other columns leave
            // them unset.
            drcol["AutoIncStart"] = 111000000;
            drcol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            drcol["ColumnName"] = "Bez";
            drcol["ColumnType"] = "VARCHAR";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 50;
            drcol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            // The column the query filter compares with the placeholder, and the column the Ref
            // row below links to tblAuftrGwerk.ID_AufGw.
            drcol["ColumnName"] = "AufGw_ID";
            drcol["ColumnType"] = "INT";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 10;
            drcol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            drcol["ColumnName"] = "Barcode";
            drcol["ColumnType"] = "VARCHAR";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 50;
            drcol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            drcol["ColumnName"] = "rowguid";
            drcol["ColumnType"] = "UNIQUEIDENTIFIER";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 0;
            drcol["isNullable"] = "False";
            // The default is stored as SQL expression text with its parentheses, and ColumnLength
            // is written as 0 for this type.
            drcol["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            drcol["ColumnName"] = "Nr";
            drcol["ColumnType"] = "VARCHAR";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 10;
            drcol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            drcol["ColumnName"] = "Codetext";
            drcol["ColumnType"] = "VARCHAR";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 100;
            drcol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drcol);

            // Fremdschlüssel (Constraint ohne leere Zeichen) ##########################################

            // Command new row FK_tblHobBaute_tblAuftrGwerk
            {
                // The braces only scope withBlock. The row records AufGw_ID referencing
                // tblAuftrGwerk.ID_AufGw under the given constraint name, matching the single
                // entry of eeListReferenceTables.
                var withBlock = ds.Tables["Ref"].NewRow();
                withBlock["Tables_ID"] = dr["ID_Tables"];
                withBlock["ConstraintName"] = "FK_tblHobBaute_tblAuftrGwerk";
                withBlock["ColumnName"] = "AufGw_ID";
                withBlock["RefTableName"] = "tblAuftrGwerk";
                withBlock["RefColumnName"] = "ID_AufGw";
                ds.Tables["Ref"].Rows.Add(withBlock);
            }

            return ds;
        }
    }
}
