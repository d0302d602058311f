/*
 * Describes tblFnzKoTyp, a three-column table with a UNIQUEIDENTIFIER key and no foreign keys, and
 * builds a plain SELECT over it. Both query methods read the column names back from
 * fktGetTableDef. The statement is therefore "Select tblFnzKoTyp.ID_FnzKoTyp,
 * tblFnzKoTyp.Bezeichnung, tblFnzKoTyp.istNkTyp from tblFnzKoTyp ".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
#region "Temp File"

#region "Table"
    public static class chk_tblFnzKoTyp
    {
        /// <summary>
        /// Builds the SELECT from the current column definitions, with no join, filter or ordering.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Dieser Query liefert die Tabellenspalten wie sie in der Datenbank benannt sind

            string erg = "";

            System.Data.DataSet dsTableDef = fktGetTableDef();
            // "*" remains only if the definition has no "Col" table; otherwise it is replaced by
            // the three named columns.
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

            // The literal prefixes the first name and String.Join prefixes the other two.
            erg = "Select tblFnzKoTyp." + String.Join(", tblFnzKoTyp.", colNames);

            erg += "" + "" + ""; // Subselects der Fremdschluessel

            erg += " from tblFnzKoTyp ";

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

            erg = "Select tblFnzKoTyp." + String.Join(", tblFnzKoTyp.", colNames);

            erg += "" + "" + ""; // Subselects der Fremdschluessel

            erg += " from tblFnzKoTyp ";

            erg += "" + ""; // Fremdschlüssel
            return erg;
        }

        /// <summary>
        /// Fills a new DataSet with one "Tab" row and three "Col" rows, each linked through
        /// Tables_ID; no "Ref" rows are added here.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet erg = new zClassDsEmptyTableDef();

            // Tabelle definieren
            DataRow dr = erg.Tables["Tab"].NewRow();
            dr["TableName"] = "tblFnzKoTyp";
            erg.Tables["Tab"].Rows.Add(dr);
            // --Tabelle

            // Spalten der Tabelle definieren

            DataRow drCol = erg.Tables["Col"].NewRow();
            // The key is a UNIQUEIDENTIFIER with ColumnLength -1 and no AutoIncStart or AutoInc
            // values, so no identity settings are stored for it.
            drCol["ColumnName"] = "ID_FnzKoTyp";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblFnzKoTyp";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "FALSE";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = -1;
            // Bezeichnung is required here, unlike the nullable Bezeichnung in tblFnzKosten.
            drCol["isNullable"] = "FALSE";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "istNkTyp";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            // Not nullable, with default text "((0))".
            drCol["DefaultValue"] = "((0))";

            erg.Tables["Col"].Rows.Add(drCol);

            // --Spalte


            // --FK

            return erg;
        }

        /// <summary>
        /// Holds one empty-string entry rather than none, so its Count is 1 even though
        /// fktGetTableDef defines no "Ref" rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(new string[] { "" });
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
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
