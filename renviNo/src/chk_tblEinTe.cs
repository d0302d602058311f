/*
 * Describes the table tblEinTe for a change check and builds SELECT text over it. fktGetTableDef
 * fills a table-definition DataSet with one Tab row, eleven Col rows and one Ref row. Both query
 * builders call it first and turn its Col rows, in the order they were added, into the tblEinTe
 * column list. fktGetSqlQuery unions a tblHauTe path and a tblAnbTe path that carry room and
 * quantity data, while fktGetAlternateSqlQuery unions the same two paths with fewer columns and no
 * left joins. When the filter is added, each branch names eeAufGwPlaceholder, so the caller must
 * bind a parameter of that name.
 */
namespace renviNo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.Common;

    public static class chk_tblEinTe
    {
        /// <summary>
        /// Liefert den Select-Befehl für den Altavia-ChangeCheck der Datenbank inkl./exkl. (addAufGwWhere) der Filterung über den Parameter 'AufGwID'
        /// </summary>
        /// <param name="addAufGwWhere">Bei True wird folgende Filterung "hinzugefügt": 'where AufGw_ID = @AufGwID'</param>
        /// <param name="param">[OPTIONAL] (Dummy-Parameter für einheitliche Funktionsparameter) </param>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            var returnVal = "";
            // The definition is rebuilt on every call and nothing is cached, so each query follows
            // the Col rows exactly as fktGetTableDef adds them now.
            System.Data.DataSet dsTableDef = fktGetTableDef();

            // 0. Make SQL-Queries (Required)
            //*************************************************************
            List<string> colList = new List<string> { "*" };
            // fktGetTableDef writes into the Col table, so when it returns normally this branch
            // runs and the wildcard is replaced. Names keep the order in which their rows were
            // added, and a repeated name is listed only once, so the SELECT never names the same
            // tblEinTe column twice.
            if (dsTableDef.Tables.Contains("Col"))        // Mit Spaltenbeschränkung
            {
                colList = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    var columnName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colList.Contains(columnName))
                        colList.Add(columnName);
                }
            }

            // The literal puts the table prefix on the first name and the join separator puts it
            // on every later name. With the current definition this gives 'Select
            // tblEinTe.ID_EinTe, tblEinTe.Sammelteil, tblEinTe.LfdNr, …, tblEinTe.erstesET',
            // eleven columns.
            returnVal = "Select tblEinTe." + string.Join(", tblEinTe.", colList);

            // The first branch follows each tblEinTe row through its barcode to a tblHauTe part
            // and that part's tblStkLs row. UNION pairs columns by position and takes their names
            // from this first SELECT, so the 23 added columns must match the second branch in
            // count and order. Prdkt_ID and Wksto_ID appear twice in each branch, so removing one
            // pair needs the same change in both branches.
            returnVal += " ,tblHauTe.TeileNr,tblStkLs.ID_StkLs, tblStkLs.BauGr_ID, tblStkLs.Cuben_ID, tblHauTe.Prdkt_ID, tblHauTe.Wksto_ID, tblStkLs.AufGw_ID as StkAufGw_ID";
            // Typ is the literal 'HT' here and 'AT' in the second branch, so each result row shows
            // which path produced it. BauTe_ID carries the part ID from whichever link table was
            // used.
            returnVal += ",tblBarCoHauTe.HauTe_ID as BauTe_ID, tblHauTe.Prdkt_ID, tblHauTe.Wksto_ID, 'HT' as Typ, tblBarCo.Barcode ";
            returnVal += " , tblHauTe.GewichtSonder,tblHauTe.GewichtBrutto,tblHauTe.GewichtNetto,tblHauTe.GewichtVOB ";
            // The left joins keep elements that have no room or area link. Without a match
            // EinTe_ID is null and the CASE yields 'nein'; any match yields 'ja'.
            returnVal += " ,case when (tblHobRaumeEinTe.EinTe_ID is not null) then 'ja' else 'nein' end as inRaum ";
            returnVal += " ,case when (tblHobFlcheEinTe.EinTe_ID is not null) then 'ja' else 'nein' end as inFläche ";
            // Raumzuordnung is an empty string in both branches. The quantity columns come from
            // the left-joined tblLstVzMenge chain, so they are null when the part has no quantity
            // link.
            returnVal += " ,tblLstVzMenge.AllplanRaum, '' as Raumzuordnung, tblLstVzMenge.HRaum_ID as Mng_HRaum_ID, tblHobRaume.Codetext as Mng_Codetext, tblLstVzMenge.ID_LvMng ";

            returnVal += " from tblEinTe ";
            // The inner joins drop any element that lacks a barcode, a tblBarCoHauTe link, a
            // tblHauTe row or a tblStkLs row. A part reached only through tblAnbTe therefore shows
            // up only in the second branch.
            returnVal += " INNER JOIN tblBarCo ON tblEinTe.ID_EinTe = tblBarCo.EinTe_ID ";
            returnVal += " INNER JOIN tblBarCoHauTe ON tblBarCo.ID_BarCo = tblBarCoHauTe.BarCo_ID ";
            returnVal += " INNER JOIN tblHauTe ON tblBarCoHauTe.HauTe_ID = tblHauTe.ID_HauTe ";
            returnVal += " INNER JOIN tblStkLs ON tblHauTe.StkLs_ID = tblStkLs.ID_StkLs ";

            // Each left join can add one row per match. For example, an element linked to two
            // rooms and a part linked to two quantity entries yield four output rows.
            returnVal += " left join tblHobRaumeEinTe on tblEinTe.ID_EinTe = tblHobRaumeEinTe.EinTe_ID ";
            returnVal += " left join tblHobFlcheEinTe on tblEinTe.ID_EinTe = tblHobFlcheEinTe.EinTe_ID ";

            returnVal += " left join tblLstVzMgHaT on tblHauTe.ID_HauTe = tblLstVzMgHaT.HauTe_ID ";
            returnVal += " left join tblLstVzMenge on tblLstVzMenge.ID_LvMng = tblLstVzMgHaT.LvMng_ID ";
            returnVal += " left join tblHobRaume on tblLstVzMenge.HRaum_ID = tblHobRaume.ID_HRaum ";

            // The filter tests the AufGw_ID of the tblStkLs row reached through the joins, not
            // tblEinTe.AufGw_ID. When addAufGwWhere is false, both branches lose their filter and
            // linked elements of every tblStkLs are returned.
            if (addAufGwWhere)
                returnVal += "  where tblStkLs.AufGw_ID = " + eeAufGwPlaceholder;
            // UNION without ALL merges rows that are equal in all 34 columns, so duplicates
            // produced by the joins collapse across both branches.
            returnVal += " union ";

            returnVal += "Select tblEinTe." + string.Join(", tblEinTe.", colList);

            returnVal += " ,tblAnbTe.TeileNr,tblStkLs.ID_StkLs, tblStkLs.BauGr_ID, tblStkLs.Cuben_ID, tblAnbTe.Prdkt_ID, tblAnbTe.Wksto_ID, tblStkLs.AufGw_ID as StkAufGw_ID";
            returnVal += ",tblBarCoAnbTe.AnbTe_ID as BauTe_ID, tblAnbTe.Prdkt_ID, tblAnbTe.Wksto_ID, 'AT' as Typ, tblBarCo.Barcode  ";
            returnVal += " , tblAnbTe.GewichtSonder,tblAnbTe.GewichtBrutto,tblAnbTe.GewichtNetto,tblAnbTe.GewichtVOB "; 
            returnVal += " ,case when (tblHobRaumeEinTe.EinTe_ID is not null) then 'ja' else 'nein' end as inRaum ";
            returnVal += " ,case when (tblHobFlcheEinTe.EinTe_ID is not null) then 'ja' else 'nein' end as inFläche ";
            // The tblAnbTe path has no quantity joins. These five columns are filled with nulls
            // and an empty string so the column count matches the first branch.
            returnVal += " ,null as AllplanRaum, '' as Raumzuordnung, null as Mng_HRaum_ID, null  Mng_Codetext ,null as ID_LvMng  ";

            returnVal += " from tblEinTe ";
            returnVal += " INNER JOIN tblBarCo ON tblEinTe.ID_EinTe = tblBarCo.EinTe_ID ";
            returnVal += " INNER JOIN tblBarCoAnbTe ON tblBarCo.ID_BarCo = tblBarCoAnbTe.BarCo_ID ";
            returnVal += " INNER JOIN tblAnbTe ON tblBarCoAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe ";
            returnVal += " INNER JOIN tblStkLs ON tblAnbTe.StkLs_ID = tblStkLs.ID_StkLs ";

            returnVal += " left join tblHobRaumeEinTe on tblEinTe.ID_EinTe = tblHobRaumeEinTe.EinTe_ID ";
            returnVal += " left join tblHobFlcheEinTe on tblEinTe.ID_EinTe = tblHobFlcheEinTe.EinTe_ID ";

            if (addAufGwWhere)
                returnVal += "  where tblStkLs.AufGw_ID = " + eeAufGwPlaceholder;
            // ORDER BY applies to the whole union and uses result column names. TeileNr comes from
            // the part table of each row's branch, and LfdNr comes from tblEinTe.
            returnVal += " ORDER BY TeileNr, LfdNr ";

            return returnVal;
        }

        /// <summary>
        /// Liefert einen alternativen Select-Befehl für den Altavia-ChangeCheck der Datenbank inkl./exkl. (addAufGwWhere) der Filterung über den Parameter 'AufGwID'
        /// Diese Abfrage ist performanter aber liefert keine .
        /// </summary>
        /// <param name="addAufGwWhere">Bei True wird folgende Filterung "hinzugefügt": 'where AufGw_ID = @AufGwID'</param>
        /// <param name="param">[OPTIONAL] (Dummy-Parameter für einheitliche Funktionsparameter) </param>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            var returnVal = "";
            // The column list is built the same way as in fktGetSqlQuery, but each branch adds
            // only the seven part and tblStkLs columns and has no left joins. The result has 18
            // columns, without Typ, barcode, weight or room data.
            System.Data.DataSet dsTableDef = fktGetTableDef();

            // 0. Make SQL-Queries (Required)
            //*************************************************************
            List<string> colList = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col"))        // Mit Spaltenbeschränkung
            {
                colList = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    var columnName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colList.Contains(columnName))
                        colList.Add(columnName);
                }
            }

            returnVal = "Select tblEinTe." + string.Join(", tblEinTe.", colList);

            returnVal += " ,tblHauTe.TeileNr,tblStkLs.ID_StkLs, tblStkLs.BauGr_ID, tblStkLs.Cuben_ID, tblHauTe.Prdkt_ID, tblHauTe.Wksto_ID,tblStkLs.AufGw_ID as StkAufGw_ID ";

            returnVal += " from tblEinTe ";
            returnVal += " INNER JOIN tblBarCo ON tblEinTe.ID_EinTe = tblBarCo.EinTe_ID ";
            returnVal += " INNER JOIN tblBarCoHauTe ON tblBarCo.ID_BarCo = tblBarCoHauTe.BarCo_ID ";
            returnVal += " INNER JOIN tblHauTe ON tblBarCoHauTe.HauTe_ID = tblHauTe.ID_HauTe ";
            returnVal += " INNER JOIN tblStkLs ON tblHauTe.StkLs_ID = tblStkLs.ID_StkLs";
            if (addAufGwWhere)
                returnVal += "  where tblStkLs.AufGw_ID = " + eeAufGwPlaceholder;
            // Both branches add the same seven columns in the same order, as UNION requires, and
            // rows that are identical in both paths are merged.
            returnVal += " union ";

            returnVal += "Select tblEinTe." + string.Join(", tblEinTe.", colList);

            returnVal += " ,tblAnbTe.TeileNr,tblStkLs.ID_StkLs, tblStkLs.BauGr_ID, tblStkLs.Cuben_ID, tblAnbTe.Prdkt_ID, tblAnbTe.Wksto_ID, tblStkLs.AufGw_ID as StkAufGw_ID ";

            returnVal += " from tblEinTe ";
            returnVal += " INNER JOIN tblBarCo ON tblEinTe.ID_EinTe = tblBarCo.EinTe_ID ";
            returnVal += " INNER JOIN tblBarCoAnbTe ON tblBarCo.ID_BarCo = tblBarCoAnbTe.BarCo_ID ";
            returnVal += " INNER JOIN tblAnbTe ON tblBarCoAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe ";
            returnVal += " INNER JOIN tblStkLs ON tblAnbTe.StkLs_ID = tblStkLs.ID_StkLs ";
            if (addAufGwWhere)
                returnVal += "  where tblStkLs.AufGw_ID = " + eeAufGwPlaceholder;

            returnVal += " ORDER BY TeileNr, LfdNr ";

            return returnVal;
        }

        /// <summary>
        /// Liefert den Aufbau der Tabelle. (Pflichtmethode)
        /// </summary>
        public static DataSet fktGetTableDef()
        {

            // zClassDsEmptyTableDef supplies the Tab, Col and Ref tables filled below. Every Col
            // and Ref row copies the table row's ID_Tables into Tables_ID, which is what ties a
            // column or reference to its table within this DataSet. Flags such as isPK and
            // isNullable are stored as the strings "True" and "False".
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            DataRow drTableRow;
            DataRow drColRow;
            DataRow drRefRow;

            // Tabelle
            drTableRow = dsTableDef.Tables["Tab"].NewRow();
            drTableRow["TableName"] = "tblEinTe";
            dsTableDef.Tables["Tab"].Rows.Add(drTableRow);

            // Col 01
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "ID_EinTe";
            drColRow["isPK"] = "True";
            drColRow["PKname"] = "PK_tblEinTe";
            drColRow["ColumnType"] = "INT";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 10;
            drColRow["isNullable"] = "False";
            // Only the key column records an identity start value and a step of 1.
            drColRow["AutoIncStart"] = 1300000000;
            drColRow["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // 1.6 feld
            drColRow = dsTableDef.Tables["Col"].NewRow();
            // The order of the Rows.Add calls, not the 'Col nn' or 'feld' labels, sets the column
            // order in both generated SELECT lists. Moving a block therefore reorders the query
            // output.
            drColRow["ColumnName"] = "Sammelteil";
            drColRow["ColumnType"] = "BIT";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 0;
            drColRow["isNullable"] = "False";
            // DefaultValue holds SQL Server default text with its parentheses, such as '((0))'
            // here or '(newsequentialid())' for rowguid.
            drColRow["DefaultValue"] = "((0))";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 02
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "LfdNr";
            drColRow["ColumnType"] = "SMALLINT";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 0;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 03
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "Anzahl";
            drColRow["ColumnType"] = "INT";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 10;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 04
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "FertigerNr";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 50;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // 1.5 feld
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "SchlagNr";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 50;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 05
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "rowguid";
            drColRow["ColumnType"] = "UNIQUEIDENTIFIER";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 0;
            drColRow["isNullable"] = "False";
            drColRow["DefaultValue"] = "(newsequentialid())";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 07
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "KKS";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 50;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // 1.1 feld
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "AufGw_ID";
            drColRow["ColumnType"] = "INT";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 10;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Single Referenz: AufGw   
            drRefRow = dsTableDef.Tables["Ref"].NewRow();
            // The Ref row declares AufGw_ID a foreign key to tblAuftrGwerk.ID_AufGw. The same
            // table name appears in eeListReferenceTables, so adding or removing a reference means
            // changing both places.
            drRefRow["Tables_ID"] = drTableRow["ID_Tables"];
            drRefRow["ConstraintName"] = "FK_tblEinTe_tblAuftrGwerk";
            drRefRow["ColumnName"] = "AufGw_ID";
            drRefRow["RefTableName"] = "tblAuftrGwerk";
            drRefRow["RefColumnName"] = "ID_AufGw";
            dsTableDef.Tables["Ref"].Rows.Add(drRefRow);

            // 1.5 feld (test)
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "Menge";
            drColRow["ColumnType"] = "FLOAT";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 0;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // 1.6 feld
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "erstesET";
            drColRow["ColumnType"] = "BIT";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 0;
            drColRow["isNullable"] = "False";
            drColRow["DefaultValue"] = "((0))";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Each call returns a new DataSet, so a caller can change it without affecting later
            // calls.
            return dsTableDef;
        }

        /// <summary>
        /// Liste der referenzierten Tabellen. (Pflichtfeld)
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk" };

        /// <summary>
        /// Für einfachere Directus-Abfragen
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        ///  Directus-UserText
        /// </summary>
        public static string eeTableNameUserDescription = "Einzelteile";

        /// <summary>
        /// Spaltenbeschreibung
        /// HINWEIS ohne Garantie: Es wird auf die Spalten(anordnung) des RemoteServers gesetzt so das diese wieder bei der Ausgabe der Daten stimmt
        /// Keine Garantie bezüglich der für die Spalten-Definition-Table-Referenz!
        /// Format "colName|colOrdinal|colName2|colOrdi...." (Keine Leerzeichen!)
        /// </summary>
        public static string eeColumnDefinition;
    }
}
