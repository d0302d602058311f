/*
 * Builds SQL SELECT text and a schema description for tblMngelPNHir, which links tblMngel rows to
 * tblPNHir entries. fktGetTableDef returns a new DataSet with one Tab row, four Col rows and two
 * Ref rows. fktGetSqlQuery turns the Col rows into a prefixed column list, adds display columns
 * from tblPNHir and tblPNHTy, and joins tblMngel. For the data type PTK it also joins tblProUp and
 * tblProHp so it can filter by protocol id. fktGetAlternateSqlQuery returns only the prefixed
 * columns from tblMngelPNHir, with no join and no filter.
 */
using System;
using System.Data;


namespace renviNo

{
    /// <summary>
    /// Alle Eigenschaften und Methoden zu dieser Tabelle
    ///Liste der referenzierten Tabellen: tblMngel, tblPNHir
    /// </summary>
    public static class chk_tblMngelPNHir
    {
#pragma warning disable
        /// <summary>Liefert SQl Abfrage anhand der Tabellendefinition und den verfügbaren Datenverknüpfungen<br /><br />addAufGwWhere: default =true, mit where AufGw_ID=...<br /><br />param.Data_ID: Wenn dieser Parameter verwendet wird und param.DataIdTyp = PTK ist, dann wird über die Protokoll-ID abgefragt und addAufGwWhere wird ignoriert.      
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            // Both values stay null when param is null, which leads to the AufGw_ID fallback at
            // the end.
            object data_ID = null;
            string dataIdTyp = null;
            if (param is object)
            {
                data_ID = param.Data_ID;
                dataIdTyp = param.DataIdTyp;
            }

            string functionReturnValue = "";
            DataSet dataSet = fktGetTableDef();
            var listOfColumnNames = new System.Collections.Generic.List<string>() { "*" };
            string columnNames;
            if (dataSet.Tables.Contains("Col"))
            {
                listOfColumnNames = new System.Collections.Generic.List<string>();
                for (int i_rowCol = 0, loopTo = dataSet.Tables["Col"].Rows.Count - 1; i_rowCol <= loopTo; i_rowCol++)
                {
                    string s = dataSet.Tables["Col"].Rows[i_rowCol]["ColumnName"].ToString();
                    if (!listOfColumnNames.Contains(s))
                        listOfColumnNames.Add(s);
                }
            }
            // The prefixed list is kept in columnNames before the select text is assembled.
            // Example: tblMngelPNHir.ID_MnPNh, tblMngelPNHir.Mngel_ID, tblMngelPNHir.PNHir_ID,
            // tblMngelPNHir.rowguid.
            columnNames = "tblMngelPNHir." + string.Join(", tblMngelPNHir.", listOfColumnNames);
            functionReturnValue = "Select " + columnNames;
            // Hierarchie combines number and name, so Nummer A1 and Bezeichnung Dach give "[A1] -
            // Dach". When no tblPNHir row matches, standard SQL null concatenation makes it NULL.
            functionReturnValue += " , tblPNHir.Nummer as HirNummer, tblPNHir.Bezeichnung as HirBezeichnung, '[' + tblPNHir.Nummer + '] - ' + tblPNHir.Bezeichnung as Hierarchie  , tblPNHir.Level as HirLevel, tblPNHTy.Name as HirTyp ";
            functionReturnValue += " from tblMngelPNHir ";
            // This is an inner join, so a link row with a NULL Mngel_ID (the column is nullable)
            // is dropped.
            functionReturnValue += " join tblMngel on ID_Mngel = Mngel_ID ";
            // Only PTK adds these joins, and they must come before the where text that filters on
            // tblProHp.Proto_ID.
            if (dataIdTyp == "PTK")
            {
                functionReturnValue += "join tblProUp on ID_Mngel = tblProUp.Mngel_ID  join tblProHp on ID_ProHp = ProHp_ID ";
            }
            // These are left outer joins, so link rows without a PNHir_ID still appear, with the
            // Hir columns NULL. PNHTy_ID is not among this table's Col rows, so it has to come
            // from a joined table.
            functionReturnValue += " left outer join tblPNHir on ID_PNHir = PNHir_ID  left outer join tblPNHTy on ID_PNHTy = PNHTy_ID ";
            // A Data_ID that is empty or only whitespace counts as absent. For example, " " falls
            // through to the AufGw_ID filter.
            if (data_ID is object && data_ID.ToString().Trim() != "")
            {
                // Only PTK uses Data_ID, as a quoted literal with single quotes doubled. Any other
                // type gets the AufGw_ID filter when addAufGwWhere is true, otherwise no where
                // clause.
                if ((dataIdTyp ?? "") == "PTK")
                    functionReturnValue += " where tblProHp.Proto_ID = '" + (data_ID is object ? data_ID.ToString().Replace("'", "''") : null) + "' ";
                else if (addAufGwWhere)
                    functionReturnValue = functionReturnValue + " where tblMngel.AufGw_ID = " + eeAufGwPlaceholder;
            }
            else if (addAufGwWhere)
                functionReturnValue = functionReturnValue + " where tblMngel.AufGw_ID = " + eeAufGwPlaceholder;
            return functionReturnValue;
        }

