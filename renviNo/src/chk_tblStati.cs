/*
 * Describes the tblStati table as an in-memory schema and turns that schema into a plain SELECT
 * statement. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, twenty Col rows
 * and seven Ref rows. Both query builders call it on every call, read the Col rows in order and
 * join their names into a table-qualified column list. Nothing is cached between calls, so each
 * query follows the definition exactly as coded. The static fields at the end are public and
 * writable, so every caller in the process shares them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblStati
    {
        #region public Methods

        /// <summary>
        /// Builds "Select tblStati.&lt;col&gt;, tblStati.&lt;col&gt;, ... from tblStati " in the
        /// order the Col rows were added. With the current definition it starts "Select
        /// tblStati.ID_Stati, tblStati.Bezeichnung" and ends "tblStati.Wksto_ID from tblStati ",
        /// trailing space included.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string _rCode = "";
            // The definition is rebuilt here on each call, so a column added in fktGetTableDef
            // appears in the query with no change to this method.
            DataSet dsDef = fktGetTableDef();
            // "*" survives only when the definition has no Col table; otherwise the list is
            // replaced, so "*" and real names are never mixed.
            List<string> lstCol = new List<string>() { "*" };
            if (dsDef.Tables.Contains("Col"))
            {
                lstCol = new List<string>();
                // Reading rows by index keeps insertion order, which fixes the column order of the
                // SELECT; the Contains check is case-sensitive and collapses repeated ColumnName
                // values into one entry.
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string _col = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstCol.Contains(_col))
                        lstCol.Add(_col);
                }
            }

            // string.Join puts the separator only between items, so the literal's leading
            // "tblStati." qualifies the first name; ["ID_Stati", "Bezeichnung"] gives "Select
            // tblStati.ID_Stati, tblStati.Bezeichnung".
            _rCode = "Select tblStati." + string.Join(", tblStati.", lstCol);
            _rCode = _rCode ?? "";
            _rCode += " from tblStati ";
            _rCode = _rCode ?? "";
            return _rCode;
        }

        /// <summary>
        /// Builds the same string as fktGetSqlQuery by the same steps; a change to one builder has
        /// to be repeated in the other to keep their output identical.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string _rCode = "";
            DataSet dsDef = fktGetTableDef();
            List<string> lstCol = new List<string>() { "*" };
            if (dsDef.Tables.Contains("Col"))
            {
                lstCol = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string _col = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstCol.Contains(_col))
                        lstCol.Add(_col);
                }
            }

            _rCode = "Select tblStati." + string.Join(", tblStati.", lstCol);
            _rCode = _rCode ?? "";
            _rCode += " from tblStati ";
            _rCode = _rCode ?? "";
            return _rCode;
        }

        /// <summary>
        /// Returns a new DataSet each call, so edits to the returned rows never reach later
        /// callers. The Tab row names the table, each Col row gives one column's type, length,
        /// nullability and optional key, auto-increment or default, and each Ref row one foreign
        /// key.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTable = new zClassDsEmptyTableDef();
            // The Tab row is added first, and its ID_Tables value is read after Rows.Add; that
            // value goes into Tables_ID on every Col and Ref row.
            DataRow drTable = dsTable.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblStati";
            dsTable.Tables["Tab"].Rows.Add(drTable);
            DataRow drCol = dsTable.Tables["Col"].NewRow();
            // ID_Stati is the only key column, under PK_tblStati, marked as an auto-increment
            // starting at 41000000 with step 1. isPK and isNullable are assigned the strings
            // "True" and "False", not booleans.
            drCol["ColumnName"] = "ID_Stati"; drCol["isPK"] = "True"; drCol["PKname"] = "PK_tblStati"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "False"; drCol["AutoIncStart"] = 41000000; drCol["AutoInc"] = 1;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 100; drCol["isNullable"] = "False"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            // Revision's DefaultValue stores the SQL Server default expression text (N'00') as one
            // string, outer parentheses included.
            drCol["ColumnName"] = "Revision"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 3; drCol["isNullable"] = "True"; drCol["DefaultValue"] = "(N'00')"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "RevText"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 500; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            // Besides the key, only Bezeichnung and AufGw_ID are NOT NULL; AufGw_ID is tied to
            // tblAuftrGwerk by a Ref row below.
            drCol["ColumnName"] = "AufGw_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "False"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Cuben_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BauGr_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Seite"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 50; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "StabNr"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 50; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Stabtyp"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 50; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Prdkt_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            // FLOAT rows, like the SMALLDATETIME row for Datum, carry ColumnLength 0. VARCHAR rows
            // carry their character length and INT rows carry 10.
            drCol["ColumnName"] = "Länge"; drCol["ColumnType"] = "FLOAT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Breite"; drCol["ColumnType"] = "FLOAT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Höhe"; drCol["ColumnType"] = "FLOAT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "GewichtBrutto"; drCol["ColumnType"] = "FLOAT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Firma_ID_TechBüro"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Datum"; drCol["ColumnType"] = "SMALLDATETIME"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Position"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 50; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Wksto_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            // Each Ref row links one local ColumnName to RefTableName.RefColumnName under
            // ConstraintName; here Wksto_ID points to tblWksto.ID_Wksto.
            DataRow drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = "FK_tblStati_tblWksto"; drRef["ColumnName"] = "Wksto_ID"; drRef["RefTableName"] = "tblWksto"; drRef["RefColumnName"] = "ID_Wksto";
            dsTable.Tables["Ref"].Rows.Add(drRef);
            drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = "FK_tblStati_tblAuftrGwerk"; drRef["ColumnName"] = "AufGw_ID"; drRef["RefTableName"] = "tblAuftrGwerk"; drRef["RefColumnName"] = "ID_AufGw";
            dsTable.Tables["Ref"].Rows.Add(drRef);
            drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = "FK_tblStati_tblBauGr"; drRef["ColumnName"] = "BauGr_ID"; drRef["RefTableName"] = "tblBauGr"; drRef["RefColumnName"] = "ID_BauGr";
            dsTable.Tables["Ref"].Rows.Add(drRef);
            drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = "FK_tblStati_tblCuben"; drRef["ColumnName"] = "Cuben_ID"; drRef["RefTableName"] = "tblCuben"; drRef["RefColumnName"] = "ID_Cuben";
            dsTable.Tables["Ref"].Rows.Add(drRef);
            drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = "FK_tblStati_tblFirma"; drRef["ColumnName"] = "Firma_ID_TechBüro"; drRef["RefTableName"] = "tblFirma"; drRef["RefColumnName"] = "ID_Firma";
            dsTable.Tables["Ref"].Rows.Add(drRef);
            drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = "FK_tblStati_tblPerso"; drRef["ColumnName"] = "Perso_ID"; drRef["RefTableName"] = "tblPerso"; drRef["RefColumnName"] = "ID_Perso";
            dsTable.Tables["Ref"].Rows.Add(drRef);
            drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = "FK_tblStati_tblPrdkt"; drRef["ColumnName"] = "Prdkt_ID"; drRef["RefTableName"] = "tblPrdkt"; drRef["RefColumnName"] = "ID_Prdkt";
            dsTable.Tables["Ref"].Rows.Add(drRef);
            return dsTable;
        }

        #endregion public Methods

        #region Global Variables

        /// <summary>
        /// Names the seven referenced tables in the same order as the Ref rows, but it is a
        /// separate literal; a foreign key added or removed above leaves it unchanged unless it is
        /// edited too.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblWksto", "tblAuftrGwerk", "tblBauGr", "tblCuben", "tblFirma", "tblPerso", "tblPrdkt" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        #endregion Global Variables
    }
}
