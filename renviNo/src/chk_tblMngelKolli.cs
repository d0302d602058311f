/*
 * Builds SQL SELECT text for the link table tblMngelKolli and a schema description of that table.
 * fktGetTableDef returns a new DataSet with one Tab row, four Col rows and two Ref rows. Both
 * query methods call it and turn the Col rows into a column list prefixed with tblMngelKolli, then
 * join tblMngel and tblKolli. fktGetSqlQuery then picks a where clause from param.DataIdTyp and
 * param.Data_ID, falling back to the AufGw_ID filter. fktGetAlternateSqlQuery ignores param and
 * can only add the AufGw_ID filter.
 */
using System;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// Alle Eigenschaften und Methoden zu dieser Tabelle
    ///Liste der referenzierten Tabellen: tblKolli, tblMngel
    /// </summary>
    public static class chk_tblMngelKolli
    {
#pragma warning disable
        /// <summary>Liefert SQl Abfrage zu einer Mängelliste (Aktueller Auftrag, Mängelbericht, Mangel, Begutachtung),<br />anhand der Tabellendefinition und den verfügbaren Datenverknüpfungen<br /><br />addAufGwWhere: default =true, mit where AufGw_ID=...<br /><br />param.Data_ID: Wenn dieser Parameter verwendet wird, dann bestimmt er das dataset von Abfrage (über Mängelbericht ID, Mängel ID oder Begutachtungs ID) und addAufGwWhere wird ignoriert.<br /><br />param.DataIdTyp: = MNGBR steht für die Mängelbericht-ID  <br />= MNG steht für die Mängel-ID <br />= BGB steht für die Begutachtungs-ID      
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            // Both values stay null when param is null. Every later type comparison then fails, so
            // the method ends in the AufGw_ID branch.
            object data_ID = null;
            string dataIdTyp = null;
            if (param is object)
            {
                data_ID = param.Data_ID;
                dataIdTyp = param.DataIdTyp;
            }

            string functionReturnValue = "";
            // The select list is rebuilt from fktGetTableDef on every call. Adding, removing or
            // reordering a Col row there changes the output of both query methods.
            DataSet dataSet = fktGetTableDef();
            var listOfColumnNames = new System.Collections.Generic.List<string>() { "*" };
            if (dataSet.Tables.Contains("Col"))
            {
                listOfColumnNames = new System.Collections.Generic.List<string>();
                for (int i_rowCol = 0, loopTo = dataSet.Tables["Col"].Rows.Count - 1; i_rowCol <= loopTo; i_rowCol++)
                {
                    string s = dataSet.Tables["Col"].Rows[i_rowCol]["ColumnName"].ToString();
                    // Only the first occurrence of a name is kept, so a repeated Col row adds no
                    // duplicate column. The output order follows the Col row order.
                    if (!listOfColumnNames.Contains(s))
                        listOfColumnNames.Add(s);
                }
            }
            // The separator carries the table prefix, and the literal supplies it for the first
            // name. Example with the four Col rows: "Select tblMngelKolli.ID_MngKo,
            // tblMngelKolli.Mngel_ID, tblMngelKolli.Kolli_ID, tblMngelKolli.rowguid".
            functionReturnValue = "Select tblMngelKolli." + string.Join(", tblMngelKolli.", listOfColumnNames);
            // These tblKolli columns resolve only through the tblKolli join added below. That join
            // is appended in every case, so this line and that join have to stay together.
            functionReturnValue += " ,tblKolli.KolliNr, tblKolli.Länge, tblKolli.Breite, tblKolli.Höhe, tblKolli.Leergewicht,tblKolli.Barcode ";
            functionReturnValue += " from tblMngelKolli ";
            // The join is added only for BGB because the BGB where clause filters on
            // tblBeghgMngel.Beghg_ID. Clauses are concatenated in order, so this join has to be
            // appended before any where text.
            if (dataIdTyp == "BGB")
                functionReturnValue += " join tblBeghgMngel on  tblBeghgMngel.Mngel_ID = tblMngelKolli.Mngel_ID ";
            // These are inner joins, so a link row appears only when both its Mngel_ID and its
            // Kolli_ID find a match.
            functionReturnValue += " join tblMngel on ID_Mngel = tblMngelKolli.Mngel_ID  join tblKolli on ID_Kolli = tblMngelKolli.Kolli_ID ";
            if (data_ID is object)
            {
                // The id is embedded as a quoted literal with each single quote doubled, so
                // Data_ID ab'c becomes 'ab''c'. A Data_ID with an unknown or null type reaches the
                // last else-if: it gets the AufGw_ID filter when addAufGwWhere is true, otherwise
                // no where clause at all.
                if (dataIdTyp == "MNGBR")
                {
                    // Berichtspositionen
                    functionReturnValue += " where tblMngel.Beric_ID = '" + (data_ID is object ? data_ID.ToString().Replace("'", "''") : null) + "' ";
                }
                else if (dataIdTyp == "MNG")
                {
                    // Mängelliste zu einem Mangel
                    functionReturnValue += " where tblMngel.ID_Mngel = '" + (data_ID is object ? data_ID.ToString().Replace("'", "''") : null) + "' ";
                }
                else if (dataIdTyp == "BGB")
                {
                    // This filter depends on the tblBeghgMngel join added above under the same BGB
                    // test.
                    functionReturnValue += " where tblBeghgMngel.Beghg_ID = '" + (data_ID is object ? data_ID.ToString().Replace("'", "''") : null) + "' ";
                }
                else if (addAufGwWhere)
                    functionReturnValue += " where tblBeric.AufGw_ID = " + eeAufGwPlaceholder;
            }
            else
            {
                // Without a Data_ID, addAufGwWhere alone decides the filter. This branch writes
                // @AufGwID literally instead of reading eeAufGwPlaceholder, so reassigning that
                // field does not change this text. The caller has to supply or replace that
                // parameter.
                if (addAufGwWhere)
                    functionReturnValue += " where tblMngel.AufGw_ID = @AufGwID ";
            }

            return functionReturnValue;
        }

        /// <summary>Alternative SqlQuery, vor Aktivierung der Datenvernüpfungen</summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Uses the same select list and tblKolli columns as fktGetSqlQuery, but param is never
            // read, so the only possible filter is the AufGw_ID one.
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
            functionReturnValue = "Select tblMngelKolli." + string.Join(", tblMngelKolli.", listOfColumnNames);
            functionReturnValue += " ,tblKolli.KolliNr, tblKolli.Länge, tblKolli.Breite, tblKolli.Höhe, tblKolli.Leergewicht,tblKolli.Barcode ";
            functionReturnValue += " from tblMngelKolli ";
            functionReturnValue += " join tblMngel on ID_Mngel = Mngel_ID  join tblKolli on ID_Kolli = tblMngelKolli.Kolli_ID ";
            if (addAufGwWhere)
                functionReturnValue += " where tblMngel.AufGw_ID = " + eeAufGwPlaceholder;
            return functionReturnValue;
        }

        /// <summary>Liefert die Tabellenstruktur als Dataset unter Verwendung der Hilfsklasse zClassDsEmptyTableDef<br/><br/>Tabellen: Tab, Col, Ref und Idx</summary>
        public static DataSet fktGetTableDef()
        {
            // A fresh DataSet is built on every call, so callers can change the result without
            // affecting later calls. The Tab row is created first because every Col and Ref row
            // copies its ID_Tables value, whatever the new row holds.
            DataSet functionReturnValue = new zClassDsEmptyTableDef();
            DataRow dataRow = functionReturnValue.Tables["Tab"].NewRow();
            dataRow["TableName"] = "tblMngelKolli";
            functionReturnValue.Tables["Tab"].Rows.Add(dataRow);
            var loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "ID_MngKo";
            // Only ID_MngKo is flagged as primary key. The other Col rows leave isPK and PKname
            // unset.
            loopTo["isPK"] = "TRUE";
            loopTo["PKname"] = "PK_tblMngelKolli";
            loopTo["ColumnType"] = "UNIQUEIDENTIFIER";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = 0;
            loopTo["isNullable"] = "FALSE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Mngel_ID";
            loopTo["ColumnType"] = "UNIQUEIDENTIFIER";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = 0;
            loopTo["isNullable"] = "FALSE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "Kolli_ID";
            loopTo["ColumnType"] = "UNIQUEIDENTIFIER";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = 0;
            loopTo["isNullable"] = "FALSE";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            loopTo = functionReturnValue.Tables["Col"].NewRow();
            loopTo["ColumnName"] = "rowguid";
            loopTo["ColumnType"] = "UNIQUEIDENTIFIER";
            loopTo["Tables_ID"] = dataRow["ID_Tables"];
            loopTo["ColumnLength"] = 0;
            loopTo["isNullable"] = "False";
            // The default is stored as SQL expression text, parentheses included, for whatever
            // consumes the definition.
            loopTo["DefaultValue"] = "(newsequentialid())";
            functionReturnValue.Tables["Col"].Rows.Add(loopTo);
            // Each Ref row records one foreign key: the local column, the target table and the
            // target column. The two targets match the joins in the query methods and the names in
            // eeListReferenceTables.
            DataRow dataRow1 = functionReturnValue.Tables["Ref"].NewRow();
            dataRow1["Tables_ID"] = dataRow["ID_Tables"];
            dataRow1["ConstraintName"] = "FK_tblKolli_tblMngelKolli";
            dataRow1["ColumnName"] = "Kolli_ID";
            dataRow1["RefTableName"] = "tblKolli";
            dataRow1["RefColumnName"] = "ID_Kolli";
            functionReturnValue.Tables["Ref"].Rows.Add(dataRow1);
            dataRow1 = functionReturnValue.Tables["Ref"].NewRow();
            dataRow1["Tables_ID"] = dataRow["ID_Tables"];
            dataRow1["ConstraintName"] = "FK_tblMngel_tblMngelKolli";
            dataRow1["ColumnName"] = "Mngel_ID";
            dataRow1["RefTableName"] = "tblMngel";
            dataRow1["RefColumnName"] = "ID_Mngel";
            functionReturnValue.Tables["Ref"].Rows.Add(dataRow1);
            return functionReturnValue;
        }

        /// <summary>
        /// Liste der referenzierten Tabellen, TableNames
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() { "tblKolli", "tblMngel" };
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
