/*
 * Describes the tblNormList table and builds a SELECT that joins each list row to its tblNorm row.
 * fktGetTableDef returns a new description on every call, with one Tab row, six Col rows and one
 * Ref row for Norm_ID. The query methods rebuild that description and prefix each Col name with
 * tblNormList. They then append an extra column from tblNorm and the join, written directly into
 * the query text.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    //TableName:       tblNormList
    //TableType:       DataSource
    //AT_UmlKlasse:    W_NormList
    //CREATE TABLE [dbo].[tblNormList](
    //	[ID_NrmLi] [int] NOT NULL IDENTITY(1,1),
    //	[Norm_ID] [int] NULL,
    //	[Kürzel] [varchar](100)      NULL,
    //	[Bezeichnung] [varchar](100)      NULL,
    //	[Beschreibung] [varchar](max)      NULL,
    //CONSTRAINT [PK_tblNormList] PRIMARY KEY CLUSTERED ( [ID_NrmLi] ASC )) ON [PRIMARY]

    public static class chk_tblNormList
    {
        /// <summary>
        /// Worked through, the text is "Select tblNormList.ID_NrmLi, tblNormList.Norm_ID,
        /// tblNormList.Kürzel, tblNormList.Bezeichnung, tblNormList.Beschreibung,
        /// tblNormList.Nummer , tblNorm.Nummer As Norm from tblNormList  join tblNorm on ID_Norm =
        /// Norm_ID ". Adding a Col row in fktGetTableDef adds a tblNormList column to this list.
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

            strSql = $"Select tblNormList.{string.Join(", tblNormList.", columnList)}";
            // The alias Norm keeps this value apart from the other Nummer column in the result.
            strSql += " , tblNorm.Nummer As Norm";

            strSql += " from tblNormList ";
            // A plain join is an inner join, so list rows whose Norm_ID is NULL or matches no
            // tblNorm row are left out. ID_Norm and Norm_ID are unqualified, so each name must
            // exist in only one of the two tables.
            strSql += " join tblNorm on ID_Norm = Norm_ID ";
            return strSql;
        }
        /// <summary>
        /// Runs the same steps as fktGetSqlQuery, join included, so both return the same text.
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

            strSql = $"Select tblNormList.{string.Join(", tblNormList.", columnList)}";
            strSql += " , tblNorm.Nummer As Norm";

            strSql += " from tblNormList ";
            strSql += " join tblNorm on ID_Norm = Norm_ID ";
            return strSql;
        }

        /// <summary>
        /// Adds the Tab row before reading ID_Tables from it, so each Col and Ref row carries the
        /// value held once that row is in the Tab table.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow dataRow;

            DataRow dataRow_Tab = tableDef.Tables["Tab"].NewRow();
            dataRow_Tab["TableName"] = "tblNormList";
            tableDef.Tables["Tab"].Rows.Add(dataRow_Tab);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "ID_NrmLi";
            dataRow["isPK"] = "TRUE";
            dataRow["PKname"] = "PK_tblNormList";
            dataRow["ColumnType"] = "INT";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            dataRow["ColumnLength"] = 10;
            dataRow["isNullable"] = "FALSE";
            dataRow["AutoIncStart"] = 1;
            dataRow["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(dataRow);

            dataRow = tableDef.Tables["Col"].NewRow();
            // Nullable as declared, though the inner join in the queries returns only rows that
            // have a matching norm.
            dataRow["ColumnName"] = "Norm_ID";
            dataRow["ColumnType"] = "INT";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            dataRow["ColumnLength"] = 10;
            dataRow["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            dataRow = tableDef.Tables["Col"].NewRow();
            // The name contains ü and is copied into the select list without brackets, so it
            // reaches SQL as tblNormList.Kürzel.
            dataRow["ColumnName"] = "Kürzel";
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
            // -1 records varchar(max), as in chk_tblNorm.
            dataRow["ColumnLength"] = -1;
            dataRow["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "Nummer";
            dataRow["ColumnType"] = "VARCHAR";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            dataRow["ColumnLength"] = 100;
            dataRow["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            DataRow dataRow_Ref;
            dataRow_Ref = tableDef.Tables["Ref"].NewRow();
            dataRow_Ref["Tables_ID"] = dataRow_Tab["ID_Tables"];
            // Describes the key from Norm_ID to tblNorm.ID_Norm, the same pair of columns the
            // query join compares.
            dataRow_Ref["ConstraintName"] = "FK_tblNorm_tblNormList";
            dataRow_Ref["ColumnName"] = "Norm_ID";
            dataRow_Ref["RefTableName"] = "tblNorm";
            dataRow_Ref["RefColumnName"] = "ID_Norm";
            tableDef.Tables["Ref"].Rows.Add(dataRow_Ref);

            return tableDef;
        }
        /// <summary>
        /// Names the table from the one RefTableName above; the two have to be kept in step.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblNorm" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
