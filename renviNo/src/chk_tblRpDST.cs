/*
 * Holds the column and foreign-key layout of tblRpDST as DataSet rows and derives a plain select
 * statement from it. fktGetTableDef is the single source: both query methods call it and join its
 * Col names with a "tblRpDST." prefix. The Tab row is written first and its ID_Tables value is
 * copied into every Col and Ref row, which ties the three rows sets together.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblRpDST
    {
        /// <summary>
        /// Matches the RefTableName values of the two Ref rows built in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblRpDat", "tblStdTx" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string SQLabfrage = "";

            // The definition is rebuilt here rather than stored, so each query reflects the
            // current code of fktGetTableDef.
            DataSet dsColDef = fktGetTableDef();

            // "*" is kept only when the DataSet lacks a Col table; otherwise the list is replaced
            // by the explicit names.
            List<string> colNames = new List<string> { @"*" };
            if (dsColDef.Tables.Contains(@"Col"))
            {
                colNames = new List<string>();
                for (int i = 0; i < dsColDef.Tables["Col"].Rows.Count; i++)
                {
                    string colname = dsColDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Contains keeps first-seen order and drops later duplicates.
                    if (!colNames.Contains(colname))
                        colNames.Add(colname);
                }
            }

            // The result is "Select tblRpDST.ID_RpDST, tblRpDST.RpDat_ID, tblRpDST.StdTx_ID from
            // tblRpDST ", which has no filter.
            SQLabfrage = @"Select tblRpDST." + string.Join(@", tblRpDST.", colNames);
            SQLabfrage = SQLabfrage??"";
            
            SQLabfrage += @" from tblRpDST ";

            SQLabfrage = SQLabfrage??"";

            return SQLabfrage;
        }

        /// <summary>
        /// Produces the same string as fktGetSqlQuery.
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

            SQLabfrage = @"Select tblRpDST." + string.Join(@", tblRpDST.", colNames);
            SQLabfrage = SQLabfrage??"";

            SQLabfrage += @" from tblRpDST ";

            SQLabfrage = SQLabfrage??"";

            return SQLabfrage;
        }


        public static DataSet fktGetTableDef()
        {
            DataSet dsCol = new zClassDsEmptyTableDef();

            DataRow drTab = dsCol.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblRpDST";
            // Must be added before the reads of drTab["ID_Tables"] below, so that every child row
            // takes the value the Tab row holds after Add.
            dsCol.Tables["Tab"].Rows.Add(drTab);

            DataRow drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_RpDST";
            // The key column alone gets isPK, PKname, AutoIncStart and AutoInc; RpDat_ID and
            // StdTx_ID leave them unset.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblRpDST";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 6100000;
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
            drCol["ColumnName"] = "StdTx_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsCol.Tables["Col"].Rows.Add(drCol);

            // ConstraintName follows the pattern FK_<referenced table>_<this table>, and
            // RefColumnName is the referenced table's ID_ column.
            DataRow drRef = dsCol.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblRpDat_tblRpDST";
            drRef["ColumnName"] = "RpDat_ID";
            drRef["RefTableName"] = "tblRpDat";
            drRef["RefColumnName"] = "ID_RpDat";
            dsCol.Tables["Ref"].Rows.Add(drRef);
            drRef = dsCol.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStdTx_tblRpDST";
            drRef["ColumnName"] = "StdTx_ID";
            drRef["RefTableName"] = "tblStdTx";
            drRef["RefColumnName"] = "ID_StdTx";
            dsCol.Tables["Ref"].Rows.Add(drRef);

            return dsCol;
        }
    }
}
