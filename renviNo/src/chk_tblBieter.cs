/*
 * Builds the SQL text and the in-memory table definition for the bidder table tblBieter. Both
 * query builders first call fktGetTableDef and turn its Col rows into a qualified select list.
 * fktGetSqlQuery wraps that list in a T-SQL batch. The batch fills two temp tables and adds the
 * latest login-message date and the latest 'PD-B-34' upload per bidder. fktGetAlternateSqlQuery
 * returns only the plain joined select. Neither method runs SQL: the returned text still contains
 * eeAufGwPlaceholder, and whoever executes it must supply that value.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblBieter
    {
        /// <summary>
        /// Names the same three tables that appear as RefTableName in the Ref rows built by
        /// fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblPerso", "tblFirma", "tblVerEi"};
        /// <summary>
        /// Emitted literally into the SQL text. It is a mutable static, so reassigning it changes
        /// the text that every later call to both query builders produces.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        #region SqlQueries

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string xSql = "";


            // Every call rebuilds the whole definition DataSet, so the select list always follows
            // the current column rows in fktGetTableDef.
            DataSet tbDef = fktGetTableDef();

            // "*" is the fallback for a definition with no Col table. If a Col table exists, the
            // list is rebuilt from its rows in row order.
            List<string> xListCol = new List<string>() { "*" };

            if (tbDef.Tables.Contains("Col"))
            {
                xListCol = new List<string>();
                for (int ii = 0; ii < tbDef.Tables["Col"].Rows.Count; ii++)
                {
                    string col = tbDef.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    // Keeps the first occurrence of each name, so a column defined twice appears
                    // once in the select. Example: ID_Bieter, VerEi_ID, ID_Bieter gives ID_Bieter,
                    // VerEi_ID.
                    if (!xListCol.Contains(col))
                        xListCol.Add(col);
                }
            }

            // Any #tmpLogMs or #tmpOffer left on the same connection is dropped before SELECT
            // INTO, because SELECT INTO fails when its target table already exists. #tmpLogMs
            // collects login messages of persons who bid in an allotment unit of this AufGw_ID.
            xSql = "DECLARE @AufGw int " +
                   " SET @AufGw = " + eeAufGwPlaceholder + "  " +
                   " IF OBJECT_ID(N'tempdb..#tmpLogMs', N'U') IS NOT NULL drop table #tmpLogMs; " +
                   " IF OBJECT_ID(N'tempdb..#tmpOffer', N'U') IS NOT NULL drop table #tmpOffer;  "+
                   "  select ID_Login, tblLogin.Perso_ID, ID_LoMsg, tblLoginMsges.Datum into #tmpLogMs " +
                   " from tblLogin " +
                   " join tblLoginMsges on ID_Login = Login_ID " +
                   " join tblPerso on ID_Perso = tblLogin.Perso_ID " +
                   " join tblBieter on tblBieter.Perso_ID = ID_Perso " +
                   " join tblVerEi on ID_VerEi = VerEi_ID " +
                   " where AufGw_ID = @AufGw " +
                   " order by datum desc ";



            // #tmpOffer holds the tblDvCon rows with KenZi_ID 'PD-B-34' for this AufGw_ID. A
            // document linked to two units through tblDvConVerEi yields two rows, one for each
            // VerEi_ID.
            xSql += " select tblDvCon.ID_DvCon " +
                    ",tblDvCon.Zusatztext" +
                    ", tblDvCon.Bezeichnung" +
                    ",tblDvCon.Revision" +
                    ", tblDvCon.KenZi_ID " +
                    " ,tblDvCon.Perso_ID" +
                    ", tblPerso.Firma_ID" +
                    ", tblDvConVerEi.VerEi_ID" +
                    ",tblDvCon.Datum " +
                    " into #tmpOffer " +
                    " from tblDvCon " +
                    " join tblDvConVerEi on tblDvCon.ID_DvCon = tblDvConVerEi.DvCon_ID " +
                    " join tblPerso on ID_Perso = tblDvCon.Perso_ID " +
                    " where KenZi_ID = 'PD-B-34' and tblDvCon.AufGw_ID = @AufGw " +
                    " order by tblDvCon.Datum ";

            // Prefixes each column with the table name. Example: [ID_Bieter, VerEi_ID] becomes
            // "Select tblBieter.ID_Bieter, tblBieter.VerEi_ID".
            xSql += "Select tblBieter." + string.Join(", tblBieter.", xListCol);


            // DBPerson is built with +, so it is NULL when no tblPerso row matches under SQL
            // Server's default null concatenation.
            xSql += " ,tblVerEi.VeNr,tblVerEi.Bezeichnung as VE, AufGw_ID, " +
                        " tblFirma.[Name] as DBFirma, " +
                        "tblPerso.[Name] + ', ' + tblPerso.Vorname as DBPerson ";
            // Picks the newest login-message date for the bidder's person. It stays NULL when
            // #tmpLogMs has no row for that person.
            xSql += " ,(select top 1 Datum from #tmpLogMs where #tmpLogMs.Perso_ID = ID_Perso order by #tmpLogMs.Datum desc) as DateLoginSend, ";
            // The two subqueries match on both person and unit. DatUplAngbt receives the date of
            // the newest matching upload, and conIdAngbt receives its ID_DvCon.
            xSql += " (select top 1 #tmpOffer.Datum " +
                        " from #tmpOffer " +
                        " where KenZi_ID = 'PD-B-34' and #tmpOffer.Perso_ID = tblBieter.Perso_ID and #tmpOffer.VerEi_ID = tblBieter.VerEi_ID " +
                        " order by #tmpOffer.Datum desc) as DatUplAngbt, " +
                    " (select top 1 #tmpOffer.ID_DvCon " +
                        " from #tmpOffer " +
                        " where KenZi_ID = 'PD-B-34' and #tmpOffer.Perso_ID = tblBieter.Perso_ID and #tmpOffer.VerEi_ID = tblBieter.VerEi_ID " +
                        " order by #tmpOffer.Datum desc) as conIdAngbt ";
            xSql += " from tblBieter ";

            // The inner join to tblVerEi drops bidders whose nullable VerEi_ID has no match. The
            // left joins keep bidders that have no company or person.
            xSql += "join tblVerEi on ID_VerEi = VerEi_ID " +
                     " left join tblFirma on ID_Firma = Firma_ID " +
                     " left join tblPerso on ID_Perso = Perso_ID ";

            // Without this filter the main select returns bidders of every AufGw_ID. The temp
            // tables are still filtered by @AufGw, so the date columns can only be filled for rows
            // of that one AufGw_ID, and the placeholder still needs a value.
            if (addAufGwWhere)
            {
                xSql += " where AufGw_ID = @AufGw ";
            }

            // Drops both temp tables at the end of the batch, so a later run on the same
            // connection starts without them.
            xSql += " IF OBJECT_ID(N'tempdb..#tmpLogMs', N'U') IS NOT NULL drop table #tmpLogMs; " +
                    " IF OBJECT_ID(N'tempdb..#tmpOffer', N'U') IS NOT NULL drop table #tmpOffer; ";

            return xSql;


        }

        /// <summary>
        /// Same select list, columns and joins as fktGetSqlQuery, but with no temp tables and no
        /// date or offer columns. The filter compares AufGw_ID to the placeholder directly rather
        /// than through a declared variable.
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



            xSql = "Select tblBieter." + string.Join(", tblBieter.", xListCol);


            xSql += " ,tblVerEi.VeNr,tblVerEi.Bezeichnung as VE, AufGw_ID, " +
                        " tblFirma.[Name] as DBFirma, " +
                        "tblPerso.[Name] + ', ' + tblPerso.Vorname as DBPerson ";
            xSql += " from tblBieter ";

            xSql += "join tblVerEi on ID_VerEi = VerEi_ID " +
                     " left join tblFirma on ID_Firma = Firma_ID " +
                     " left join tblPerso on ID_Perso = Perso_ID ";

            if (addAufGwWhere)
            {
                xSql += " where AufGw_ID = " + eeAufGwPlaceholder;
            }

            return xSql;


        }
        #endregion SqlQueries

        #region TableDefinition
        /// <summary>
        /// Creates an empty definition DataSet and fills it with one Tab row, one Col row per
        /// column and one Ref row per foreign key. The order of the Col rows sets the column order
        /// in both selects.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            DataRow drTable;

            // Only one Tab row is added, and every Col and Ref row copies its ID_Tables value into
            // Tables_ID.
            drTable = dsTableDef.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblBieter";
            dsTableDef.Tables["Tab"].Rows.Add(drTable);

            DataRow drCol;



            // Only the key column sets isPK, PKname and the AutoIncStart/AutoInc pair. Every other
            // column leaves those fields unset.
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_Bieter";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblBieter";
            drCol["ColumnType"] = "INT";
            // ID_Tables is read only after the Tab row has been added to its table.
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "VerEi_ID";

            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Firma";

            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            // Unlike the INT columns, which carry length 10, VARCHAR and DATETIME columns carry
            // length 0 here.
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Firma_ID";

            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Ansprechpartner";

            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID";

            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Telefon";

            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Email";

            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Strasse";

            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "PLZ";

            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Ort";

            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Erstkontakt";

            drCol["ColumnType"] = "DATETIME";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Akzeptiert";

            drCol["ColumnType"] = "DATETIME";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Abgelehnt";

            drCol["ColumnType"] = "DATETIME";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bemerkung";

            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow();

            // istAktiv is the only column that is not nullable apart from the key. It is also the
            // only one with a DefaultValue, which is stored as the SQL default expression text
            // "((1))".
            drCol["ColumnName"] = "istAktiv";

            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "((1))";
            dsTableDef.Tables["Col"].Rows.Add(drCol);






            // Each Ref row pairs a local column with the key column of the table it refers to. The
            // three rows cover Perso_ID, Firma_ID and VerEi_ID.
            DataRow drRef;
            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblPerso_tblBidder";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblFirma_tblBidder";
            drRef["ColumnName"] = "Firma_ID";
            drRef["RefTableName"] = "tblFirma";
            drRef["RefColumnName"] = "ID_Firma";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblVerEi_tblBidder";
            drRef["ColumnName"] = "VerEi_ID";
            drRef["RefTableName"] = "tblVerEi";
            drRef["RefColumnName"] = "ID_VerEi";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);





            return dsTableDef;

        }

        #endregion TableDefinition

    }
}
