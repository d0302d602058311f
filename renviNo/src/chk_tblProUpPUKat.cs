/*
 * Describes and queries the tblProUpPUKat link table, which joins subitems to categories.
 * fktGetTableDef builds the three-column schema with two foreign keys. Both query builders return
 * the same select over all schema columns, reaching through tblProUp, tblProHp and tblProto so
 * that rows can be filtered by AufGw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using renviNo;

namespace renviNo
{
    public static class chk_tblProUpPUKat
    {
        /// <summary>
        /// These match the two foreign-key targets in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPUKat", "tblProUp" };
        public static string eeTableNameUserDescription;
        /// <summary>
        /// Verwendung in Queries, wird per Code während dem Ausführen durch die aktuelle AufGw_ID ersetzt.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Wird für die automatische Tabellenerstellung verwendet.
        /// </summary>
        public static string eeColumnDefinition;

        #region fktGetSqlQuery


        /// <summary>
        /// param is not read. The select list is taken from the "Col" rows of fktGetTableDef, or is
        /// "*" if there are none.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            string sReturn = "";
            DataSet dtsEmptyTableDef = fktGetTableDef();

            List<string> lstCols = new List<string>() { "*" };
            if (dtsEmptyTableDef.Tables.Contains("Col"))
            {
                lstCols = new List<string>();
                for (int i = 0; i < dtsEmptyTableDef.Tables["Col"].Rows.Count; i++)
                {

                    string sColName = dtsEmptyTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Unlike tblProUp, no column is excluded here, because this query has no
                    // computed Nummer.
                    if (!lstCols.Contains(sColName))
                        lstCols.Add(sColName);

                }
            }

            sReturn = "Select tblProUpPUKat." + String.Join(", tblProUpPUKat.", lstCols);
            sReturn = sReturn ?? "";

            sReturn += " from tblProUpPUKat ";
            // Left outer joins keep link rows whose subitem chain is missing. The AufGw filter
            // then removes them, because their AufGw_ID is null.
            sReturn += "left outer join tblProUp on ID_ProUp = ProUp_ID  left outer join tblProHp on ID_ProHp = ProHp_ID  left outer join tblProto on ID_Proto = Proto_ID   ";
            if (addAufGwWhere)
                sReturn += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sReturn;

        }
        #endregion fktGetSqlQuery

        #region fktGetAlternateSqlQuery
        /// <summary>
        /// Produces exactly the same text as fktGetSqlQuery; param is ignored here as well.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            string sReturn = "";
            DataSet dtsEmptyTableDef = fktGetTableDef();

            List<string> lstCols = new List<string>() { "*" };
            if (dtsEmptyTableDef.Tables.Contains("Col"))
            {
                lstCols = new List<string>();
                for (int i = 0; i < dtsEmptyTableDef.Tables["Col"].Rows.Count; i++)
                {

                    string sColName = dtsEmptyTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstCols.Contains(sColName))
                        lstCols.Add(sColName);

                }
            }



            sReturn = "Select tblProUpPUKat." + String.Join(", tblProUpPUKat.", lstCols);
            sReturn = sReturn ?? "";

            sReturn += " from tblProUpPUKat ";
            sReturn += "left outer join tblProUp on ID_ProUp = ProUp_ID  left outer join tblProHp on ID_ProHp = ProHp_ID  left outer join tblProto on ID_Proto = Proto_ID   ";
            if (addAufGwWhere)
                sReturn += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sReturn;
        }

        #endregion fktGetAlternateSqlQuery

        #region fktGetTableDef
        /// <summary>
        /// Builds a new schema description for tblProUpPUKat with the same Tab/Col/Ref layout as
        /// the other definitions.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dtsEmptyRowDef = new zClassDsEmptyTableDef();
            DataRow dtrTables;
            DataRow dtrColumns;
            DataRow dtrRefs;


            #region tables
            dtrTables = dtsEmptyRowDef.Tables["Tab"].NewRow(); dtrTables["TableName"] = "tblProUpPUKat"; dtsEmptyRowDef.Tables["Tab"].Rows.Add(dtrTables);
            #endregion tables

            #region columns
            // The primary key is an auto-increment INT that starts at 1 with step 1.
            dtrColumns = dtsEmptyRowDef.Tables["Col"].NewRow(); dtrColumns["ColumnName"] = "ID_PUUKa"; dtrColumns["isPK"] = "TRUE"; dtrColumns["PKname"] = "PK_tblProUpPUKat"; dtrColumns["ColumnType"] = "INT"; dtrColumns["Tables_ID"] = dtrTables["ID_Tables"]; dtrColumns["ColumnLength"] = 10; dtrColumns["isNullable"] = "FALSE"; dtrColumns["AutoIncStart"] = 1; dtrColumns["AutoInc"] = 1; dtsEmptyRowDef.Tables["Col"].Rows.Add(dtrColumns);
            dtrColumns = dtsEmptyRowDef.Tables["Col"].NewRow(); dtrColumns["ColumnName"] = "ProUp_ID"; dtrColumns["ColumnType"] = "INT"; dtrColumns["Tables_ID"] = dtrTables["ID_Tables"]; dtrColumns["ColumnLength"] = 10; dtrColumns["isNullable"] = "FALSE"; dtsEmptyRowDef.Tables["Col"].Rows.Add(dtrColumns);
            dtrColumns = dtsEmptyRowDef.Tables["Col"].NewRow(); dtrColumns["ColumnName"] = "PUKat_ID"; dtrColumns["ColumnType"] = "INT"; dtrColumns["Tables_ID"] = dtrTables["ID_Tables"]; dtrColumns["ColumnLength"] = 10; dtrColumns["isNullable"] = "FALSE"; dtsEmptyRowDef.Tables["Col"].Rows.Add(dtrColumns);
            #endregion columns

            #region referencing
            // Two foreign keys link the row to its category and its subitem; both columns are
            // non-nullable.
            dtrRefs = dtsEmptyRowDef.Tables["Ref"].NewRow(); dtrRefs["Tables_ID"] = dtrTables["ID_Tables"]; dtrRefs["ConstraintName"] = "FK_tblPUKat_tblProUpPUKat"; dtrRefs["ColumnName"] = "PUKat_ID"; dtrRefs["RefTableName"] = "tblPUKat"; dtrRefs["RefColumnName"] = "ID_PUKat"; dtsEmptyRowDef.Tables["Ref"].Rows.Add(dtrRefs);
            dtrRefs = dtsEmptyRowDef.Tables["Ref"].NewRow(); dtrRefs["Tables_ID"] = dtrTables["ID_Tables"]; dtrRefs["ConstraintName"] = "FK_tblProUp_tblProUpPUKat"; dtrRefs["ColumnName"] = "ProUp_ID"; dtrRefs["RefTableName"] = "tblProUp"; dtrRefs["RefColumnName"] = "ID_ProUp"; dtsEmptyRowDef.Tables["Ref"].Rows.Add(dtrRefs);
            #endregion referencing

            return dtsEmptyRowDef;

        }
        #endregion fktGetTableDef
    }
}
