/*
 * Builds read queries for tblProHpPHKat, whose rows link tblProHp entries to tblPHKat categories,
 * and describes that table as a DataSet. Both query builders take their column list from
 * fktGetTableDef. They reach tblProto through tblProHp so that rows can be filtered by protocol or
 * by AufGw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace renviNo
{
    public static class chk_tblProHpPHKat
    {
        /// <summary>
        /// A param carrying Data_ID limits rows to that protocol; otherwise addAufGwWhere decides
        /// whether the AufGw filter is added. With neither, no WHERE clause is written.
        /// </summary>
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            object i_ID_Proto = null;
            string i_DataIdTyp = null;
            if (param != null)
            {
                i_ID_Proto = param.Data_ID;
                i_DataIdTyp = param.DataIdTyp;
            }

            DataSet dsTableDef = fktGetTableDef();
            List<string> listColumnsFin = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                listColumnsFin = new List<string> { };
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string key = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // No column is excluded here, unlike the tblProHp builder, so every defined
                    // column is selected once.
                    if (listColumnsFin.Contains(key) == false) { listColumnsFin.Add(key); }
                }
            }

            string strSQl = "Select tblProHpPHKat." + String.Join(", tblProHpPHKat.", listColumnsFin);
            strSQl = (strSQl ?? "");
            strSQl += " from tblProHpPHKat ";
            // Outer joins keep link rows whose entry or protocol is missing. A WHERE on ID_Proto
            // still drops those rows, because that column is NULL for them.
            strSQl += " left outer join tblProHp on ID_ProHp = ProHp_ID ";
            strSQl += " left outer join tblProto on ID_Proto = Proto_ID ";
            if (i_ID_Proto != null)
            {
                // Invariant formatting keeps the id a plain integer literal. A Data_ID that can't
                // be converted to a long throws here.
                strSQl += " where ID_Proto = " + Convert.ToInt64(i_ID_Proto, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            else if (addAufGwWhere)
            {
                strSQl += " where AufGw_ID = " + eeAufGwPlaceholder;
            }
            return strSQl;
        }

        /// <summary>
        /// Builds the same SELECT as fktGetSqlQuery, but param is ignored, so only the AufGw filter
        /// can be applied.
        /// </summary>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSQl = "";

            DataSet dsTableDef = fktGetTableDef();
            List<string> listColumnsFin = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                listColumnsFin = new List<string> { };
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string key = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (listColumnsFin.Contains(key) == false) { listColumnsFin.Add(key); }
                }
            }

            strSQl = "Select tblProHpPHKat." + String.Join(", tblProHpPHKat.", listColumnsFin);
            strSQl = (strSQl ?? "");
            strSQl += " from tblProHpPHKat ";
            strSQl += " left outer join tblProHp on ID_ProHp = ProHp_ID ";
            strSQl += " left outer join tblProto on ID_Proto = Proto_ID   ";
            if (addAufGwWhere)
            {
                strSQl += " where AufGw_ID = " + eeAufGwPlaceholder;
            }
            return strSQl;
        }

        /// <summary>
        /// Describes the link table as one Tab row, three Col rows and two Ref rows, each tied to
        /// the Tab row through its ID_Tables. The flag texts are written in upper case here.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            DataRow dr;
            dr = dsTableDef.Tables["Tab"].NewRow();
            dr["TableName"] = "tblProHpPHKat";
            dsTableDef.Tables["Tab"].Rows.Add(dr);
            DataRow drInTab = dr;

            DataRow dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            // The primary key column is named ID_PHHKa and has auto-increment start 1 and step 1.
            dc["ColumnName"] = "ID_PHHKa";
            dc["isPK"] = "TRUE";
            dc["PKname"] = "PK_tblProHpPHKat";
            dc["ColumnType"] = "INT";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 10;
            dc["isNullable"] = "FALSE";
            dc["AutoIncStart"] = 1;
            dc["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(dc);
            DataRow drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "ProHp_ID";
            dc["ColumnType"] = "INT";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 10;
            dc["isNullable"] = "FALSE";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "PHKat_ID";
            dc["ColumnType"] = "INT";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 10;
            dc["isNullable"] = "FALSE";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;

            DataRow drRef;
            // The foreign keys go to tblPHKat.ID_PHKat and tblProHp.ID_ProHp, matching
            // eeListReferenceTables.
            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drInTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblPHKat_tblProHpPHKat";
            drRef["ColumnName"] = "PHKat_ID";
            drRef["RefTableName"] = "tblPHKat";
            drRef["RefColumnName"] = "ID_PHKat";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);
            DataRow drRefInTab = drRef;
            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drInTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblProHp_tblProHpPHKat";
            drRef["ColumnName"] = "ProHp_ID";
            drRef["RefTableName"] = "tblProHp";
            drRef["RefColumnName"] = "ID_ProHp";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);
            drRefInTab = drRef;
            return dsTableDef;
        }
        public static List<string> eeListReferenceTables = new List<string> { "tblPHKat", "tblProHp" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
