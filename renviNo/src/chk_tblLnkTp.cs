/*
 * Describes the tblLnkTp table as an in-memory schema and derives a SELECT statement from it.
 * fktGetTableDef fills a zClassDsEmptyTableDef with one "Tab" row, six "Col" rows and four "Ref"
 * rows. fktGetSqlQuery calls fktGetTableDef on every invocation and turns the "Col" rows into its
 * column list, and fktGetAlternateSqlQuery forwards to fktGetSqlQuery. The ee* fields are public
 * static and writable, so a change to any of them is seen by every caller.
 */
using System.Collections.Generic;
using System.Data;
using System;

namespace renviNo
{
    public static class chk_tblLnkTp
    {
        // replace list of referenced tables for filtering of select OPTIONs in currentInputVars
        public static List<string> eeListReferenceTables = new List<string>() {"tblAuftrGwerk", "tblKenZi", "tblWebStatu"};

        // standard placeholder for @AufGwID
        public static string eeAufGwPlaceholder = "@AufGwID";

        // manual table name for user alert message
        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;

        /// <summary>
        /// Builds "Select tblLnkTp.&lt;col&gt;, tblLnkTp.&lt;col&gt; ... from tblLnkTp " with no
        /// WHERE clause; because the definition is rebuilt on each call, the column list always
        /// follows the current fktGetTableDef.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string ss = "";

            DataSet ds = fktGetTableDef();
            List<string> lCol = new List<string>() { "*" };
            // If the DataSet had no "Col" table, the list would stay {"*"} and the query would
            // read "Select tblLnkTp.* from tblLnkTp ".
            if (ds.Tables.Contains("Col"))
            {
                // filter
                lCol = new List<string>();
                for(int i=0;i<ds.Tables["Col"].Rows.Count;i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps the first occurrence of each name in definition order, so a column
                    // defined twice is selected only once.
                    if (!lCol.Contains(colName))
                        lCol.Add(colName);
                }
            }
            // The separator carries the table prefix and the literal supplies it for the first
            // name, so joining {"ID_LnkTp", "AufGw_ID"} yields "Select tblLnkTp.ID_LnkTp,
            // tblLnkTp.AufGw_ID".
            ss = "Select tblLnkTp." + string.Join(", tblLnkTp.", lCol);

            ss = ss ?? "";
            // The leading space keeps FROM apart from the last column name, and the trailing space
            // lets further clauses be appended directly.
            ss += " from tblLnkTp ";
            ss = ss ?? "";

            return ss;
         }
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Returns exactly the same text as fktGetSqlQuery given the same arguments.
            return fktGetSqlQuery(addAufGwWhere, param);
        }

        /// <summary>
        /// Each call creates a new DataSet, so a caller can modify the result without affecting
        /// later calls.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // tblLnkTp connecting table
            DataSet dsStru = new zClassDsEmptyTableDef();

            DataRow drT;
            drT = dsStru.Tables["Tab"].NewRow();
            drT["TableName"] = "tblLnkTp";
            // The "Tab" row is added before any column or reference row, and each of those rows
            // copies this row's ID_Tables into Tables_ID to tie it to this table.
            dsStru.Tables["Tab"].Rows.Add(drT);


            DataRow drC;
            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "ID_LnkTp";
            // Flags are stored as the strings "True"/"False", while tblLock's definition writes
            // "TRUE"/"FALSE", so code comparing them must not depend on case.
            drC["isPK"] = "True";
            drC["PKname"] = "PK_tblLnkTp";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "False";
            // The key column starts at 1400000000 and steps by 1.
            drC["AutoIncStart"] = 1400000000;
            drC["AutoInc"] = 1;
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "AufGw_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "False";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "KenZi_ID";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "False";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "WeSta_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "False";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "Bezeichnung";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 200;
            drC["isNullable"] = "False";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            // KenZi_ID_Lnk is a second reference to tblKenZi next to KenZi_ID, and each of the two
            // gets its own constraint below.
            drC["ColumnName"] = "KenZi_ID_Lnk";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "False";
            dsStru.Tables["Col"].Rows.Add(drC);


            DataRow drR;

            drR = dsStru.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];
            drR["ConstraintName"] = "FK_tblLnkTp_tblAuftrGwerk";
            drR["ColumnName"] = "AufGw_ID";
            drR["RefTableName"] = "tblAuftrGwerk";
            drR["RefColumnName"] = "ID_AufGw";
            dsStru.Tables["Ref"].Rows.Add(drR);

            drR = dsStru.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];
            drR["ConstraintName"] = "FK_tblLnkTp_tblKenZi";
            drR["ColumnName"] = "KenZi_ID";
            drR["RefTableName"] = "tblKenZi";
            drR["RefColumnName"] = "ID_KenZi";
            dsStru.Tables["Ref"].Rows.Add(drR);

            drR = dsStru.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];
            // This second foreign key into tblKenZi needs the distinct name ending in 1, since two
            // constraints cannot share a name, while eeListReferenceTables names tblKenZi only
            // once.
            drR["ConstraintName"] = "FK_tblLnkTp_tblKenZi1";
            drR["ColumnName"] = "KenZi_ID_Lnk";
            drR["RefTableName"] = "tblKenZi";
            drR["RefColumnName"] = "ID_KenZi";
            dsStru.Tables["Ref"].Rows.Add(drR);

            drR = dsStru.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];
            drR["ConstraintName"] = "FK_tblLnkTp_tblWebStatu";
            drR["ColumnName"] = "WeSta_ID";
            drR["RefTableName"] = "tblWebStatu";
            drR["RefColumnName"] = "ID_WeSta";
            dsStru.Tables["Ref"].Rows.Add(drR);

            return dsStru;
        }

    }
}
