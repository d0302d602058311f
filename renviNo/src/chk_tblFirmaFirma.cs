/*
 * Describes tblFirmaFirma, which pairs two companies, Firma_ID and Firma_ID_sub, optionally within
 * one order trade and category, and builds SELECT statements for it. Both query builders take the
 * table's own columns from fktGetTableDef. They add the names of both companies, the category name
 * and index, and a composed order text, joining tblFirma twice under the aliases f and fSub. By
 * default the filter keeps the rows of the order trade named by eeAufGwPlaceholder together with
 * rows that have no order trade. The identity key starts at 461000000.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblFirmaFirma
    {
        /// <summary>
        /// Liefert den string für select.
        /// </summary>
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strT = "";
            DataSet dsColumns = fktGetTableDef();
            // Only a missing "Col" table leaves the "*" fallback.
            List<string> cols = new List<string> { "*" };
            if (dsColumns.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int iCol = 0; iCol < dsColumns.Tables["Col"].Rows.Count; iCol++)
                {
                    // Column names come in definition order, and duplicates are skipped.
                    string strColumnName = dsColumns.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!cols.Contains(strColumnName)) cols.Add(strColumnName);
                }
            }
            // With the six defined columns this gives "Select tblFirmaFirma.ID_FirFi,
            // tblFirmaFirma.AufGw_ID, tblFirmaFirma.Firma_ID, …", ending with isAllianceLink.
            strT = "Select tblFirmaFirma." + string.Join(", tblFirmaFirma.", cols);
            // The two tblFirma aliases keep the names apart: f follows Firma_ID and fSub follows
            // Firma_ID_sub. The nested two-argument CONCAT escapes produce AuftragNr - GewerkeNr
            // (Vorhaben - Beschreibung), for example "A7 - G3 (Halle - Dach)".
            strT += " ,f.Name as Firma , fSub.Name as SubFirma, tblFiKat.Bezeichnung as FirmaKateg, tblFiKat.IndexIntern as FirmaKategIndex  " +                ",{fn CONCAT (a.AuftragNr,{fn CONCAT (' - ',{fn CONCAT (g.GewerkeNr,{fn CONCAT (' (',{ fn CONCAT (a.Vorhaben,{ fn CONCAT (' - ',{fn CONCAT (g.Beschreibung,')')})})})})})})} as Auftrag ";


            strT += " from tblFirmaFirma "; // hier kommt das join for Vorhaben, Auftrag, Gewerk

            // All joins are left outer, so rows without a category or an order trade stay in the
            // result with null names; both of those columns are nullable. tblAuftr and tblGwerk
            // are reached through the order trade alias ag, not directly from tblFirmaFirma.
            strT += "left outer join tblFiKat on ID_FiKat = tblFirmaFirma.FiKat_ID " +
                " left outer join tblFirma f on f.ID_Firma = tblFirmaFirma.Firma_ID " +
                " left outer join tblFirma fSub on fSub.ID_Firma = tblFirmaFirma.Firma_ID_sub " +
                " left outer join tblAuftrGwerk ag on ag.ID_AufGw = tblFirmaFirma.AufGw_ID " +
                " left outer join tblAuftr a on a.ID_Auftr = ag.Auftr_ID " +
                " left outer join tblGwerk g on g.ID_Gwerk = ag.Gwerk_ID ";

            // Rows whose AufGw_ID equals the bound parameter pass, and so do rows with a null
            // AufGw_ID. Links not tied to any order trade therefore appear next to those of the
            // given one. With false, no filter is added.
            strT += (addAufGwWhere ? " where tblFirmaFirma.AufGw_ID = " + eeAufGwPlaceholder + " " +
                " or AufGw_ID is null " : "");

            return strT;

        }//Funktion



        /// <summary>
        /// Liefert den string für select.
        /// </summary>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strT = "";
            // Builds the same statement as fktGetSqlQuery, including both company aliases and the
            // same filter.
            DataSet dsColumns = fktGetTableDef();
            List<string> cols = new List<string> { "*" };
            if (dsColumns.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int iCol = 0; iCol < dsColumns.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColumnName = dsColumns.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!cols.Contains(strColumnName)) cols.Add(strColumnName);
                }
            }
            strT = "Select tblFirmaFirma." + string.Join(", tblFirmaFirma.", cols);
            strT += " ,f.Name as Firma , fSub.Name as SubFirma, tblFiKat.Bezeichnung as FirmaKateg, tblFiKat.IndexIntern as FirmaKategIndex  " +
                ",{fn CONCAT (a.AuftragNr,{fn CONCAT (' - ',{fn CONCAT (g.GewerkeNr,{fn CONCAT (' (',{ fn CONCAT (a.Vorhaben,{ fn CONCAT (' - ',{fn CONCAT (g.Beschreibung,')')})})})})})})} as Auftrag ";


            strT += " from tblFirmaFirma "; // hier kommt das join for Vorhaben, Auftrag, Gewerk

            strT += "left outer join tblFiKat on ID_FiKat = tblFirmaFirma.FiKat_ID " +
                " left outer join tblFirma f on f.ID_Firma = tblFirmaFirma.Firma_ID " +
                " left outer join tblFirma fSub on fSub.ID_Firma = tblFirmaFirma.Firma_ID_sub " +
                " left outer join tblAuftrGwerk ag on ag.ID_AufGw = tblFirmaFirma.AufGw_ID " +
                " left outer join tblAuftr a on a.ID_Auftr = ag.Auftr_ID " +
                " left outer join tblGwerk g on g.ID_Gwerk = ag.Gwerk_ID ";

            strT += (addAufGwWhere ? " where tblFirmaFirma.AufGw_ID = " + eeAufGwPlaceholder + " " +
                " or AufGw_ID is null " : "");

            return strT;

        }//Funktion

        /// <summary>
        /// Alle Columns der Tabelle tblFirmaFirma
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            // All column and reference rows below copy ID_Tables from this "Tab" row.
            DataRow drWrk = ds.Tables["Tab"].NewRow();
            drWrk["TableName"] = "tblFirmaFirma";
            ds.Tables["Tab"].Rows.Add(drWrk);


            //Column tblFirmaFirma.ID_FirFi:INT isPK:True isNullable:False isUnique:False 
            DataRow drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_FirFi";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblFirmaFirma";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // Identity values begin at 461000000 and step by 1, so the first three rows get
            // 461000000, 461000001 and 461000002.
            drCol["AutoIncStart"] = 461000000;
            drCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drCol);


            //Column tblFirmaFirma.AufGw_ID:INT isPK:False isNullable:True isUnique:False 
            drCol = ds.Tables["Col"].NewRow();
            // AufGw_ID is nullable. The "is null" branch of the filter and the left join on ag
            // both depend on that.
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);


            //Column tblFirmaFirma.Firma_ID:INT isPK: isNullable:False isUnique:False 
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Firma_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drCol);


            //Column tblFirmaFirma.Firma_ID_sub:INT isPK: isNullable:False isUnique:False 
            drCol = ds.Tables["Col"].NewRow();
            // Firma_ID_sub is a second reference to tblFirma and, like Firma_ID, is declared not
            // nullable.
            drCol["ColumnName"] = "Firma_ID_sub";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drCol);


            //Column tblFirmaFirma.FiKat_ID:INT isPK:False isNullable:True isUnique:False 
            drCol = ds.Tables["Col"].NewRow();
            // FiKat_ID is nullable, so a pair of companies may exist without a category, and
            // FirmaKateg is then null in the query.
            drCol["ColumnName"] = "FiKat_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);


            //Column tblFirmaFirma.isAllianceLink:BIT isPK: isNullable:True isUnique:False 
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "isAllianceLink";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            // The default is stored as SQL expression text, so the value is (0) for an unset flag.
            drCol["DefaultValue"] = "(0)";
            ds.Tables["Col"].Rows.Add(drCol);


            // Add Constraint
            //Referenz auf tblAuftrGwerk
            DataRow drRefT = ds.Tables["Ref"].NewRow();
            drRefT["Tables_ID"] = drWrk["ID_Tables"];
            drRefT["ConstraintName"] = "FK_tblFirmaFirma_tblAuftrGwerk";
            drRefT["ColumnName"] = "AufGw_ID";
            drRefT["RefTableName"] = "tblAuftrGwerk";
            drRefT["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(drRefT);

            //Referenz auf tblFirma
            drRefT = ds.Tables["Ref"].NewRow();
            drRefT["Tables_ID"] = drWrk["ID_Tables"];
            // tblFirma is referenced twice, so its two Ref rows carry different constraint names:
            // one for Firma_ID and one for Firma_ID_sub.
            drRefT["ConstraintName"] = "FK_tblFirmaFirma_tblFirma1";
            drRefT["ColumnName"] = "Firma_ID";
            drRefT["RefTableName"] = "tblFirma";
            drRefT["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(drRefT);

            //Referenz auf tblFiKat
            drRefT = ds.Tables["Ref"].NewRow();
            drRefT["Tables_ID"] = drWrk["ID_Tables"];
            drRefT["ConstraintName"] = "FK_tblFirmaFirma_tblFiKat";
            drRefT["ColumnName"] = "FiKat_ID";
            drRefT["RefTableName"] = "tblFiKat";
            drRefT["RefColumnName"] = "ID_FiKat";
            ds.Tables["Ref"].Rows.Add(drRefT);

            //Referenz auf tblFirma
            drRefT = ds.Tables["Ref"].NewRow();
            drRefT["Tables_ID"] = drWrk["ID_Tables"];
            drRefT["ConstraintName"] = "FK_tblFirmaFirma_tblFirma2";
            drRefT["ColumnName"] = "Firma_ID_sub";
            drRefT["RefTableName"] = "tblFirma";
            drRefT["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(drRefT);


            return ds;
        }

        /// <summary>
        /// Liste der vom JSON-Dokument referenzierten Tabellen
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk", "tblFirma", "tblFiKat" };
        /// <summary>
        /// Parameter name that both query builders place into the filter; a value must be bound to
        /// it before the statement runs.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;

        /// <summary>
        /// Beschreibung der Table Columns wenn das JSON-Dokument ein Column-Array enthält
        /// </summary>
        public static string eeColumnDefinition = null;
    }
}
