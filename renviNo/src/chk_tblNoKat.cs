/*
 * Describes the tblNoKat table, a key and one text column, as data and builds a SELECT over those
 * columns. fktGetTableDef returns a fresh description on each call. Both query methods rebuild
 * that description to read the column names, so any change to the Col rows there changes the query
 * text. No foreign keys are described, so no Ref rows are added.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    //TableName:       tblNoKat
    //TableType:       DataSource
    //AT_UmlKlasse:    W_NoKat
    //CREATE TABLE [dbo].[tblNoKat](
    //	[ID_NoKat] [int] NOT NULL IDENTITY(1,1),
    //	[Kategorie] [varchar](200)      NULL,
    //CONSTRAINT [PK_tblNoKat] PRIMARY KEY CLUSTERED ( [ID_NoKat] ASC )) ON [PRIMARY]

    public static class chk_tblNoKat
    {
        /// <summary>
        /// Yields "Select tblNoKat.ID_NoKat, tblNoKat.Kategorie from tblNoKat " from the two Col
        /// rows. A name that appeared twice among the Col rows would be listed once, at its first
        /// position.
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

            strSql = $"Select tblNoKat.{string.Join(", tblNoKat.", columnList)}";
            strSql = strSql ?? "";
            strSql += " from tblNoKat ";
            strSql = strSql ?? "";
            return strSql;
        }
        /// <summary>
        /// Runs the same steps as fktGetSqlQuery and returns the same result.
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

            strSql = $"Select tblNoKat.{string.Join(", tblNoKat.", columnList)}";
            strSql = strSql ?? "";
            strSql += " from tblNoKat ";
            strSql = strSql ?? "";
            return strSql;
        }

        /// <summary>
        /// Adds the Tab row first and only then copies its ID_Tables value into each Col row, so
        /// the columns carry the value that row holds inside the Tab table.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow dataRow;

            DataRow dataRow_Tab = tableDef.Tables["Tab"].NewRow();
            dataRow_Tab["TableName"] = "tblNoKat";
            tableDef.Tables["Tab"].Rows.Add(dataRow_Tab);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "ID_NoKat";
            dataRow["isPK"] = "True";
            dataRow["PKname"] = "PK_tblNoKat";
            dataRow["ColumnType"] = "INT";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            dataRow["ColumnLength"] = 10;
            // Written in upper case here, while chk_tblNcDat uses "False", so readers of
            // isNullable meet both spellings.
            dataRow["isNullable"] = "FALSE";
            // Start 1 and step 1, as in IDENTITY(1,1), so keys run 1, 2, 3 and onward.
            dataRow["AutoIncStart"] = 1;
            dataRow["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(dataRow);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "Kategorie";
            dataRow["ColumnType"] = "VARCHAR";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            // The length 200 matches varchar(200) in the CREATE TABLE text, and the column is
            // nullable as declared there.
            dataRow["ColumnLength"] = 200;
            dataRow["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            return tableDef;
        }
        public static List<string> eeListReferenceTables = new List<string> { "" };
        /// <summary>
        /// Null here, while chk_tblNcDat and chk_tblNorm set a parameter-style name.
        /// </summary>
        public static string eeAufGwPlaceholder = null;
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
