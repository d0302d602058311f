/*
 * Describes tblVerpTypAufGw, which links a tblVerpTyp row with a tblAuftrGwerk row and adds its
 * own Nummer and Bezeichnung. It also derives a SELECT of all its columns. fktGetTableDef builds
 * the description in a fresh zClassDsEmptyTableDef, and both query methods rebuild it on each call
 * and use only the column names.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace renviNo
{
    public static class chk_tblVerpTypAufGw
    {
        /// <summary>
        /// Yields "Select tblVerpTypAufGw.ID_VTyAg, tblVerpTypAufGw.VerTyp_ID,
        /// tblVerpTypAufGw.AufGw_ID, tblVerpTypAufGw.Nummer, tblVerpTypAufGw.Bezeichnung from
        /// tblVerpTypAufGw ". Although the table has an AufGw_ID column, no filter is appended, so
        /// rows for every AufGw come back. tblVerPuBerch's query, by contrast, adds a WHERE on that
        /// column.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string ret = "";
            DataSet tblDef = chk_tblVerpTypAufGw.fktGetTableDef();
            List<string> cols = new List<string>() { "*" };
            if (tblDef.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < tblDef.Tables["Col"].Rows.Count; i++)
                {
                    String str = tblDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!(cols.Contains(str))) cols.Add(str);
                }
            }
            ret = "Select tblVerpTypAufGw." + string.Join(", tblVerpTypAufGw.", cols);
            ret = ret + "";
            ret = ret + " from tblVerpTypAufGw ";
            ret = ret + "";
            return ret;
        }
        /// <summary>
        /// Uses the same steps and returns the same text as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string ret = "";
            DataSet tblDef = chk_tblVerpTypAufGw.fktGetTableDef();
            List<string> cols = new List<string>() { "*" };
            if (tblDef.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < tblDef.Tables["Col"].Rows.Count; i++)
                {
                    String str = tblDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!(cols.Contains(str))) cols.Add(str);
                }
            }
            ret = "Select tblVerpTypAufGw." + string.Join(", tblVerpTypAufGw.", cols);
            ret = ret + "";
            ret = ret + " from tblVerpTypAufGw ";
            ret = ret + "";
            return ret;
        }
        public static DataSet fktGetTableDef()
        {
            // Returns a new DataSet on each call, so callers may change it without affecting later
            // calls.
            DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow rowTab = tableDef.Tables["Tab"].NewRow();
            rowTab["TableName"] = "tblVerpTypAufGw";
            tableDef.Tables["Tab"].Rows.Add(rowTab);
            DataRow rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ID_VTyAg";
            rowCol["isPK"] = "TRUE";
            rowCol["PKname"] = "PK_tblVerpTypAufGw";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            rowCol["AutoIncStart"] = 1;
            rowCol["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = tableDef.Tables["Col"].NewRow();
            // VerTyp_ID references tblVerpTyp.ID_VerpTyp, whose key column has a different name,
            // so the Ref row must spell out RefColumnName rather than reuse this name.
            rowCol["ColumnName"] = "VerTyp_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = tableDef.Tables["Col"].NewRow();
            // Nullable here, unlike AufGw_ID in tblVerPuBerch, so a row may exist without an AufGw
            // link.
            rowCol["ColumnName"] = "AufGw_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Nummer";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            // Nummer is a VARCHAR of length 10, so numbers are held as text and sort as text.
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Bezeichnung";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 200;
            rowCol["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            // Both Ref rows copy the Tab row's ID_Tables to attach them to this table. Their
            // constraint names put the referenced table first.
            DataRow rowRef = tableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblVerpTyp_tblVerpTypAufGw";
            rowRef["ColumnName"] = "VerTyp_ID";
            rowRef["RefTableName"] = "tblVerpTyp";
            rowRef["RefColumnName"] = "ID_VerpTyp";
            tableDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = tableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblAuftrGwerk_tblVerpTypAufGw";
            rowRef["ColumnName"] = "AufGw_ID";
            rowRef["RefTableName"] = "tblAuftrGwerk";
            rowRef["RefColumnName"] = "ID_AufGw";
            tableDef.Tables["Ref"].Rows.Add(rowRef);
            return tableDef;
        }
        /// <summary>
        /// Lists the two RefTableName values used above, in the same order. The list is kept in
        /// step with the Ref rows by hand.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblVerpTyp", "tblAuftrGwerk" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
