/*
 * Builds the SQL text and table definition for bidder questions in tblBieterFrage. Both query
 * builders derive the select list from the Col rows of fktGetTableDef. They join the asking
 * person, that person's company, and the question's allotment unit. They optionally filter by the
 * AufGw placeholder, which the caller must supply. The two builders return the same text.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblBieterFrage
    {
        /// <summary>
        /// Matches the RefTableName values of the two Ref rows built in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblPerso", "tblVerEi"};
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        #region SqlQueries

        /// <summary>
        /// Returns a single SELECT statement. Name and Vorname come from the person who asked the
        /// question, and Firma is that person's company.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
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

            // The select-list derivation falls back to "*" without a Col table and removes
            // duplicate column names. Example: [ID_BieFr, VerEi_ID] becomes "Select
            // tblBieterFrage.ID_BieFr, tblBieterFrage.VerEi_ID".
            xSql = "Select tblBieterFrage." + string.Join(", tblBieterFrage.", xListCol);

            xSql += " , tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma " +
                    " ,tblVerEi.VeNr, tblVerEi.Bezeichnung as Vergabeeinheit, AufGw_ID ";
            xSql += " from tblBieterFrage ";

            // Uses only inner joins, so a question is left out when its person, that person's
            // company, or its unit has no match.
            xSql += " join tblPerso on ID_Perso = Perso_ID " +
                          " join tblFirma on ID_Firma = Firma_ID " +
                          " join tblVerEi on ID_VerEi = VerEi_ID ";


            // When false, the questions of every AufGw_ID are returned and the placeholder does
            // not appear.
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

            xSql = "Select tblBieterFrage." + string.Join(", tblBieterFrage.", xListCol);

            xSql += " , tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma " +
                    " ,tblVerEi.VeNr, tblVerEi.Bezeichnung as Vergabeeinheit, AufGw_ID ";
            xSql += " from tblBieterFrage ";

            xSql += " join tblPerso on ID_Perso = Perso_ID " +
                          " join tblFirma on ID_Firma = Firma_ID " +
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
        /// Describes the five columns and two foreign keys of tblBieterFrage. Frage is the only
        /// nullable column.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            DataRow drTable;

            drTable = dsTableDef.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblBieterFrage";
            dsTableDef.Tables["Tab"].Rows.Add(drTable);
            DataRow drCol;

            // Only the key column sets isPK, PKname and the AutoIncStart/AutoInc pair.
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_BieFr";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblBieterFrage";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            // VerEi_ID is not nullable here, while the same column in the bidder definition is
            // nullable.
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "VerEi_ID";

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
            drCol["ColumnName"] = "Datum";

            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Frage";

            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);

            // The foreign keys cover Perso_ID and VerEi_ID.
            DataRow drRef;
            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblPerso_tblBieterFrage";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblVerEi_tblBieterFrage";
            drRef["ColumnName"] = "VerEi_ID";
            drRef["RefTableName"] = "tblVerEi";
            drRef["RefColumnName"] = "ID_VerEi";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);




            return dsTableDef;

        }

        #endregion TableDefinition

    }
}
