/*
 * Describes the tblNotDC table, whose rows pair a Notes_ID with a uniqueidentifier DvCon_ID. It
 * also builds a SELECT that adds columns from tblDvCon and tblKenZi to each row. fktGetTableDef
 * creates the description fresh on each call. The query methods take its three Col names, then
 * append fixed joined columns and two left outer joins. Only Notes_ID gets a Ref row; DvCon_ID is
 * joined in the query but not described as a foreign key.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    //TableName:       tblNotDC
    //TableType:       DataSource
    //AT_UmlKlasse:    W_NotDC
    //CREATE TABLE [dbo].[tblNotDC](
    //	[ID_NotDC] [int] NOT NULL IDENTITY(1,1),
    //	[Notes_ID] [int] NOT NULL,
    //	[DvCon_ID] [uniqueidentifier] NOT NULL,
    //CONSTRAINT [PK_tblNotDC] PRIMARY KEY CLUSTERED ( [ID_NotDC] ASC )) ON [PRIMARY]

    public static class chk_tblNotDC
    {
        /// <summary>
        /// Starts as "Select tblNotDC.ID_NotDC, tblNotDC.Notes_ID, tblNotDC.DvCon_ID" and then adds
        /// the joined columns, the from clause and the joins.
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

            strSql = $"Select tblNotDC.{string.Join(", tblNotDC.", columnList)}";
            // AufGw_ID is not one of tblNotDC's described columns, so it resolves from a joined
            // table. tblKenZi.Bezeichnung is aliased DokArt so it does not clash with
            // tblDvCon.Bezeichnung in the result.
            strSql += " ,AufGw_ID,tblDvCon.Bezeichnung,tblDvCon.Revision,tblDvCon.Bemerkung,tblDvCon.AktivCont,tblDvCon.RevText, tblKenZi.Bezeichnung as DokArt ";
            strSql += " from tblNotDC ";
            // Left outer joins keep every tblNotDC row. The tblDvCon columns come back NULL when
            // no row matches DvCon_ID, and DokArt is NULL when no tblKenZi row matches. KenZi_ID
            // is not a tblNotDC column either, so the second join depends on a column from a
            // joined table.
            strSql += " left outer join tblDvCon on ID_DvCon = DvCon_ID  left outer join tblKenZi on ID_KenZi = KenZi_ID ";
            return strSql;
        }
        /// <summary>
        /// Has the same body as fktGetSqlQuery, joins included, and returns the same text.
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

            strSql = $"Select tblNotDC.{string.Join(", tblNotDC.", columnList)}";
            strSql += " ,AufGw_ID,tblDvCon.Bezeichnung,tblDvCon.Revision,tblDvCon.Bemerkung,tblDvCon.AktivCont,tblDvCon.RevText, tblKenZi.Bezeichnung as DokArt ";
            strSql += " from tblNotDC ";
            strSql += " left outer join tblDvCon on ID_DvCon = DvCon_ID  left outer join tblKenZi on ID_KenZi = KenZi_ID ";
            return strSql;
        }

        /// <summary>
        /// Builds a new DataSet per call. The Tab row is added before its ID_Tables value is read
        /// into each Col and Ref row.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow dataRow;

            DataRow dataRow_Tab = tableDef.Tables["Tab"].NewRow();
            dataRow_Tab["TableName"] = "tblNotDC";
            tableDef.Tables["Tab"].Rows.Add(dataRow_Tab);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "ID_NotDC";
            dataRow["isPK"] = "True";
            dataRow["PKname"] = "PK_tblNotDC";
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
            dataRow["isNullable"] = "FALSE";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            dataRow = tableDef.Tables["Col"].NewRow();
            dataRow["ColumnName"] = "DvCon_ID";
            // Recorded as UNIQUEIDENTIFIER with length -1. The query join compares this column
            // with ID_DvCon.
            dataRow["ColumnType"] = "UNIQUEIDENTIFIER";
            dataRow["Tables_ID"] = dataRow_Tab["ID_Tables"];
            dataRow["ColumnLength"] = -1;
            dataRow["isNullable"] = "FALSE";
            tableDef.Tables["Col"].Rows.Add(dataRow);

            DataRow dataRow_Ref;
            dataRow_Ref = tableDef.Tables["Ref"].NewRow();
            dataRow_Ref["Tables_ID"] = dataRow_Tab["ID_Tables"];
            // Points Notes_ID at tblNotes.ID_Notes, the only foreign key described for this table.
            dataRow_Ref["ConstraintName"] = "FK_tblNotes_tblNotDC";
            dataRow_Ref["ColumnName"] = "Notes_ID";
            dataRow_Ref["RefTableName"] = "tblNotes";
            dataRow_Ref["RefColumnName"] = "ID_Notes";
            tableDef.Tables["Ref"].Rows.Add(dataRow_Ref);

            return tableDef;
        }
        /// <summary>
        /// Lists only tblNotes, matching the single Ref row. tblDvCon and tblKenZi, which the query
        /// joins use, are not in it.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblNotes" };
        public static string eeAufGwPlaceholder = null;
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
