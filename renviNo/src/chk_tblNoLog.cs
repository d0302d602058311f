/*
 * Describes the tblNoLog table and builds a SELECT over its five columns: a key, two required int
 * references, a timestamp and an optional status text. fktGetTableDef creates the description anew
 * on each call. The two query methods call it and use only the ColumnName values. Only Notes_ID
 * gets a foreign-key Ref row; Perso_ID is described as a plain int column.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    //TableName:       tblNoLog
    //TableType:       DataSource
    //AT_UmlKlasse:    W_NoLog
    public static class chk_tblNoLog
    {
        /// <summary>
        /// Traced through, the five Col rows give "Select tblNoLog.ID_NoLog, tblNoLog.Notes_ID,
        /// tblNoLog.Perso_ID, tblNoLog.Datum, tblNoLog.Status from tblNoLog ". Reordering the Col
        /// rows in fktGetTableDef reorders this select list.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            System.Data.DataSet ds = fktGetTableDef();

            List<string> columnList = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                //extract columnList from eeTableDef DataSet if exists
                columnList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string columnName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnList.Contains(columnName)) columnList.Add(columnName);
                }
            }

            strSql = $"Select tblNoLog.{string.Join(", tblNoLog.", columnList)}";
            strSql = strSql ?? "";
            strSql += " from tblNoLog ";
            strSql = strSql ?? "";
            return strSql;
        }
        /// <summary>
        /// Has the same body as fktGetSqlQuery and returns the same output.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            System.Data.DataSet ds = fktGetTableDef();

            List<string> columnList = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                //extract columnList from eeTableDef DataSet if exists
                columnList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string columnName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnList.Contains(columnName)) columnList.Add(columnName);
                }
            }

            strSql = $"Select tblNoLog.{string.Join(", tblNoLog.", columnList)}";
            strSql = strSql ?? "";
            strSql += " from tblNoLog ";
            strSql = strSql ?? "";
            return strSql;
        }

        /// <summary>
        /// Each call returns a new DataSet. The Tab row goes into its table before its ID_Tables
        /// value is read, so every Col and Ref row carries the value that row has there.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow dataRow;

            DataRow dataRow_Tab = tableDef.Tables["Tab"].NewRow();
            dataRow_Tab["TableName"] = "tblNoLog";
            tableDef.Tables["Tab"].Rows.Add(dataRow_Tab);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "ID_NoLog";
            dataRow["isPK"] = "True";
            dataRow["PKname"] = "PK_tblNoLog";
            dataRow["ColumnType"] = "INT";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            dataRow["ColumnLength"] = 10;
            dataRow["isNullable"] = "FALSE";
            dataRow["AutoIncStart"] = 1;
            dataRow["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(dataRow);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "Notes_ID";
            dataRow["ColumnType"] = "INT";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            dataRow["ColumnLength"] = 10;
            // Notes_ID and Perso_ID are both recorded as non-nullable, so every log row must carry
            // both.
            dataRow["isNullable"] = "FALSE";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "Perso_ID";
            dataRow["ColumnType"] = "INT";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            dataRow["ColumnLength"] = 10;
            dataRow["isNullable"] = "FALSE";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "Datum";
            dataRow["ColumnType"] = "DATETIME";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            // Records a length of 0 for DATETIME, the same value chk_tblNorm uses for its BIT
            // column.
            dataRow["ColumnLength"] = 0;
            dataRow["isNullable"] = "FALSE";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "Status";
            dataRow["ColumnType"] = "VARCHAR";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            dataRow["ColumnLength"] = 50;
            // Status is the only nullable column here, limited to 50 characters.
            dataRow["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            DataRow dataRow_Ref;
            dataRow_Ref = tableDef.Tables["Ref"].NewRow();
            dataRow_Ref["Tables_ID"] = dataRow_Tab["ID_Tables"];
            // The constraint name puts tblNotes first, while the key runs from tblNoLog.Notes_ID
            // to tblNotes.ID_Notes. Code that looks a key up should read ColumnName and
            // RefTableName rather than parse this name.
            dataRow_Ref["ConstraintName"] = "FK_tblNotes_tblNoLog";
            dataRow_Ref["ColumnName"] = "Notes_ID";
            dataRow_Ref["RefTableName"] = "tblNotes";
            dataRow_Ref["RefColumnName"] = "ID_Notes";
            tableDef.Tables["Ref"].Rows.Add(dataRow_Ref);

            return tableDef;
        }
        /// <summary>
        /// Matches the single RefTableName set in fktGetTableDef; the two have to be kept in step
        /// when references change.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblNotes" };
        public static string eeAufGwPlaceholder = null;
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
