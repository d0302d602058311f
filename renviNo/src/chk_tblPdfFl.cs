/*
 * Describes the tblPdfFl table as a DataSet of table, column and foreign-key rows, and builds
 * SELECT text from that same description. Both query methods call fktGetTableDef, take each
 * distinct ColumnName from its "Col" table in order and prefix it with the table name, so a column
 * added to the definition appears in both queries. Each file row is joined to its folder in
 * tblPdfFo and gets an extra inDV text column. The query can be filtered on the folder's AufGw_ID
 * through the parameter name in eeAufGwPlaceholder, whose value the caller must bind.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace renviNo
{
    /// <summary>
    /// SQL-Query für die Übersicht der PDF-Dateien
    /// Tabelle: "tblPdfFl"
    /// </summary>
    public static class chk_tblPdfFl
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

            // A new definition DataSet is built on every call, so the select list always follows
            // fktGetTableDef and nothing is cached between calls.
            System.Data.DataSet dsTableDef = chk_tblPdfFl.fktGetTableDef();
            // "*" is only the fallback for a DataSet without a "Col" table, where the join below
            // yields "Select tblPdfFl.*". fktGetTableDef fills Tables["Col"] itself, so on any
            // call that reaches this point that table is present.
            List<string> lgetColumns = new List<string>() { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                // The fallback list is replaced, not appended to, so "*" never appears next to
                // named columns.
                lgetColumns = new List<string>();
                for (int iCol = 0; iCol < dsTableDef.Tables["Col"].Rows.Count; iCol++)
                {
                    string cell = dsTableDef.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    // Repeated names are skipped and the first occurrence keeps its place, so the
                    // select list follows the order in which fktGetTableDef adds its Col rows.
                    if (!lgetColumns.Contains(cell))
                    {
                        lgetColumns.Add(cell);
                    }
                }
            }

            // The separator carries the table prefix, so only the first name needs it from the
            // literal. With the defined columns this gives "Select tblPdfFl.ID_PdfFl,
            // tblPdfFl.PdfFo_ID, tblPdfFl.FileName, …".
            sqlQuery = "Select tblPdfFl." + string.Join(", tblPdfFl.", lgetColumns);
            // inDV is the text 'ja' for any file whose DvDok_ID is set and 'nein' when it is null.
            // It is not a bit column.
            sqlQuery += " ,case when (tblPdfFl.DvDok_ID is null) then 'nein' else 'ja' end as inDV ";
            sqlQuery += " from tblPdfFl ";
            // The inner join drops any file whose PdfFo_ID has no matching tblPdfFo row. AufGw_ID
            // is not among tblPdfFl's defined columns, so the unqualified name in the filter
            // refers to the folder's column. The placeholder is only a parameter name pasted into
            // the text. A folder whose AufGw_ID is null never equals the bound value.
            sqlQuery += "inner join tblPdfFo on ID_PdfFo = PdfFo_ID "; if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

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

            // This uses the same column derivation as fktGetSqlQuery, and each method reads the
            // definition itself, so the two select lists always agree.
            System.Data.DataSet dsTableDef = chk_tblPdfFl.fktGetTableDef();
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

            sqlQuery = "Select tblPdfFl." + string.Join(", tblPdfFl.", lgetColumns);
            // DvCon_ID is selected unqualified and is in neither tblPdfFl's nor tblPdfFo's column
            // definition. The database must therefore resolve it to exactly one of the joined
            // tables.
            sqlQuery += " ,case when (tblPdfFl.DvDok_ID is null) then 'nein' else 'ja' end as inDV,  DvCon_ID ";
            sqlQuery += " from tblPdfFl ";
            // The left outer join keeps files without a linked document. For those rows every
            // tblDvDok column is null and inDV is 'nein'. The filter names tblPdfFo.AufGw_ID
            // explicitly, which ties it to the folder whatever columns the other joined tables
            // have.
            sqlQuery += "inner join tblPdfFo on ID_PdfFo = PdfFo_ID "; sqlQuery += " left outer join tblDvDok on ID_DvDok = DvDok_ID "; if (addAufGwWhere) sqlQuery += " where tblPdfFo.AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }

        /// <summary>
        /// Ausgabe des benötigten Tabellen-Definations-Dataset zur Erstellung einer neuen Tabelle
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // The schema starts empty with "Tab", "Col" and "Ref" tables. One Tab row names the
            // table, each Col row describes a column and each Ref row a foreign key. Each call
            // returns a fresh instance, so changes a caller makes to it do not reach later calls.
            DataSet dsTableDef = new zClassDsEmptyTableDef();
            DataRow aktRow_Tab = dsTableDef.Tables["Tab"].NewRow();

            // ...............................
            // Tab - Query: Parent
            aktRow_Tab["TableName"] = "tblPdfFl";
            // Every Col and Ref row below copies ID_Tables from this Tab row, which links them to
            // this table entry.
            dsTableDef.Tables["Tab"].Rows.Add(aktRow_Tab);

            // ...............................
            // Col - Query: ID_PdfFl 
            DataRow aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "ID_PdfFl";
            aktRow_Col["isPK"] = "True";
            aktRow_Col["PKname"] = "PK_tblPdfFl";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            aktRow_Col["isNullable"] = "False";
            // With a start of 2000000000 and a step of 1, IDs run 2000000000, 2000000001, and so
            // on. INT tops out at 2147483647, which leaves room for 147483648 values.
            aktRow_Col["AutoIncStart"] = 2000000000;
            aktRow_Col["AutoInc"] = 1;

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: PdfFo_ID 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "PdfFo_ID";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            // PdfFo_ID is not nullable, so every file row names a folder. Both queries join
            // tblPdfFo on this column.
            aktRow_Col["isNullable"] = "False";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: FileName 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "FileName";
            aktRow_Col["ColumnType"] = "VARCHAR";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 255;
            aktRow_Col["isNullable"] = "False";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: FileMD5 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "FileMD5";
            aktRow_Col["ColumnType"] = "VARCHAR";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 50;
            aktRow_Col["isNullable"] = "False";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: FileDate 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "FileDate";
            aktRow_Col["ColumnType"] = "DATETIME";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            // ColumnLength is 0 for the DATETIME and UNIQUEIDENTIFIER columns, whose size is fixed
            // by the type.
            aktRow_Col["ColumnLength"] = 0;
            aktRow_Col["isNullable"] = "False";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: ImportDate 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "ImportDate";
            aktRow_Col["ColumnType"] = "DATETIME";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 0;
            aktRow_Col["isNullable"] = "False";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: Pagecount 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "Pagecount";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            aktRow_Col["isNullable"] = "True";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: DvDok_ID 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "DvDok_ID";
            // DvDok_ID is the value the inDV expression checks in both queries: null gives 'nein',
            // any GUID gives 'ja'.
            aktRow_Col["ColumnType"] = "UNIQUEIDENTIFIER";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 0;
            aktRow_Col["isNullable"] = "True";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: Bezeichnung 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "Bezeichnung";
            aktRow_Col["ColumnType"] = "VARCHAR";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 255;
            aktRow_Col["isNullable"] = "True";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: Revision 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "Revision";
            aktRow_Col["ColumnType"] = "VARCHAR";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            aktRow_Col["isNullable"] = "True";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: RevisionDate 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "RevisionDate";
            aktRow_Col["ColumnType"] = "DATETIME";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 0;
            aktRow_Col["isNullable"] = "True";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: PdfFl_ID_parent 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            // This is a nullable self-reference: a row can point at another tblPdfFl row through
            // FK_tblPdfFl_tblPdfFl below, and null means no parent.
            aktRow_Col["ColumnName"] = "PdfFl_ID_parent";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            aktRow_Col["isNullable"] = "TRUE";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Ref - Query: FK_tblPdfFl_tblDvDok
            DataRow aktRow_Ref = dsTableDef.Tables["Ref"].NewRow();
            // Each Ref row gives the constraint name, the local column and the target table and
            // column. This one ties DvDok_ID to tblDvDok.ID_DvDok.
            aktRow_Ref["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Ref["ConstraintName"] = "FK_tblPdfFl_tblDvDok";
            aktRow_Ref["ColumnName"] = "DvDok_ID";
            aktRow_Ref["RefTableName"] = "tblDvDok";
            aktRow_Ref["RefColumnName"] = "ID_DvDok";

            dsTableDef.Tables["Ref"].Rows.Add(aktRow_Ref);

            // ...............................
            // Ref - Query: FK_tblPdfFl_tblPdfFo
            aktRow_Ref = dsTableDef.Tables["Ref"].NewRow();
            aktRow_Ref["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Ref["ConstraintName"] = "FK_tblPdfFl_tblPdfFo";
            aktRow_Ref["ColumnName"] = "PdfFo_ID";
            aktRow_Ref["RefTableName"] = "tblPdfFo";
            aktRow_Ref["RefColumnName"] = "ID_PdfFo";

            dsTableDef.Tables["Ref"].Rows.Add(aktRow_Ref);

            // ...............................
            // Ref - Query: FK_tblPdfFl_tblPdfFl
            aktRow_Ref = dsTableDef.Tables["Ref"].NewRow();
            aktRow_Ref["Tables_ID"] = aktRow_Tab["ID_Tables"];
            // Because the target is tblPdfFl itself, a row can only name a parent whose ID_PdfFl
            // already exists.
            aktRow_Ref["ConstraintName"] = "FK_tblPdfFl_tblPdfFl";
            aktRow_Ref["ColumnName"] = "PdfFl_ID_parent";
            aktRow_Ref["RefTableName"] = "tblPdfFl";
            aktRow_Ref["RefColumnName"] = "ID_PdfFl";

            dsTableDef.Tables["Ref"].Rows.Add(aktRow_Ref);


            return dsTableDef;
        }
        /// <summary>
        /// This lists the other tables the Ref rows point at. The self-reference to tblPdfFl is not
        /// included.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDvDok", "tblPdfFo" };
        /// <summary>
        /// The value is read on each query call and pasted into the where clause. Reassigning this
        /// public field changes the parameter name every caller must bind.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = "PDF-Dateien";
        public static string eeColumnDefinition = null;
    }
}
