namespace renviNo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.Common;

    /// <summary>
    /// Describes tblEinTePrüfB, which links single parts to inspection commands, for the change
    /// check.
    /// </summary>
    public static class chk_tblEinTePrüfB
    {

        /// <summary>
        /// Liefert den Select-Befehl für den Altavia-ChangeCheck der Datenbank inkl./exkl. (addAufGwWhere) der Filterung über den Parameter 'AufGwID'
        /// </summary>
        /// <paramname = "addAufGwWhere" >Bei True wird folgende Filterung "hinzugefügt ": 'where AufGw_ID = @AufGwID'</param>
        /// < paramname="param">[OPTIONAL] (Dummy-Parameter für einheitliche Funktionsparameter)</param>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            var returnVal = "";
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

            // Selects the two key columns only, with no join and no WHERE clause. Whatever
            // addAufGwWhere is set to, every row of the table is returned.
            returnVal = "Select tblEinTePrüfB." + string.Join(", tblEinTePrüfB.", colList);

            // Concatenating a string literal never yields null, so the value already holds text at
            // this point.
            returnVal = returnVal ?? "";

            returnVal += " from tblEinTePrüfB ";
            returnVal = returnVal ?? "";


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

            // Same text as fktGetSqlQuery. This table has no lighter variant.
            returnVal = "Select tblEinTePrüfB." + string.Join(", tblEinTePrüfB.", colList);

            returnVal = returnVal ?? "";

            returnVal += " from tblEinTePrüfB ";
            returnVal = returnVal ?? "";

            return returnVal;
        }

        /// <summary>
        /// Liefert den Aufbau der Tabelle. (Pflichtmethode)
        /// </summary>
        public static DataSet fktGetTableDef()
        {

            // Both columns carry isPK with the same PKname, which makes the pair EinTe_ID +
            // PrüfB_ID a composite primary key. The same single part can therefore appear once per
            // inspection command.
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            DataRow drTableRow;
            DataRow drColRow;
            DataRow drRefRow;
            // Bestandteil: Rahmenfunktion
            //*************************************************************************************
            // Tabelle
            drTableRow = dsTableDef.Tables["Tab"].NewRow();
            drTableRow["TableName"] = "tblEinTePrüfB";
            dsTableDef.Tables["Tab"].Rows.Add(drTableRow);

            // Col 01
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "EinTe_ID";
            drColRow["isPK"] = "True";
            drColRow["PKname"] = "PK_tblEintePrüfB";
            drColRow["ColumnType"] = "INT";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 10;
            drColRow["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Col 02
            drColRow = dsTableDef.Tables["Col"].NewRow();
            drColRow["ColumnName"] = "PrüfB_ID";
            drColRow["isPK"] = "True";
            drColRow["PKname"] = "PK_tblEintePrüfB";
            drColRow["ColumnType"] = "INT";
            drColRow["Tables_ID"] = drTableRow["ID_Tables"];
            drColRow["ColumnLength"] = 10;
            drColRow["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(drColRow);

            // Referenz: EinTe
            drRefRow = dsTableDef.Tables["Ref"].NewRow();
            drRefRow["Tables_ID"] = drTableRow["ID_Tables"];
            drRefRow["ConstraintName"] = "FK_tblEinTePrüfB_tblEinTe";
            drRefRow["ColumnName"] = "EinTe_ID";
            drRefRow["RefTableName"] = "tblEinTe";
            drRefRow["RefColumnName"] = "ID_EinTe";
            dsTableDef.Tables["Ref"].Rows.Add(drRefRow);

            // Referenz: Prüfbefehl
            drRefRow = dsTableDef.Tables["Ref"].NewRow();
            drRefRow["Tables_ID"] = drTableRow["ID_Tables"];
            drRefRow["ConstraintName"] = "FK_tblEinTePrüfB_tblWkstoPrüfB";
            drRefRow["ColumnName"] = "PrüfB_ID";
            drRefRow["RefTableName"] = "tblWkstoPrüfB";
            drRefRow["RefColumnName"] = "ID_PrüfB";
            dsTableDef.Tables["Ref"].Rows.Add(drRefRow);

            return dsTableDef;
        }

        /// <summary>
        /// Liste der referenzierten Tabellen. (Pflichtfeld)
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblEinTe", "tblWkstoPrüfB" };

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
