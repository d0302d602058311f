/*
 * Describes the tblNorm table as data and builds a SELECT over its five columns. fktGetTableDef
 * creates a fresh description on each call, with a Tab row and one Col row per column and no Ref
 * rows. Each Col row matches the CREATE TABLE text above in name, type, length and nullability.
 * Both query methods rebuild that description and read only ColumnName, so the column order there
 * is the order of the select list.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    //TableName:       tblNorm
    //TableType:       DataSource
    //AT_UmlKlasse:    W_Norm
    //CREATE TABLE [dbo].[tblNorm](
    //	[ID_Norm] [int] NOT NULL IDENTITY(1,1),
    //	[Nummer] [varchar](100)      NULL,
    //  [Bezeichnung] [varchar](100)      NULL,
    //  [Beschreibung] [varchar](max) NULL,
    //  [LstVzAssignOnce] [bit] NULL DEFAULT ((0)),
    //CONSTRAINT [PK_tblNorm] PRIMARY KEY CLUSTERED ( [ID_Norm] ASC )) ON [PRIMARY]

    public static class chk_tblNorm
    {
        /// <summary>
        /// The result is "Select tblNorm.ID_Norm, tblNorm.Nummer, tblNorm.Bezeichnung,
        /// tblNorm.Beschreibung, tblNorm.LstVzAssignOnce from tblNorm ". A name repeated in the Col
        /// table would be listed only once.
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

            strSql = $"Select tblNorm.{string.Join(", tblNorm.", columnList)}";
            strSql = strSql ?? "";
            strSql += " from tblNorm ";
            strSql = strSql ?? "";
            return strSql;
        }
        /// <summary>
        /// Runs the same steps as fktGetSqlQuery, so the two return the same string.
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

            strSql = $"Select tblNorm.{string.Join(", tblNorm.", columnList)}";
            strSql = strSql ?? "";
            strSql += " from tblNorm ";
            strSql = strSql ?? "";
            return strSql;
        }

        /// <summary>
        /// The Tab row is added before ID_Tables is read from it, so each Col row copies the value
        /// that row holds inside the Tab table.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow dataRow;

            DataRow dataRow_Tab = tableDef.Tables["Tab"].NewRow();
            dataRow_Tab["TableName"] = "tblNorm";
            tableDef.Tables["Tab"].Rows.Add(dataRow_Tab);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "ID_Norm";
            // isPK is "TRUE" here but "True" in other classes, so the flag strings differ in case
            // across these definitions.
            dataRow["isPK"] = "TRUE";
            dataRow["PKname"] = "PK_tblNorm";
            dataRow["ColumnType"] = "INT";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            dataRow["ColumnLength"] = 10;
            dataRow["isNullable"] = "FALSE";
            dataRow["AutoIncStart"] = 1;
            dataRow["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(dataRow);


            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "Nummer";
            dataRow["ColumnType"] = "VARCHAR";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            dataRow["ColumnLength"] = 100;
            dataRow["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "Bezeichnung";
            dataRow["ColumnType"] = "VARCHAR";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            dataRow["ColumnLength"] = 100;
            dataRow["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "Beschreibung";
            dataRow["ColumnType"] = "VARCHAR";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            // -1 stands for varchar(max), the value SQL Server reports for max-length columns.
            // chk_tblNormList uses the same value for its Beschreibung column.
            dataRow["ColumnLength"] = -1;
            dataRow["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "LstVzAssignOnce";
            dataRow["ColumnType"] = "BIT";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            // BIT carries no length, so 0 is recorded.
            dataRow["ColumnLength"] = 0;
            dataRow["isNullable"] = "True";
            // Kept in the text form SQL Server uses for DEFAULT ((0)) in the CREATE TABLE. This is
            // the only Col row among these classes with DefaultValue set.
            dataRow["DefaultValue"] = "((0))";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            return tableDef;
        }
        public static List<string> eeListReferenceTables = new List<string> { "" };
        /// <summary>
        /// Uses the same parameter-style name as chk_tblNcDat and chk_tblNormList.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
