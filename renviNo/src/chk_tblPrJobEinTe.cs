/*
 * Describes the link table tblPrJobEinTe as data and builds a select statement from it.
 * fktGetTableDef fills a new definition DataSet with the table row, four columns and two foreign
 * keys. Both query builders read only the ColumnName values of the Col rows, in the order they
 * were added. Neither builder adds a where clause, whatever addAufGwWhere is.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblPrJobEinTe
    {

        /// <summary>
        /// erstellt den Select-Teil einer SQL-Query.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            string sqlQuery_return = "";
            DataSet dsDef = fktGetTableDef();

            // The "*" fallback is never used here, because fktGetTableDef always fills a Col
            // table.
            List<string> lstAttributNames = new List<string> { "*" };
            if (dsDef.Tables.Contains("Col"))
            {
                lstAttributNames = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstAttributNames.Contains(colName)) lstAttributNames.Add(colName);
                }
            }

            // The four names yield "Select tblPrJobEinTe.PrJob_ID, tblPrJobEinTe.EinTe_ID,
            // tblPrJobEinTe.AnzGedruckt, tblPrJobEinTe.AnzFehldruck from tblPrJobEinTe ", and
            // nothing is appended after the table name.
            sqlQuery_return =
                "Select tblPrJobEinTe."
                + string.Join(", tblPrJobEinTe.", lstAttributNames)
           ;

            sqlQuery_return = sqlQuery_return ?? "";
            sqlQuery_return += "" + " from tblPrJobEinTe "
               ;

            sqlQuery_return = sqlQuery_return ?? "";
            return sqlQuery_return;

        }

        /// <summary>
        /// erstellt den Select-Teil einer SQL-Query.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            // Returns the same string as fktGetSqlQuery. Neither argument changes the result.
            string sqlQuery_return = "";
            DataSet dsDef = fktGetTableDef();

            List<string> lstAttributNames = new List<string> { "*" };
            if (dsDef.Tables.Contains("Col"))
            {
                lstAttributNames = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstAttributNames.Contains(colName)) lstAttributNames.Add(colName);
                }
            }

            sqlQuery_return =
                "Select tblPrJobEinTe."
                + string.Join(", tblPrJobEinTe.", lstAttributNames)
           ;

            sqlQuery_return = sqlQuery_return ?? "";
            sqlQuery_return += "" + " from tblPrJobEinTe "
               ;

            sqlQuery_return = sqlQuery_return ?? "";
            return sqlQuery_return;

        }


        /// <summary>
        /// Lists the two tables that the Ref rows point to, written out separately from those rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblEinTe", "tblPrJob"
        };

        /// <summary>
        /// gibt einen leeren DataSet mit der entsprechenden Tabellenstruktur zurück
        /// </summary>
        public static DataSet fktGetTableDef()
        {

            DataSet dsReturn = new zClassDsEmptyTableDef();
            DataRow tblTab = dsReturn.Tables["Tab"].NewRow();
            tblTab["TableName"] = "tblPrJobEinTe";
            dsReturn.Tables["Tab"].Rows.Add(tblTab);
            DataRow tblCol = dsReturn.Tables["Col"].NewRow();
            // Both PrJob_ID and EinTe_ID are marked as key under the same name PK_tblPrJobEinTe,
            // so the key is the pair. Neither sets AutoIncStart or AutoInc, so both values come
            // from the referenced rows.
            tblCol["ColumnName"] = "PrJob_ID";
            tblCol["isPK"] = "True";
            tblCol["PKname"] = "PK_tblPrJobEinTe";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "False";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "EinTe_ID";
            tblCol["isPK"] = "True";
            tblCol["PKname"] = "PK_tblPrJobEinTe";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "False";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            // The two SMALLINT count columns are nullable, have length 0 and set no default.
            tblCol["ColumnName"] = "AnzGedruckt";
            tblCol["ColumnType"] = "SMALLINT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 0;
            tblCol["isNullable"] = "True";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "AnzFehldruck";
            tblCol["ColumnType"] = "SMALLINT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 0;
            tblCol["isNullable"] = "True";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            // Each key column is also a foreign key: EinTe_ID refers to tblEinTe.ID_EinTe, and
            // PrJob_ID refers to tblPrJob.ID_PrJob, the key defined in chk_tblPrJob.
            DataRow tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            tblRef["ConstraintName"] = "FK_tblPrJobEinTe_tblEinTe";
            tblRef["ColumnName"] = "EinTe_ID";
            tblRef["RefTableName"] = "tblEinTe";
            tblRef["RefColumnName"] = "ID_EinTe";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);
            tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            tblRef["ConstraintName"] = "FK_tblPrJobEinTe_tblPrJob";
            tblRef["ColumnName"] = "PrJob_ID";
            tblRef["RefTableName"] = "tblPrJob";
            tblRef["RefColumnName"] = "ID_PrJob";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);

            return dsReturn;
        }

        /// <summary>
        /// Same placeholder name as in chk_tblPrJob, though neither query in this class has a where
        /// clause.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }

}
