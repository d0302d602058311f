/*
 * Describes tblFnzKosten and builds a plain SELECT over its five columns. fktGetTableDef fills a
 * fresh zClassDsEmptyTableDef with one "Tab" row, five "Col" rows and one "Ref" row. That row ties
 * FnzKoTyp_ID to tblFnzKoTyp.ID_FnzKoTyp, the key defined in chk_tblFnzKoTyp. Both query methods
 * turn the "Col" names into a table-prefixed SELECT list but add no join, so the referenced type
 * row is not read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
#region "Temp File"

#region "Table"
    /// <summary>
    /// Stateless except for the public static ee fields; each call builds its own DataSet or
    /// string.
    /// </summary>
    public static class chk_tblFnzKosten
    {
        /// <summary>
        /// Returns the table's columns as listed in fktGetTableDef, with no join, WHERE or ORDER
        /// BY.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Dieser Query liefert die Tabellenspalten wie sie in der Datenbank benannt sind

            string erg = "";

            System.Data.DataSet dsTableDef = fktGetTableDef();
            List<string> colNames = new List<string>(new string[] { "*" });
            if (dsTableDef.Tables.Contains("Col")) // prüfen ob es die Spalten-Definition gibt
            {
                colNames = new List<string>(); // '* löschen

                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++) // alle Spaltennamen der Tabelle 1 durchloufen
                {
                    string tmpColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colNames.Contains(tmpColName))
                        colNames.Add(tmpColName); // Spaltenname noch nicht in der Liste, hinzufügen
                }
            }

            // Once the empty appends and the FROM clause follow, this gives "Select
            // tblFnzKosten.ID_FnzKosten, tblFnzKosten.FnzKoTyp_ID, tblFnzKosten.Betrag,
            // tblFnzKosten.Faellig, tblFnzKosten.Bezeichnung from tblFnzKosten ".
            erg = "Select tblFnzKosten." + String.Join(", tblFnzKosten.", colNames);

            erg += "" + "" + ""; // Subselects der Fremdschluessel

            erg += " from tblFnzKosten ";

            erg += "" + ""; // Fremdschlüssel
            return erg;
        }

        /// <summary>
        /// Returns the same string as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Dieser Query liefert die Tabellenspalten wie sie in der Datenbank benannt sind

            string erg = "";

            System.Data.DataSet dsTableDef = fktGetTableDef();
            List<string> colNames = new List<string>(new string[] { "*" });
            if (dsTableDef.Tables.Contains("Col")) // prüfen ob es die Spalten-Definition gibt
            {
                colNames = new List<string>(); // '* löschen

                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++) // alle Spaltennamen der Tabelle 1 durchloufen
                {
                    string tmpColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colNames.Contains(tmpColName))
                        colNames.Add(tmpColName); // Spaltenname noch nicht in der Liste, hinzufügen
                }
            }

            erg = "Select tblFnzKosten." + String.Join(", tblFnzKosten.", colNames);

            erg += "" + "" + ""; // Subselects der Fremdschluessel

            erg += " from tblFnzKosten ";

            erg += "" + ""; // Fremdschlüssel
            return erg;
        }

        /// <summary>
        /// Builds the schema of tblFnzKosten in a new DataSet; every "Col" and "Ref" row copies the
        /// table row's ID_Tables into Tables_ID.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet erg = new zClassDsEmptyTableDef();

            // Tabelle definieren
            DataRow dr = erg.Tables["Tab"].NewRow();
            dr["TableName"] = "tblFnzKosten";
            erg.Tables["Tab"].Rows.Add(dr);
            // --Tabelle

            // Spalten der Tabelle definieren

            DataRow drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_FnzKosten";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblFnzKosten";
            // Like ID_FnzKoTyp, the key is a UNIQUEIDENTIFIER with ColumnLength -1 and no
            // AutoIncStart or AutoInc values.
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "FALSE";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            // Has the same type as tblFnzKoTyp.ID_FnzKoTyp, which it references, and is not
            // nullable, so every cost row is declared with a cost type.
            drCol["ColumnName"] = "FnzKoTyp_ID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "FALSE";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Betrag";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            // Betrag is a required FLOAT whose default text is "(0)" with one pair of parentheses,
            // while the BIT defaults in the other tables read "((0))".
            drCol["DefaultValue"] = "(0)";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Faellig";
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            // Faellig is the only date column here and may be NULL; Bezeichnung below is also
            // nullable.
            drCol["isNullable"] = "TRUE";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";

            erg.Tables["Col"].Rows.Add(drCol);

            // --Spalte

            // FK-Definition

            DataRow drRef = erg.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            // The constraint name lists tblFnzKoTyp first, but the reference runs from this
            // table's FnzKoTyp_ID to tblFnzKoTyp.ID_FnzKoTyp.
            drRef["ConstraintName"] = "FK_tblFnzKoTyp_tblFnzKosten";
            drRef["ColumnName"] = "FnzKoTyp_ID";
            drRef["RefTableName"] = "tblFnzKoTyp";
            drRef["RefColumnName"] = "ID_FnzKoTyp";
            erg.Tables["Ref"].Rows.Add(drRef);
            // --FK

            return erg;
        }

        /// <summary>
        /// Names the single table the "Ref" row points to; it is written out by hand and not read
        /// from fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(new string[] { "tblFnzKoTyp" });
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        /// <summary>
        /// Null, so no result column list is set for this table.
        /// </summary>
        public static string eeColumnDefinition = null;

    }
#endregion

#region "Conv"

#endregion

#region "View"

#endregion

#region "StoredProdedure"





#endregion

#region "Function"



#endregion

#region "Description"

#region "TableDescriptionUser"

#endregion

#region "ColumnDescriptionUser"

#endregion

#region "StoredProcedureDescription"

#endregion

#region "FunctionDescription"

#endregion

#endregion

#endregion
}
