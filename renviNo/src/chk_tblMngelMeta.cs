/*
 * Builds SQL SELECT text and a schema description for tblMngelMeta, which holds up to twenty text
 * fields per tblMngel row. fktGetTableDef returns a new DataSet with one Tab row, twenty-one Col
 * rows and one Ref row. Both query methods turn the Col rows into a column list prefixed with
 * tblMngelMeta and left-join tblMngel. fktGetSqlQuery selects its where clause from
 * param.DataIdTyp and param.Data_ID the same way the other Mngel link tables do.
 * fktGetAlternateSqlQuery ignores param. Because Mngel_ID is both the primary key and the foreign
 * key, each tblMngel row has at most one meta row.
 */
using System;
using System.Data;


namespace renviNo

{
    /// <summary>
    /// Alle Eigenschaften und Methoden zu dieser Tabelle
    ///Liste der referenzierten Tabellen: tblMngel
    /// </summary>
    public static class chk_tblMngelMeta
    {
#pragma warning disable
        /// <summary>Liefert SQl Abfrage zu einer Mängelliste (Aktueller Auftrag, Mängelbericht, Mangel, Begutachtung),<br />anhand der Tabellendefinition und den verfügbaren Datenverknüpfungen<br /><br />addAufGwWhere: default =true, mit where AufGw_ID=...<br /><br />param.Data_ID: Wenn dieser Parameter verwendet wird, dann bestimmt er das dataset von Abfrage (über Mängelbericht ID, Mängel ID oder Begutachtungs ID) und addAufGwWhere wird ignoriert.<br /><br />param.DataIdTyp: = MNGBR steht für die Mängelbericht-ID  <br />= MNG steht für die Mängel-ID <br />= BGB steht für die Begutachtungs-ID      
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            // Both values stay null when param is null. None of the type branches can then match,
            // and the method ends in the AufGw_ID branch.
            object data_ID = null;
            string dataIdTyp = null;
            if (param is object)
            {
                data_ID = param.Data_ID;
                dataIdTyp = param.DataIdTyp;
            }

            string functionReturnValue = "";
            // The column list is derived from fktGetTableDef on each call. A Meta column added
            // there also appears in the select list of both query methods.
            DataSet dataSet = fktGetTableDef();
            var listOfColumnNames = new System.Collections.Generic.List<string>() { "*" };
            if (dataSet.Tables.Contains("Col"))
            {
                listOfColumnNames = new System.Collections.Generic.List<string>();
                for (int i_rowCol = 0, loopTo = dataSet.Tables["Col"].Rows.Count - 1; i_rowCol <= loopTo; i_rowCol++)
                {
                    string s = dataSet.Tables["Col"].Rows[i_rowCol]["ColumnName"].ToString();
                    // A duplicate ColumnName is skipped, and the first position is kept.
                    if (!listOfColumnNames.Contains(s))
                        listOfColumnNames.Add(s);
                }
            }
            // Example: the first names in the result are tblMngelMeta.Mngel_ID,
            // tblMngelMeta.Meta00, tblMngelMeta.Meta01, up to tblMngelMeta.Meta19, twenty-one
            // columns in all. No tblMngel columns are selected, so tblMngel is used only for
            // filtering.
            functionReturnValue = "Select tblMngelMeta." + string.Join(", tblMngelMeta.", listOfColumnNames);
            functionReturnValue = functionReturnValue ?? "";
            functionReturnValue += " from tblMngelMeta ";
            // The join is appended only for BGB, ahead of any where text, because the BGB filter
            // refers to tblBeghgMngel.Beghg_ID.
            if (dataIdTyp == "BGB")
                functionReturnValue += " join tblBeghgMngel on  tblBeghgMngel.Mngel_ID = tblMngelMeta.Mngel_ID ";
            // The left outer join keeps meta rows that have no matching tblMngel row; their
            // tblMngel columns come back NULL. Every where clause below filters on a tblMngel or
            // tblBeghgMngel column, which needs this join to resolve.
            functionReturnValue += " left outer join tblMngel on ID_Mngel = tblMngelMeta.Mngel_ID ";
            if (data_ID is object)
            {
                // A filter by report id, as a quoted literal with single quotes doubled, so 7'1
                // becomes '7''1'.
                if (dataIdTyp == "MNGBR")
                {
                    functionReturnValue = functionReturnValue + " where tblMngel.Beric_ID = '" // Berichtspositionen
                                    + (data_ID is object ? data_ID.ToString().Replace("'", "''") : null) + "' ";
                }
                else if (dataIdTyp == "MNG")
                {
                    // A filter on a single tblMngel id; the PK on Mngel_ID means at most one meta
                    // row matches.
                    functionReturnValue = functionReturnValue + " where tblMngel.ID_Mngel = '" // Mängelliste zu einem Mangel
                                    + (data_ID is object ? data_ID.ToString().Replace("'", "''") : null) + "' ";
                }
                else if (dataIdTyp == "BGB")
                {
                    // Relies on the tblBeghgMngel join added above, because both depend on the
                    // same dataIdTyp test.
                    functionReturnValue = functionReturnValue + " where tblBeghgMngel.Beghg_ID = '" + (data_ID is object ? data_ID.ToString().Replace("'", "''") : null) + "' ";
                }
                else if (addAufGwWhere)
                    functionReturnValue = functionReturnValue + " where tblMngel.AufGw_ID = " + eeAufGwPlaceholder;
            }
            else
            {
                // This branch writes @AufGwID literally instead of using eeAufGwPlaceholder, so
                // reassigning that field only affects the other branch.
                if (addAufGwWhere)
                    functionReturnValue += " where tblMngel.AufGw_ID = @AufGwID ";
            }

