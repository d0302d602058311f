using System;
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    /// <summary>
    /// Beinhaltet die Funktion die das SQL-Query für die Datasets des betreffenden Forms/Client erstellt.
    /// Wird vom Massenupdate Forms:
    ///     frmQry_chk_tblMngelKateg (frmQry_chk_tblMngelKateg)
    /// verwendet.
    /// Gibt die SQL-Abfrage basierend auf dem angegebenen Tabellenbeschreibungssatz zurück. 
    /// Generiert ein SQL-Abfrage (SELECT-Anweisung) auf der Grundlage der in der Tabellendefinition dieser Klasse (fktGetTableDef()) angegebenen Definition.
    /// Wenn eine zusätzliche Tabelle erforderlich ist (angegeben in der Tabellendefinition dieser Klasse), wird dieser auf der Grundlage der angegebenen Referenztabellen eine Verknüpfung zur Datenbank hinzugefügt.
    /// Die daraus resultierende Abfrage dient zur Erstellung des Datasets der Exportdatei, die den Client an den zentralen Server liefert.
    /// </summary>
    public static class chk_tblMngelKateg
    {
        /// <summary>
        /// Gibt das SQL-Query des Datasets eines Clients zurück, der aus einer SQL-Query-Datei erstellt wird. Der Zweck dieser Abfrage ist die Erstellung des Datasets mit den zu überprüfenden Daten zur Generierung der Export-Datei, die der zentralen Server in Empfang nimmt.
        /// </summary>
        /// <param name="addAufGwWhere">Wenn auf true gesetzt, wird die WHERE-Bedingung mit dem AufGwID der Tabelle verknüpft. Andernfalls nicht.</param>
        /// <param name="param">Wird verwendet, um der Funktion zusätzliche Informationen (Filter für die Erstellung des SQL-Querys) zu übergeben. Diese Parameter werden vom Client initiiert und durch die SplashCheckPar-Datei abgerufen.</param>
        /// <returns>Gibt einen String zurück, der das SQL-Query des Datasets beinhaltet</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // param is not read here. The only filter possible is AufGw_ID, and it is used only
            // when addAufGwWhere is true.
            string strSqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();
            List<string> columnNames = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                //Wenn die Tabelle 'Col' vorhanden ist, erstellen wir die Spalten basierend auf dieser Tabelle.
                columnNames = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnNames.Contains(colName))
                        columnNames.Add(colName);
                }
            }
            // The column names come from fktGetTableDef in the order they were defined, each
            // prefixed with tblMngelKateg.
            strSqlQuery = "Select tblMngelKateg." + string.Join(", tblMngelKateg.", columnNames);
            strSqlQuery += " from tblMngelKateg ";
            // AufGw_ID has no table prefix. This works because tblMngelKateg is the only table in
            // the FROM clause; adding a join could make the name ambiguous.
            if (addAufGwWhere)
                strSqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;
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
            // This fallback produces exactly the same SQL as fktGetSqlQuery, so both paths return
            // the same dataset shape and filter.
            string strSqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();
            List<string> columnNames = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                //Wenn die Tabelle 'Col' vorhanden ist, erstellen wir die Spalten basierend auf dieser Tabelle.
                columnNames = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnNames.Contains(colName))
                        columnNames.Add(colName);
                }
            }
            // Like fktGetSqlQuery, this selects only the table's own defined columns, with no
            // joins.
            strSqlQuery = "Select tblMngelKateg." + string.Join(", tblMngelKateg.", columnNames);
            strSqlQuery += " from tblMngelKateg ";
            if (addAufGwWhere)
                strSqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;
            return strSqlQuery;
        }

        /// <summary>
        /// Gibt ein DataSet die Tabellendefinition von chk_tblMngelKateg zurück, das die Tabelle, Spalten, Primary Key, Foreign Keys und andere mit dieser Klasse verknüpfte Tabellen beinhaltet.
        /// </summary>
        /// <returns>Gibt eine Dataset</returns>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow newtable = ds.Tables["Tab"].NewRow();
            newtable["TableName"] = "tblMngelKateg";
            ds.Tables["Tab"].Rows.Add(newtable);
            DataRow newcol = ds.Tables["Col"].NewRow();
            newcol["ColumnName"] = "ID_MglKa";
            // The flags in this table use "True" and "False" instead of the "TRUE" and "FALSE"
            // used elsewhere, so readers of these flags have to compare them without regard to
            // case.
            newcol["isPK"] = "True";
            newcol["PKname"] = "PK_tblMngelKateg";
            newcol["ColumnType"] = "INT";
            newcol["Tables_ID"] = newtable["ID_Tables"];
            newcol["ColumnLength"] = 10;
            newcol["isNullable"] = "False";
            // The primary key is defined as auto-incrementing, starting at 96000000 with a step of
            // 1. The first generated ID is 96000000, the next 96000001.
            newcol["AutoIncStart"] = 96000000;
            newcol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(newcol);
            newcol = ds.Tables["Col"].NewRow();
            newcol["ColumnName"] = "Nr";
            // TINYINT has a range of 0 to 255 in SQL Server, so Nr cannot hold larger values.
            newcol["ColumnType"] = "TINYINT";
            newcol["Tables_ID"] = newtable["ID_Tables"];
            newcol["ColumnLength"] = 0;
            newcol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newcol);
            newcol = ds.Tables["Col"].NewRow();
            newcol["ColumnName"] = "Bez";
            newcol["ColumnType"] = "VARCHAR";
            newcol["Tables_ID"] = newtable["ID_Tables"];
            newcol["ColumnLength"] = 50;
            newcol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(newcol);
            newcol = ds.Tables["Col"].NewRow();
            newcol["ColumnName"] = "AufGw_ID";
            newcol["ColumnType"] = "INT";
            newcol["Tables_ID"] = newtable["ID_Tables"];
            newcol["ColumnLength"] = 10;
            newcol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(newcol);
            newcol = ds.Tables["Col"].NewRow();
            newcol["ColumnName"] = "MglTy_ID";
            newcol["ColumnType"] = "INT";
            newcol["Tables_ID"] = newtable["ID_Tables"];
            newcol["ColumnLength"] = 10;
            newcol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(newcol);
            // Two foreign keys are defined here, but eeListReferenceTables below lists only
            // tblAuftrGwerk and not tblMngelTypen.
            DataRow newref = ds.Tables["Ref"].NewRow();
            newref["Tables_ID"] = newtable["ID_Tables"];
            newref["ConstraintName"] = "FK_tblMngelKateg_tblAuftrGwerk";
            newref["ColumnName"] = "AufGw_ID";
            newref["RefTableName"] = "tblAuftrGwerk";
            newref["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(newref);
            newref = ds.Tables["Ref"].NewRow();
            newref["Tables_ID"] = newtable["ID_Tables"];
            newref["ConstraintName"] = "FK_tblMngelKateg_tblMngelTypen";
            newref["ColumnName"] = "MglTy_ID";
            newref["RefTableName"] = "tblMngelTypen";
            newref["RefColumnName"] = "ID_MglTy";
            ds.Tables["Ref"].Rows.Add(newref);
            return ds;
        }

        /// <summary>
        /// Gibt eine List mit Tabellennamen zurück, mit denen diese Tabelle verlinkt ist.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk" };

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
