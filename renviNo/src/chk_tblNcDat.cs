/*
 * Describes the tblNcDat table as data and turns that description into a SELECT statement.
 * fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row for the table, one Col row
 * per column and one Ref row per foreign key. Both query methods call fktGetTableDef on every use
 * and read back only the ColumnName values of its Col rows. The public static fields sit beside
 * these methods and are not read by them. Because they are mutable statics, a change made by one
 * caller is seen by every other caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    //TableName:       tblNcDat
    //TableType:       DataSource
    //AT_UmlKlasse:    W_NcDat
    //CREATE TABLE [dbo].[tblNcDat](
    //	[ID_NcDat] [int] NOT NULL IDENTITY(2000000000,1),
    //	[Text] [varchar](max) NOT NULL DEFAULT (''),
    //	[HauTe_ID] [int] NULL,
    //	[AnbTe_ID] [int] NULL,
    //CONSTRAINT [PK_tblNcDat] PRIMARY KEY CLUSTERED ( [ID_NcDat] ASC )) ON [PRIMARY]

    public static class chk_tblNcDat
    {
        /// <summary>
        /// Builds the column list from the table definition, keeping first-seen order and skipping
        /// a name already taken, then prefixes each name with the table name. With the four Col
        /// rows below, the result is "Select tblNcDat.ID_NcDat, tblNcDat.Text, tblNcDat.HauTe_ID,
        /// tblNcDat.AnbTe_ID from tblNcDat ". It ends in a space, so text appended to it stays
        /// separated.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            System.Data.DataSet ds = fktGetTableDef();

            List<string> columnList = new List<string> { "*" };
            // The star stays in the list only when the definition has no Col table; otherwise the
            // explicit names replace it.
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

            strSql = $"Select tblNcDat.{String.Join(", tblNcDat.", columnList)}";
            strSql = strSql ?? "";
            strSql += " from tblNcDat ";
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

            strSql = $"Select tblNcDat.{String.Join(", tblNcDat.", columnList)}";
            strSql = strSql ?? "";
            strSql += " from tblNcDat ";
            strSql = strSql ?? "";
            return strSql;
        }

        /// <summary>
        /// Builds a new DataSet on each call, so a caller may change it without affecting later
        /// calls. The Tab row is added before its ID_Tables value is copied into each Col and Ref
        /// row, so all of them carry the value that row holds once it belongs to the Tab table.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow dataRow;

            DataRow dataRow_Tab = tableDef.Tables["Tab"].NewRow();
            dataRow_Tab["TableName"] = "tblNcDat";
            tableDef.Tables["Tab"].Rows.Add(dataRow_Tab);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "ID_NcDat";
            // Flags are stored as strings, here "True" and "False". Other classes in this
            // namespace write "TRUE" and "FALSE", so code that compares these values has to ignore
            // case.
            dataRow["isPK"] = "True";
            dataRow["PKname"] = "PK_tblNcDat";
            dataRow["ColumnType"] = "INT";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            // 10 is the digit count of an int, whose largest value is 2147483647.
            dataRow["ColumnLength"] = 10;
            dataRow["isNullable"] = "False";
            // Matches IDENTITY(2000000000,1) in the CREATE TABLE text. The first key is 2000000000
            // and the next is 2000000001, which leaves 2147483647 - 2000000000 + 1 = 147483648
            // values before int runs out.
            dataRow["AutoIncStart"] = 2000000000;
            dataRow["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(dataRow);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "Text";
            dataRow["ColumnType"] = "TEXT";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            // Records the length as Int32.MaxValue, 2147483647, for this column typed TEXT.
            dataRow["ColumnLength"] = Int32.MaxValue;
            dataRow["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "HauTe_ID";
            dataRow["ColumnType"] = "INT";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            dataRow["ColumnLength"] = 10;
            dataRow["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "AnbTe_ID";
            dataRow["ColumnType"] = "INT";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            dataRow["ColumnLength"] = 10;
            dataRow["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            DataRow dataRow_Ref;
            // Each Ref row ties one local column to a column of another table. The two rows here
            // cover HauTe_ID and AnbTe_ID, pointing at tblHauTe.ID_HauTe and tblAnbTe.ID_AnbTe.
            dataRow_Ref = tableDef.Tables["Ref"].NewRow();
            dataRow_Ref["Tables_ID"] = dataRow_Tab["ID_Tables"];
            dataRow_Ref["ConstraintName"] = "FK_tblNcDat_tblHauTe";
            dataRow_Ref["ColumnName"] = "HauTe_ID";
            dataRow_Ref["RefTableName"] = "tblHauTe";
            dataRow_Ref["RefColumnName"] = "ID_HauTe";
            tableDef.Tables["Ref"].Rows.Add(dataRow_Ref);

            dataRow_Ref = tableDef.Tables["Ref"].NewRow();
            dataRow_Ref["Tables_ID"] = dataRow_Tab["ID_Tables"];
            dataRow_Ref["ConstraintName"] = "FK_tblNcDat_tblAnbTe";
            dataRow_Ref["ColumnName"] = "AnbTe_ID";
            dataRow_Ref["RefTableName"] = "tblAnbTe";
            dataRow_Ref["RefColumnName"] = "ID_AnbTe";
            tableDef.Tables["Ref"].Rows.Add(dataRow_Ref);

            return tableDef;
        }
        /// <summary>
        /// Names the same two tables as the RefTableName values in fktGetTableDef, in the same
        /// order. It is a separate copy, so it has to be kept in step when a Ref row is added or
        /// removed there.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblHauTe", "tblAnbTe" };
        /// <summary>
        /// Holds a parameter-style name starting with @. No query text built in this class contains
        /// it.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
