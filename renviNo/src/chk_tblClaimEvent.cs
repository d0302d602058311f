/*
 * Describes tblClaimEvent, a table whose two UNIQUEIDENTIFIER columns form its composite key, and
 * produces a SELECT for it. fktGetTableDef returns one Tab row, two Col rows and two Ref rows,
 * which tie the key columns to tblClaim and tblEvent. Each query builder rebuilds that definition
 * and joins the Col names, prefixed with the table name, into the select list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblClaimEvent
    {
        /// <summary>
        /// Produces "Select tblClaimEvent.Claim_ID, tblClaimEvent.Event_ID from tblClaimEvent "
        /// from the Col rows below. The query has no WHERE clause and ends with a space.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();
            // Stays "*" only when the DataSet lacks a Col table, giving "Select tblClaimEvent.*
            // from tblClaimEvent ".
            List<string> sListColumnNames = new List<string>() { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                sListColumnNames = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!sListColumnNames.Contains(sColName)) sListColumnNames.Add(sColName);
                }
            }

            sSqlQuery = "Select tblClaimEvent." + string.Join(", tblClaimEvent.", sListColumnNames);

            sSqlQuery += " from tblClaimEvent ";
            
            return sSqlQuery;
        }

        /// <summary>
        /// Follows the same steps as fktGetSqlQuery and returns the same string.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();
            List<string> sListColumnNames = new List<string>() { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                sListColumnNames = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!sListColumnNames.Contains(sColName)) sListColumnNames.Add(sColName);
                }
            }

            sSqlQuery = "Select tblClaimEvent." + string.Join(", tblClaimEvent.", sListColumnNames);

            sSqlQuery += " from tblClaimEvent ";

            
            return sSqlQuery;
        }


        public static DataSet fktGetTableDef()
        {
            // Every call creates a new DataSet, so callers never share the rows built here.
            DataSet ds = new zClassDsEmptyTableDef();
           
            //Erstelle Tabellenvorlage für Tabelle tblClaimEvent
            DataRow drEditTabDef = ds.Tables["Tab"].NewRow();
            drEditTabDef["TableName"] = "tblClaimEvent";
            ds.Tables["Tab"].Rows.Add(drEditTabDef);

            //Column Claim_ID
            DataRow drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "Claim_ID";
            drEditColDef["isPK"] = "TRUE";
            // The same PKname on both Col rows groups Claim_ID and Event_ID into one primary key.
            drEditColDef["PKname"] = "PK__tblClaim__DECAF4B36816B8D7";
            drEditColDef["ColumnType"] = "UNIQUEIDENTIFIER";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 0;
            drEditColDef["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column Event_ID
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "Event_ID";
            drEditColDef["isPK"] = "TRUE";
            drEditColDef["PKname"] = "PK__tblClaim__DECAF4B36816B8D7";
            drEditColDef["ColumnType"] = "UNIQUEIDENTIFIER";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 0;
            drEditColDef["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //FK__tblClaimE__Claim__17FBBB76
            DataRow drEditRefDef = ds.Tables["Ref"].NewRow();
            // Each Ref row copies the Tab row's ID_Tables into Tables_ID and maps one key column
            // to the column it references.
            drEditRefDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditRefDef["ConstraintName"] = "FK__tblClaimE__Claim__17FBBB76";
            drEditRefDef["ColumnName"] = "Claim_ID";
            drEditRefDef["RefTableName"] = "tblClaim";
            drEditRefDef["RefColumnName"] = "ID_Claim";
            ds.Tables["Ref"].Rows.Add(drEditRefDef);

            //FK__tblClaimE__Event__18EFDFAF
            drEditRefDef = ds.Tables["Ref"].NewRow();
            drEditRefDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditRefDef["ConstraintName"] = "FK__tblClaimE__Event__18EFDFAF";
            drEditRefDef["ColumnName"] = "Event_ID";
            drEditRefDef["RefTableName"] = "tblEvent";
            drEditRefDef["RefColumnName"] = "ID_Event";
            ds.Tables["Ref"].Rows.Add(drEditRefDef);

           

            return ds;
        }


        /// <summary>
        /// One entry per distinct RefTableName used by the two Ref rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {
            "tblClaim",
            "tblEvent",
        };

        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Both descriptive fields are null for this table.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
