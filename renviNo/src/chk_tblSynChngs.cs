/*
 * Describes the table tblSynChngs as rows in a DataSet and builds a select statement from that
 * description. fktGetTableDef returns a new zClassDsEmptyTableDef holding one Tab row and five Col
 * rows and no Ref rows. Both query methods rebuild the definition on each call and list its
 * ColumnName values, in row order, behind the table prefix. The statement has no where clause, so
 * every row of tblSynChngs is selected.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblSynChngs
    {
        /// <summary>
        /// Holds one empty string rather than being empty, while fktGetTableDef defines no foreign
        /// keys for this table.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "" }; //Check read from DB
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //wenn man Joins benoetigt dann tabAliasTab1TabX verwenden
            string strSql = "";
            DataSet dsTdef = fktGetTableDef();

            // The "*" default applies only if the definition lacks a Col table. Otherwise the Col
            // rows give the names, each added once even if it repeats.
            List<string> lstColNames = new List<string>() { "*" };
            if (dsTdef.Tables.Contains("Col"))
            {
                lstColNames = new List<string>();
                for (int r = 0; r < dsTdef.Tables["Col"].Rows.Count; r++)
                {
                    string strColName = dsTdef.Tables["Col"].Rows[r]["ColumnName"].ToString();
                    if (!lstColNames.Contains(strColName)) lstColNames.Add(strColName);
                }
            }

            // For the five columns this gives "Select tblSynChngs.ID_SynCh,
            // tblSynChngs.SqlCmdType, tblSynChngs.TableName, tblSynChngs.Zeitwert,
            // tblSynChngs.rowguIDchanged from tblSynChngs ".
            strSql = "Select tblSynChngs." + string.Join(", tblSynChngs.", lstColNames);
            strSql = strSql ?? "";

            strSql += " from tblSynChngs ";
            strSql = strSql ?? "";

            return strSql;
        } //end of sqlQuery

        /// <summary>
        /// Follows fktGetSqlQuery exactly, so the two methods return equal strings.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //wenn man eine andere query braucht, dann hier
            string strSql = "";
            DataSet dsTdef = fktGetTableDef();

            List<string> lstColNames = new List<string>() { "*" };
            if (dsTdef.Tables.Contains("Col"))
            {
                lstColNames = new List<string>();
                for (int r = 0; r < dsTdef.Tables["Col"].Rows.Count; r++)
                {
                    string strColName = dsTdef.Tables["Col"].Rows[r]["ColumnName"].ToString();
                    if (!lstColNames.Contains(strColName)) lstColNames.Add(strColName);
                }
            }

            strSql = "Select tblSynChngs." + string.Join(", tblSynChngs.", lstColNames);
            strSql = strSql ?? "";

            strSql += " from tblSynChngs ";
            strSql = strSql ?? "";

            return strSql;
        } //end of alternate sqlQuery

        public static DataSet fktGetTableDef()
        {
            //table defintion of sql server schema      ACHTUNG NICHT DBNULL.VALUE
            DataSet dsTables = new zClassDsEmptyTableDef();
            // Col rows added below copy this row's ID_Tables into Tables_ID, which ties them to
            // this table row.
            DataRow drTn = dsTables.Tables["Tab"].NewRow();
            drTn["TableName"] = "tblSynChngs";
            dsTables.Tables["Tab"].Rows.Add(drTn);


            //add Col
            DataRow drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_SynCh";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblSynChngs";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 1;
            // Only the key column gets AutoIncStart and AutoInc set.
            drCol["AutoInc"] = 1;
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "SqlCmdType";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            // SqlCmdType is declared VARCHAR with ColumnLength 1.
            drCol["ColumnLength"] = 1;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "TableName";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Zeitwert";
            drCol["ColumnType"] = "DATETIME";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            // The DATETIME and UNIQUEIDENTIFIER columns carry ColumnLength 0, while the INT key
            // carries 10.
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "rowguIDchanged";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            return dsTables;
        } //end of Table defintion of sql server schema
    }
}
