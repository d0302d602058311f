/*
 * Describes tblPdfFlStkLs, whose rows each pair one tblPdfFl file with one tblStkLs row, and
 * builds SELECT text from that description. Both query methods call fktGetTableDef, collect each
 * distinct ColumnName from its "Col" table in order and prefix it with the table name. Both return
 * the same plain select of the table's own columns, with no join and no where clause. The static
 * fields list the two referenced tables and hold the same placeholder name as the other table
 * classes.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace renviNo
{
    /// <summary>
    /// SQL-Query für den Zugriff auf die PDF-Datein der Stueckliste
    /// Tabelle: "tblPdfFlStkLs"
    /// </summary>
    public static class chk_tblPdfFlStkLs
    {
        /// <summary>
        /// Ausgabe des SQL-Querys als string für Datenbankabfragen
        /// </summary>
        /// <param name="addAufGwWhere">
        /// Optional, Standart = true
        /// Zusätzlich zur Query einen Where-Addon (where AufGw_ID = @AufGwID) anhängen.
        /// </param>
        /// <param name="param">
        /// Optional, Standart = null
        /// SQL-Parameter, die für den Query benötigt werden
        /// </param>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            // A new definition is built on every call, so the column list below always follows
            // fktGetTableDef.
            System.Data.DataSet dsTableDef = chk_tblPdfFlStkLs.fktGetTableDef();
            // "*" applies only if the DataSet lacks a "Col" table. fktGetTableDef always fills
            // that table, so the three defined columns are used.
            List<string> lgetColumns = new List<string>() { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                lgetColumns = new List<string>();
                for (int iCol = 0; iCol < dsTableDef.Tables["Col"].Rows.Count; iCol++)
                {
                    string cell = dsTableDef.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    // Duplicates are skipped and the first occurrence keeps its position, so the
                    // order matches the Col rows.
                    if (!lgetColumns.Contains(cell))
                    {
                        lgetColumns.Add(cell);
                    }
                }
            }

            // With the defined columns this gives "Select tblPdfFlStkLs.ID_PFlSt,
            // tblPdfFlStkLs.PdfFl_ID, tblPdfFlStkLs.StkLs_ID".
            sqlQuery = "Select tblPdfFlStkLs." + string.Join(", tblPdfFlStkLs.", lgetColumns); sqlQuery = sqlQuery ?? "";
            // The text ends with " from tblPdfFlStkLs " and has no where clause, so a caller
            // receives every link row.
            sqlQuery += " from tblPdfFlStkLs "; sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }

        /// <summary>
        /// Ausgabe des SQL-Querys als string für Datenbankabfragen
        /// </summary>
        /// <param name="addAufGwWhere">
        /// Optional, Standart = true
        /// Zusätzlich zur Query einen Where-Addon (where AufGw_ID = @AufGwID) anhängen.
        /// </param>
        /// <param name="param">
        /// Optional, Standart = null
        /// SQL-Parameter, die für den Query benötigt werden
        /// </param>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            // This has the same derivation as fktGetSqlQuery, and the two methods return identical
            // text.
            System.Data.DataSet dsTableDef = chk_tblPdfFlStkLs.fktGetTableDef();
            List<string> lgetColumns = new List<string>() { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                lgetColumns = new List<string>();
                for (int iCol = 0; iCol < dsTableDef.Tables["Col"].Rows.Count; iCol++)
                {
                    string cell = dsTableDef.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!lgetColumns.Contains(cell))
                    {
                        lgetColumns.Add(cell);
                    }
                }
            }

            sqlQuery = "Select tblPdfFlStkLs." + string.Join(", tblPdfFlStkLs.", lgetColumns); sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPdfFlStkLs "; sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }

        /// <summary>
        /// Ausgabe des benötigten Tabellen-Definations-Dataset zur Erstellung einer neuen Tabelle
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // A fresh schema DataSet is built on every call and gets one Tab row, three Col rows
            // and two Ref rows.
            DataSet dsTableDef = new zClassDsEmptyTableDef();
            DataRow aktRow_Tab = dsTableDef.Tables["Tab"].NewRow();

            // ...............................
            // Tab - Query: Parent
            aktRow_Tab["TableName"] = "tblPdfFlStkLs";
            dsTableDef.Tables["Tab"].Rows.Add(aktRow_Tab);

            // ...............................
            // Col - Query: ID_PFlSt 
            DataRow aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "ID_PFlSt";
            aktRow_Col["isPK"] = "True";
            aktRow_Col["PKname"] = "PK_tblPdfFlStkLs";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            aktRow_Col["isNullable"] = "False";
            // With a start of 1130000000 and a step of 1, IDs run 1130000000, 1130000001, and so
            // on. Up to INT's 2147483647 that leaves 1017483648 values.
            aktRow_Col["AutoIncStart"] = 1130000000;
            aktRow_Col["AutoInc"] = 1;

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: PdfFl_ID 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "PdfFl_ID";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            // Both link columns are non-nullable, so each row names exactly one file and one StkLs
            // row.
            aktRow_Col["isNullable"] = "False";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: StkLs_ID 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "StkLs_ID";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            aktRow_Col["isNullable"] = "False";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Ref - Query: FK_tblPdfFlStkLs_tblPdfFl
            DataRow aktRow_Ref = dsTableDef.Tables["Ref"].NewRow();
            aktRow_Ref["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Ref["ConstraintName"] = "FK_tblPdfFlStkLs_tblPdfFl";
            aktRow_Ref["ColumnName"] = "PdfFl_ID";
            // PdfFl_ID must match an existing tblPdfFl.ID_PdfFl, so the file row has to be stored
            // before a link row pointing at it.
            aktRow_Ref["RefTableName"] = "tblPdfFl";
            aktRow_Ref["RefColumnName"] = "ID_PdfFl";

            dsTableDef.Tables["Ref"].Rows.Add(aktRow_Ref);

            // ...............................
            // Ref - Query: FK_tblPdfFlStkLs_tblStkLs
            aktRow_Ref = dsTableDef.Tables["Ref"].NewRow();
            aktRow_Ref["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Ref["ConstraintName"] = "FK_tblPdfFlStkLs_tblStkLs";
            aktRow_Ref["ColumnName"] = "StkLs_ID";
            aktRow_Ref["RefTableName"] = "tblStkLs";
            // StkLs_ID must match an existing tblStkLs.ID_StkLs, in the same way that PdfFl_ID
            // must match a file.
            aktRow_Ref["RefColumnName"] = "ID_StkLs";

            dsTableDef.Tables["Ref"].Rows.Add(aktRow_Ref);


            return dsTableDef;
        }
        /// <summary>
        /// This lists both tables the Ref rows point at, in the same order as the Ref rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPdfFl", "tblStkLs" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// No display name is set for this table.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
