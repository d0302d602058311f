/*
 * Describes the link table tblClaimAeMAn and builds a SELECT from that description. fktGetTableDef
 * defines two UNIQUEIDENTIFIER columns that together form the primary key and each reference
 * another table. The two query builders rebuild this definition on every call and join its column
 * names into a table-qualified select list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblClaimAeMAn
    {
        /// <summary>
        /// With the two Col rows defined below, this returns "Select tblClaimAeMAn.Claim_ID,
        /// tblClaimAeMAn.AeMAn_ID from tblClaimAeMAn ", with no WHERE clause and a trailing space.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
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
                    // The Contains check keeps each column name once, in the order of its first
                    // appearance.
                    if (!sListColumnNames.Contains(sColName)) sListColumnNames.Add(sColName);
                }
            }

            sSqlQuery = "Select tblClaimAeMAn." + string.Join(", tblClaimAeMAn.", sListColumnNames);

            sSqlQuery += " from tblClaimAeMAn ";
            
            return sSqlQuery;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery by identical steps.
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

            sSqlQuery = "Select tblClaimAeMAn." + string.Join(", tblClaimAeMAn.", sListColumnNames);

            sSqlQuery += " from tblClaimAeMAn ";

            return sSqlQuery;
        }


        public static DataSet fktGetTableDef()
        {
            // A new DataSet is built per call, and the Tab row is added first so its ID_Tables
            // value is available to the Col and Ref rows.
            DataSet ds = new zClassDsEmptyTableDef();
           
            //Erstelle Tabellenvorlage für Tabelle tblClaimAeMAn
            DataRow drEditTabDef = ds.Tables["Tab"].NewRow();
            drEditTabDef["TableName"] = "tblClaimAeMAn";
            ds.Tables["Tab"].Rows.Add(drEditTabDef);

            //Column Claim_ID
            DataRow drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "Claim_ID";
            drEditColDef["isPK"] = "TRUE";
            drEditColDef["PKname"] = "PK__tblClaim__0120D6362EAD6339";
            drEditColDef["ColumnType"] = "UNIQUEIDENTIFIER";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 0;
            drEditColDef["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column AeMAn_ID
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "AeMAn_ID";
            // Both columns carry isPK "TRUE" with the same PKname, which marks a single two-column
            // key. A pair of Claim_ID and AeMAn_ID identifies one row.
            drEditColDef["isPK"] = "TRUE";
            drEditColDef["PKname"] = "PK__tblClaim__0120D6362EAD6339";
            drEditColDef["ColumnType"] = "UNIQUEIDENTIFIER";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 0;
            drEditColDef["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drEditColDef);
            

            //FK__tblClaimA__Claim__1BCC4C5A
            DataRow drEditRefDef = ds.Tables["Ref"].NewRow();
            // Claim_ID points at tblClaim.ID_Claim and AeMAn_ID at tblAeMAn.ID_AeMAn, so each key
            // column is also a foreign key.
            drEditRefDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditRefDef["ConstraintName"] = "FK__tblClaimA__Claim__1BCC4C5A";
            drEditRefDef["ColumnName"] = "Claim_ID";
            drEditRefDef["RefTableName"] = "tblClaim";
            drEditRefDef["RefColumnName"] = "ID_Claim";
            ds.Tables["Ref"].Rows.Add(drEditRefDef);

            //FK__tblClaimA__AeMAn__1CC07093
            drEditRefDef = ds.Tables["Ref"].NewRow();
            drEditRefDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditRefDef["ConstraintName"] = "FK__tblClaimA__AeMAn__1CC07093";
            drEditRefDef["ColumnName"] = "AeMAn_ID";
            drEditRefDef["RefTableName"] = "tblAeMAn";
            drEditRefDef["RefColumnName"] = "ID_AeMAn";
            ds.Tables["Ref"].Rows.Add(drEditRefDef);

          
            return ds;
        }


        /// <summary>
        /// Lists the two RefTableName values from the Ref rows, one entry each.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {
            "tblClaim",
            "tblAeMAn",
        };

        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Left null here, like eeColumnDefinition, so readers of these fields must handle null.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
