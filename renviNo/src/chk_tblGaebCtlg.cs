/*
 * Describes the tblGaebCtlg table in code. fktGetTableDef builds a fallback definition DataSet
 * with one "Tab" row, 10 "Col" rows and one "Ref" row to tblGaebBase. Both query builders read its
 * column names, write each as tblGaebCtlg.[name], left-join tblGaebBase over GaebBase_ID and by
 * default filter on AufGw_ID with the "@AufGw" placeholder. The public static fields give the
 * parent table list, the placeholder name, a display name and a column definition string, which is
 * null here.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// All members are static; the public fields are not readonly, so a reassigned
    /// eeAufGwPlaceholder changes every query built afterwards.
    /// </summary>
    public static class chk_tblGaebCtlg
    {
        /// <summary>
        /// Liefert das SQL-Query für die Tabelle tblGaebCtlg
        /// </summary>
        /// <returns>SQL-Query als String</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string mySqlQuery = "";

            // The column names come from the hard-coded definition below, not from the database,
            // so a column added there also appears in this SELECT.
            DataSet tableDef = fktGetTableDef();
            List<string> mySqlColList = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col"))
            {
                mySqlColList = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    string columnName = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate names are skipped so each column is selected once; the 10 names
                    // defined now are all distinct.
                    if (!mySqlColList.Contains(columnName))
                    {
                        mySqlColList.Add(columnName);
                    }
                }
            }

            // Brackets quote every name, which SQL Server needs for columns such as desc that are
            // also keywords; the first two columns give "Select tblGaebCtlg.[ID_GaebCtlg],
            // tblGaebCtlg.[GaebBase_ID], ...".
            mySqlQuery = "Select tblGaebCtlg."+ "["+string.Join("], tblGaebCtlg.[", mySqlColList) + "]";
            mySqlQuery = mySqlQuery ?? "";
            mySqlQuery += " from tblGaebCtlg ";
            // GaebBase_ID is qualified with tblGaebCtlg, while ID_GaebBase stays bare and must
            // resolve to tblGaebBase.
            mySqlQuery += " left outer join tblGaebBase on ID_GaebBase = tblGaebCtlg.GaebBase_ID ";
            // AufGw_ID is filtered on but not selected and is not among the columns defined here,
            // so it has to come through the join; the placeholder is "@AufGw", unlike the
            // "@AufGwId" used for tblGaebCheckPos, and the caller must bind or replace it before
            // running.
            if (addAufGwWhere)
                mySqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            return mySqlQuery;
        }

        /// <summary>
        /// Liefert das alternative SQL-Query für die Tabelle tblGaebCtlg, wie sie in der überliegenden Tabelle ist.
        /// Das ist sinnvoll, wenn das eigentliche Query unübersichtlich ist, da man es hier optmieren kann.
        /// </summary>
        /// <returns>SQL-Query als String</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds exactly the same text as fktGetSqlQuery in separate code, so both must be
            // edited to stay alike.
            string mySqlQuery = "";
            
            DataSet tableDef = fktGetTableDef();
            List<string> mySqlColList = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col"))
            {
                mySqlColList = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    string columnName = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!mySqlColList.Contains(columnName))
                    {
                        mySqlColList.Add(columnName);
                    }
                }
            }

            mySqlQuery = "Select tblGaebCtlg." + "[" + string.Join("], tblGaebCtlg.[", mySqlColList) + "]";
            mySqlQuery = mySqlQuery ?? "";
            mySqlQuery += " from tblGaebCtlg ";
            mySqlQuery += " left outer join tblGaebBase on ID_GaebBase = tblGaebCtlg.GaebBase_ID ";
            if (addAufGwWhere)
                mySqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;
            
            return mySqlQuery;
        }

        /// <summary>
        /// Liefert einen leeres DataSet für die Tabelle tblGaebCtlg als Tabellendefinition (falls TabellenDefinition fehlt.)
        /// </summary>
        /// <returns>DataSet mit den Tables: Tab, Ref, Col</returns>
        public static DataSet fktGetTableDef()
        {
            // The "Tab" row is added first because every column and reference row copies its
            // ID_Tables into Tables_ID.
            DataSet dstTabelleErsatz = new zClassDsEmptyTableDef();

            DataRow drTable = dstTabelleErsatz.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblGaebCtlg";
            dstTabelleErsatz.Tables["Tab"].Rows.Add(drTable);

            // AutoInc is 1 for this key, whereas tblGaebCheckPos uses -1; both values are only
            // stored in the definition.
            DataRow drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_GaebCtlg";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblGaebCtlg";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 806000000;
            drCol["AutoInc"] = 1;
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            // GaebBase_ID is nullable, so a catalogue row may have no base; the left join still
            // returns such rows, but the AufGw_ID filter then drops them, since NULL never equals
            // a value.
            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "GaebBase_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Sort";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "idNo";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "TRUE";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "code";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "TRUE";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "name";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "TRUE";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            // desc is also an SQL keyword, which is why the query builders bracket every column
            // name.
            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "desc";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 500;
            drCol["isNullable"] = "TRUE";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ctlgType";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "TRUE";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            // splitQuantity is FLOAT and, like the BIT columns in tblGaebCheckPos, is stored with
            // length 0.
            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "splitQuantity";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            drCol = dstTabelleErsatz.Tables["Col"].NewRow();
            drCol["ColumnName"] = "splitQuantityCount";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dstTabelleErsatz.Tables["Col"].Rows.Add(drCol);

            // The only reference row; it matches the single entry of eeListReferenceTables and the
            // join in both query builders.
            DataRow drRef_tblGaebBase = dstTabelleErsatz.Tables["Ref"].NewRow();
            drRef_tblGaebBase["Tables_ID"] = drTable["ID_Tables"];
            drRef_tblGaebBase["ConstraintName"] = "FK_tblGaebBase_tblGaebCtlg";
            drRef_tblGaebBase["ColumnName"] = "GaebBase_ID";
            drRef_tblGaebBase["RefTableName"] = "tblGaebBase";
            drRef_tblGaebBase["RefColumnName"] = "ID_GaebBase";
            dstTabelleErsatz.Tables["Ref"].Rows.Add(drRef_tblGaebBase);

            return dstTabelleErsatz;
        }
        /// <summary>
        /// Tabellen, die von der Tabelle tblGaebCtlg referenziert werden (Parents)
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblGaebBase" };

        /// <summary>
        /// ersetze durch erg.AufGwPlaceholder 
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGw";

        /// <summary>
        /// Frendsprach-Tabellenname für die Tabelle tblGaebCtlg
        /// </summary>
        public static string eeTableNameUserDescription = "GAEB-Kataloge";

        /// <summary>
        /// Eine Spaltendefinition für die Tabelle tblGaebCtlg
        /// syntax der Spaltendefinition: Spaltenname
        /// </summary>
        /// <remarks>wenn zwei Bezeichnungen möglich sind, einfach |-Zeichen zwischen den Spaltenname setzen. 
        /// Für eine bevorzugte Schreibeweise in Englich Sprache, ergänze am Anfang und trennte durch : den Frendsprach Name.
        /// (andere/fremde Sprache nach 30 Zeichen!)</remarks>
        public static string eeColumnDefinition = null;
    }
}
