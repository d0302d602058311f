using System;
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    /// <summary>
    /// Beinhaltet die Funktion die das SQL-Query für die Datasets des betreffenden Forms/Client erstellt.
    /// Wird vom Massenupdate Forms:
    ///     frmQry_chk_tblMngelGbStr (frmQry_chk_tblMngelGbStr)
    /// verwendet.
    /// Gibt die SQL-Abfrage basierend auf dem angegebenen Tabellenbeschreibungssatz zurück. 
    /// Generiert ein SQL-Abfrage (SELECT-Anweisung) auf der Grundlage der in der Tabellendefinition dieser Klasse (fktGetTableDef()) angegebenen Definition.
    /// Wenn eine zusätzliche Tabelle erforderlich ist (angegeben in der Tabellendefinition dieser Klasse), wird dieser auf der Grundlage der angegebenen Referenztabellen eine Verknüpfung zur Datenbank hinzugefügt.
    /// Die daraus resultierende Abfrage dient zur Erstellung des Datasets der Exportdatei, die den Client an den zentralen Server liefert.
    /// </summary>
    public static class chk_tblMngelGbStr
    {
        /// <summary>
        /// Gibt das SQL-Query des Datasets eines Clients zurück, der aus einer SQL-Query-Datei erstellt wird. Der Zweck dieser Abfrage ist die Erstellung des Datasets mit den zu überprüfenden Daten zur Generierung der Export-Datei, die der zentralen Server in Empfang nimmt.
        /// </summary>
        /// <param name="addAufGwWhere">Wenn auf true gesetzt, wird die WHERE-Bedingung mit dem AufGwID der Tabelle verknüpft. Andernfalls nicht.</param>
        /// <param name="param">Wird verwendet, um der Funktion zusätzliche Informationen (Filter für die Erstellung des SQL-Querys) zu übergeben. Diese Parameter werden vom Client initiiert und durch die SplashCheckPar-Datei abgerufen.</param>
        /// <returns>Gibt einen String zurück, der eine SQL-Abfrage beinhaltet</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // A param of null, or a type other than PTK, leads to the AufGw filter as long as
            // addAufGwWhere is true.
            object oIDValue = null;
            string ValueType = null;
            if (param != null)
            {
                oIDValue = param.Data_ID;
                ValueType = param.DataIdTyp;
            }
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
            // The select list holds the table's own columns followed by name and code pairs from
            // the six location tables.
            strSqlQuery = "Select tblMngelGbStr." + string.Join(", tblMngelGbStr.", columnNames);
            // Aliases such as Gebaeude and GebaeudeCode are the result column names, so renaming
            // one changes the columns in the exported dataset.
            strSqlQuery += " , tblHobBaute.Bez as Gebaeude, tblHobBaute.Codetext as GebaeudeCode  , tblHobBaAbs.Bez as Bauabschnitt, tblHobBaAbs.Codetext as BauabschnittCode  , tblHobEtage.Bez as Etage, tblHobEtage.Codetext as EtageCode  , tblHobNutzE.Bez as Nutzungseinheit, tblHobNutzE.Codetext as NutzungseinheitCode  , tblHobRaume.Bez as Raum, tblHobRaume.Codetext as RaumCode  , tblHobFlche.Bez as Flaeche, tblHobFlche.Codetext as FlaecheCode ";
            strSqlQuery += " from tblMngelGbStr ";
            strSqlQuery += " join tblMngel on ID_Mngel = Mngel_ID ";
            // The tblProUp and tblProHp joins are added only for the PTK filter, which uses
            // tblProHp.Proto_ID. These are inner joins, so only defects that have a protocol entry
            // remain.
            if (ValueType == "PTK")
            {
                strSqlQuery += " join tblProUp on ID_Mngel = tblProUp.Mngel_ID  join tblProHp on ID_ProHp = ProHp_ID ";
            }
            // Every location level is optional, so left outer joins keep the defect row and return
            // NULL for each level that is not set. HRaum_ID and HFlch_ID carry the table prefix,
            // while the other keys do not.
            strSqlQuery += " left outer join tblHobBaute on ID_Hbaut = Hbaut_ID  left outer join tblHobBaAbs on ID_HBaAb = HBaAb_ID  left outer join tblHobEtage on ID_HEtag = HEtag_ID  left outer join tblHobNutzE on ID_HNutz = HNutz_ID  left outer join tblHobRaume on ID_HRaum = tblMngelGbStr.HRaum_ID  left outer join tblHobFlche on ID_HFlch = tblMngelGbStr.HFlch_ID ";
            // An ID that is empty or only whitespace counts as no ID, so it falls back to the
            // AufGw filter and does not produce an empty protocol filter.
            if (oIDValue != null && oIDValue.ToString().Trim() != "")
            {
                // The protocol ID is quoted as a literal, and each single quote in it is doubled.
                if (ValueType == "PTK")
                    strSqlQuery += " where tblProHp.Proto_ID = '" + oIDValue.ToString().Replace("'", "''") + "' ";
                else if (addAufGwWhere)
                    strSqlQuery += " where tblMngel.AufGw_ID = " + eeAufGwPlaceholder;
            }
            else if (addAufGwWhere)
                strSqlQuery += " where tblMngel.AufGw_ID = " + eeAufGwPlaceholder;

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
            // This fallback ignores both addAufGwWhere and param. It has no joins and no WHERE, so
            // it returns every row of tblMngelGbStr.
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
            strSqlQuery = "Select tblMngelGbStr." + string.Join(", tblMngelGbStr.", columnNames);
            strSqlQuery += " from tblMngelGbStr ";
            return strSqlQuery;

        }

        /// <summary>
        /// Gibt ein DataSet die Tabellendefinition von chk_tblMngelGbStr zurück, das die Tabelle, Spalten, Primary Key, Foreign Keys und andere mit dieser Klasse verknüpfte Tabellen beinhaltet.
        /// </summary>
        /// <returns>Gibt eine Dataset</returns>
        public static DataSet fktGetTableDef()
        {
            // Every column and reference row added below is linked to the Tab row through
            // ID_Tables.
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow newtable = ds.Tables["Tab"].NewRow();
            newtable["TableName"] = "tblMngelGbStr";
            ds.Tables["Tab"].Rows.Add(newtable);
            DataRow newcol = ds.Tables["Col"].NewRow();
            newcol["ColumnName"] = "ID_MglGs";
            newcol["isPK"] = "TRUE";
            newcol["PKname"] = "PK_tblMngelGbStr";
            newcol["ColumnType"] = "UNIQUEIDENTIFIER";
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
            newcol["ColumnName"] = "Hbaut_ID";
            newcol["ColumnType"] = "INT";
            newcol["Tables_ID"] = newtable["ID_Tables"];
            // The INT columns in this table use a ColumnLength of 10, while the UNIQUEIDENTIFIER
            // columns use 0.
            newcol["ColumnLength"] = 10;
            // All location keys are nullable, which matches the left outer joins in
            // fktGetSqlQuery.
            newcol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newcol);
            newcol = ds.Tables["Col"].NewRow();
            newcol["ColumnName"] = "HBaAb_ID";
            newcol["ColumnType"] = "INT";
            newcol["Tables_ID"] = newtable["ID_Tables"];
            newcol["ColumnLength"] = 10;
            newcol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newcol);
            newcol = ds.Tables["Col"].NewRow();
            newcol["ColumnName"] = "HEtag_ID";
            newcol["ColumnType"] = "INT";
            newcol["Tables_ID"] = newtable["ID_Tables"];
            newcol["ColumnLength"] = 10;
            newcol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newcol);
            newcol = ds.Tables["Col"].NewRow();
            newcol["ColumnName"] = "HNutz_ID";
            newcol["ColumnType"] = "INT";
            newcol["Tables_ID"] = newtable["ID_Tables"];
            newcol["ColumnLength"] = 10;
            newcol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newcol);
            newcol = ds.Tables["Col"].NewRow();
            newcol["ColumnName"] = "HRaum_ID";
            newcol["ColumnType"] = "INT";
            newcol["Tables_ID"] = newtable["ID_Tables"];
            newcol["ColumnLength"] = 10;
            newcol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newcol);
            newcol = ds.Tables["Col"].NewRow();
            newcol["ColumnName"] = "HFlch_ID";
            newcol["ColumnType"] = "INT";
            newcol["Tables_ID"] = newtable["ID_Tables"];
            newcol["ColumnLength"] = 10;
            newcol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newcol);
            // There are seven Ref rows here. They match the seven tables listed in
            // eeListReferenceTables, though not in the same order.
            DataRow newref = ds.Tables["Ref"].NewRow();
            newref["Tables_ID"] = newtable["ID_Tables"];
            newref["ConstraintName"] = "FK_tblMngel_tblMngelGbStr";
            newref["ColumnName"] = "Mngel_ID";
            newref["RefTableName"] = "tblMngel";
            newref["RefColumnName"] = "ID_Mngel";
            ds.Tables["Ref"].Rows.Add(newref);
            newref = ds.Tables["Ref"].NewRow();
            newref["Tables_ID"] = newtable["ID_Tables"];
            newref["ConstraintName"] = "FK_tblHobBaAbs_tblMngelGbStr";
            newref["ColumnName"] = "HBaAb_ID";
            newref["RefTableName"] = "tblHobBaAbs";
            newref["RefColumnName"] = "ID_HBaAb";
            ds.Tables["Ref"].Rows.Add(newref);
            newref = ds.Tables["Ref"].NewRow();
            newref["Tables_ID"] = newtable["ID_Tables"];
            newref["ConstraintName"] = "FK_tblHobBaute_tblMngelGbStr";
            newref["ColumnName"] = "Hbaut_ID";
            newref["RefTableName"] = "tblHobBaute";
            newref["RefColumnName"] = "ID_Hbaut";
            ds.Tables["Ref"].Rows.Add(newref);
            newref = ds.Tables["Ref"].NewRow();
            newref["Tables_ID"] = newtable["ID_Tables"];
            newref["ConstraintName"] = "FK_tblHobEtage_tblMngelGbStr";
            newref["ColumnName"] = "HEtag_ID";
            newref["RefTableName"] = "tblHobEtage";
            newref["RefColumnName"] = "ID_HEtag";
            ds.Tables["Ref"].Rows.Add(newref);
            newref = ds.Tables["Ref"].NewRow();
            newref["Tables_ID"] = newtable["ID_Tables"];
            newref["ConstraintName"] = "FK_tblHobFlche_tblMngelGbStr";
            newref["ColumnName"] = "HFlch_ID";
            newref["RefTableName"] = "tblHobFlche";
            newref["RefColumnName"] = "ID_HFlch";
            ds.Tables["Ref"].Rows.Add(newref);
            newref = ds.Tables["Ref"].NewRow();
            newref["Tables_ID"] = newtable["ID_Tables"];
            newref["ConstraintName"] = "FK_tblHobNutzE_tblMngelGbStr";
            newref["ColumnName"] = "HNutz_ID";
            newref["RefTableName"] = "tblHobNutzE";
            newref["RefColumnName"] = "ID_HNutz";
            ds.Tables["Ref"].Rows.Add(newref);
            newref = ds.Tables["Ref"].NewRow();
            newref["Tables_ID"] = newtable["ID_Tables"];
            newref["ConstraintName"] = "FK_tblHobRaume_tblMngelGbStr";
            newref["ColumnName"] = "HRaum_ID";
            newref["RefTableName"] = "tblHobRaume";
            newref["RefColumnName"] = "ID_HRaum";
            ds.Tables["Ref"].Rows.Add(newref);
            return ds;
        }

        /// <summary>
        /// Gibt eine List mit Tabellennamen zurück, mit denen diese Tabelle verlinkt ist.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblMngel", "tblHobBaAbs", "tblHobBaute", "tblHobEtage", "tblHobFlche", "tblHobNutzE", "tblHobRaume" };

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
