/*
 * Describes the table tblFmAtZ in code and builds a plain SELECT over its own columns.
 * fktGetTableDef fills a fresh zClassDsEmptyTableDef with one "Tab" row, fifteen "Col" rows and a
 * single "Ref" row for the AOZuo_ID key. Both query methods rebuild that definition and turn its
 * column names into a table-prefixed SELECT list. Unlike tblFirmaKommu, no joins or display
 * columns are added, so the result has exactly the fifteen table columns. The static ee fields
 * hold the one referenced table name and settings left null.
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
    /// Holds no state besides the public static ee fields; each method call builds its own DataSet
    /// or string.
    /// </summary>
    public static class chk_tblFmAtZ
    {
        /// <summary>
        /// Returns "Select", the table's columns and " from tblFmAtZ ", with no join, filter or
        /// ordering; the column list follows fktGetTableDef.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Dieser Query liefert die Tabellenspalten wie sie in der Datenbank benannt sind

            string erg = "";

            System.Data.DataSet dsTableDef = fktGetTableDef();
            // The "*" start means a definition without a "Col" table would give "Select tblFmAtZ.*
            // from tblFmAtZ ".
            List<string> colNames = new List<string>(new string[] { "*" });
            if (dsTableDef.Tables.Contains("Col")) // prüfen ob es die Spalten-Definition gibt
            {
                colNames = new List<string>(); // '* löschen

                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++) // alle Spaltennamen der Tabelle 1 durchloufen
                {
                    string tmpColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate names would be kept once, in first-seen order; the fifteen names
                    // defined below are distinct, so all fifteen appear.
                    if (!colNames.Contains(tmpColName))
                        colNames.Add(tmpColName); // Spaltenname noch nicht in der Liste, hinzufügen
                }
            }

            // Gives "Select tblFmAtZ.ID_FmAtZ, tblFmAtZ.AOZuo_ID, tblFmAtZ.Name, ...,
            // tblFmAtZ.BValue2". The literal supplies the prefix for the first name and
            // String.Join supplies it for the rest.
            erg = "Select tblFmAtZ." + String.Join(", tblFmAtZ.", colNames);

            // The empty strings add nothing, so the FROM clause follows the last table column
            // directly.
            erg += "" + "" + ""; // Subselects der Fremdschluessel

            erg += " from tblFmAtZ ";

            // No join is added even though AOZuo_ID refers to tblAttObZuord, so this query reads
            // no columns from that table.
            erg += "" + ""; // Fremdschlüssel
            return erg;
        }

        /// <summary>
        /// Builds exactly the same string as fktGetSqlQuery.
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

            erg = "Select tblFmAtZ." + String.Join(", tblFmAtZ.", colNames);

            erg += "" + "" + ""; // Subselects der Fremdschluessel

            erg += " from tblFmAtZ ";

            erg += "" + ""; // Fremdschlüssel
            return erg;
        }

        /// <summary>
        /// Builds the schema of tblFmAtZ in the "Tab", "Col" and "Ref" tables of a new DataSet.
        /// Each column and reference row is linked to the table row through Tables_ID.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet erg = new zClassDsEmptyTableDef();

            // Tabelle definieren
            DataRow dr = erg.Tables["Tab"].NewRow();
            dr["TableName"] = "tblFmAtZ";
            erg.Tables["Tab"].Rows.Add(dr);
            // --Tabelle

            // Spalten der Tabelle definieren

            DataRow drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_FmAtZ";
            // isPK and isNullable are strings. This definition writes them both as "TRUE"/"FALSE"
            // and, on AOZuo_ID and EistFaktor, as "False".
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblFmAtZ";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // Identity seed 1 and step 1: the first rows get keys 1, 2, 3.
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            // The only foreign key column. It is not nullable, and it is the column the single
            // "Ref" row points at tblAttObZuord.ID_AOZuo.
            drCol["ColumnName"] = "AOZuo_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Name";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            // Name, Formel and both BValue columns use ColumnLength -1, while the table and column
            // name fields use 100.
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Formel";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Tabelle";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "TRUE";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Spalte";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "TRUE";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ETabelle";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "TRUE";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ESpalte";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "TRUE";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            // The only BIT column; it is not nullable and has default text "((0))".
            drCol["ColumnName"] = "EistFaktor";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "((0))";

            erg.Tables["Col"].Rows.Add(drCol);

            // BTabelle, BSpalte and BValue come in two numbered groups, 1 and 2, with the same
            // types and lengths in each group.
            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BTabelle1";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "TRUE";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BSpalte1";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "TRUE";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BValue1";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BTabelle2";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "TRUE";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BSpalte2";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "TRUE";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BValue2";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";

            erg.Tables["Col"].Rows.Add(drCol);

            // --Spalte

            // FK-Definition

            DataRow drRef = erg.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            // The constraint name puts tblAttObZuord first, but the reference still runs from this
            // table's AOZuo_ID to tblAttObZuord.ID_AOZuo.
            drRef["ConstraintName"] = "FK_tblAttObZuord_tblFmAtZ";
            drRef["ColumnName"] = "AOZuo_ID";
            drRef["RefTableName"] = "tblAttObZuord";
            drRef["RefColumnName"] = "ID_AOZuo";
            erg.Tables["Ref"].Rows.Add(drRef);
            // --FK

            return erg;
        }

        /// <summary>
        /// Matches the one "Ref" row but is kept by hand, so a new "Ref" row does not appear here
        /// on its own.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(new string[] { "tblAttObZuord" });
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        /// <summary>
        /// Null here, unlike in tblFirmaKommu, so no result column list is set for this table.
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
