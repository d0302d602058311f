/*
 * Builds an in-memory definition of the tblVerEiPnkte table and the SELECT text that reads its
 * rows for one AufGw_ID. fktGetTableDef fills a zClassDsEmptyTableDef with one Tab row, seventeen
 * Col rows and four Ref rows. Both query builders call it and take their select list from the Col
 * rows in the order they were added, so adding, removing or reordering a column there also changes
 * the query. The query joins tblPerso, tblFirma and tblVerEi, and leaves the AufGw_ID value as the
 * named placeholder held in eeAufGwPlaceholder. The static fields hold the referenced table names,
 * that placeholder and a descriptive text for the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// Holds only static members, so every call to fktGetTableDef returns a fresh DataSet. Changing
    /// one caller's copy does not affect the others.
    /// </summary>
    public static class chk_tblVerEiPnkte
    {

        /// <summary>
        /// Takes its column list from fktGetTableDef and adds a computed Person column and
        /// tblVerEi.AufGw_ID. It returns SQL text, not a result, and the filter value stays a
        /// placeholder. The text built here does not change with the arguments.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) 
        {
            string sqlQuery = "";

            // The definition is rebuilt on every call, so the select list always matches the Col
            // rows that fktGetTableDef currently adds.
            DataSet dsTableDef = fktGetTableDef();
            // Starts with "*" as the select list. That is kept only when the definition has no Col
            // table; otherwise it is replaced just below.
            List<string> listTableColumns = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col")) 
            { 
                listTableColumns = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++) 
                {
                    string columnName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    // Skips a column name that is already listed and keeps the first occurrence,
                    // so a repeated Col row cannot put the same column into the SELECT twice.
                    if (!listTableColumns.Contains(columnName))
                        listTableColumns.Add(columnName);
                }
            }

            // Qualifies every column with the table name, because tblPerso and tblFirma also have
            // a Name column. With the current Col rows this gives "Select tblVerEiPnkte.ID_VerPn,
            // tblVerEiPnkte.VerEi_ID, …, tblVerEiPnkte.enableBemerkung". The first name gets the
            // prefix in front of Join, and the others get it from the separator.
            sqlQuery = "Select tblVerEiPnkte." + string.Join(", tblVerEiPnkte.", listTableColumns) + "";
            // Concatenates into one column, for example Name "A", Vorname "B" and company name "C"
            // give "A, B (C)". Under SQL Server's default null handling for +, Person becomes NULL
            // when any part is NULL. This happens, for example, when Perso_ID is null and neither
            // left join finds a row.
            sqlQuery += " ,tblPerso.Name+', '+tblPerso.Vorname + ' (' + tblFirma.Name+')' as Person ";
            sqlQuery += " , tblVerEi.AufGw_ID ";
            sqlQuery += " from tblVerEiPnkte ";
            // Perso_ID belongs to tblVerEiPnkte and may be null, so a left join keeps entries that
            // have no person attached.
            sqlQuery += " left outer join tblPerso on ID_Perso = Perso_ID ";
            sqlQuery += " left outer join tblFirma on ID_Firma = tblPerso.Firma_ID ";
            sqlQuery += " left outer join tblVerEi on ID_VerEi = VerEi_ID ";
            // The test on the left-joined tblVerEi column removes rows with no matching tblVerEi
            // row, because NULL never equals the parameter. The text holds the placeholder name,
            // not a value, so whatever runs the query has to supply @AufGwID.
            sqlQuery += " where tblVerEi.AufGw_ID = " + eeAufGwPlaceholder + "";

            return sqlQuery;
        }

        /// <summary>
        /// Builds the same text as fktGetSqlQuery, step by step, and also ignores its arguments.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) 
        {
            string sqlQuery = "";

            DataSet dsTableDef = fktGetTableDef();
            List<string> listTableColumns = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col")) 
            { 
                listTableColumns = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++) 
                {
                    string columnName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    if (!listTableColumns.Contains(columnName))
                        listTableColumns.Add(columnName);
                }
            }

            sqlQuery = "Select tblVerEiPnkte." + string.Join(", tblVerEiPnkte.", listTableColumns) + "";
            sqlQuery += " ,tblPerso.Name+', '+tblPerso.Vorname + ' (' + tblFirma.Name+')' as Person ";            sqlQuery += " , tblVerEi.AufGw_ID ";
            sqlQuery += " from tblVerEiPnkte ";
            sqlQuery += " left outer join tblPerso on ID_Perso = Perso_ID ";
            sqlQuery += " left outer join tblFirma on ID_Firma = tblPerso.Firma_ID ";
            sqlQuery += " left outer join tblVerEi on ID_VerEi = VerEi_ID ";
            sqlQuery += " where tblVerEi.AufGw_ID = " + eeAufGwPlaceholder + "";

            return sqlQuery;
        }

        /// <summary>
        /// Names the same four tables that appear as RefTableName in the Ref rows that
        /// fktGetTableDef adds.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblVerEi", "tblVerPuBerch", "tblPerso", "tblVTpPn" };

        /// <summary>
        /// Both query builders write this exact text into the WHERE clause. Changing it renames the
        /// parameter that the caller has to bind.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = "Einträge zu Vergabeeinheiten";
        public static string eeColumnDefinition = null;
            

        /// <summary>
        /// Builds the definition in a fixed order: first the Tab row, then the Col rows, then the
        /// Ref rows. Each Col and Ref row copies ID_Tables from the Tab row. The Col order is also
        /// the column order of the generated SELECT.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            // The Tab row is added before its ID_Tables is read below. Any value the Tab table
            // assigns when a row is added is therefore what links the Col and Ref rows to it.
            DataRow newTable = dsTableDef.Tables["Tab"].NewRow();
            newTable["TableName"] = "tblVerEiPnkte";
            dsTableDef.Tables["Tab"].Rows.Add(newTable);

            // The primary key is the only column flagged isPK, and the only one with AutoIncStart
            // and AutoInc. Each table in these files uses its own AutoIncStart value.
            DataRow newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "ID_VerPn";
            newCol["isPK"] = "True";
            newCol["PKname"] = "PK_tblVerEiPnkte";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "False";
            newCol["AutoIncStart"] = 109000000;
            newCol["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "VerEi_ID";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "VPBer_ID";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "Name";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 200;
            newCol["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "Text1";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "Text2";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "Bemerkung";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "Sortierung";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "Perso_ID";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "Datum";
            newCol["ColumnType"] = "DATETIME";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "VTpPn_ID";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            // Each of the six BIT columns from here on is not nullable and has the default text
            // "(0)". The parentheses are stored as part of the value.
            newCol["ColumnName"] = "chkJa";
            newCol["ColumnType"] = "BIT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "FALSE";
            newCol["DefaultValue"] = "(0)";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "enableChkJa";
            newCol["ColumnType"] = "BIT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "FALSE";
            newCol["DefaultValue"] = "(0)";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "chkNein";
            newCol["ColumnType"] = "BIT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "FALSE";
            newCol["DefaultValue"] = "(0)";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "enableChkNein";
            newCol["ColumnType"] = "BIT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "FALSE";
            newCol["DefaultValue"] = "(0)";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "enableText2";
            newCol["ColumnType"] = "BIT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "FALSE";
            newCol["DefaultValue"] = "(0)";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            newCol = dsTableDef.Tables["Col"].NewRow();
            newCol["ColumnName"] = "enableBemerkung";
            newCol["ColumnType"] = "BIT";
            newCol["Tables_ID"] = newTable["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "FALSE";
            newCol["DefaultValue"] = "(0)";
            dsTableDef.Tables["Col"].Rows.Add(newCol);

            // Each Ref row pairs a column of this table with the key column of a referenced table.
            // VPBer_ID, Perso_ID and VTpPn_ID are nullable, so those references are optional,
            // while VerEi_ID is not.
            DataRow newRef = dsTableDef.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTable["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblVerEiPnkte_tblVerEi";
            newRef["ColumnName"] = "VerEi_ID";
            newRef["RefTableName"] = "tblVerEi";
            newRef["RefColumnName"] = "ID_VerEi";
            dsTableDef.Tables["Ref"].Rows.Add(newRef);

            newRef = dsTableDef.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTable["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblVerEiPnkte_tblVerPuBerch";
            newRef["ColumnName"] = "VPBer_ID";
            newRef["RefTableName"] = "tblVerPuBerch";
            newRef["RefColumnName"] = "ID_VPBer";
            dsTableDef.Tables["Ref"].Rows.Add(newRef);

            newRef = dsTableDef.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTable["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblVerEiPnkte_tblPerso";
            newRef["ColumnName"] = "Perso_ID";
            newRef["RefTableName"] = "tblPerso";
            newRef["RefColumnName"] = "ID_Perso";
            dsTableDef.Tables["Ref"].Rows.Add(newRef);

            newRef = dsTableDef.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTable["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblVerEiPnkte_tblVTpPn";
            newRef["ColumnName"] = "VTpPn_ID";
            newRef["RefTableName"] = "tblVTpPn";
            newRef["RefColumnName"] = "ID_VTpPn";
            dsTableDef.Tables["Ref"].Rows.Add(newRef);


            return dsTableDef;
        }
    }
}