            return functionReturnValue;
        }

        /// <summary>Alternative SqlQuery, evtl. zusätzliche Abfragetabellen</summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // param is never read here. The select list and the left join match fktGetSqlQuery,
            // without the BGB join.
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
            functionReturnValue = "Select tblMngelMeta." + string.Join(", tblMngelMeta.", listOfColumnNames);
            functionReturnValue = functionReturnValue ?? "";
            functionReturnValue += " from tblMngelMeta ";
            // The join condition uses unqualified column names. ID_Mngel resolves to tblMngel and
            // Mngel_ID to tblMngelMeta, as long as neither name exists in the other table.
            functionReturnValue += " left outer join tblMngel on ID_Mngel = Mngel_ID ";
            // AufGw_ID is written without a table prefix. It is not among the tblMngelMeta Col
            // rows, so it has to resolve through the joined tblMngel.
            if (addAufGwWhere)
                functionReturnValue = functionReturnValue + " where AufGw_ID = " + eeAufGwPlaceholder;
            return functionReturnValue;
        }

        /// <summary>Liefert die Tabellenstruktur als Dataset unter Verwendung der Hilfsklasse zClassDsEmptyTableDef<br/><br/>Tabellen: Tab, Col, Ref und Idx</summary>
        public static DataSet fktGetTableDef()
        {
            // A new DataSet is created per call. The Tab row is added first, and each Col and Ref
            // row copies its ID_Tables value.
            DataSet functionReturnValue = new zClassDsEmptyTableDef();
            DataRow dataRow = functionReturnValue.Tables["Tab"].NewRow();
            dataRow["TableName"] = "tblMngelMeta";
            functionReturnValue.Tables["Tab"].Rows.Add(dataRow);
            // Mngel_ID is the only key column. Its isPK flag and PKname make it the table's
            // primary key, and the Ref row below makes it a foreign key to tblMngel at the same
            // time.
            var loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Mngel_ID";
            loopTo["isPK"] = "TRUE";
            loopTo["PKname"] = "PK_tblMngelMeta";
            loopTo["ColumnType"] = "UNIQUEIDENTIFIER";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            // The key column stores ColumnLength -1, the same value as the VARCHAR Meta columns.
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "FALSE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            // Meta00 to Meta19 all follow this pattern: VARCHAR, ColumnLength -1, nullable and no
            // default. A new field needs one more block like this one.
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta00";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta01";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta02";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta03";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta04";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta05";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            // Rows are added in numeric order, so MetaNN appears at position NN+2 of the select
            // list. For example, Meta06 is eighth, after Mngel_ID and Meta00 to Meta05.
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta06";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta07";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta08";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta09";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta10";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta11";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta12";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta13";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta14";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta15";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta16";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta17";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta18";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Meta19";
            loopTo["ColumnType"] = "VARCHAR";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = -1;
            loopTo["isNullable"] = "TRUE";
            // Meta19 is the last Col row, which makes twenty-one columns with Mngel_ID.
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            // The single Ref row links Mngel_ID to tblMngel.ID_Mngel. This matches the join used
            // in both query methods and the one entry in eeListReferenceTables.
            DataRow dataRow1 = functionReturnValue.Tables["Ref"].NewRow();
            dataRow1["Tables_ID"] = dataRow["ID_Tables"];
            dataRow1["ConstraintName"] = "FK_tblMngel_tblMngelMeta";
            dataRow1["ColumnName"] = "Mngel_ID";
            dataRow1["RefTableName"] = "tblMngel";
            dataRow1["RefColumnName"] = "ID_Mngel";
            functionReturnValue.Tables["Ref"].Rows.Add(dataRow1);
            return functionReturnValue;
        }

        /// <summary>
        /// Liste der referenzierten Tabellen, TableNames
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() { "tblMngel" };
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
