/*
 * Describes tblVerpArt: an INT key with AutoIncStart and AutoInc of 1, a required 200-character
 * Bezeichnung and a rowguid. It also derives a plain SELECT of those three columns. The query
 * methods rebuild the definition on each call and read only its column names, and the definition
 * has no foreign-key rows.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace renviNo
{
    public static class chk_tblVerpArt
    {
        /// <summary>
        /// Yields "Select tblVerpArt.ID_VerpArt, tblVerpArt.Bezeichnung, tblVerpArt.rowguid from
        /// tblVerpArt ". There is no WHERE clause, so every row is returned, and the trailing space
        /// lets a caller append a clause directly.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string ret = "";
            DataSet tblDef = chk_tblVerpArt.fktGetTableDef();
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
            ret = "Select tblVerpArt." + string.Join(", tblVerpArt.", cols);
            ret = ret + "";
            ret = ret + " from tblVerpArt ";
            ret = ret + "";
            return ret;
        }
        /// <summary>
        /// Uses the same steps and returns the same text as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string ret = "";
            DataSet tblDef = chk_tblVerpArt.fktGetTableDef();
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
            ret = "Select tblVerpArt." + string.Join(", tblVerpArt.", cols);
            ret = ret + "";
            ret = ret + " from tblVerpArt ";
            ret = ret + "";
            return ret;
        }
        public static DataSet fktGetTableDef()
        {
            // Each call returns a new DataSet. Only the Tab and Col tables of
            // zClassDsEmptyTableDef are filled here.
            DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow rowTab = tableDef.Tables["Tab"].NewRow();
            rowTab["TableName"] = "tblVerpArt";
            tableDef.Tables["Tab"].Rows.Add(rowTab);
            DataRow rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ID_VerpArt";
            // Flags here are spelled TRUE and FALSE, while tblVerLsTmpla spells them True and
            // False. A case-sensitive comparison of these strings would treat the two definitions
            // differently.
            rowCol["isPK"] = "TRUE";
            rowCol["PKname"] = "PK_tblVerpArt";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            rowCol["AutoIncStart"] = 1;
            rowCol["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Bezeichnung";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 200;
            rowCol["isNullable"] = "FALSE";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "rowguid";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            // rowguid is nullable here but carries the newsequentialid() default text, so rows
            // inserted without it still get a value if the database applies that default.
            rowCol["isNullable"] = "TRUE";
            rowCol["DefaultValue"] = "(newsequentialid())";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            return tableDef;
        }
        public static List<string> eeListReferenceTables = new List<string>() { "" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
