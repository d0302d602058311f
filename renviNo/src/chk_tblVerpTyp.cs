/*
 * Describes tblVerpTyp: an INT key, an optional VerpArt_ID that references tblVerpArt.ID_VerpArt,
 * a required Bezeichnung, four nullable FLOAT columns and a rowguid. fktGetTableDef builds that
 * description in a fresh zClassDsEmptyTableDef. Both query methods rebuild it on each call and
 * list its column names in row order, with no filter.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace renviNo
{
    public static class chk_tblVerpTyp
    {
        /// <summary>
        /// Yields "Select tblVerpTyp.ID_VerpTyp, tblVerpTyp.VerpArt_ID, tblVerpTyp.Bezeichnung,
        /// tblVerpTyp.Länge, tblVerpTyp.Breite, tblVerpTyp.Höhe, tblVerpTyp.Leergewicht,
        /// tblVerpTyp.rowguid from tblVerpTyp ". Names are inserted without brackets or quotes, so
        /// the database must accept Länge and Höhe as plain identifiers. A column name containing a
        /// space would break the statement.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string ret = "";
            DataSet tblDef = chk_tblVerpTyp.fktGetTableDef();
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
            ret = "Select tblVerpTyp." + string.Join(", tblVerpTyp.", cols);
            ret = ret + "";
            ret = ret + " from tblVerpTyp ";
            ret = ret + "";
            return ret;
        }
        /// <summary>
        /// Uses the same steps and returns the same text as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string ret = "";
            DataSet tblDef = chk_tblVerpTyp.fktGetTableDef();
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
            ret = "Select tblVerpTyp." + string.Join(", tblVerpTyp.", cols);
            ret = ret + "";
            ret = ret + " from tblVerpTyp ";
            ret = ret + "";
            return ret;
        }
        public static DataSet fktGetTableDef()
        {
            // Returns a new DataSet on each call, so callers may modify it freely.
            DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow rowTab = tableDef.Tables["Tab"].NewRow();
            rowTab["TableName"] = "tblVerpTyp";
            tableDef.Tables["Tab"].Rows.Add(rowTab);
            DataRow rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ID_VerpTyp";
            rowCol["isPK"] = "TRUE";
            rowCol["PKname"] = "PK_tblVerpTyp";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            rowCol["AutoIncStart"] = 1;
            rowCol["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(rowCol);
            // VerpArt_ID is declared before the Ref row that uses it. The Ref row names it only by
            // string, so a rename must change both.
            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "VerpArt_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Bezeichnung";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 200;
            rowCol["isNullable"] = "FALSE";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = tableDef.Tables["Col"].NewRow();
            // FLOAT columns get a ColumnLength of 0, as do the other types here that have no
            // declared length.
            rowCol["ColumnName"] = "Länge";
            rowCol["ColumnType"] = "FLOAT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Breite";
            rowCol["ColumnType"] = "FLOAT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            // Each FLOAT column is nullable, so an entry may leave any of them unset.
            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Höhe";
            rowCol["ColumnType"] = "FLOAT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Leergewicht";
            rowCol["ColumnType"] = "FLOAT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "rowguid";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            rowCol["DefaultValue"] = "(newsequentialid())";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            // This is the only reference: VerpArt_ID points at tblVerpArt.ID_VerpArt. Since
            // VerpArt_ID is nullable, a row may have no tblVerpArt parent.
            DataRow rowRef = tableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblVerpArt_tblVerpTyp";
            rowRef["ColumnName"] = "VerpArt_ID";
            rowRef["RefTableName"] = "tblVerpArt";
            rowRef["RefColumnName"] = "ID_VerpArt";
            tableDef.Tables["Ref"].Rows.Add(rowRef);
            return tableDef;
        }
        /// <summary>
        /// Holds the one table referenced above. It is kept in step with the Ref rows by hand.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblVerpArt" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