        /// <summary>Alternative SqlQuery, evtl. zusätzliche Abfragetabellen</summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Both parameters are never read, so the result never has a where clause and never
            // joins another table.
            string functionReturnValue = "";
            DataSet dataSet = fktGetTableDef();
            var listOfColumnNames = new System.Collections.Generic.List<string>() { "*" };
            if (dataSet.Tables.Contains("Col"))
            {
                listOfColumnNames = new System.Collections.Generic.List<string>();
                for (int i_rowCol = 0, loopTo = dataSet.Tables["Col"].Rows.Count - 1; i_rowCol <= loopTo; i_rowCol++)
                {
                    string s = dataSet.Tables["Col"].Rows[i_rowCol]["ColumnName"].ToString();
                    if (!listOfColumnNames.Contains(s))
                        listOfColumnNames.Add(s);
                }
            }
            functionReturnValue = "Select tblMngelPNHir." + string.Join(", tblMngelPNHir.", listOfColumnNames);
            functionReturnValue = functionReturnValue ?? "";
            functionReturnValue += " from tblMngelPNHir ";
            functionReturnValue = functionReturnValue ?? "";
            return functionReturnValue;
        }

        /// <summary>Liefert die Tabellenstruktur als Dataset unter Verwendung der Hilfsklasse zClassDsEmptyTableDef<br/><br/>Tabellen: Tab, Col, Ref und Idx</summary>
        public static DataSet fktGetTableDef()
        {
            // A new DataSet is built per call. The Tab row comes first because each Col and Ref
            // row copies its ID_Tables value.
            DataSet functionReturnValue = new zClassDsEmptyTableDef();
            DataRow dataRow = functionReturnValue.Tables["Tab"].NewRow();
            dataRow["TableName"] = "tblMngelPNHir";
            functionReturnValue.Tables["Tab"].Rows.Add(dataRow);
            var loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "ID_MnPNh";
            loopTo["isPK"] = "TRUE";
            loopTo["PKname"] = "PK_tblMngelPNHir";
            loopTo["ColumnType"] = "UNIQUEIDENTIFIER";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = 0;
            loopTo["isNullable"] = "FALSE";
            // The key column gets its value from the default newid() expression. rowguid below
            // uses newsequentialid() instead.
            loopTo["DefaultValue"] = "(newid())";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Mngel_ID";
            loopTo["ColumnType"] = "UNIQUEIDENTIFIER";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = 0;
            // Mngel_ID may be NULL here, unlike in the other Mngel link tables shown. Such rows
            // are excluded by the inner tblMngel join in fktGetSqlQuery.
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            // PNHir_ID is INT with length 10, and it is the key joined against tblPNHir.ID_PNHir.
            loopTo["ColumnName"] = "PNHir_ID";
            loopTo["ColumnType"] = "INT";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = 10;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "rowguid";
            loopTo["ColumnType"] = "UNIQUEIDENTIFIER";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = 0;
            loopTo["isNullable"] = "False";
            loopTo["DefaultValue"] = "(newsequentialid())";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            // The two Ref rows match the two entries of eeListReferenceTables and the joins in
            // fktGetSqlQuery.
            DataRow dataRow1 = functionReturnValue.Tables["Ref"].NewRow();
            dataRow1["Tables_ID"] = dataRow["ID_Tables"];
            dataRow1["ConstraintName"] = "FK_tblMngel_tblMngelPNHir";
            dataRow1["ColumnName"] = "Mngel_ID";
            dataRow1["RefTableName"] = "tblMngel";
            dataRow1["RefColumnName"] = "ID_Mngel";
            functionReturnValue.Tables["Ref"].Rows.Add(dataRow1);
            dataRow1 = functionReturnValue.Tables["Ref"].NewRow();
            dataRow1["Tables_ID"] = dataRow["ID_Tables"];
            dataRow1["ConstraintName"] = "FK_tblPNHir_tblMngelPNHir";
            dataRow1["ColumnName"] = "PNHir_ID";
            dataRow1["RefTableName"] = "tblPNHir";
            dataRow1["RefColumnName"] = "ID_PNHir";
            functionReturnValue.Tables["Ref"].Rows.Add(dataRow1);
            return functionReturnValue;
        }

        /// <summary>
        /// Liste der referenzierten Tabellen, TableNames
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() { "tblMngel", "tblPNHir" };
        /// <summary>
        /// Platzhalter im eventuellen UserCode für AufGw_ID
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";


        /// <summary>
        /// UserCode, Benutzerbeschreibung im Tablen Admin verwenden
        /// </summary>
        public static string eeTableNameUserDescription = null;


        /// <summary>
        /// UserCode, Spaltendefinition
        /// </summary>
        public static string eeColumnDefinition = null;

#pragma warning restore
    }
}
