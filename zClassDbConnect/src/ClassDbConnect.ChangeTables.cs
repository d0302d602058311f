/*
 * Compares a DataSet describing database tables, columns and foreign keys with reference
 * definitions from static chk_ classes in the renviNo assembly, and returns a DataSet holding only
 * what differs. For each "Tab" row, the matching chk_ class is found by name, and its
 * fktGetTableDef is called by reflection to get the expected definition. Then the table's "Col"
 * rows are compared from both sides, and its "Ref" rows from the database side. Differences become
 * rows with a "Bemerkung" remark, and a table row is added once any difference appears. An
 * optional dynamic progress dialog gets one report per table and can end the loop by cancellation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using renviNo;

namespace zClassDbConnect
{
    public partial class ClassDbConnect
    {
        /// <summary>
        /// dbTables must contain "Tab", "Col" and "Ref" tables linked by ID_Tables and Tables_ID;
        /// showGUID only adds an "isGUID" remark and never marks a table as changed.
        /// </summary>
        public DataSet fktGetChangeTablesFromClass(DataSet dbTables, ClassDbConnect con, bool showGUID, dynamic _OokiiImportProgressDialog = null)
        {
            // The empty zClassDsEmptyTableDef gives the shape of every Tab, Col and Ref row built
            // below, so the result has the same table layout whether or not anything differs.
            DataSet retDS = new zClassDsEmptyTableDef();
            // loopTo is the table count, used both as the loop bound and as the total in the
            // progress text, e.g. "Teste Tabelle 3 von 20".
            for (int i = 0, loopTo = dbTables.Tables["Tab"].Rows.Count; i < loopTo; i++)
            {
                string tabName = dbTables.Tables["Tab"].Rows[i]["TableName"].ToString();

                // The dialog is dynamic, so any object with IsBusy, ReportProgress and
                // CancellationPending works; on cancellation the loop breaks and retDS is returned
                // with the results of the tables already finished.
                if ((_OokiiImportProgressDialog != null && _OokiiImportProgressDialog.IsBusy == true))
                {
                    int progressPercentage = fktGetPercentFrom(i, loopTo);
                    _OokiiImportProgressDialog.ReportProgress(progressPercentage, "Teste Tabelle " + i.ToString() + " von " + loopTo.ToString(), string.Format(System.Globalization.CultureInfo.CurrentCulture, "Processing: {0}%", progressPercentage));
                    if (_OokiiImportProgressDialog.CancellationPending == true)
                        break;
                }

                // Column rows are buffered here and only copied into retDS at the end, when the
                // table turned out changed.
                var tabRows = new List<DataRow>();
                // retString stays "" unless the chk_ class is missing; "fehlt" then suppresses the
                // per-column and per-key remarks and makes every buffered column row be kept.
                string retString = "";
                DataRow tabDR = retDS.Tables["Tab"].NewRow();
                tabDR["TableName"] = tabName;
                var chgTableOverall = false;
                // newTable records whether tabDR already sits in the result "Tab" table;
                // DataRowCollection.Add throws when a row already belongs to the table, so every
                // later add checks it first.
                bool newTable = false;
                // For a table named Orders the looked-up type is "renviNo.chk_Orders"; the match
                // is exact, including case.
                string chkTableClass = "renviNo.chk_" + tabName;
                // The chk_ classes are looked up in renviNo's assembly, where zClassDsEmptyTableDef is.
                Type tClass = typeof(zClassDsEmptyTableDef).Assembly.GetType(chkTableClass);
                DataSet checkedDS = null;
                // With no chk_ class the table is marked changed and added at once, and checkedDS
                // stays null, so every database column lands in the "not in reference" branch.
                if (tClass == null) // Tabelle nicht im Modul renviNo vorhanden.
                {
                    chgTableOverall = true;
                    retString = "fehlt";
                    tabDR["Bemerkung"] = retString;
                    retDS.Tables["Tab"].Rows.Add(tabDR);
                    newTable = true;
                }
                else // Tabelle wurde im Modul renviNo gefunden.
                {
                    // The method must be public, static and parameterless; if it returns anything
                    // but a DataSet, checkedDS stays null and the columns are treated as missing
                    // from the reference, but without the "fehlt" table remark.
                    var method = tClass.GetMethod("fktGetTableDef", BindingFlags.Static | BindingFlags.Public); // Static-Methode suchen
                    dynamic CfkGetTableDef = method.Invoke(null, null);
                    if (CfkGetTableDef is DataSet)
                        checkedDS = (DataSet)CfkGetTableDef;
                }
                // Jede Spalte der Tabelle wird auf Abweichungen hin überprüft ...
                var colRows = dbTables.Tables["Col"].Select("Tables_ID = " + dbTables.Tables["Tab"].Rows[i]["ID_Tables"]?.ToString());
                for (int j = 0, loopTo1 = colRows.Length - 1; j <= loopTo1; j++)
                {
                    // An exception while handling one column is swallowed, so only that column is
                    // left out and the loop goes on with the next.
                    try
                    {
                        // NewRow only builds a detached row from the result schema; it joins
                        // retDS.Tables["Col"] at the end or is dropped.
                        var colDR = retDS.Tables["Col"].NewRow();
                        var sbComment = new List<string>();
                        string colName = colRows[j]["ColumnName"].ToString();
                        dynamic colType = colRows[j]["ColumnType"].ToString().ToUpper();
                        // Empty cells read as DBNull, whose ToString is "", so they fall back to
                        // nullable true, length 0 and isPK false; DBNull also passes the "is not
                        // null" test on DefaultValue and yields "".
                        bool colIsNullable = colRows[j]["isNullable"] != null && (colRows[j]["isNullable"].ToString() ?? "") != "" ? (bool)colRows[j]["isNullable"] : true;
                        var colLen = colRows[j]["ColumnLength"] != null && (colRows[j]["ColumnLength"].ToString() ?? "") != "" ? (int)colRows[j]["ColumnLength"] : 0;
                        string colDef = colRows[j]["DefaultValue"] is not null ? colRows[j]["DefaultValue"].ToString() : "";
                        dynamic colAIncStart = colRows[j]["AutoIncStart"];
                        dynamic colAInc = colRows[j]["AutoInc"];
                        dynamic colPKname = colRows[j]["PKname"];
                        bool colIsPK = colRows[j]["isPK"] != null && (colRows[j]["isPK"].ToString() ?? "") != "" ? (bool)colRows[j]["isPK"] : false;
                        // Outer parentheses are stripped repeatedly, e.g. "((0))" becomes "(0)"
                        // and then "0"; a value that starts with "(" but does not end with ")"
                        // gives an empty match, which also ends the loop.
                        while (colDef.StartsWith("("))
                            colDef = System.Text.RegularExpressions.Regex.Match(colDef, @"(?<=^\().*(?=\)$)").Value;

                        DataRow[] checkedRows = null;
                        if (checkedDS is not null)
                            if (checkedDS.Tables.Contains("Col"))
                                checkedRows = checkedDS.Tables["Col"].Select("ColumnName = '" + colName + "'"); // die entsprechende Zeile aus dem DataSet finden.

                        // A column without a reference counterpart keeps all of its database
                        // values, and its "fehlt in CNF" remark is what keeps it in the result
                        // when the chk_ class exists.
                        if (checkedRows is null || checkedRows.Length == 0) // Spalte nicht im .NET-Class Dataset enthalten
                        {
                            chgTableOverall = true;
                            colDR["ColumnName"] = colName;
                            colDR["ColumnType"] = colType;
                            colDR["ColumnLength"] = colLen;
                            colDR["DefaultValue"] = colDef;
                            colDR["isNullable"] = colIsNullable;
                            colDR["AutoIncStart"] = colAIncStart;
                            colDR["AutoInc"] = colAInc;
                            // Links the column row to the result table row through that row's
                            // ID_Tables value.
                            colDR["Tables_ID"] = tabDR["ID_Tables"];
                            colDR["isPK"] = colIsPK;
                            colDR["PKname"] = colPKname;
                            if ((retString ?? "") == "")
                                colDR["Bemerkung"] = "fehlt in CNF";
                            tabRows.Add(colDR);
                        }

                        else // Wenn die Spalte im checkedDS enthalten ist ...
                        {
                            // The reference values go through the same DBNull fallbacks and
                            // parenthesis stripping as the database values, so both sides compare
                            // in the same form.
                            string chkColType = checkedRows[0]["ColumnType"].ToString().ToUpper();
                            bool chkColIsNullable = checkedRows[0]["isNullable"] != null && (checkedRows[0]["isNullable"].ToString() ?? "") != "" ? (bool)checkedRows[0]["isNullable"] : true;
                            int chkColLen = checkedRows[0]["ColumnLength"] != null && (checkedRows[0]["ColumnLength"].ToString() ?? "") != "" ? (int)checkedRows[0]["ColumnLength"] : 0;
                            string chkColDef = checkedRows[0]["DefaultValue"] is not null ? checkedRows[0]["DefaultValue"].ToString() : "";
                            dynamic chkColAIncStart = checkedRows[0]["AutoIncStart"];
                            dynamic chkColAInc = checkedRows[0]["AutoInc"];
                            dynamic chkColPKname = checkedRows[0]["PKname"];
                            bool chkColIsPK = checkedRows[0]["isPK"] != null && (checkedRows[0]["isPK"].ToString() ?? "") != "" ? (bool)checkedRows[0]["isPK"] : false;
                            while (chkColDef.StartsWith("("))
                                chkColDef = System.Text.RegularExpressions.Regex.Match(chkColDef, @"(?<=^\().*(?=\)$)").Value;

                            // Wenn colType.ToString == "UNIQUEIDENTIFIER"
                            // Mssql.UNIQUEIDENTIFIER.ToString = "SByte", Sqlite.UNIQUEIDENTIFIER.ToString = "String"
                            // in beiden Fällen muss im Code "ToString" in jedem Fall angewand werden.
                            var guid = colType.ToString() == "UNIQUEIDENTIFIER" || (chkColType == "CHAR" && colLen == 0 && chkColLen == 36);
                            // A column counts as a GUID when the database type is
                            // UNIQUEIDENTIFIER, or when the reference has CHAR of length 36 while
                            // the database length is 0. For such columns the type, length and
                            // default checks are skipped, but the nullability and key checks below
                            // still run.
                            if (!guid) // die folgenden Abweichungen werden bei GUID nicht ausgewertet, da abhängig von DBMS-Funktionen
                            {
                                // Abweichung beim Spaltentyp.
                                if (!colType.Equals(chkColType))
                                {
                                    // Both types are upper-cased before the compare, so only real
                                    // name differences count; the remark lists the database side
                                    // first, e.g. "TYP(INT|BIGINT)".
                                    sbComment.Add("TYP(" + colType?.ToString() + "|" + chkColType + ")");
                                    chgTableOverall = true;
                                }

                                // Abweichung vorhanden bei Feldlänge ...
                                if (colLen != chkColLen)
                                {
                                    // ... bei MsSql ist als Standard beim Datentyp VARCHAR/NVARCHAR => MAX eingetragen. In diesem Fall soll die Prüfung nicht ausschlagen.
                                    if ((chkColType == "VARCHAR" || chkColType == "NVARCHAR") && ((colLen == 0 && chkColLen == -1) || colLen == -1 && chkColLen == 0))
                                    {
                                    }
                                    // ... bei MsSql ist als Standard beim Datentyp INTEGER => 0 eingetragen. In diesem Fall soll die Prüfung nicht ausschlagen.
                                    else if (chkColType == "INT" || chkColType == "XML") // als xxl Folgefeld wird hier der XML-Datenname zurück gegeben.
                                    {
                                    }
                                    else
                                    {
                                        // The length mismatches tolerated above are 0 against -1
                                        // for VARCHAR/NVARCHAR, and any mismatch for INT or XML.
                                        // Others are reported, e.g. VARCHAR 50 against 100 gives
                                        // "LEN(50|100)".
                                        sbComment.Add("LEN(" + colLen.ToString() + "|" + chkColLen.ToString() + ")");
                                        chgTableOverall = true;
                                    }
                                }

                                // Abweichung vorhanden beim Default-Wert ...
                                if (chkColDef != colDef && chkColDef != "(" + colDef + ")" && chkColDef != "'" + colDef + "'" && !(chkColDef == "getdate()" && colDef?.ToString() == "CURRENT_TIMESTAMP"))
                                {
                                    // außer, wenn bei BIT einmal DB oder aber CNF Null ist
                                    if (chkColType == "BIT" && !chkColIsNullable)
                                    {
                                        // A default only gets here after failing these matches:
                                        // equal text, the reference being the database value
                                        // wrapped in "(...)" or in "'...'", and getdate() against
                                        // CURRENT_TIMESTAMP. For a non-nullable BIT, an empty
                                        // reference default against a set database default passes
                                        // without remark.
                                        if ((chkColDef ?? "") == "" && colDef != "")
                                        {
                                            chkColDef = "0";
                                        }
                                        else
                                        {
                                            // The DEF remark lists the reference default first and
                                            // the database default second, the reverse of TYP and
                                            // LEN.
                                            sbComment.Add("DEF(" + chkColDef + "|" + colDef + ")");
                                            chgTableOverall = true;
                                        }
                                    }

                                    // außer, wenn der Defaultwert einmal als "" oder aber NULL hinterlegt ist.
                                    else if ((chkColDef ?? "") != "" || colDef != "NULL")
                                    {
                                        // The only case let through here is an empty reference
                                        // default against a literal "NULL" in the database; e.g.
                                        // "" against "5" gives "DEF(|5)".
                                        sbComment.Add("DEF(" + chkColDef + "|" + colDef + ")");
                                        chgTableOverall = true;
                                    }
                                }
                            }

                            // zusätzlich bei einem Feldnamen mit GUID im Namen => Kommentarangabe
                            if ((guid || colName == "rowgiud" || colName == "GUID") && showGUID)
                                sbComment.Add("isGUID");

                            // Abweichung bei der NULL-Zulässigkeit
                            if (colIsNullable != chkColIsNullable)
                            {
                                // bool.ToString gives "True"/"False", e.g. "NULL(True|False)" for
                                // a nullable database column whose reference is not nullable.
                                sbComment.Add("NULL(" + colIsNullable + "|" + chkColIsNullable + ")");
                                chgTableOverall = true; // bei MsSql darf z.B. der GUID nicht Nullable sein
                            }

                            // Abweichung beim Primärschlüssel
                            if (colIsPK != chkColIsPK)
                            {
                                // Each side shows its key name with its isPK flag, e.g.
                                // "PK(PK_Orders(True)|(False))" when the reference has no key
                                // name.
                                sbComment.Add("PK(" + colPKname?.ToString() + "(" + colIsPK + ")|" + chkColPKname?.ToString() + "(" + chkColIsPK + "))");
                                chgTableOverall = true;
                            }

                            // Baue für die Tabelle "Col" die entsprechende Datenzeile auf ...
                            // Dieser Teil wird bei einem Schema-Abgleich im Filter verwendet.
                            colDR["ColumnName"] = colName;
                            // The row carries the database values, except AutoIncStart and AutoInc
                            // below, which come from the reference, unlike the missing-column
                            // branch, which uses the database values.
                            colDR["ColumnType"] = colType;
                            colDR["ColumnLength"] = colLen;
                            colDR["DefaultValue"] = colDef;
                            colDR["isNullable"] = colIsNullable;
                            // All remarks are joined behind the column name, e.g.
                            // "Price:LEN(10|12)|NULL(True|False)"; a column whose only remark is
                            // "isGUID" is kept only if some other difference marks the table
                            // changed.
                            if (sbComment.Count > 0)
                                colDR["Bemerkung"] = colName + ":" + string.Join("|", sbComment);
                            colDR["Tables_ID"] = tabDR["ID_Tables"];
                            colDR["isPK"] = colIsPK;
                            colDR["PKname"] = colPKname;
                            colDR["AutoIncStart"] = chkColAIncStart;
                            colDR["AutoInc"] = chkColAInc;
                            tabRows.Add(colDR);
                        }
                    }
                    catch
                    {
                    }
                }

                // Erweiterung - berücksichtigt auch in der Prüfung Spalten, welche in der DB / Class jedoch nicht in obigen Schritt enthalten waren.
                // Code-Abschnitt: In der Spaltenanzahl aus DB / Class weniger vorhanden als im Checker manifestiert wurden?
                if (checkedDS is not null) // nur wenn checkedDS Daten enthalten hat
                {
                    // This pass covers the opposite direction: reference columns with no database
                    // column of the same name in this table.
                    if (checkedDS.Tables.Contains("Col"))
                    {
                        for (int j = 0, loopTo2 = checkedDS.Tables["Col"].Rows.Count - 1; j <= loopTo2; j++)
                        {
                            string colName = checkedDS.Tables["Col"].Rows[j]["ColumnName"].ToString();
                            DataRow[] dbColRows = dbTables.Tables["Col"].Select("Tables_ID = " + dbTables.Tables["Tab"].Rows[i]["ID_Tables"]?.ToString() + " and ColumnName = '" + colName + "'");
                            // Only absent columns produce a row; it takes all of its values from
                            // the reference, and its "fehlt in DB" remark keeps it in the final
                            // copy.
                            if (dbColRows.Length == 0)
                            {
                                dynamic chkColType = checkedDS.Tables["Col"].Rows[j]["ColumnType"].ToString().ToUpper();
                                bool chkColIsNullable = checkedDS.Tables["Col"].Rows[j]["isNullable"] != null && (checkedDS.Tables["Col"].Rows[j]["isNullable"].ToString() ?? "") != "" ? (bool)checkedDS.Tables["Col"].Rows[j]["isNullable"] : true;
                                int chkColLen = checkedDS.Tables["Col"].Rows[j]["ColumnLength"] != null && (checkedDS.Tables["Col"].Rows[j]["ColumnLength"].ToString() ?? "") != "" ? (int)checkedDS.Tables["Col"].Rows[j]["ColumnLength"] : 0;
                                string chkColDef = checkedDS.Tables["Col"].Rows[j]["DefaultValue"] is not null ? checkedDS.Tables["Col"].Rows[j]["DefaultValue"].ToString() : "";
                                dynamic chkColAIncStart = checkedDS.Tables["Col"].Rows[j]["AutoIncStart"];
                                dynamic chkColAInc = checkedDS.Tables["Col"].Rows[j]["AutoInc"];
                                dynamic chkColPKname = checkedDS.Tables["Col"].Rows[j]["PKname"];
                                bool chkColIsPK = checkedDS.Tables["Col"].Rows[j]["isPK"] != null && (checkedDS.Tables["Col"].Rows[j]["isPK"].ToString() ?? "") != "" ? (bool)checkedDS.Tables["Col"].Rows[j]["isPK"] : false;
                                var colDR = retDS.Tables["Col"].NewRow();
                                chgTableOverall = true;
                                colDR["ColumnName"] = colName;
                                colDR["ColumnType"] = chkColType;
                                colDR["ColumnLength"] = chkColLen;
                                colDR["DefaultValue"] = chkColDef;
                                colDR["isNullable"] = chkColIsNullable;
                                colDR["AutoIncStart"] = chkColAIncStart;
                                colDR["AutoInc"] = chkColAInc;
                                colDR["Tables_ID"] = tabDR["ID_Tables"];
                                colDR["isPK"] = chkColIsPK;
                                colDR["PKname"] = chkColPKname;
                                if ((retString ?? "") == "")
                                    colDR["Bemerkung"] = "fehlt in DB";
                                tabRows.Add(colDR);
                            }
                        }
                    }
                }

                // Nun die Foreign-Keys mit erfassen.
                var refRows = dbTables.Tables["Ref"].Select("Tables_ID = " + dbTables.Tables["Tab"].Rows[i]["ID_Tables"]?.ToString());
                // Foreign keys are checked only from the database side, matching column,
                // referenced table and referenced column while ignoring the constraint name;
                // reference keys missing in the database are not reported.
                for (int j = 0, loopTo3 = refRows.Length - 1; j <= loopTo3; j++)
                {
                    var refDR = retDS.Tables["Ref"].NewRow();
                    string refConName = refRows[j]["ConstraintName"].ToString();
                    string colName = refRows[j]["ColumnName"].ToString();
                    string refTabName = refRows[j]["RefTableName"].ToString();
                    string refColName = refRows[j]["RefColumnName"].ToString();
                    DataRow[] checkedRows = null;
                    if (checkedDS is not null)
                        if (checkedDS.Tables.Contains("Ref"))
                            checkedRows = checkedDS.Tables["Ref"].Select("ColumnName = '" + colName + "' and RefTableName = '" + refTabName + "' and RefColumnName = '" + refColName + "'");
                    if (checkedRows is null || checkedRows.Length == 0)
                    {
                        chgTableOverall = true;
                        refDR["Tables_ID"] = tabDR["ID_Tables"];
                        refDR["ConstraintName"] = refConName;
                        refDR["ColumnName"] = colName;
                        refDR["RefTableName"] = refTabName;
                        refDR["RefColumnName"] = refColName;
                        if ((retString ?? "") == "")
                            refDR["Bemerkung"] = "fehlt";
                        // Key rows go into retDS right away instead of being buffered, so the
                        // table row must be present first.
                        if (!newTable)
                        {
                            retDS.Tables["Tab"].Rows.Add(tabDR);
                            newTable = true;
                        }

                        retDS.Tables["Ref"].Rows.Add(refDR);
                    }
                }

                // chgTableOverall is set by any reported difference, missing column, missing key
                // or missing chk_ class; otherwise all buffered column rows are discarded.
                if (chgTableOverall) // bei Veränderung soll nun die Tabellenzeile dem DataSet hinzugefügt werden
                {
                    if (!newTable)
                    {
                        retDS.Tables["Tab"].Rows.Add(tabDR);
                        newTable = true;
                    }

                    for (int j = 0, loopTo4 = tabRows.Count - 1; j <= loopTo4; j++)
                    {
                        // Matched columns without any remark have Bemerkung DBNull, which gives
                        // "", so they are dropped; when the chk_ class is missing, every database
                        // column is kept.
                        if (tabRows[j]["Bemerkung"].ToString() != "" || retString == "fehlt")
                            retDS.Tables["Col"].Rows.Add(tabRows[j]);
                    }
                }
            }
            // The result holds only changed tables with their differing columns and foreign keys,
            // or an empty set of the same layout.
            return retDS;
        }
    }
}
