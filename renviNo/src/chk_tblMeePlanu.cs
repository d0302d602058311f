/*
 * Describes the table tblMeePlanu in code and builds from that description a select statement,
 * which by default is filtered on one AufGw_ID. fktGetTableDef fills a new zClassDsEmptyTableDef
 * with one Tab row, twenty Col rows and seven Ref rows. Both query methods call it and read
 * ColumnName from each Col row. When addAufGwWhere is true, they append a where clause built from
 * eeAufGwPlaceholder. The key ID_MePla is the column tblMeePerso links to, and this table links in
 * turn to tblMeeKalender and tblMeeRaume, which are described alongside.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using System.Collections.Generic;
using System.Reflection.Emit;
using System.Linq;
using System.Linq.Expressions;

namespace renviNo
{
    /// <summary>
    ///  Class zur Datenbank-Table tblMeePlanu
    /// </summary>
    public static class chk_tblMeePlanu
    {
        /// <summary>
		/// gibt den Sql-Query zum Ausgeben der Daten einer Table zurück.<br/>
		/// "Select tblMeePlanu.[Spalten] from tblMeePlanu where AufGw_ID = @AufGwID"
        /// </summary>
        /// <returns>String mit dem Sql-Querry</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";


            // The definition is rebuilt on every call, so the select list always matches the
            // twenty Col rows below.
            DataSet TableDef = fktGetTableDef();

            // The star is only a fallback for a DataSet without a Col table. fktGetTableDef writes
            // into Col, so this list is replaced when it returns.
            List<string> colNames = new List<string>() { "*" };
            if (TableDef.Tables.Contains("Col"))
            {
                colNames = new List<string>();
                for (int i = 0; i < TableDef.Tables["Col"].Rows.Count; i++)
                {
                    string col = TableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Names are taken once each, in Col order. The list therefore starts with
                    // ID_MePla and Betreff and ends with FiKat_ID.
                    if (!colNames.Contains(col)) colNames.Add(col);
                }
            }
            // Every name gets the table prefix. The result is Select tblMeePlanu.ID_MePla,
            // tblMeePlanu.Betreff, and so on through tblMeePlanu.FiKat_ID.
            sqlQuery = "Select tblMeePlanu." + string.Join(", tblMeePlanu.", colNames);


            // The trailing space lets the optional where clause, or a caller's own clause, be
            // appended directly.
            sqlQuery += " from tblMeePlanu ";
            // The placeholder is read from the public static field at call time, so whatever the
            // field holds then becomes the parameter name. With the default value, the query ends
            // with from tblMeePlanu, two spaces, where AufGw_ID = @AufGwID. The caller must supply
            // a parameter of that name. AufGw_ID is nullable here, and in SQL a NULL never
            // satisfies an equals comparison, so rows without an AufGw_ID are left out whenever
            // the clause is present.
            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }
        /// <summary>
		/// gibt den Sql-Query zum Ausgeben der Daten einer Table zurück.<br/>
		/// "Select tblMeePlanu.[Spalten] from tblMeePlanu where AufGw_ID = @AufGwID"
        /// </summary>
        /// <returns>String mit dem Sql-Querry</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the same string as fktGetSqlQuery, including the optional where clause.
            string sqlQuery = "";


            DataSet TableDef = fktGetTableDef();

            List<string> colNames = new List<string>() { "*" };
            if (TableDef.Tables.Contains("Col"))
            {
                colNames = new List<string>();
                for (int i = 0; i < TableDef.Tables["Col"].Rows.Count; i++)
                {
                    string col = TableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colNames.Contains(col)) colNames.Add(col);
                }
            }
            sqlQuery = "Select tblMeePlanu." + string.Join(", tblMeePlanu.", colNames);


            sqlQuery += " from tblMeePlanu ";
            // Passing false drops the filter, so the query then selects every row of the table.
            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }
        /// <summary>
		/// gibt die Definition der Table (Tab, Col, Ref) zurück.
        /// </summary>
        /// <returns>DataSet mit der Tabellendefinition</returns>
        public static DataSet fktGetTableDef()
        {

            // Each call creates a new DataSet, so a caller may change the returned rows without
            // affecting later results.
            DataSet TableDef = new zClassDsEmptyTableDef();
            DataRow tmpRow = TableDef.Tables["Tab"].NewRow();
            tmpRow["TableName"] = "tblMeePlanu";
            TableDef.Tables["Tab"].Rows.Add(tmpRow);

            DataRow tmpRowCol = TableDef.Tables["Col"].NewRow();
            // ID_MePla is the only key column. The MePla_ID column of tblMeePerso refers to it.
            tmpRowCol["ColumnName"] = "ID_MePla";
            tmpRowCol["isPK"] = "TRUE";
            tmpRowCol["PKname"] = "PK_tblMeePlanu";
            tmpRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 0;
            tmpRowCol["isNullable"] = "FALSE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            // Betreff is required and allows a length of 500.
            tmpRowCol["ColumnName"] = "Betreff";
            tmpRowCol["ColumnType"] = "VARCHAR";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 500;
            tmpRowCol["isNullable"] = "FALSE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            // Inhalt has the same length as Betreff but may be NULL.
            tmpRowCol["ColumnName"] = "Inhalt";
            tmpRowCol["ColumnType"] = "VARCHAR";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 500;
            tmpRowCol["isNullable"] = "TRUE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            // MeRau_ID is INT, like ID_MeRau in tblMeeRaume, which a Ref row below links it to. It
            // may be NULL.
            tmpRowCol["ColumnName"] = "MeRau_ID";
            tmpRowCol["ColumnType"] = "INT";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 10;
            tmpRowCol["isNullable"] = "TRUE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            // ZeitBeginn and ZeitEnde are both required SMALLDATETIME columns, carrying
            // ColumnLength 0 like the other fixed-size types.
            tmpRowCol["ColumnName"] = "ZeitBeginn";
            tmpRowCol["ColumnType"] = "SMALLDATETIME";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 0;
            tmpRowCol["isNullable"] = "FALSE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            tmpRowCol["ColumnName"] = "ZeitEnde";
            tmpRowCol["ColumnType"] = "SMALLDATETIME";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 0;
            tmpRowCol["isNullable"] = "FALSE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            // AufGw_ID is the column the optional where clause compares against, and it is the
            // source of FK_tblAuftrGwerk_tblMeePlanu. Unlike in tblMeeRaume, it is nullable here.
            tmpRowCol["ColumnName"] = "AufGw_ID";
            tmpRowCol["ColumnType"] = "INT";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 10;
            tmpRowCol["isNullable"] = "TRUE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            // Perso_ID_Ersteller and ZeitAdd are required, while Perso_ID_Del and ZeitDel further
            // down may be NULL. Each of the two Perso columns has its own Ref row to tblPerso.
            tmpRowCol["ColumnName"] = "Perso_ID_Ersteller";
            tmpRowCol["ColumnType"] = "INT";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 10;
            tmpRowCol["isNullable"] = "FALSE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            tmpRowCol["ColumnName"] = "ZeitAdd";
            tmpRowCol["ColumnType"] = "SMALLDATETIME";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 0;
            tmpRowCol["isNullable"] = "FALSE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            tmpRowCol["ColumnName"] = "Perso_ID_Del";
            tmpRowCol["ColumnType"] = "INT";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 10;
            tmpRowCol["isNullable"] = "TRUE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            tmpRowCol["ColumnName"] = "ZeitDel";
            tmpRowCol["ColumnType"] = "SMALLDATETIME";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 0;
            tmpRowCol["isNullable"] = "TRUE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            // Privat and Firma are the only two columns in this definition with a DefaultValue,
            // the string ((0)), and both are declared not nullable.
            tmpRowCol["ColumnName"] = "Privat";
            tmpRowCol["ColumnType"] = "BIT";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 0;
            tmpRowCol["isNullable"] = "False";
            tmpRowCol["DefaultValue"] = "((0))";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            tmpRowCol["ColumnName"] = "Firma";
            tmpRowCol["ColumnType"] = "BIT";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 0;
            tmpRowCol["isNullable"] = "False";
            tmpRowCol["DefaultValue"] = "((0))";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            tmpRowCol["ColumnName"] = "Ort";
            tmpRowCol["ColumnType"] = "VARCHAR";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 200;
            tmpRowCol["isNullable"] = "TRUE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            // VFarbe and HFarbe are nullable VARCHAR columns with a length of 20 each.
            tmpRowCol["ColumnName"] = "VFarbe";
            tmpRowCol["ColumnType"] = "VARCHAR";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 20;
            tmpRowCol["isNullable"] = "TRUE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            tmpRowCol["ColumnName"] = "HFarbe";
            tmpRowCol["ColumnType"] = "VARCHAR";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 20;
            tmpRowCol["isNullable"] = "TRUE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            // MeKal_ID is UNIQUEIDENTIFIER, the same type as the key ID_MeKal in tblMeeKalender
            // that it is linked to below.
            tmpRowCol["ColumnName"] = "MeKal_ID";
            tmpRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 0;
            tmpRowCol["isNullable"] = "TRUE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            // Serie is a nullable VARCHAR column with a length of 1.
            tmpRowCol["ColumnName"] = "Serie";
            tmpRowCol["ColumnType"] = "VARCHAR";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 1;
            tmpRowCol["isNullable"] = "TRUE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            // BGwrk_ID and FiKat_ID are nullable UNIQUEIDENTIFIER columns, each the source of one
            // of the last two Ref rows.
            tmpRowCol["ColumnName"] = "BGwrk_ID";
            tmpRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 0;
            tmpRowCol["isNullable"] = "TRUE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            tmpRowCol["ColumnName"] = "FiKat_ID";
            tmpRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 0;
            tmpRowCol["isNullable"] = "TRUE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            DataRow tmpRowRef = TableDef.Tables["Ref"].NewRow();
            // Two Ref rows point at tblPerso.ID_Perso. They differ in the local column and in the
            // constraint name, so each constraint name stays distinct.
            tmpRowRef["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowRef["ConstraintName"] = "FK_tblPerso_tblMeePlanu";
            tmpRowRef["ColumnName"] = "Perso_ID_Ersteller";
            tmpRowRef["RefTableName"] = "tblPerso";
            tmpRowRef["RefColumnName"] = "ID_Perso";
            TableDef.Tables["Ref"].Rows.Add(tmpRowRef);
            // --------------------
            tmpRowRef = TableDef.Tables["Ref"].NewRow();
            tmpRowRef["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowRef["ConstraintName"] = "FK_tblPerso_tblMeePlanu_Del";
            tmpRowRef["ColumnName"] = "Perso_ID_Del";
            tmpRowRef["RefTableName"] = "tblPerso";
            tmpRowRef["RefColumnName"] = "ID_Perso";
            TableDef.Tables["Ref"].Rows.Add(tmpRowRef);
            // --------------------
            tmpRowRef = TableDef.Tables["Ref"].NewRow();
            tmpRowRef["Tables_ID"] = tmpRow["ID_Tables"];
            // This reference ties AufGw_ID to tblAuftrGwerk.ID_AufGw. tblMeeRaume declares the
            // same kind of link for its own AufGw_ID.
            tmpRowRef["ConstraintName"] = "FK_tblAuftrGwerk_tblMeePlanu";
            tmpRowRef["ColumnName"] = "AufGw_ID";
            tmpRowRef["RefTableName"] = "tblAuftrGwerk";
            tmpRowRef["RefColumnName"] = "ID_AufGw";
            TableDef.Tables["Ref"].Rows.Add(tmpRowRef);
            // --------------------
            tmpRowRef = TableDef.Tables["Ref"].NewRow();
            tmpRowRef["Tables_ID"] = tmpRow["ID_Tables"];
            // MeRau_ID points at ID_MeRau, the INT key of the tblMeeRaume definition.
            tmpRowRef["ConstraintName"] = "FK_tblMeeRaume_tblMeePlanu";
            tmpRowRef["ColumnName"] = "MeRau_ID";
            tmpRowRef["RefTableName"] = "tblMeeRaume";
            tmpRowRef["RefColumnName"] = "ID_MeRau";
            TableDef.Tables["Ref"].Rows.Add(tmpRowRef);
            // --------------------
            tmpRowRef = TableDef.Tables["Ref"].NewRow();
            tmpRowRef["Tables_ID"] = tmpRow["ID_Tables"];
            // MeKal_ID points at ID_MeKal, the key of the tblMeeKalender definition.
            tmpRowRef["ConstraintName"] = "FK_tblMeeKalender_tblMeePlanu";
            tmpRowRef["ColumnName"] = "MeKal_ID";
            tmpRowRef["RefTableName"] = "tblMeeKalender";
            tmpRowRef["RefColumnName"] = "ID_MeKal";
            TableDef.Tables["Ref"].Rows.Add(tmpRowRef);
            // --------------------
            tmpRowRef = TableDef.Tables["Ref"].NewRow();
            tmpRowRef["Tables_ID"] = tmpRow["ID_Tables"];
            // These last two references have target columns ID_BGwrk and ID_FiKat, and they are
            // not in eeListReferenceTables.
            tmpRowRef["ConstraintName"] = "FK_tblMeePlanu_tblBimGwrk";
            tmpRowRef["ColumnName"] = "BGwrk_ID";
            tmpRowRef["RefTableName"] = "tblBimGwerk";
            tmpRowRef["RefColumnName"] = "ID_BGwrk";
            TableDef.Tables["Ref"].Rows.Add(tmpRowRef);
            // --------------------
            tmpRowRef = TableDef.Tables["Ref"].NewRow();
            tmpRowRef["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowRef["ConstraintName"] = "FK_tblMeePlanu_tblFiKat";
            tmpRowRef["ColumnName"] = "FiKat_ID";
            tmpRowRef["RefTableName"] = "tblFiKat";
            tmpRowRef["RefColumnName"] = "ID_FiKat";
            TableDef.Tables["Ref"].Rows.Add(tmpRowRef);
            // Ref now holds seven rows. eeListReferenceTables names four tables and lists tblPerso
            // once, although two Ref rows target it.
            return TableDef;
        }

        /// <summary>
        /// Liste der referenzierten Tabellen
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPerso", "tblAuftrGwerk", "tblMeeRaume", "tblMeeKalender" };

        /// <summary>
        /// Platzhalter für AufGw_ID
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// Benutzerdefinierte Beschreibung der Tabelle (string, null möglich)
        /// </summary>
        public static string eeTableNameUserDescription = null;

        /// <summary>
        /// praktisch das "Create Table", string
        /// </summary>
        public static string eeColumnDefinition = null;
    }
}
