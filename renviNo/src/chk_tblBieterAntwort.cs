/*
 * Builds the SQL text and table definition for bidder answers in tblBieterAntwort. Both query
 * builders derive their select list from the Col rows of fktGetTableDef. They join the answering
 * person, that person's company, the question it answers, and the question's allotment unit. The
 * two builders produce identical text. Neither executes SQL, and the AufGw placeholder is left in
 * the text for the caller to supply.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblBieterAntwort
    {


        /// <summary>
        /// Lists the two tables that the Ref rows in fktGetTableDef point to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblPerso", "tblBieterFrage"};
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        #region SqlQueries

        /// <summary>
        /// Joins through tblBieterFrage to reach tblVerEi, because the answer table has no VerEi_ID
        /// column of its own. AufGw_ID is therefore only reachable through the question's unit.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string xSql = "";


            DataSet tbDef = fktGetTableDef();

            // Same select-list derivation as the other definitions. It falls back to "*" without a
            // Col table and drops duplicate names, keeping the first one.
            List<string> xListCol = new List<string>() { "*" };

            if (tbDef.Tables.Contains("Col"))
            {
                xListCol = new List<string>();
                for (int ii = 0; ii < tbDef.Tables["Col"].Rows.Count; ii++)
                {
                    string col = tbDef.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!xListCol.Contains(col))
                        xListCol.Add(col);
                }
            }

            // Example: [ID_BieAw, BieFr_ID] becomes "Select tblBieterAntwort.ID_BieAw,
            // tblBieterAntwort.BieFr_ID".
            xSql = "Select tblBieterAntwort." + string.Join(", tblBieterAntwort.", xListCol);


            xSql += " , tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma " +
                    " , tblVerEi.VeNr, tblVerEi.Bezeichnung as Vergabeeinheit, AufGw_ID ";
            xSql += " from tblBieterAntwort ";

            // All four joins are inner joins. An answer is left out if its person has no matching
            // company, or if its question has no matching unit.
            xSql += " join tblPerso on ID_Perso = Perso_ID " +
                          " join tblFirma on ID_Firma = Firma_ID " +
                          " join tblBieterFrage on ID_BieFr = tblBieterAntwort.BieFr_ID " +
                          " join tblVerEi on ID_VerEi = VerEi_ID ";

            // When false, the answers of every AufGw_ID are returned and the text contains no
            // placeholder.
            if (addAufGwWhere)
            {
                xSql += " where AufGw_ID = " + eeAufGwPlaceholder;
            }


            return xSql;


        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string xSql = "";


            DataSet tbDef = fktGetTableDef();

            List<string> xListCol = new List<string>() { "*" };

            if (tbDef.Tables.Contains("Col"))
            {
                xListCol = new List<string>();
                for (int ii = 0; ii < tbDef.Tables["Col"].Rows.Count; ii++)
                {
                    string col = tbDef.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!xListCol.Contains(col))
                        xListCol.Add(col);
                }
            }

            xSql = "Select tblBieterAntwort." + string.Join(", tblBieterAntwort.", xListCol);


            xSql += " , tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma " +
                    " , tblVerEi.VeNr, tblVerEi.Bezeichnung as Vergabeeinheit, AufGw_ID ";
            xSql += " from tblBieterAntwort ";

            xSql += " join tblPerso on ID_Perso = Perso_ID " +
                          " join tblFirma on ID_Firma = Firma_ID " +
                          " join tblBieterFrage on ID_BieFr = tblBieterAntwort.BieFr_ID " +
                          " join tblVerEi on ID_VerEi = VerEi_ID ";

            if (addAufGwWhere)
            {
                xSql += " where AufGw_ID = " + eeAufGwPlaceholder;
            }


            return xSql;


        }

        #endregion SqlQueries

        #region TableDefinition
        /// <summary>
        /// Describes the five columns and two foreign keys of tblBieterAntwort. Every column except
        /// Antwort is marked not nullable.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            DataRow drTable;

            drTable = dsTableDef.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblBieterAntwort";
            dsTableDef.Tables["Tab"].Rows.Add(drTable);
            DataRow drCol;

            // Only the key column sets isPK, PKname and the AutoIncStart/AutoInc pair.
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_BieAw";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblBieterAntwort";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BieFr_ID";

            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID";

            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            // Datum is typed SMALLDATETIME and carries length 0, like the other non-INT columns.
            drCol["ColumnName"] = "Datum";

            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Antwort";

            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);

            // The foreign keys cover Perso_ID and BieFr_ID. These match the tables in
            // eeListReferenceTables.
            DataRow drRef;
            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblPerso_tblBieterAntwort";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBieterFrage_tblBieterAntwort";
            drRef["ColumnName"] = "BieFr_ID";
            drRef["RefTableName"] = "tblBieterFrage";
            drRef["RefColumnName"] = "ID_BieFr";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);




            return dsTableDef;

        }

        #endregion TableDefinition

    }
}
