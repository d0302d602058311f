/*
 * Describes the tblHobEtage table and builds a select over it that reaches through tblHobBaAbs up
 * to tblHobBaute. fktGetTableDef returns a new dataset with one "Tab" row, seven "Col" rows and
 * one "Ref" row tying HBaAb_ID to tblHobBaAbs.ID_HBaAb. Both query methods rebuild that definition
 * and take its column names in order as the select list. They add a zuord column from
 * tblHobBaAbs.Bez and chain two left outer joins, so that AufGw_ID, which tblHobEtage itself
 * lacks, becomes available for the optional filter.
 */
using System;
using System.Collections.Generic;

namespace renviNo
{
    /// <summary>
    /// All members are static, and eeAufGwPlaceholder is read each time a query is built, so a
    /// change to it applies to every later call.
    /// </summary>
    public static class chk_tblHobEtage
    {
        // List all table names which were used to generate the query
        public static List<string> eeListReferenceTables = new List<string>() { "tblHobBaAbs" };

        // Defined Placeholders for switching of a definitive value in is()
        public static string eeAufGwPlaceholder = "@AufGwID";

        // Attribut, um Tabellenbezeichung in einem Benutzerfreundlichen Namen in eeColumnDefinition zu ändern
        public static string eeTableNameUserDescription = null;

        // ColumnDefinition Überschreibung für Datgaidview, ComboBox und List
        public static string eeColumnDefinition = null;




        /// <summary>
        /// Returns SQL text only. The default addAufGwWhere true appends a filter on AufGw_ID that
        /// the caller must satisfy by binding a parameter named as in eeAufGwPlaceholder.
        /// </summary>
        public static string fktGetSqlQuery(
          Boolean addAufGwWhere = true,
          sqlQueryParameter param = null)
        {
            string functionReturnValue = "";
            System.Data.DataSet ds = chk_tblHobEtage.fktGetTableDef();
            // The "*" fallback is always replaced here, because fktGetTableDef has already written
            // rows to "Col".
            List<string> columnList = new List<string> { "*" };

            // Nur Spalten aus dem Dataset lesen erstellen
            if ((ds.Tables.Contains("Col")))
            {
                columnList = new List<string> { };
                // Follows the insertion order of the Col rows, so the list comes out as ID_HEtag,
                // Bez, HBaAb_ID, Barcode, rowguid, Nr, Codetext.
                for (int i = 0; i <= ds.Tables["Col"].Rows.Count - 1; i++)
                {
                    var cName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A duplicate name is skipped and keeps its first position in the select.
                    if ((!columnList.Contains(cName)))
                        columnList.Add(cName);
                }
            }

            // Yields "Select tblHobEtage.ID_HEtag, tblHobEtage.Bez, tblHobEtage.HBaAb_ID,
            // tblHobEtage.Barcode, tblHobEtage.rowguid, tblHobEtage.Nr, tblHobEtage.Codetext".
            functionReturnValue = "Select " + "tblHobEtage." + string.Join(", tblHobEtage.", columnList);
            // Adds AufGw_ID without a table prefix and tblHobBaAbs.Bez as zuord. tblHobEtage
            // defines no AufGw_ID column, so the name must resolve in a joined table, and
            // tblHobBaute defines one.
            functionReturnValue += " " + "," + " AufGw_ID, tblHobBaAbs.Bez as zuord" + " ";
            functionReturnValue += " " + "from" + " " + "tblHobEtage" + " ";
            // tblHobBaAbs must be joined before tblHobBaute, because the second join's condition
            // reads tblHobBaAbs.Hbaut_ID. A tblHobEtage row with no matching tblHobBaAbs row still
            // appears, with a null zuord.
            functionReturnValue += " " + "left outer join" + " " + "tblHobBaAbs" + " " + "on" + " " + "tblHobBaAbs.ID_HBaAb" + " " + "=" + " " + "tblHobEtage.HBaAb_ID" + " ";
            functionReturnValue += " " + "left outer join" + " " + "tblHobBaute" + " " + "on" + " " + "tblHobBaute.ID_Hbaut" + " " + "=" + " " + "tblHobBaAbs.Hbaut_ID" + " ";
            // With the filter on, a row whose AufGw_ID comes out null through the left joins never
            // equals the parameter and drops out. Only rows linked all the way up remain.
            if ((addAufGwWhere))
                functionReturnValue = functionReturnValue + " " + "where" + " " + "AufGw_ID" + " " + "=" + " " + eeAufGwPlaceholder;
            return functionReturnValue;
        }
        /// <summary>
        /// Produces the same text as fktGetSqlQuery, join chain and filter included.
        /// </summary>
        public static string fktGetAlternateSqlQuery(
          Boolean addAufGwWhere = true,
          sqlQueryParameter param = null)
        {
            string functionReturnValue = "";
            System.Data.DataSet ds = chk_tblHobEtage.fktGetTableDef();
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

            functionReturnValue = "Select " + "tblHobEtage." + string.Join(", tblHobEtage.", columnList);
            functionReturnValue += " " + "," + " AufGw_ID, tblHobBaAbs.Bez as zuord" + " ";
            functionReturnValue += " " + "from" + " " + "tblHobEtage" + " ";
            functionReturnValue += " " + "left outer join" + " " + "tblHobBaAbs" + " " + "on" + " " + "tblHobBaAbs.ID_HBaAb" + " " + "=" + " " + "tblHobEtage.HBaAb_ID" + " ";
            functionReturnValue += " " + "left outer join" + " " + "tblHobBaute" + " " + "on" + " " + "tblHobBaute.ID_Hbaut" + " " + "=" + " " + "tblHobBaAbs.Hbaut_ID" + " ";
            if ((addAufGwWhere))
                functionReturnValue = functionReturnValue + " " + "where" + " " + "AufGw_ID" + " " + "=" + " " + eeAufGwPlaceholder;
            return functionReturnValue;
        }
        /// <summary>
        /// Each call returns a new dataset. The Tab row is added first so that its ID_Tables value
        /// can be copied into Tables_ID of every Col and Ref row.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet ds = new zClassDsEmptyTableDef();
            System.Data.DataRow dr;
            System.Data.DataRow drcol;

            dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblHobEtage";
            ds.Tables["Tab"].Rows.Add(dr);

            // Columns ##########################################
            drcol = ds.Tables["Col"].NewRow();
            // Sole primary key, and the only column given AutoIncStart and AutoInc.
            drcol["ColumnName"] = "ID_HEtag";
            drcol["isPK"] = "True";
            drcol["PKname"] = "PK_tblHobEtage";
            drcol["ColumnType"] = "INT";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 10;
            drcol["isNullable"] = "False";
            drcol["AutoIncStart"] = 113000000;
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
            // Not nullable. It is the column the Ref row below and the first join of both queries
            // use to reach tblHobBaAbs.ID_HBaAb.
            drcol["ColumnName"] = "HBaAb_ID";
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
            // The default is kept as SQL expression text, parentheses included.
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

            // Command new row FK_tblHobEtage_tblHobBaAbs
            {
                // The braces only scope withBlock. The referenced table matches the single name in
                // eeListReferenceTables.
                var withBlock = ds.Tables["Ref"].NewRow();
                withBlock["Tables_ID"] = dr["ID_Tables"];
                withBlock["ConstraintName"] = "FK_tblHobEtage_tblHobBaAbs";
                withBlock["ColumnName"] = "HBaAb_ID";
                withBlock["RefTableName"] = "tblHobBaAbs";
                withBlock["RefColumnName"] = "ID_HBaAb";
                ds.Tables["Ref"].Rows.Add(withBlock);
            }

            return ds;
        }
    }
}
