/*
 * Builds an in-memory description of the tblBimBauTe table and turns it into a SELECT statement.
 * fktGetTableDef fills a fresh DataSet with one table row in "Tab", one row per column in "Col"
 * and one foreign-key row per referenced table in "Ref", each Col and Ref row carrying the Tab
 * row's ID_Tables value. Both query builders call fktGetTableDef and read only the ColumnName
 * values from "Col". They join those names, in the order they were added, into a column list
 * qualified with the table name. The static fields are shared, reassignable values, and
 * eeListReferenceTables names the same tables the Ref rows point to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// Holds no state besides its public static fields: each method call builds its own DataSet and
    /// string, so callers never share the objects they get back.
    /// </summary>
    public static class chk_tblBimBauTe
    {
        /// <summary>
        /// Holds the 15 table names that fktGetTableDef writes as RefTableName into its Ref rows,
        /// in the same order. The list is public and mutable, so an Add or Remove anywhere in the
        /// process changes it for every reader. Nothing keeps it in step with the Ref rows, so a
        /// reference added or removed in fktGetTableDef has to be mirrored here by hand.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk","tblBimBauTeAUA","tblBimBauTeBB","tblBimBauTeBauNVO","tblBimBauTeDB","tblBimBauTeFAS","tblBimBauTeF","tblBimBauTeGK","tblBimBauTeOZ","tblBimBauTeST","tblBimBauTeTR","tblBimBauTeT","tblBimBauTeUZ","tblBimBauTeWB","tblBimBauTeW" };
        /// <summary>
        /// Public static and reassignable, so a new value set by any caller is seen by every other
        /// caller in the process.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Starts as null, so any reader has to handle the null case until some caller assigns a
        /// value.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        /// <summary>
        /// Also null until assigned; like the fields above it is process-wide state that any caller
        /// can overwrite.
        /// </summary>
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Returns a SELECT over every column described by fktGetTableDef, each qualified with
        /// tblBimBauTe. For the definition below the text starts "Select
        /// tblBimBauTe.ID_tblBimBauTe, tblBimBauTe.Allright_BauteilID, ..." and ends
        /// "tblBimBauTe.AufGw_ID from tblBimBauTe ", with a trailing space and no WHERE clause. The
        /// whole definition is rebuilt on every call.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSql = "";
            // A fresh definition is built on every call; only its Col table is read here.
            DataSet dT = fktGetTableDef();
            // Fallback column list: if the DataSet had no Col table, the result would be "Select
            // tblBimBauTe.* from tblBimBauTe ".
            List<string> eeListAliasColumns = new List<string> { "*" };
            // The fallback is replaced only when Col exists. A Col table that exists but is empty
            // gives an empty list, and the result is then "Select tblBimBauTe. from tblBimBauTe ".
            if (dT.Tables.Contains("Col"))
            {
                eeListAliasColumns = new List<string>();
                // Walks Col in row order, which is the order fktGetTableDef added the columns, so
                // ID_tblBimBauTe comes first in the SELECT and AufGw_ID last.
                for (int i = 0; i < dT.Tables["Col"].Rows.Count; i++)
                {
                    // ToString turns a DBNull ColumnName into an empty string, which would add a
                    // bare "tblBimBauTe." entry to the list.
                    string columnName = dT.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // List.Contains compares strings ordinally and case-sensitively, so only the
                    // first occurrence of a name is kept. Two rows named Höhe give one column,
                    // while Höhe and höhe give two.
                    if (!eeListAliasColumns.Contains(columnName))
                        eeListAliasColumns.Add(columnName);
                }
            }
            // The literal prefixes the first name and the separator prefixes every later name, so
            // each column gets the table qualifier. For example, [ID_tblBimBauTe, Objektname]
            // becomes "Select tblBimBauTe.ID_tblBimBauTe, tblBimBauTe.Objektname". Names go in
            // unquoted and unbracketed, including those with umlauts or ß such as Länge or
            // Umschließungsart.
            sSql = "Select tblBimBauTe." + string.Join(", tblBimBauTe.", eeListAliasColumns);

            sSql = sSql ?? "";
            // The leading space separates the FROM clause from the last column name. The trailing
            // space keeps any text a caller appends apart from the table name.
            sSql = sSql + " from tblBimBauTe ";
            sSql = sSql ?? "";
            return sSql;
        }

        /// <summary>
        /// Follows exactly the same steps as fktGetSqlQuery and so returns the same string for the
        /// same definition. A change to the column list or FROM clause in one method has to be
        /// repeated in the other to keep the two results equal.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSql = "";
            // Rebuilds the whole 66-column definition on every call, just as fktGetSqlQuery does.
            DataSet dT = fktGetTableDef();
            List<string> eeListAliasColumns = new List<string> { "*" };
            // Same rule as above: only an existing Col table replaces the "*" fallback, and
            // repeated names are dropped after their first occurrence.
            if (dT.Tables.Contains("Col"))
            {
                eeListAliasColumns = new List<string>();
                for (int i = 0; i < dT.Tables["Col"].Rows.Count; i++)
                {
                    string columnName = dT.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!eeListAliasColumns.Contains(columnName))
                        eeListAliasColumns.Add(columnName);
                }
            }
            // Same qualification scheme as in fktGetSqlQuery: the first name takes its prefix from
            // the literal, every later name from the separator.
            sSql = "Select tblBimBauTe." + string.Join(", tblBimBauTe.", eeListAliasColumns);
            sSql = sSql ?? "";
            // Appends the FROM clause without any filter; the returned text ends in a space.
            sSql = sSql + " from tblBimBauTe ";
            sSql = sSql ?? "";
            return sSql;
        }

        /// <summary>
        /// Describes tblBimBauTe as rows of a DataSet: one Tab row and 66 Col rows, namely the key,
        /// 50 VARCHAR columns, 14 nullable INT link columns and the required AufGw_ID. It also adds
        /// 15 Ref rows, one per foreign key. Flags such as isPK and isNullable are stored as the
        /// strings "True" and "False", not as booleans. A new DataSet is returned on every call, so
        /// a caller may change it without affecting later calls.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // The object created here must already contain tables named Tab, Col and Ref with
            // every field written below. Indexing a missing table or field throws; nothing is
            // created on demand.
            DataSet dT = new zClassDsEmptyTableDef();
            // The single Tab row; its ID_Tables value is copied into every Col and Ref row below,
            // so they all point back to this table.
            DataRow dTableRow = dT.Tables["Tab"].NewRow();
            dTableRow["TableName"] = "tblBimBauTe";
            // Added before any column row is built; the later rows only copy ID_Tables from it and
            // never add it again.
            dT.Tables["Tab"].Rows.Add(dTableRow);

            // Primary key column. Every later column repeats the same pattern on the same
            // variable: NewRow, field assignments, then Rows.Add. A field left unset keeps
            // whatever default the Col table itself defines.
            DataRow dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "ID_tblBimBauTe";
            // isPK and PKname are set only on this row, so it is the only column marked as a key.
            dColRow["isPK"] = "True";
            dColRow["PKname"] = "PK_tblBimBauTe";
            dColRow["ColumnType"] = "INT";
            // Links the column to the Tab row through its ID_Tables value.
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            // ColumnLength is 10 for every INT column here and 50 for every VARCHAR column.
            dColRow["ColumnLength"] = 10;
            dColRow["isNullable"] = "False";
            // Start value 900000405 and step 1 are stored as given in AutoIncStart and AutoInc; no
            // other column sets these two fields.
            dColRow["AutoIncStart"] = 900000405;
            dColRow["AutoInc"] = 1;
            dT.Tables["Col"].Rows.Add(dColRow);
            // Reuses dColRow for the next column; the previous row is already in the table, so
            // reassigning the variable leaves it untouched.
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Allright_BauteilID";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            // Allright_BauteilID is the only text column marked not nullable and gets no
            // DefaultValue, whereas every nullable column below gets "(NULL)".
            dColRow["isNullable"] = "False";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            // From here on, every text column is nullable VARCHAR(50) with the same DefaultValue;
            // only ColumnName changes from block to block.
            dColRow["ColumnName"] = "Objektname";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            // DefaultValue is the literal text "(NULL)", not DBNull, so whatever consumes Col
            // receives it as a string.
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "BauteilID";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Einheit";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            // Column names are stored exactly as written, umlauts and ß included, and the query
            // builders pass them into the SELECT unchanged.
            dColRow["ColumnName"] = "Länge";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Dicke";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Höhe";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Volumen";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Fläche";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Material";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Umbaukategorie";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Gewerk";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Schichtnummer";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Schichtdicke";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Text1";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "IfcID";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Bezugshöhe";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Deltahöhe";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Faktor";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Nettovolumen";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Kurztext";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Bauteilnummer";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Schraffur_in_Grundriss";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            // Stored under the name XXX_total_variabel exactly as written, and otherwise set up
            // like the nullable VARCHAR(50) columns around it.
            dColRow["ColumnName"] = "XXX_total_variabel";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Umfang";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Bezeichnung";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Codetext";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Umschließungsart";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Flächenart_DIN277";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Ortscode_Geschoßbezeichnung";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Faktor_DIN277";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Bodenfläche";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Seitenfläche";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Funktion";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "K_WAND_TYP";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Türanschlag";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Höhe_absolut";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Lage_innen_außen";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "X_Koordinate";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Y_Koordinate";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Flächenart_Wohnfläche";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Nutzungsart_Din277";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            // Long names such as this one also go into the SELECT unchanged; nothing in this file
            // checks a name's length.
            dColRow["ColumnName"] = "Raum_unter_Treppe_Wohnfl_erst_ab_2m";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Faktor_Wohnfläche_Raum";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "RAUM_Feuchtraum";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "RAUM_Treppenhauszulage";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "statisch_tragend";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Steigungsanzahl";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Steigungshöhe";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "Auftrittsbreite";
            dColRow["ColumnType"] = "VARCHAR";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 50;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            // Link columns start here. Each is INT, length 10 and nullable with the "(NULL)"
            // default, and each matches exactly one Ref row below by ColumnName.
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "tblBimBauTeBB_ID";
            dColRow["ColumnType"] = "INT";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 10;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "tblBimBauTeAUA_ID";
            dColRow["ColumnType"] = "INT";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 10;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "tblBimBauTeDB_ID";
            dColRow["ColumnType"] = "INT";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 10;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "tblBimBauTeBauNVO_ID";
            dColRow["ColumnType"] = "INT";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 10;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "tblBimBauTeFAS_ID";
            dColRow["ColumnType"] = "INT";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 10;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "tblBimBauTeT_ID";
            dColRow["ColumnType"] = "INT";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 10;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "tblBimBauTeF_ID";
            dColRow["ColumnType"] = "INT";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 10;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "tblBimBauTeW_ID";
            dColRow["ColumnType"] = "INT";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 10;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "tblBimBauTeWB_ID";
            dColRow["ColumnType"] = "INT";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 10;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "tblBimBauTeST_ID";
            dColRow["ColumnType"] = "INT";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 10;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "tblBimBauTeTR_ID";
            dColRow["ColumnType"] = "INT";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 10;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "tblBimBauTeUZ_ID";
            dColRow["ColumnType"] = "INT";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 10;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "tblBimBauTeOZ_ID";
            dColRow["ColumnType"] = "INT";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 10;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "tblBimBauTeGK_ID";
            dColRow["ColumnType"] = "INT";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 10;
            dColRow["isNullable"] = "True";
            dColRow["DefaultValue"] = "(NULL)";
            dT.Tables["Col"].Rows.Add(dColRow);
            // AufGw_ID is the last column added, so it is also the last entry in the generated
            // SELECT list.
            dColRow = dT.Tables["Col"].NewRow();
            dColRow["ColumnName"] = "AufGw_ID";
            dColRow["ColumnType"] = "INT";
            dColRow["Tables_ID"] = dTableRow["ID_Tables"];
            dColRow["ColumnLength"] = 10;
            // Unlike the link columns above, it is not nullable and has no DefaultValue; the first
            // Ref row ties it to tblAuftrGwerk.
            dColRow["isNullable"] = "False";
            dT.Tables["Col"].Rows.Add(dColRow);
            // Foreign keys follow. Each Ref row pairs a ColumnName from Col with a RefTableName
            // and RefColumnName, and carries the Tab row's ID_Tables just as the column rows do.
            DataRow dReferenceRow = dT.Tables["Ref"].NewRow();
            dReferenceRow["Tables_ID"] = dTableRow["ID_Tables"];
            // ConstraintName values are stored verbatim, and nothing here checks the Ref rows
            // against each other for duplicate names.
            dReferenceRow["ConstraintName"] = "AufGw_tblBimBauTe";
            dReferenceRow["ColumnName"] = "AufGw_ID";
            // The RefTableName values in this and the following rows form the same list, in the
            // same order, as eeListReferenceTables, so changing one without the other leaves them
            // out of step.
            dReferenceRow["RefTableName"] = "tblAuftrGwerk";
            // The referenced key here is ID_AufGw. The link tables below are referenced through
            // ID_ plus their full table name; for example, tblBimBauTeAUA is referenced through
            // ID_tblBimBauTeAUA.
            dReferenceRow["RefColumnName"] = "ID_AufGw";
            dT.Tables["Ref"].Rows.Add(dReferenceRow);
            // Reuses dReferenceRow just as dColRow was reused above; the row added before is
            // already in Ref.
            dReferenceRow = dT.Tables["Ref"].NewRow();
            dReferenceRow["Tables_ID"] = dTableRow["ID_Tables"];
            dReferenceRow["ConstraintName"] = "BimBauTeAUA_tblBauTe";
            // tblBimBauTeAUA_ID must match a Col row's ColumnName character for character, or the
            // reference names a column this definition does not contain.
            dReferenceRow["ColumnName"] = "tblBimBauTeAUA_ID";
            dReferenceRow["RefTableName"] = "tblBimBauTeAUA";
            dReferenceRow["RefColumnName"] = "ID_tblBimBauTeAUA";
            dT.Tables["Ref"].Rows.Add(dReferenceRow);
            dReferenceRow = dT.Tables["Ref"].NewRow();
            dReferenceRow["Tables_ID"] = dTableRow["ID_Tables"];
            dReferenceRow["ConstraintName"] = "BimBauTeBB_tblBauTe";
            dReferenceRow["ColumnName"] = "tblBimBauTeBB_ID";
            dReferenceRow["RefTableName"] = "tblBimBauTeBB";
            dReferenceRow["RefColumnName"] = "ID_tblBimBauTeBB";
            dT.Tables["Ref"].Rows.Add(dReferenceRow);
            dReferenceRow = dT.Tables["Ref"].NewRow();
            dReferenceRow["Tables_ID"] = dTableRow["ID_Tables"];
            dReferenceRow["ConstraintName"] = "BimBauTeBauNVO_tblBimBauTe";
            dReferenceRow["ColumnName"] = "tblBimBauTeBauNVO_ID";
            dReferenceRow["RefTableName"] = "tblBimBauTeBauNVO";
            dReferenceRow["RefColumnName"] = "ID_tblBimBauTeBauNVO";
            dT.Tables["Ref"].Rows.Add(dReferenceRow);
            dReferenceRow = dT.Tables["Ref"].NewRow();
            dReferenceRow["Tables_ID"] = dTableRow["ID_Tables"];
            dReferenceRow["ConstraintName"] = "BimBauTeDB_tblBimBauTe";
            dReferenceRow["ColumnName"] = "tblBimBauTeDB_ID";
            dReferenceRow["RefTableName"] = "tblBimBauTeDB";
            dReferenceRow["RefColumnName"] = "ID_tblBimBauTeDB";
            dT.Tables["Ref"].Rows.Add(dReferenceRow);
            dReferenceRow = dT.Tables["Ref"].NewRow();
            dReferenceRow["Tables_ID"] = dTableRow["ID_Tables"];
            dReferenceRow["ConstraintName"] = "BimBauTeFAS_tblBimBauTe";
            dReferenceRow["ColumnName"] = "tblBimBauTeFAS_ID";
            dReferenceRow["RefTableName"] = "tblBimBauTeFAS";
            dReferenceRow["RefColumnName"] = "ID_tblBimBauTeFAS";
            dT.Tables["Ref"].Rows.Add(dReferenceRow);
            dReferenceRow = dT.Tables["Ref"].NewRow();
            dReferenceRow["Tables_ID"] = dTableRow["ID_Tables"];
            dReferenceRow["ConstraintName"] = "BimBauTeF_tblBimBauTe";
            dReferenceRow["ColumnName"] = "tblBimBauTeF_ID";
            dReferenceRow["RefTableName"] = "tblBimBauTeF";
            dReferenceRow["RefColumnName"] = "ID_tblBimBauTeF";
            dT.Tables["Ref"].Rows.Add(dReferenceRow);
            dReferenceRow = dT.Tables["Ref"].NewRow();
            dReferenceRow["Tables_ID"] = dTableRow["ID_Tables"];
            dReferenceRow["ConstraintName"] = "BimBauTeGK_tblBimBauTe";
            dReferenceRow["ColumnName"] = "tblBimBauTeGK_ID";
            dReferenceRow["RefTableName"] = "tblBimBauTeGK";
            dReferenceRow["RefColumnName"] = "ID_tblBimBauTeGK";
            dT.Tables["Ref"].Rows.Add(dReferenceRow);
            dReferenceRow = dT.Tables["Ref"].NewRow();
            dReferenceRow["Tables_ID"] = dTableRow["ID_Tables"];
            dReferenceRow["ConstraintName"] = "BimBauTeOZ_tblBimBauTe";
            dReferenceRow["ColumnName"] = "tblBimBauTeOZ_ID";
            dReferenceRow["RefTableName"] = "tblBimBauTeOZ";
            dReferenceRow["RefColumnName"] = "ID_tblBimBauTeOZ";
            dT.Tables["Ref"].Rows.Add(dReferenceRow);
            dReferenceRow = dT.Tables["Ref"].NewRow();
            dReferenceRow["Tables_ID"] = dTableRow["ID_Tables"];
            dReferenceRow["ConstraintName"] = "BimBauTeST_tblBimBauTe";
            dReferenceRow["ColumnName"] = "tblBimBauTeST_ID";
            dReferenceRow["RefTableName"] = "tblBimBauTeST";
            dReferenceRow["RefColumnName"] = "ID_tblBimBauTeST";
            dT.Tables["Ref"].Rows.Add(dReferenceRow);
            dReferenceRow = dT.Tables["Ref"].NewRow();
            dReferenceRow["Tables_ID"] = dTableRow["ID_Tables"];
            dReferenceRow["ConstraintName"] = "BimBauTeTR_tblBimBauTe";
            dReferenceRow["ColumnName"] = "tblBimBauTeTR_ID";
            dReferenceRow["RefTableName"] = "tblBimBauTeTR";
            dReferenceRow["RefColumnName"] = "ID_tblBimBauTeTR";
            dT.Tables["Ref"].Rows.Add(dReferenceRow);
            dReferenceRow = dT.Tables["Ref"].NewRow();
            dReferenceRow["Tables_ID"] = dTableRow["ID_Tables"];
            dReferenceRow["ConstraintName"] = "BimBauTeT_tblBimBauTe";
            dReferenceRow["ColumnName"] = "tblBimBauTeT_ID";
            dReferenceRow["RefTableName"] = "tblBimBauTeT";
            dReferenceRow["RefColumnName"] = "ID_tblBimBauTeT";
            dT.Tables["Ref"].Rows.Add(dReferenceRow);
            dReferenceRow = dT.Tables["Ref"].NewRow();
            dReferenceRow["Tables_ID"] = dTableRow["ID_Tables"];
            dReferenceRow["ConstraintName"] = "BimBauTeUZ_tblBimBauTe";
            dReferenceRow["ColumnName"] = "tblBimBauTeUZ_ID";
            dReferenceRow["RefTableName"] = "tblBimBauTeUZ";
            dReferenceRow["RefColumnName"] = "ID_tblBimBauTeUZ";
            dT.Tables["Ref"].Rows.Add(dReferenceRow);
            dReferenceRow = dT.Tables["Ref"].NewRow();
            dReferenceRow["Tables_ID"] = dTableRow["ID_Tables"];
            dReferenceRow["ConstraintName"] = "BimBauTeWB_tblBimBauTe";
            dReferenceRow["ColumnName"] = "tblBimBauTeWB_ID";
            dReferenceRow["RefTableName"] = "tblBimBauTeWB";
            dReferenceRow["RefColumnName"] = "ID_tblBimBauTeWB";
            dT.Tables["Ref"].Rows.Add(dReferenceRow);
            // Last of the 15 Ref rows: each of the 14 nullable INT link columns has exactly one
            // Ref row, and AufGw_ID has the first one.
            dReferenceRow = dT.Tables["Ref"].NewRow();
            dReferenceRow["Tables_ID"] = dTableRow["ID_Tables"];
            dReferenceRow["ConstraintName"] = "BimBauTeW_tblBimBauTe";
            dReferenceRow["ColumnName"] = "tblBimBauTeW_ID";
            dReferenceRow["RefTableName"] = "tblBimBauTeW";
            dReferenceRow["RefColumnName"] = "ID_tblBimBauTeW";
            dT.Tables["Ref"].Rows.Add(dReferenceRow);
            // Returns the filled DataSet; the caller owns it, and no reference to it is kept here.
            return dT;
        }
    }
}
