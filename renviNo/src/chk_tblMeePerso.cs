/*
 * Describes the table tblMeePerso in code and builds a select statement from that description.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, two Col rows and two Ref
 * rows. Both query methods call it and turn the ColumnName values into a column list without a
 * where clause. The two Col rows share the key name PK_tblMeePerso, so a row is identified by the
 * pair MePla_ID and Perso_ID. Each of those columns is also the source of one foreign key, to
 * tblMeePlanu and to tblPerso.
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
    ///  Class zur Datenbank-Table tblMeePerso
    /// </summary>
    public static class chk_tblMeePerso
    {
        /// <summary>
		/// gibt den Sql-Query zum Ausgeben der Daten einer Table zurück.<br/>
		/// "Select tblMeePerso.[Spalten] from tblMeePerso"
        /// </summary>
        /// <returns>String mit dem Sql-Querry</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";


            // The definition is rebuilt on every call. It yields exactly two columns here.
            DataSet TableDef = fktGetTableDef();

            // The star would only remain for a DataSet without a Col table. fktGetTableDef always
            // writes into Col, so this list is replaced.
            List<string> colNames = new List<string>() { "*" };
            if (TableDef.Tables.Contains("Col"))
            {
                colNames = new List<string>();
                for (int i = 0; i < TableDef.Tables["Col"].Rows.Count; i++)
                {
                    string col = TableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A name already in the list is skipped, and the order of the Col rows is
                    // kept.
                    if (!colNames.Contains(col)) colNames.Add(col);
                }
            }
            // With the two key columns, the result is Select tblMeePerso.MePla_ID,
            // tblMeePerso.Perso_ID, followed by from tblMeePerso with a trailing space.
            sqlQuery = "Select tblMeePerso." + string.Join(", tblMeePerso.", colNames);


            sqlQuery += " from tblMeePerso ";

            return sqlQuery;
        }
        /// <summary>
		/// gibt den Sql-Query zum Ausgeben der Daten einer Table zurück.<br/>
		/// "Select tblMeePerso.[Spalten] from tblMeePerso"
        /// </summary>
        /// <returns>String mit dem Sql-Querry</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the same string as fktGetSqlQuery, step for step.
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
            sqlQuery = "Select tblMeePerso." + string.Join(", tblMeePerso.", colNames);


            sqlQuery += " from tblMeePerso ";

            return sqlQuery;
        }
        /// <summary>
		/// gibt die Definition der Table (Tab, Col, Ref) zurück.
        /// </summary>
        /// <returns>DataSet mit der Tabellendefinition</returns>
        public static DataSet fktGetTableDef()
        {

            // Each call creates a new DataSet, so changes to a returned copy do not reach later
            // calls.
            DataSet TableDef = new zClassDsEmptyTableDef();
            DataRow tmpRow = TableDef.Tables["Tab"].NewRow();
            tmpRow["TableName"] = "tblMeePerso";
            TableDef.Tables["Tab"].Rows.Add(tmpRow);

            DataRow tmpRowCol = TableDef.Tables["Col"].NewRow();
            tmpRowCol["ColumnName"] = "MePla_ID";
            // Both key columns set isPK and the same PKname. That is how a key over two columns is
            // expressed in the Col table.
            tmpRowCol["isPK"] = "TRUE";
            tmpRowCol["PKname"] = "PK_tblMeePerso";
            tmpRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowCol["ColumnLength"] = 0;
            tmpRowCol["isNullable"] = "FALSE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            tmpRowCol = TableDef.Tables["Col"].NewRow();
            tmpRowCol["ColumnName"] = "Perso_ID";
            tmpRowCol["isPK"] = "TRUE";
            tmpRowCol["PKname"] = "PK_tblMeePerso";
            tmpRowCol["ColumnType"] = "INT";
            tmpRowCol["Tables_ID"] = tmpRow["ID_Tables"];
            // INT columns carry a ColumnLength of 10 and UNIQUEIDENTIFIER columns 0, here and in
            // the other table definitions.
            tmpRowCol["ColumnLength"] = 10;
            tmpRowCol["isNullable"] = "FALSE";
            TableDef.Tables["Col"].Rows.Add(tmpRowCol);
            // --------------------
            DataRow tmpRowRef = TableDef.Tables["Ref"].NewRow();
            // Ref rows are tied to the Tab row the same way as Col rows, through the copied
            // ID_Tables value.
            tmpRowRef["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowRef["ConstraintName"] = "FK_tblPerso_tblMeePerso";
            // The local column named here is one of the two key columns defined above, so Perso_ID
            // is both part of the key and a reference to tblPerso.ID_Perso.
            tmpRowRef["ColumnName"] = "Perso_ID";
            tmpRowRef["RefTableName"] = "tblPerso";
            tmpRowRef["RefColumnName"] = "ID_Perso";
            TableDef.Tables["Ref"].Rows.Add(tmpRowRef);
            // --------------------
            tmpRowRef = TableDef.Tables["Ref"].NewRow();
            tmpRowRef["Tables_ID"] = tmpRow["ID_Tables"];
            tmpRowRef["ConstraintName"] = "FK_tblMeePlanu_tblMeePerso";
            // MePla_ID points at ID_MePla, the UNIQUEIDENTIFIER key in the tblMeePlanu definition,
            // which matches this column's type.
            tmpRowRef["ColumnName"] = "MePla_ID";
            tmpRowRef["RefTableName"] = "tblMeePlanu";
            tmpRowRef["RefColumnName"] = "ID_MePla";
            TableDef.Tables["Ref"].Rows.Add(tmpRowRef);
            // The two RefTableName values, tblPerso and tblMeePlanu, are the same two names held
            // in eeListReferenceTables.
            return TableDef;
        }

        /// <summary>
        /// Liste der referenzierten Tabellen
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPerso", "tblMeePlanu" };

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
