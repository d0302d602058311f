/*
 * Describes the table tblEloAr for a change check and builds a SELECT over it. fktGetTableDef
 * fills a table-definition DataSet with one Tab row, sixteen Col rows and no Ref rows. Both query
 * methods call it first and turn its Col rows, in the order they were added, into the tblEloAr
 * column list. fktGetSqlQuery and fktGetAlternateSqlQuery build the same text: every listed column
 * of the rows whose WinUser is not null. No placeholder appears in that text, so no parameter
 * needs binding.
 */
namespace renviNo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.Common;

    public static class chk_tblEloAr
    {

        /// <summary>
        /// Liefert den Select-Befehl für den Altavia-ChangeCheck der Datenbank inkl./exkl. (addAufGwWhere) der Filterung über den Parameter 'AufGwID'
        /// </summary>
        /// <paramname = "addAufGwWhere" >Bei True wird folgende Filterung "hinzugefügt ": 'where AufGw_ID = @AufGwID'</param>
        /// < paramname="param">[OPTIONAL] (Dummy-Parameter für einheitliche Funktionsparameter)</param>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            var returnVal = "";
            // The definition is rebuilt on every call. A column added in fktGetTableDef therefore
            // appears in both queries without further change.
            System.Data.DataSet dsTableDef = fktGetTableDef();

            // 0. Make SQL-Queries (Required)
            //*************************************************************
            List<string> colList = new List<string> { "*" };
            // Names keep their insertion order and each name appears once. Because of this, the
            // list would name UplLokalpfad only once even if the repeated row at the end of
            // fktGetTableDef were added.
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

            // With the current definition the text is 'Select tblEloAr.ID_EloAr, tblEloAr.Archiv,
            // tblEloAr.Server, …, tblEloAr.ConnTyp', sixteen columns. The literal prefixes the
            // first name and the join separator prefixes the rest.
            returnVal = "Select tblEloAr." + string.Join(", tblEloAr.", colList);

            returnVal = returnVal ?? "";

            returnVal += " from tblEloAr ";
            // Rows with a null WinUser are left out of the change check. An empty string is not
            // null in SQL, so such a row is still returned.
            returnVal += " where WinUser is not null ";

            return returnVal;
        }


        /// <summary>
        /// Liefert einen alternativen Select-Befehl für den Altavia-ChangeCheck der Datenbank inkl./exkl. (addAufGwWhere) der Filterung über den Parameter 'AufGwID'
        /// Diese Abfrage ist performanter aber liefert keine .
        /// </summary>
        /// <paramname = "addAufGwWhere" >Bei True wird folgende Filterung "hinzugefügt ": 'where AufGw_ID = @AufGwID'</param>
        /// < paramname="param">[OPTIONAL] (Dummy-Parameter für einheitliche Funktionsparameter)</param>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            var returnVal = "";
            // The construction matches fktGetSqlQuery and both return identical text, so a change
            // to one needs the same change in the other to keep them equal.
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

            returnVal = "Select tblEloAr." + string.Join(", tblEloAr.", colList);

            returnVal = returnVal ?? "";

            returnVal += " from tblEloAr ";
            returnVal += " where WinUser is not null ";

            return returnVal;
        }

        /// <summary>
        /// Liefert den Aufbau der Tabelle. (Pflichtmethode)
        /// </summary>
        public static DataSet fktGetTableDef()
        {

            // The empty table-definition DataSet provides the Tab and Col tables filled below. No
            // Ref row is created, so this definition declares no foreign key.
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            DataRow drTableRow;
            DataRow drColRow;

            // Bestandteil: Rahmenfunktion
            //*************************************************************************************
            // Tabelle
            drTableRow = dsTableDef.Tables["Tab"].NewRow();
            // Every Col row copies this row's ID_Tables into Tables_ID, which is what ties each
            // column to its table within the DataSet.
            drTableRow["TableName"] = "tblEloAr";
            dsTableDef.Tables["Tab"].Rows.Add(drTableRow);

            // Col 01
            drColRow = dsTableDef.Tables["Col"].NewRow();
            // Only the key column records an identity start value and a step of 1. isPK and
            // isNullable are stored as the strings "True" and "False".
            drColRow["ColumnName"] = "ID_EloAr";
            drColRow["isPK"] = "True";
            drColRow["PKname"] = "PK_tblEloAr";
            drColRow["ColumnType"] = "INT";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 10;
            drColRow["isNullable"] = "False";
            drColRow["AutoIncStart"] = 400000000;
            drColRow["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // 1.1 feld
            drColRow = dsTableDef.Tables["Col"].NewRow();
            // Archiv is the only column besides the key that is declared not nullable.
            drColRow["ColumnName"] = "Archiv";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 50;
            drColRow["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 02
            drColRow = dsTableDef.Tables["Col"].NewRow();
            // The order of these Rows.Add calls, not the 'Col nn' labels, sets the SELECT column
            // order. The label 'Col 12' is used on two blocks.
            drColRow["ColumnName"] = "Server";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 50;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 03
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "Rootpfad";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 1000;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 04
            drColRow = dsTableDef.Tables["Col"].NewRow();
            // WinUser is nullable in the definition, while both queries return only rows where it
            // is set.
            drColRow["ColumnName"] = "WinUser";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 50;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 05
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "WinPwd";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 500;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 06
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "Domain";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 50;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 07
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "UplServer";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 50;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 08
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "UplRootpfad";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 1000;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 09
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "UplLokalpfad";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 1000;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 10
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "UplWinUser";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 50;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 11
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "UplWinPwd";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 500;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 12
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "UplDomain";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 50;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col UrlDvWebSrv
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "UrlDvWebSrv";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 500;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col UrlDeeplinkWebSrv
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "UrlDeeplinkWebSrv";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 500;
            drColRow["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // ConnTyp
            drColRow = dsTableDef.Tables["Col"].NewRow();
            // ConnTyp is the only column here with a DefaultValue, stored as the SQL Server
            // default text '((1))'.
            drColRow["ColumnName"] = "ConnTyp";
            drColRow["ColumnType"] = "TINYINT";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 0;
            drColRow["isNullable"] = "True";
            drColRow["DefaultValue"] = "((1))";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 12
            drColRow = dsTableDef.Tables["Col"].NewRow();
            // This repeats the name UplLokalpfad from above. The row is added only when the
            // definition does not already contain that column.
            drColRow["ColumnName"] = "UplLokalpfad";
            drColRow["ColumnType"] = "VARCHAR";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 1000;
            drColRow["isNullable"] = "True";
            // With the rows added above, Select finds the Col 09 row, so Length is 1 and this row
            // is not added. The definition keeps sixteen Col rows.
            if (dsTableDef.Tables["Col"].Select("ColumnName = 'UplLokalpfad'").Length == 0)
                dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Each call returns a new DataSet with one Tab row and sixteen Col rows.
            return dsTableDef;
        }

        /// <summary>
        /// Liste der referenzierten Tabellen. (Pflichtfeld)
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "" };

        /// <summary>
        /// Für einfachere Directus-Abfragen
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        ///  Directus-UserText
        /// </summary>
        public static string eeTableNameUserDescription;

        /// <summary>
        /// Spaltenbeschreibung
        /// HINWEIS ohne Garantie: Es wird auf die Spalten(anordnung) des RemoteServers gesetzt so das diese wieder bei der Ausgabe der Daten stimmt
        /// Keine Garantie bezüglich der für die Spalten-Definition-Table-Referenz!
        /// Format "colName|colOrdinal|colName2|colOrdi...." (Keine Leerzeichen!)
        /// </summary>
        public static string eeColumnDefinition;

    }
}
