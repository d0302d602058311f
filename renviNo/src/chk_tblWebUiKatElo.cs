/*
 * Describes tblWebUiKatElo as DataSet rows and builds a plain SELECT of its five columns from
 * them. fktGetSqlQuery and fktGetAlternateSqlQuery return the same text, with no join or where
 * clause, whatever their arguments. Two Ref rows tie UiKat_ID to tblWebUIKat and AufGw_ID to
 * tblAuftrGwerk, matching eeListReferenceTables.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    static public class chk_tblWebUiKatElo
    {
        static public string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            var s = "";

            var ds = fktGetTableDef();
            var lCol = new List<string> { "*" };
            
            if (ds.Tables.Contains("Col"))
            {
                lCol = new List<string>();
                for (var i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    var sc = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Only the first occurrence of a ColumnName is kept, so a duplicate definition
                    // would not list the same column twice in the SELECT.
                    if (!lCol.Contains(sc)) lCol.Add(sc);
                }
            }

            // With the five defined columns this yields "Select tblWebUiKatElo.ID_KaElo,
            // tblWebUiKatElo.Typ, tblWebUiKatElo.Maske, tblWebUiKatElo.UiKat_ID,
            // tblWebUiKatElo.AufGw_ID from tblWebUiKatElo ".
            s = "Select tblWebUiKatElo." + string.Join(", tblWebUiKatElo.", lCol);

            s += " from tblWebUiKatElo ";

            return s;
        }

        static public string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            var s = "";

            var ds = fktGetTableDef();
            var lCol = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                lCol = new List<string>();
                for (var i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    var sc = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lCol.Contains(sc)) lCol.Add(sc);
                }
            }

            // Identical to fktGetSqlQuery, so neither builder filters by order even though
            // AufGw_ID is selected.
            s = "Select tblWebUiKatElo." + string.Join(", tblWebUiKatElo.", lCol);

            s += " from tblWebUiKatElo ";

            return s;
        }
        public static DataSet fktGetTableDef()
        {
            var ds = new zClassDsEmptyTableDef();
            DataRow rListTab, rCol, rRef;

            rListTab = ds.Tables["Tab"].NewRow();
            rListTab["TableName"] = "tblWebUiKatElo";
            ds.Tables["Tab"].Rows.Add(rListTab);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "ID_KaElo";
            rCol["isPK"] = "True";
            rCol["PKname"] = "PK_tblWebUiKatElo";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "False";
            rCol["AutoIncStart"] = 280000000;
            rCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Typ";
            rCol["ColumnType"] = "VARCHAR";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 50;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Maske";
            rCol["ColumnType"] = "VARCHAR";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 50;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            // The column is spelled UiKat_ID while the key it references is ID_UIKat. The Ref row
            // below uses this exact spelling, so both have to change together.
            rCol["ColumnName"] = "UiKat_ID";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            // Both foreign key columns are nullable, so a row can exist without a category or
            // without an order.
            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "AufGw_ID";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            // Ref rows take ID_Tables from the Tab row just as the Col rows do, which ties each
            // foreign key to this table's definition.
            rRef = ds.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rListTab["ID_Tables"];
            rRef["ConstraintName"] = "FK_tblWebUiKatElo_tblWebUIKat";
            rRef["ColumnName"] = "UiKat_ID";
            rRef["RefTableName"] = "tblWebUIKat";
            rRef["RefColumnName"] = "ID_UIKat";
            ds.Tables["Ref"].Rows.Add(rRef);

            rRef = ds.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rListTab["ID_Tables"];
            rRef["ConstraintName"] = "FK_tblWebUiKatElo_tblAuftrGwerk";
            rRef["ColumnName"] = "AufGw_ID";
            rRef["RefTableName"] = "tblAuftrGwerk";
            rRef["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(rRef);
            return ds;
        }
        /// <summary>
        /// Lists the two tables that the Ref rows above point to, in the same order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblWebUIKat", "tblAuftrGwerk" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
