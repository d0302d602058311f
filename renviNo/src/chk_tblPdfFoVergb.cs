using System;
using System.Data;
using System.Collections.Generic;
namespace renviNo
{
    /// <summary>
    /// SQL-Query für die Zuordnung des Folders zur Verbindung. So kann man im FolderSystem filter anwenden
    /// Tabelle: "tblPdfFoVergb"
    /// </summary>
    public static class chk_tblPdfFoVergb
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
            // addAufGwWhere controls whether the work-order filter is appended; if it is, the
            // caller must bind the parameter.
            string sqlQuery = "";

            System.Data.DataSet dsTableDef = chk_tblPdfFoVergb.fktGetTableDef();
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

            sqlQuery = "Select tblPdfFoVergb." + string.Join(", tblPdfFoVergb.", lgetColumns);
            // AufGw_ID is taken from the joined tblPdfFo, because tblPdfFoVergb has no such
            // column.
            sqlQuery += " ,AufGw_ID ";
            // The filter on the joined column, when appended, removes rows with no matching folder, so in effect
            // the left join behaves like an inner join. PdfFo_ID is nullable, so assignment rows
            // without a folder then never appear in the result.
            sqlQuery += " from tblPdfFoVergb "; sqlQuery += " left outer join tblPdfFo on ID_PdfFo = PdfFo_ID ";
            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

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

            System.Data.DataSet dsTableDef = chk_tblPdfFoVergb.fktGetTableDef();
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

            sqlQuery = "Select tblPdfFoVergb." + string.Join(", tblPdfFoVergb.", lgetColumns);
            sqlQuery += " ,AufGw_ID ";
            // This is the same text as fktGetSqlQuery, including the filter that is applied
            // when addAufGwWhere is true.
            sqlQuery += " from tblPdfFoVergb "; sqlQuery += " left outer join tblPdfFo on ID_PdfFo = PdfFo_ID ";
            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }

        /// <summary>
        /// Ausgabe des benötigten Tabellen-Definations-Dataset zur Erstellung einer neuen Tabelle
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();
            DataRow aktRow_Tab = dsTableDef.Tables["Tab"].NewRow();

            // ...............................
            // Tab - Query: Parent
            aktRow_Tab["TableName"] = "tblPdfFoVergb";
            dsTableDef.Tables["Tab"].Rows.Add(aktRow_Tab);

            // ...............................
            // Col - Query: ID_PFoVg 
            DataRow aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "ID_PFoVg";
            aktRow_Col["isPK"] = "True";
            aktRow_Col["PKname"] = "PK_tblPdfFoVergb";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            aktRow_Col["isNullable"] = "FALSE";
            // Identity values begin at 1010000000.
            aktRow_Col["AutoIncStart"] = 1010000000;
            aktRow_Col["AutoInc"] = 1;

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: PdfFo_ID 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "PdfFo_ID";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            // PdfFo_ID and Vergb_ID are nullable, so a row can exist that assigns only one side or
            // neither.
            aktRow_Col["isNullable"] = "TRUE";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: Vergb_ID 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "Vergb_ID";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            aktRow_Col["isNullable"] = "TRUE";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Ref - Query: FK_tblVergb_tblPdfFoVerg
            DataRow aktRow_Ref = dsTableDef.Tables["Ref"].NewRow();
            aktRow_Ref["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Ref["ConstraintName"] = "FK_tblVergb_tblPdfFoVerg";
            aktRow_Ref["ColumnName"] = "Vergb_ID";
            aktRow_Ref["RefTableName"] = "tblVergb";
            aktRow_Ref["RefColumnName"] = "ID_Vergb";

            dsTableDef.Tables["Ref"].Rows.Add(aktRow_Ref);

            // ...............................
            // Ref - Query: FK_tblPdfFo_tblPdfFoVerg
            aktRow_Ref = dsTableDef.Tables["Ref"].NewRow();
            aktRow_Ref["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Ref["ConstraintName"] = "FK_tblPdfFo_tblPdfFoVerg";
            aktRow_Ref["ColumnName"] = "PdfFo_ID";
            aktRow_Ref["RefTableName"] = "tblPdfFo";
            aktRow_Ref["RefColumnName"] = "ID_PdfFo";

            dsTableDef.Tables["Ref"].Rows.Add(aktRow_Ref);


            return dsTableDef;
        }
        public static List<string> eeListReferenceTables = new List<string>() { "tblVergb", "tblPdfFo" };
        public static string eeAufGwPlaceholder = "@AufGw";
        public static string eeTableNameUserDescription = "PDF-Folder-VE-Zuordnung";
        public static string eeColumnDefinition = null;
    }
}
