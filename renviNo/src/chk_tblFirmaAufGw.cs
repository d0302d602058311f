/*
 * Describes the table tblFirmaAufGw in memory and builds SELECT statements for it. Both query
 * builders first call fktGetTableDef and take their column list from its "Col" rows, so the
 * definition decides which tblFirmaAufGw columns appear and in what order. They then add the
 * company name, a composed order text and a lock flag from joined tables. By default they append a
 * where clause on AufGw_ID that names the parameter held in eeAufGwPlaceholder. Nothing is cached:
 * each call builds a new DataSet and a new string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblFirmaAufGw
    {
        /// <summary>
        /// Liefert den string für select.
        /// </summary>
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strT = "";
            // A new definition is built on every call, and only its "Col" rows are read here.
            DataSet dsColumns = fktGetTableDef();
            // The "*" entry survives only when the DataSet has no "Col" table, which gives "Select
            // tblFirmaAufGw.*".
            List<string> cols = new List<string> { "*" };
            if (dsColumns.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int iCol = 0; iCol < dsColumns.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColumnName = dsColumns.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    // The Contains check keeps each name once, in the order of the definition
                    // rows, so a repeated ColumnName row adds no second select column.
                    if (!cols.Contains(strColumnName)) cols.Add(strColumnName);
                }
            }
            // Join puts the table prefix between names and the literal supplies it before the
            // first one. AufGw_ID, Firma_ID, Präfix and rowguid become "Select
            // tblFirmaAufGw.AufGw_ID, tblFirmaAufGw.Firma_ID, tblFirmaAufGw.Präfix,
            // tblFirmaAufGw.rowguid".
            strT = "Select tblFirmaAufGw." + string.Join(", tblFirmaAufGw.", cols);
            // The ODBC escape {fn CONCAT} takes two arguments, so the pieces are nested in pairs.
            // The result reads Bezeichnung - Vorhaben (AuftragNr) [GewerkeNr - Beschreibung], for
            // example "P1 - Halle (A7) [G3 - Dach]".
            strT += ", tblFirma.Name as Firma  , {fn CONCAT( {fn CONCAT(  {fn CONCAT({fn CONCAT(tblProje.Bezeichnung,' - ')},{fn CONCAT(tblAuftr.Vorhaben , ' (')})}  " +
                ",{fn CONCAT({fn CONCAT(tblAuftr.AuftragNr,') [')},{fn CONCAT(tblGwerk.GewerkeNr,' - ')})}  )}  ,{fn CONCAT(tblGwerk.Beschreibung,']')})} as Auftrag ";
            // The subquery only looks at messages with gesperrt = 1 for the joined company, so it
            // returns 1 when at least one exists and no row otherwise. The ordering by Datum only
            // picks which of those rows is taken, and any of them gives 1. The case turns both
            // outcomes into 1 or 0. ID_Firma comes from the joined tblFirma, so a row without a
            // matching company gets 0.
            strT += " ,(case when (select top 1 tblFiMsg.gesperrt from tblFiMsg " + "" +
                " where tblFiMsg.Firma_ID = ID_Firma" +
                " and tblFiMsg.gesperrt = 1 order by Datum desc) = 1 then 1 else 0 end) as MsgGesperrt ";
            strT += " from tblFirmaAufGw ";
            // Left outer joins keep every tblFirmaAufGw row even when a referenced company, order
            // trade, order, trade or project is missing; those names are then null. tblAuftr,
            // tblGwerk and tblProje are reached through the unqualified key columns Auftr_ID,
            // Gwerk_ID and Proje_ID of the tables joined before them.
            strT += "left outer join tblFirma on ID_Firma = Firma_ID " +
                " left outer join tblAuftrGwerk on ID_AufGw = AufGw_ID " +
                " left outer join tblAuftr on ID_Auftr = Auftr_ID " +
                " left outer join tblGwerk on ID_Gwerk = Gwerk_ID " +
                " left outer join tblProje on ID_Proje = Proje_ID ";

            // The where clause holds the parameter name, not a value, so a value must be bound to
            // it before the statement runs. With false, every row of tblFirmaAufGw is returned.
            // The field is read at call time, so changing eeAufGwPlaceholder changes the
            // statements built after that.
            strT += (addAufGwWhere ? " where tblFirmaAufGw.AufGw_ID = " + eeAufGwPlaceholder : "");
            return strT;

        }//Funktion



        /// <summary>
        /// Liefert den string für select.
        /// </summary>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the same statement as fktGetSqlQuery, step by step, from the same definition
            // and the same placeholder field.
            string strT = "";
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
            strT = "Select tblFirmaAufGw." + string.Join(", tblFirmaAufGw.", cols);
            strT += ", tblFirma.Name as Firma  , {fn CONCAT( {fn CONCAT(  {fn CONCAT({fn CONCAT(tblProje.Bezeichnung,' - ')},{fn CONCAT(tblAuftr.Vorhaben , ' (')})}  " +
                ",{fn CONCAT({fn CONCAT(tblAuftr.AuftragNr,') [')},{fn CONCAT(tblGwerk.GewerkeNr,' - ')})}  )}  ,{fn CONCAT(tblGwerk.Beschreibung,']')})} as Auftrag ";
            strT += " ,(case when (select top 1 tblFiMsg.gesperrt from tblFiMsg " + "" +
                " where tblFiMsg.Firma_ID = ID_Firma" +
                " and tblFiMsg.gesperrt = 1 order by Datum desc) = 1 then 1 else 0 end) as MsgGesperrt ";
            strT += " from tblFirmaAufGw ";
            strT += "left outer join tblFirma on ID_Firma = Firma_ID " +
                " left outer join tblAuftrGwerk on ID_AufGw = AufGw_ID " +
                " left outer join tblAuftr on ID_Auftr = Auftr_ID " +
                " left outer join tblGwerk on ID_Gwerk = Gwerk_ID " +
                " left outer join tblProje on ID_Proje = Proje_ID ";

            strT += (addAufGwWhere ? " where tblFirmaAufGw.AufGw_ID = " + eeAufGwPlaceholder : "");
            return strT;

        }//Funktion

        /// <summary>
        /// Alle Columns der Tabelle tblFirmaAufGw
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // The empty definition supplies the "Tab", "Col" and "Ref" tables that are filled
            // below.
            DataSet ds = new zClassDsEmptyTableDef();

            // Every column and reference row below copies ID_Tables from this single "Tab" row,
            // which ties them to tblFirmaAufGw.
            DataRow drWrk = ds.Tables["Tab"].NewRow();
            drWrk["TableName"] = "tblFirmaAufGw";
            ds.Tables["Tab"].Rows.Add(drWrk);


            //Column tblFirmaAufGw.AufGw_ID:INT isPK:True isNullable:False isUnique:False 
            DataRow drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            // AufGw_ID and Firma_ID both carry isPK and the same PKname, so together they form the
            // key, one row per company and order trade pair.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblFirmaAufGw";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drCol);


            //Column tblFirmaAufGw.Firma_ID:INT isPK:True isNullable:False isUnique:False 
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Firma_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblFirmaAufGw";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drCol);


            //Column tblFirmaAufGw.Präfix:VARCHAR isPK: isNullable:True isUnique:False 
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Präfix";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 20;
            drCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drCol);


            //Column rowguid:uniqueidentifier isPK: isNullable:False isUnique:False 
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "rowguid";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // The default is stored as SQL expression text, parentheses included.
            drCol["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(drCol);

            // Add Constraint
            //Referenz auf tblFirma
            DataRow drRefT = ds.Tables["Ref"].NewRow();
            // Each Ref row pairs a local column with a referenced table and column. These are the
            // same pairs the query joins on: Firma_ID to tblFirma.ID_Firma and AufGw_ID to
            // tblAuftrGwerk.ID_AufGw.
            drRefT["Tables_ID"] = drWrk["ID_Tables"];
            drRefT["ConstraintName"] = "FK_tblFirmaAufGw_tblFirma";
            drRefT["ColumnName"] = "Firma_ID";
            drRefT["RefTableName"] = "tblFirma";
            drRefT["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(drRefT);

            //Referenz auf tblAuftrGwerk
            drRefT = ds.Tables["Ref"].NewRow();
            drRefT["Tables_ID"] = drWrk["ID_Tables"];
            drRefT["ConstraintName"] = "FK_tblFirmaAufGw_tblAuftrGwerk";
            drRefT["ColumnName"] = "AufGw_ID";
            drRefT["RefTableName"] = "tblAuftrGwerk";
            drRefT["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(drRefT);


            return ds;
        }

        /// <summary>
        /// Liste der vom JSON-Dokument referenzierten Tabellen
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblFirma", "tblAuftrGwerk" };
        /// <summary>
        /// Parameter name that both query builders put into the AufGw_ID where clause.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;

        /// <summary>
        /// Beschreibung der Table Columns wenn das JSON-Dokument ein Column-Array enthält
        /// </summary>
        public static string eeColumnDefinition = null;
    }
}
