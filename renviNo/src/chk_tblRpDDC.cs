/*
 * Describes the table tblRpDDC in code and turns that description into its select text.
 * fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row, three Col rows and two Ref
 * rows. fktGetSqlQuery and fktGetAlternateSqlQuery each call it anew, read only the ColumnName
 * values of the Col rows, and build identical queries. The static fields hold per-table settings
 * for other code to read; the methods here do not read them.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblRpDDC
    {
        /// <summary>
        /// Names the same two tables that the Ref rows in fktGetTableDef point to, so both should
        /// change together when a foreign key is added or removed.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblDvCon", "tblRpDat" };
        public static string eeAufGwPlaceholder = null;
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string SQLabfrage = "";

            // A new DataSet is built on every call, so nothing is cached and any edit to the
            // definition shows up in the query at once.
            DataSet dsColDef = fktGetTableDef();

            // If the definition has no Col table, the query falls back to selecting every column.
            List<string> colNames = new List<string> { @"*" };
            if (dsColDef.Tables.Contains(@"Col"))
            {
                colNames = new List<string>();
                for (int i = 0; i < dsColDef.Tables["Col"].Rows.Count; i++)
                {
                    string colname = dsColDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A repeated ColumnName is skipped, so the select list never names the same
                    // column twice.
                    if (!colNames.Contains(colname))
                        colNames.Add(colname);
                }
            }

            // With the three Col rows this gives "Select tblRpDDC.ID_RpDDC, tblRpDDC.RpDat_ID,
            // tblRpDDC.DvCon_ID from tblRpDDC ", with no where clause.
            SQLabfrage = @"Select tblRpDDC." + string.Join(@", tblRpDDC.", colNames);
            SQLabfrage = SQLabfrage??"";
            
            SQLabfrage += @" from tblRpDDC ";

            SQLabfrage = SQLabfrage??"";

            return SQLabfrage;
        }

        /// <summary>
        /// Builds exactly the same text as fktGetSqlQuery, step for step.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string SQLabfrage = "";

            DataSet dsColDef = fktGetTableDef();

            List<string> colNames = new List<string> { @"*" };
            if (dsColDef.Tables.Contains(@"Col"))
            {
                colNames = new List<string>();
                for (int i = 0; i < dsColDef.Tables["Col"].Rows.Count; i++)
                {
                    string colname = dsColDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colNames.Contains(colname))
                        colNames.Add(colname);
                }
            }

            SQLabfrage = @"Select tblRpDDC." + string.Join(@", tblRpDDC.", colNames);
            SQLabfrage = SQLabfrage??"";

            SQLabfrage += @" from tblRpDDC ";

            SQLabfrage = SQLabfrage??"";

            return SQLabfrage;
        }


        public static DataSet fktGetTableDef()
        {
            DataSet dsCol = new zClassDsEmptyTableDef();

            DataRow drTab = dsCol.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblRpDDC";
            // The Tab row is added before any Col or Ref row reads its ID_Tables. Each child row
            // therefore copies the value the row holds once it is in the table.
            dsCol.Tables["Tab"].Rows.Add(drTab);

            DataRow drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_RpDDC";
            // Only this first Col row marks the primary key and carries the auto-increment start
            // and step. The other Col rows leave those fields unset.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblRpDDC";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 6200000;
            drCol["AutoInc"] = 1;
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "RpDat_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "DvCon_ID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            dsCol.Tables["Col"].Rows.Add(drCol);

            // Each Ref row names a local column, the table it references and that table's key
            // column, with one row per foreign key.
            DataRow drRef = dsCol.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvCon_tblRpDDC";
            drRef["ColumnName"] = "DvCon_ID";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            dsCol.Tables["Ref"].Rows.Add(drRef);
            drRef = dsCol.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblRpDat_tblRpDDC";
            drRef["ColumnName"] = "RpDat_ID";
            drRef["RefTableName"] = "tblRpDat";
            drRef["RefColumnName"] = "ID_RpDat";
            dsCol.Tables["Ref"].Rows.Add(drRef);

            return dsCol;
        }
    }
}
