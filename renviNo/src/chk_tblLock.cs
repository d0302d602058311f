/*
 * Describes the tblLock table as an in-memory schema: a primary key, five required columns
 * (Tabelle, Referenz_ID, App, FrontEnd, Perso_ID), a nullable SperrZeitpunkt, and one reference to
 * tblPerso. fktGetSqlQuery rebuilds this definition on each call and selects every defined column
 * qualified with "tblLock.". fktGetAlternateSqlQuery returns the same text.
 */
using System.Collections.Generic;
using System.Data;
using System;

namespace renviNo
{
    public static class chk_tblLock
    {
        // replace list of referenced tables for filtering of select OPTIONs in currentInputVars
        public static List<string> eeListReferenceTables = new List<string>() {"tblPerso"};

        // standard placeholder for @AufGwID
        public static string eeAufGwPlaceholder = "@AufGwID";

        // manual table name for user alert message
        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;

        /// <summary>
        /// For this definition the result is "Select tblLock.ID_Lock, tblLock.Tabelle,
        /// tblLock.Referenz_ID, tblLock.App, tblLock.FrontEnd, tblLock.Perso_ID,
        /// tblLock.SperrZeitpunkt from tblLock ", with no filter or ordering.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string ss = "";

            DataSet ds = fktGetTableDef();
            List<string> lCol = new List<string>() { "*" };
            // Without a "Col" table the list stays {"*"}, giving "Select tblLock.* from tblLock ".
            if (ds.Tables.Contains("Col"))
            {
                // filter
                lCol = new List<string>();
                for(int i=0;i<ds.Tables["Col"].Rows.Count;i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate names are dropped, and the first position is kept.
                    if (!lCol.Contains(colName))
                        lCol.Add(colName);
                }
            }
            // string.Join puts the "tblLock." prefix before every name after the first, and the
            // literal supplies it for the first.
            ss = "Select tblLock." + string.Join(", tblLock.", lCol);

            ss = ss ?? "";
            ss += " from tblLock ";
            ss = ss ?? "";

            return ss;
         }
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            return fktGetSqlQuery(addAufGwWhere, param);
        }

        /// <summary>
        /// Builds a fresh DataSet per call; column and reference rows are linked to the table row
        /// through Tables_ID, copied from its ID_Tables after that row is added.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // tblLock
            DataSet dsStru = new zClassDsEmptyTableDef();

            DataRow drT;
            drT = dsStru.Tables["Tab"].NewRow();
            drT["TableName"] = "tblLock";
            dsStru.Tables["Tab"].Rows.Add(drT);


            DataRow drC;
            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "ID_Lock";
            // Flags are upper-case strings here ("TRUE"/"FALSE"), unlike the "True"/"False" of the
            // other table definitions.
            drC["isPK"] = "TRUE";
            drC["PKname"] = "PK_tblLock";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "FALSE";
            drC["AutoIncStart"] = 1;
            drC["AutoInc"] = 1;
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "Tabelle";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "FALSE";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            // Tabelle and Referenz_ID are both VARCHAR of length 50, and neither has a reference
            // row, unlike Perso_ID.
            drC["ColumnName"] = "Referenz_ID";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "FALSE";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "App";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "FALSE";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "FrontEnd";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 100;
            drC["isNullable"] = "FALSE";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "Perso_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "FALSE";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "SperrZeitpunkt";
            drC["ColumnType"] = "DATETIME";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "TRUE";
            // "(getdate())" is SQL Server default-expression text, so an insert that omits
            // SperrZeitpunkt gets the current time.
            drC["DefaultValue"] = "(getdate())";
            dsStru.Tables["Col"].Rows.Add(drC);


            DataRow drR;

            drR = dsStru.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];
            // Ties Perso_ID to tblPerso.ID_Perso, the one table named in eeListReferenceTables.
            drR["ConstraintName"] = "FK_tblPerso_tblLock";
            drR["ColumnName"] = "Perso_ID";
            drR["RefTableName"] = "tblPerso";
            drR["RefColumnName"] = "ID_Perso";
            dsStru.Tables["Ref"].Rows.Add(drR);

            return dsStru;
        }

    }
}
