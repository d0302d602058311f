/*
 * Describes tblClaimPreis, a table of price rows keyed by their own auto-incrementing INT, and
 * builds a SELECT from that description. fktGetTableDef lists five columns and two foreign keys,
 * one to tblClaim and one to tblHauTe. The query builders rebuild the definition on every call and
 * join the Col names, in the order they are added, into a table-qualified select list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblClaimPreis
    {
        /// <summary>
        /// Yields "Select tblClaimPreis.ID_ClPrs, tblClaimPreis.Claim_ID, tblClaimPreis.Preis,
        /// tblClaimPreis.Bemerkung, tblClaimPreis.HauTe_ID from tblClaimPreis " with a trailing
        /// space and no WHERE clause.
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
                    // A name is added only if not already present, so repeated Col rows cannot
                    // duplicate a column in the select list.
                    if (!sListColumnNames.Contains(sColName)) sListColumnNames.Add(sColName);
                }
            }

            sSqlQuery = "Select tblClaimPreis." + string.Join(", tblClaimPreis.", sListColumnNames);

            sSqlQuery += " from tblClaimPreis ";

            
            return sSqlQuery;
        }

        /// <summary>
        /// Builds the same string as fktGetSqlQuery in the same way.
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

            sSqlQuery = "Select tblClaimPreis." + string.Join(", tblClaimPreis.", sListColumnNames);

            sSqlQuery += " from tblClaimPreis ";

            return sSqlQuery;
        }


        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
           
            //Erstelle Tabellenvorlage für Tabelle tblClaimPreis
            DataRow drEditTabDef = ds.Tables["Tab"].NewRow();
            drEditTabDef["TableName"] = "tblClaimPreis";
            ds.Tables["Tab"].Rows.Add(drEditTabDef);

            //Column ID_ClPrs
            DataRow drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "ID_ClPrs";
            // ID_ClPrs is the sole key column; unlike the other Col rows, it carries isPK and
            // PKname.
            drEditColDef["isPK"] = "TRUE";
            drEditColDef["PKname"] = "PK__tblClaim__1CBF87677C6EFCD6";
            drEditColDef["ColumnType"] = "INT";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 10;
            drEditColDef["isNullable"] = "FALSE";
            // AutoIncStart 1 with AutoInc 1 describes a counter that starts at 1 and rises by 1,
            // so rows get 1, 2, 3 and so on.
            drEditColDef["AutoIncStart"] = 1;
            drEditColDef["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column Claim_ID
            drEditColDef = ds.Tables["Col"].NewRow();
            // Claim_ID is required but is not part of the key, so nothing in this definition stops
            // several price rows from sharing one Claim_ID.
            drEditColDef["ColumnName"] = "Claim_ID";
            drEditColDef["ColumnType"] = "UNIQUEIDENTIFIER";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 0;
            drEditColDef["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column Preis
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "Preis";
            drEditColDef["ColumnType"] = "FLOAT";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            // The FLOAT column is given length 0, like the other types without a declared size
            // here.
            drEditColDef["ColumnLength"] = 0;
            drEditColDef["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column Bemerkung
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "Bemerkung";
            drEditColDef["ColumnType"] = "VARCHAR";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            // Bemerkung holds at most 250 characters and may be NULL.
            drEditColDef["ColumnLength"] = 250;
            drEditColDef["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column HauTe_ID
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "HauTe_ID";
            drEditColDef["ColumnType"] = "INT";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 10;
            drEditColDef["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            

            //FK__tblClaimP__HauTe__03009E90
            DataRow drEditRefDef = ds.Tables["Ref"].NewRow();
            // The HauTe_ID reference is added before the Claim_ID one, and eeListReferenceTables
            // below follows that same order.
            drEditRefDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditRefDef["ConstraintName"] = "FK__tblClaimP__HauTe__03009E90";
            drEditRefDef["ColumnName"] = "HauTe_ID";
            drEditRefDef["RefTableName"] = "tblHauTe";
            drEditRefDef["RefColumnName"] = "ID_HauTe";
            ds.Tables["Ref"].Rows.Add(drEditRefDef);

            //FK__tblClaimP__Claim__03F4C2C9
            drEditRefDef = ds.Tables["Ref"].NewRow();
            drEditRefDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditRefDef["ConstraintName"] = "FK__tblClaimP__Claim__03F4C2C9";
            drEditRefDef["ColumnName"] = "Claim_ID";
            drEditRefDef["RefTableName"] = "tblClaim";
            drEditRefDef["RefColumnName"] = "ID_Claim";
            ds.Tables["Ref"].Rows.Add(drEditRefDef);

           

            return ds;
        }


        /// <summary>
        /// Lists each RefTableName from the two Ref rows once.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {
            "tblHauTe",
            "tblClaim",
        };

        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Left null, so any code that reads it must handle null.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
