/*
 * Builds SQL SELECT text and a schema description for tblMngelPrior, which stores numbered entries
 * per AufGw_ID. fktGetTableDef returns a new DataSet with one Tab row, four Col rows and one Ref
 * row to tblAuftrGwerk. Both query methods turn the Col rows into a column list prefixed with
 * tblMngelPrior, add no joins, and append the AufGw_ID filter only when addAufGwWhere is true.
 * param is never read, and the two methods return identical text for the same addAufGwWhere value.
 */
using System;
using System.Data;


namespace renviNo

{
    /// <summary>
    /// Alle Eigenschaften und Methoden zu dieser Tabelle
    ///Liste der referenzierten Tabellen: tblAuftrGwerk
    /// </summary>
    public static class chk_tblMngelPrior
    {
#pragma warning disable
        /// <summary>Liefert SQl Abfrage anhand der Tabellendefinition<br /><br />addAufGwWhere: default =true, mit where AufGw_ID=...
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // The filter needs no join because AufGw_ID is a column of tblMngelPrior itself.
            string functionReturnValue = "";
            DataSet dataSet = fktGetTableDef();
            var listOfColumnNames = new System.Collections.Generic.List<string>() { "*" };
            if (dataSet.Tables.Contains("Col"))
            {
                listOfColumnNames = new System.Collections.Generic.List<string>();
                for (int i_rowCol = 0, loopTo = dataSet.Tables["Col"].Rows.Count - 1; i_rowCol <= loopTo; i_rowCol++)
                {
                    // ColumnName values are taken in row order, and duplicates are skipped.
                    string s = dataSet.Tables["Col"].Rows[i_rowCol]["ColumnName"].ToString();
                    if (!listOfColumnNames.Contains(s))
                        listOfColumnNames.Add(s);
                }
            }
            // Example: "Select tblMngelPrior.ID_MglPr, tblMngelPrior.Nr, tblMngelPrior.Bez,
            // tblMngelPrior.AufGw_ID". A Col row added in fktGetTableDef appears here
            // automatically.
            functionReturnValue = "Select tblMngelPrior." + string.Join(", tblMngelPrior.", listOfColumnNames);
            functionReturnValue = functionReturnValue ?? "";
            functionReturnValue += " from tblMngelPrior ";
            functionReturnValue = functionReturnValue ?? "";
            // With addAufGwWhere true, the text ends in "where AufGw_ID = @AufGwID" while
            // eeAufGwPlaceholder keeps its initial value. The caller has to supply or replace that
            // parameter.
            if (addAufGwWhere)
                functionReturnValue = functionReturnValue + " where AufGw_ID = " + eeAufGwPlaceholder;
            return functionReturnValue;
        }

        /// <summary>Alternative SqlQuery, evtl. zusätzliche Abfragetabellen</summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Produces the same text as fktGetSqlQuery. Changing one method does not change the
            // other.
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
            functionReturnValue = "Select tblMngelPrior." + string.Join(", tblMngelPrior.", listOfColumnNames);
            functionReturnValue = functionReturnValue ?? "";
            functionReturnValue += " from tblMngelPrior ";
            functionReturnValue = functionReturnValue ?? "";
            if (addAufGwWhere)
                functionReturnValue = functionReturnValue + " where AufGw_ID = " + eeAufGwPlaceholder;
            return functionReturnValue;
        }

        /// <summary>Liefert die Tabellenstruktur als Dataset unter Verwendung der Hilfsklasse zClassDsEmptyTableDef<br/><br/>Tabellen: Tab, Col, Ref und Idx</summary>
        public static DataSet fktGetTableDef()
        {
            // A new DataSet is created per call. Each Col and Ref row copies ID_Tables from the
            // Tab row added first.
            DataSet functionReturnValue = new zClassDsEmptyTableDef();
            DataRow dataRow = functionReturnValue.Tables["Tab"].NewRow();
            dataRow["TableName"] = "tblMngelPrior";
            functionReturnValue.Tables["Tab"].Rows.Add(dataRow);
            var loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "ID_MglPr";
            loopTo["isPK"] = "True";
            loopTo["PKname"] = "PK_tblMngelPrior";
            loopTo["ColumnType"] = "INT";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = 10;
            loopTo["isNullable"] = "False";
            // The key is the only column with AutoIncStart and AutoInc. The definition stores a
            // start of 97000000 and a step of 1.
            loopTo["AutoIncStart"] = 97000000;
            loopTo["AutoInc"] = 1;
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Nr";
            // Nr is a nullable TINYINT with ColumnLength 0.
            loopTo["ColumnType"] = "TINYINT";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = 0;
            loopTo["isNullable"] = "True";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Bez";
            // Bez is required and limited to 50 characters.
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = 50;
            loopTo["isNullable"] = "False";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            // AufGw_ID is required, so every row belongs to exactly one tblAuftrGwerk row, the
            // target of the Ref row below.
            loopTo["ColumnName"] = "AufGw_ID";
            loopTo["ColumnType"] = "INT";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = 10;
            loopTo["isNullable"] = "False";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            DataRow dataRow1 = functionReturnValue.Tables["Ref"].NewRow();
            // The only foreign key is AufGw_ID to tblAuftrGwerk.ID_AufGw, which matches the single
            // entry of eeListReferenceTables.
            dataRow1["Tables_ID"] = dataRow["ID_Tables"];
            dataRow1["ConstraintName"] = "FK_tblMngelPrior_tblAuftrGwerk";
            dataRow1["ColumnName"] = "AufGw_ID";
            dataRow1["RefTableName"] = "tblAuftrGwerk";
            dataRow1["RefColumnName"] = "ID_AufGw";
            functionReturnValue.Tables["Ref"].Rows.Add(dataRow1);
            return functionReturnValue;
        }

        /// <summary>
        /// Liste der referenzierten Tabellen, TableNames
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() { "tblAuftrGwerk" };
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
