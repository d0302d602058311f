/*
 * Builds a DataSet description of tblWebUiKatCyribex with four INT columns and three Ref rows, and
 * derives SELECT text from its Col rows. Both query builders return identical text: the table's
 * own columns, with no join or filter, whatever values addAufGwWhere and param have. The Ref rows
 * and eeListReferenceTables name the same three target tables, one for each foreign key column.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// Static description of tblWebUiKatCyribex, which links a category in tblWebUIKat to a row of
    /// tblWebProcCyribex and optionally to an order.
    /// </summary>
    static public class chk_tblWebUiKatCyribex
    {
        static public string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            var s = "";

            // The table definition is rebuilt on each call, and the select list is read from it
            // rather than written out, so the two cannot drift apart.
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

            // With the four defined columns this yields "Select tblWebUiKatCyribex.ID_KaCyribex,
            // tblWebUiKatCyribex.UIKat_ID, tblWebUiKatCyribex.PrCyribex_ID,
            // tblWebUiKatCyribex.AufGw_ID from tblWebUiKatCyribex ".
            s = "Select tblWebUiKatCyribex." + string.Join(", tblWebUiKatCyribex.", lCol);

            s += " from tblWebUiKatCyribex ";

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

            // Same text as fktGetSqlQuery; a change meant for both builders has to be made in
            // both.
            s = "Select tblWebUiKatCyribex." + string.Join(", tblWebUiKatCyribex.", lCol);

            s += " from tblWebUiKatCyribex ";

            return s;
        }
        public static DataSet fktGetTableDef()
        {
            var ds = new zClassDsEmptyTableDef();
            DataRow rListTab, rCol, rRef;

            rListTab = ds.Tables["Tab"].NewRow();
            rListTab["TableName"] = "tblWebUiKatCyribex";
            ds.Tables["Tab"].Rows.Add(rListTab);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "ID_KaCyribex";
            rCol["isPK"] = "True";
            rCol["PKname"] = "PK_tblWebUiKatCyribex";
            rCol["ColumnType"] = "INT";
            // ID_Tables is copied from the Tab row after that row has been added, so every Col and
            // Ref row carries the same table reference.
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "False";
            rCol["AutoIncStart"] = 360000000;
            rCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(rCol);

            // UIKat_ID is not nullable either, so each row has to carry the ID of a tblWebUIKat
            // category through the first Ref row.
            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "UIKat_ID";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "PrCyribex_ID";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            // Not nullable, so every row must name a tblWebProcCyribex row.
            rCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            // AufGw_ID is the only nullable column here. A row without an order keeps null, and
            // the tblAuftrGwerk reference then has nothing to check.
            rCol["ColumnName"] = "AufGw_ID";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            // Each Ref row maps one column of this table to the key of another: UIKat_ID to
            // tblWebUIKat.ID_UIKat, PrCyribex_ID to tblWebProcCyribex.ID_PrCyribex, and AufGw_ID
            // to tblAuftrGwerk.ID_AufGw.
            rRef = ds.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rListTab["ID_Tables"];
            rRef["ConstraintName"] = "FK_tblWebUiKatCyribex_tblWebUIKat";
            rRef["ColumnName"] = "UIKat_ID";
            rRef["RefTableName"] = "tblWebUIKat";
            rRef["RefColumnName"] = "ID_UIKat";
            ds.Tables["Ref"].Rows.Add(rRef);

            rRef = ds.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rListTab["ID_Tables"];
            rRef["ConstraintName"] = "FK_tblWebUiKatCyribex_tblWebProcCyribex";
            rRef["ColumnName"] = "PrCyribex_ID";
            rRef["RefTableName"] = "tblWebProcCyribex";
            rRef["RefColumnName"] = "ID_PrCyribex";
            ds.Tables["Ref"].Rows.Add(rRef);

            rRef = ds.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rListTab["ID_Tables"];
            rRef["ConstraintName"] = "FK_tblWebUiKatCyribex_tblAuftrGwerk";
            rRef["ColumnName"] = "AufGw_ID";
            rRef["RefTableName"] = "tblAuftrGwerk";
            rRef["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(rRef);
            return ds;
        }
        /// <summary>
        /// The entries follow the order of the Ref rows, so a new foreign key added above should
        /// also be added here.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblWebUIKat", "tblWebProcCyribex", "tblAuftrGwerk" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
