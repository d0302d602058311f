using System;
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    /// <summary>
    /// Beinhaltet die Funktion die das SQL-Query für die Datasets des betreffenden Forms/Client erstellt.
    /// Wird vom Massenupdate Forms:
    ///     frmQry_chk_tblMngelEinTe (frmQry_chk_tblMngelEinTe)
    /// verwendet.
    /// Gibt die SQL-Abfrage basierend auf dem angegebenen Tabellenbeschreibungssatz zurück. 
    /// Generiert ein SQL-Abfrage (SELECT-Anweisung) auf der Grundlage der in der Tabellendefinition dieser Klasse (fktGetTableDef()) angegebenen Definition.
    /// Wenn eine zusätzliche Tabelle erforderlich ist (angegeben in der Tabellendefinition dieser Klasse), wird dieser auf der Grundlage der angegebenen Referenztabellen eine Verknüpfung zur Datenbank hinzugefügt.
    /// Die daraus resultierende Abfrage dient zur Erstellung des Datasets der Exportdatei, die den Client an den zentralen Server liefert.
    /// </summary>
    public static class chk_tblMngelEinTe
    {
        /// <summary>
        /// Gibt das SQL-Query des Datasets eines Clients zurück, der aus einer SQL-Query-Datei erstellt wird. Der Zweck dieser Abfrage ist die Erstellung des Datasets mit den zu überprüfenden Daten zur Generierung der Export-Datei, die der zentralen Server in Empfang nimmt.
        /// </summary>
        /// <param name="addAufGwWhere">Wenn auf true gesetzt, wird die WHERE-Bedingung mit dem AufGwID der Tabelle verknüpft. Andernfalls nicht.</param>
        /// <param name="param">Wird verwendet, um der Funktion zusätzliche Informationen (Filter für die Erstellung des SQL-Querys) zu übergeben. Diese Parameter werden vom Client initiiert und durch die SplashCheckPar-Datei abgerufen.</param>
        /// <returns>Gibt einen String zurück, der das SQL-Query des Datasets beinhaltet</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // oIDValue and ValueType stay null when no param is passed, which routes both halves
            // of the union to the plain AufGw filter further down.
            object oIDValue = null;
            string ValueType = null;
            if (param != null)
            {
                oIDValue = param.Data_ID;
                ValueType = param.DataIdTyp;
            }
            string strSqlQuery = "";
            // The column list comes from the table definition built in this class, so adding or
            // removing a column in fktGetTableDef changes both SELECT parts of the union at once.
            DataSet dsTableDef = fktGetTableDef();
            // The "*" default is used only if the definition has no Col table; then the select
            // becomes "tblMngelEinTe.*".
            List<string> columnNames = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                //Wenn die Tabelle 'Col' vorhanden ist, erstellen wir die Spalten basierend auf dieser Tabelle.
                columnNames = new List<string>();
                // Columns are taken in the order they were added to Col, and a repeated ColumnName
                // is added only once, so the select list cannot name the same column twice.
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnNames.Contains(colName))
                        columnNames.Add(colName);
                }
            }
            // Each name gets the table prefix through the separator; with ID_MngET and Mngel_ID
            // this gives "Select tblMngelEinTe.ID_MngET, tblMngelEinTe.Mngel_ID".
            strSqlQuery = "Select tblMngelEinTe." + string.Join(", tblMngelEinTe.", columnNames);
            strSqlQuery += " ,tblEinTe.Sammelteil,tblEinTe.LfdNr,tblEinTe.[Anzahl]  ";
            // This column list must match the one in the second SELECT in count, order and type,
            // because UNION pairs columns by position. The literal 'HT' in Typ marks rows reached
            // through tblHauTe.
            strSqlQuery += " ,tblHauTe.TeileNr,tblStkLs.ID_StkLs, tblStkLs.BauGr_ID, tblStkLs.Cuben_ID, tblHauTe.Prdkt_ID, tblHauTe.Wksto_ID, tblStkLs.AufGw_ID as StkAufGw_ID,tblBarCoHauTe.HauTe_ID as BauTe_ID, tblHauTe.Prdkt_ID, tblHauTe.Wksto_ID, 'HT' as Typ  ";
            strSqlQuery += " from tblMngelEinTe ";
            // ID_Mngel and Mngel_ID are written without a table prefix, so they must stay unique
            // across all joined tables or the database reports an ambiguous column.
            strSqlQuery += " join tblMngel on ID_Mngel = Mngel_ID  join tblEinTe on ID_EinTe = tblMngelEinTe.EinTe_ID ";
            // tblBeghgMngel is joined only for the BGB filter, because only that branch of the
            // WHERE below refers to it.
            if (ValueType == "BGB")
                strSqlQuery += " join tblBeghgMngel on  tblBeghgMngel.Mngel_ID = ID_Mngel ";
            // These are inner joins, so a defect part without a barcode, main part or parts list
            // entry does not appear in this half of the result.
            strSqlQuery += " INNER JOIN tblBarCo ON tblEinTe.ID_EinTe = tblBarCo.EinTe_ID  INNER JOIN tblBarCoHauTe ON tblBarCo.ID_BarCo = tblBarCoHauTe.BarCo_ID  INNER JOIN tblHauTe ON tblBarCoHauTe.HauTe_ID = tblHauTe.ID_HauTe  INNER JOIN tblStkLs ON tblHauTe.StkLs_ID = tblStkLs.ID_StkLs ";
            // The ID value is put into the SQL as a quoted literal. Each single quote is doubled,
            // so O'1 becomes 'O''1'.
            if (oIDValue != null)
            {
                // MNGBR filters by report, MNG by a single defect and BGB by an inspection. For
                // any other type the AufGw filter is used, but only when addAufGwWhere is true.
                if (ValueType == "MNGBR")
                    strSqlQuery += " where tblMngel.Beric_ID = '" + oIDValue.ToString().Replace("'", "''") + "' ";
                else if (ValueType == "MNG")
                    strSqlQuery += " where tblMngel.ID_Mngel = '" + oIDValue.ToString().Replace("'", "''") + "' ";
                else if (ValueType == "BGB")
                    strSqlQuery += " where tblBeghgMngel.Beghg_ID = '" + oIDValue.ToString().Replace("'", "''") + "' ";
                else if (addAufGwWhere)
                    strSqlQuery += " where tblMngel.AufGw_ID = " + eeAufGwPlaceholder;
            }
            else if (addAufGwWhere)
                strSqlQuery += " where tblMngel.AufGw_ID = @AufGwID ";
            // UNION also removes rows that are identical in both halves. Because of the Typ
            // column, a row from the HT half never matches a row from the AT half.
            strSqlQuery += " union ";
            strSqlQuery += "Select tblMngelEinTe." + string.Join(", tblMngelEinTe.", columnNames);
            strSqlQuery += " ,tblEinTe.Sammelteil,tblEinTe.LfdNr,tblEinTe.[Anzahl]  ";
            // This mirrors the first SELECT column for column, with tblAnbTe in place of tblHauTe
            // and 'AT' as Typ.
            strSqlQuery += " ,tblAnbTe.TeileNr,tblStkLs.ID_StkLs, tblStkLs.BauGr_ID, tblStkLs.Cuben_ID, tblAnbTe.Prdkt_ID, tblAnbTe.Wksto_ID, tblStkLs.AufGw_ID as StkAufGw_ID,tblBarCoAnbTe.AnbTe_ID as BauTe_ID, tblAnbTe.Prdkt_ID, tblAnbTe.Wksto_ID, 'AT' as Typ  ";
            strSqlQuery += " from tblMngelEinTe ";
            strSqlQuery += " join tblMngel on ID_Mngel = Mngel_ID  join tblEinTe on ID_EinTe = tblMngelEinTe.EinTe_ID ";
            // The same condition as in the first half. Both halves must join tblBeghgMngel
            // whenever their WHERE refers to it.
            if (ValueType == "BGB")
                strSqlQuery += " join tblBeghgMngel on  tblBeghgMngel.Mngel_ID = ID_Mngel ";
            strSqlQuery += " INNER JOIN tblBarCo ON tblEinTe.ID_EinTe = tblBarCo.EinTe_ID  INNER JOIN tblBarCoAnbTe ON tblBarCo.ID_BarCo = tblBarCoAnbTe.BarCo_ID  INNER JOIN tblAnbTe ON tblBarCoAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe  INNER JOIN tblStkLs ON tblAnbTe.StkLs_ID = tblStkLs.ID_StkLs ";
            // This filter block must stay identical to the one in the first half; otherwise the
            // two halves would be filtered by different criteria.
            if (oIDValue != null)
            {
                if (ValueType == "MNGBR")
                    strSqlQuery += " where tblMngel.Beric_ID = '" + oIDValue.ToString().Replace("'", "''") + "' ";
                else if (ValueType == "MNG")
                    strSqlQuery += " where tblMngel.ID_Mngel = '" + oIDValue.ToString().Replace("'", "''") + "' ";
                else if (ValueType == "BGB")
                    strSqlQuery += " where tblBeghgMngel.Beghg_ID = '" + oIDValue.ToString().Replace("'", "''") + "' ";
                else if (addAufGwWhere)
                    strSqlQuery += " where tblMngel.AufGw_ID = " + eeAufGwPlaceholder;
            }
            else if (addAufGwWhere)
                strSqlQuery += " where tblMngel.AufGw_ID = @AufGwID ";
            // Unless addAufGwWhere is false, the query can still contain the "@AufGwID" text, and
            // the caller has to supply that value.
            return strSqlQuery;
        }

        /// <summary>
        /// Gibt die alternative Abfrage für die SQL Abfrage des Datasets eines Clients zurück. 
        /// Diese Funktion wird aufgrufen, wenn die SQL-Query, die aus der SQL-Query-Datei entnommen wird, aus irgendeinem Grund ein NULL-Wert ergab.
        /// </summary>
        /// <param name="addAufGwWhere">Wenn auf true gesetzt, wird der WHERE-Bedingung mit dem AufGwID der Tabelle verknüpft. Andernfalls nicht.</param>
        /// <param name="param">Wird verwendet, um der Funktion zusätzliche Informationen (Filter für die Erstellung des SQL-Querys) zu übergeben. Diese Parameter werden vom Client initiiert und durch die SplashCheckPar-Datei abgerufen.</param>
        /// <returns>Gibt einen String zurück, der eine SQL-Abfrage beinhaltet</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Unlike fktGetSqlQuery, param is never read here. The only filter is on
            // tblMngel.AufGw_ID, and it is added to each half of the union separately.
            string strSqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();
            List<string> columnNames = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col")) {
                //Wenn die Tabelle 'Col' vorhanden ist, erstellen wir die Spalten basierend auf dieser Tabelle.
                columnNames = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnNames.Contains(colName))
                        columnNames.Add(colName);
                }
            }
            // The first half returns the HT rows and has the same column layout as fktGetSqlQuery,
            // so callers receive the same result shape from either method.
            strSqlQuery = "Select tblMngelEinTe." + string.Join(", tblMngelEinTe.", columnNames);
            strSqlQuery += " ,tblEinTe.Sammelteil,tblEinTe.LfdNr,tblEinTe.[Anzahl]  ";
            strSqlQuery += " ,tblHauTe.TeileNr,tblStkLs.ID_StkLs, tblStkLs.BauGr_ID, tblStkLs.Cuben_ID, tblHauTe.Prdkt_ID, tblHauTe.Wksto_ID, tblStkLs.AufGw_ID as StkAufGw_ID,tblBarCoHauTe.HauTe_ID as BauTe_ID, tblHauTe.Prdkt_ID, tblHauTe.Wksto_ID, 'HT' as Typ  ";
            strSqlQuery += " from tblMngelEinTe ";
            strSqlQuery += " join tblMngel on ID_Mngel = Mngel_ID  join tblEinTe on ID_EinTe = tblMngelEinTe.EinTe_ID ";
            strSqlQuery += " INNER JOIN tblBarCo ON tblEinTe.ID_EinTe = tblBarCo.EinTe_ID  INNER JOIN tblBarCoHauTe ON tblBarCo.ID_BarCo = tblBarCoHauTe.BarCo_ID  INNER JOIN tblHauTe ON tblBarCoHauTe.HauTe_ID = tblHauTe.ID_HauTe  INNER JOIN tblStkLs ON tblHauTe.StkLs_ID = tblStkLs.ID_StkLs ";
            if (addAufGwWhere)
                strSqlQuery += " where tblMngel.AufGw_ID = " + eeAufGwPlaceholder;
            // The AT half must keep the same column order as the HT half for the UNION to line up.
            strSqlQuery += " union ";
            strSqlQuery += "Select tblMngelEinTe." + string.Join(", tblMngelEinTe.", columnNames);
            strSqlQuery += " ,tblEinTe.Sammelteil,tblEinTe.LfdNr,tblEinTe.[Anzahl]  ";
            strSqlQuery += " ,tblAnbTe.TeileNr,tblStkLs.ID_StkLs, tblStkLs.BauGr_ID, tblStkLs.Cuben_ID, tblAnbTe.Prdkt_ID, tblAnbTe.Wksto_ID, tblStkLs.AufGw_ID as StkAufGw_ID,tblBarCoAnbTe.AnbTe_ID as BauTe_ID, tblAnbTe.Prdkt_ID, tblAnbTe.Wksto_ID, 'AT' as Typ  ";
            strSqlQuery += " from tblMngelEinTe ";
            strSqlQuery += " join tblMngel on ID_Mngel = Mngel_ID  join tblEinTe on ID_EinTe = tblMngelEinTe.EinTe_ID ";
            strSqlQuery += " INNER JOIN tblBarCo ON tblEinTe.ID_EinTe = tblBarCo.EinTe_ID  INNER JOIN tblBarCoAnbTe ON tblBarCo.ID_BarCo = tblBarCoAnbTe.BarCo_ID  INNER JOIN tblAnbTe ON tblBarCoAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe  INNER JOIN tblStkLs ON tblAnbTe.StkLs_ID = tblStkLs.ID_StkLs ";
            if (addAufGwWhere)
                strSqlQuery += " where tblMngel.AufGw_ID = " + eeAufGwPlaceholder;
            return strSqlQuery;
        }

        /// <summary>
        /// Gibt ein DataSet die Tabellendefinition von chk_tblMngelEinTe zurück, das die Tabelle, Spalten, Primary Key, Foreign Keys und andere mit dieser Klasse verknüpfte Tabellen beinhaltet.
        /// </summary>
        /// <returns>Gibt eine Dataset</returns>
        public static DataSet fktGetTableDef()
        {
            // zClassDsEmptyTableDef has to provide the tables Tab, Col and Ref, because every row
            // below is added to them by name.
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow newtable = ds.Tables["Tab"].NewRow();
            newtable["TableName"] = "tblMngelEinTe";
            ds.Tables["Tab"].Rows.Add(newtable);
            DataRow newcol = ds.Tables["Col"].NewRow();
            newcol["ColumnName"] = "ID_MngET";
            newcol["isPK"] = "TRUE";
            newcol["PKname"] = "PK_tblMngelEinTe";
            newcol["ColumnType"] = "UNIQUEIDENTIFIER";
            // Tables_ID is taken from ID_Tables of the newly added Tab row, which ties every
            // column and reference row to this table.
            newcol["Tables_ID"] = newtable["ID_Tables"];
            newcol["ColumnLength"] = 0;
            newcol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(newcol);
            newcol = ds.Tables["Col"].NewRow();
            newcol["ColumnName"] = "Mngel_ID";
            newcol["ColumnType"] = "UNIQUEIDENTIFIER";
            newcol["Tables_ID"] = newtable["ID_Tables"];
            newcol["ColumnLength"] = 0;
            newcol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(newcol);
            newcol = ds.Tables["Col"].NewRow();
            newcol["ColumnName"] = "EinTe_ID";
            newcol["ColumnType"] = "INT";
            newcol["Tables_ID"] = newtable["ID_Tables"];
            newcol["ColumnLength"] = 0;
            newcol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(newcol);
            newcol = ds.Tables["Col"].NewRow();
            newcol["ColumnName"] = "rowguid";
            newcol["ColumnType"] = "UNIQUEIDENTIFIER";
            newcol["Tables_ID"] = newtable["ID_Tables"];
            newcol["ColumnLength"] = 0;
            // Here isNullable is written as "False" and not "FALSE", so anything that reads these
            // flags has to compare them without regard to case.
            newcol["isNullable"] = "False";
            newcol["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(newcol);
            // Each Ref row describes a foreign key from ColumnName to RefTableName.RefColumnName.
            // These are the same two tables listed in eeListReferenceTables.
            DataRow newref = ds.Tables["Ref"].NewRow();
            newref["Tables_ID"] = newtable["ID_Tables"];
            newref["ConstraintName"] = "FK_tblMngel_tblMngelEinTe";
            newref["ColumnName"] = "Mngel_ID";
            newref["RefTableName"] = "tblMngel";
            newref["RefColumnName"] = "ID_Mngel";
            ds.Tables["Ref"].Rows.Add(newref);
            newref = ds.Tables["Ref"].NewRow();
            newref["Tables_ID"] = newtable["ID_Tables"];
            newref["ConstraintName"] = "FK_tblEinTe_tblMngelEinTe";
            newref["ColumnName"] = "EinTe_ID";
            newref["RefTableName"] = "tblEinTe";
            newref["RefColumnName"] = "ID_EinTe";
            ds.Tables["Ref"].Rows.Add(newref);
            return ds;
        }

        /// <summary>
        /// Gibt eine List mit Tabellennamen zurück, mit denen diese Tabelle verlinkt ist.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblMngel", "tblEinTe" };

        /// <summary>
        /// Der Platzhalter, der die AufGw_ID identifiziert. Diese Zeichenfolge wird dann in der .NET-Klasse ersetzt.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// Der Tabellenname, der im SQL-Query des Datasets verwendet wird.
        /// </summary>
        public static string eeTableNameUserDescription = null;

        /// <summary>
        /// Der Tabellenname der Tabellendefinition.
        /// </summary>

        public static string eeColumnDefinition = null;
    }
}
