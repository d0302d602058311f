/*
 * Defines the table tblCalZahlg as a DataSet of table, column and foreign-key rows, and derives
 * unfiltered SELECT statements from it. Each call to fktGetSqlQuery or fktGetAlternateSqlQuery
 * builds a fresh definition through fktGetTableDef, reads the column names in row order, skips
 * repeats, and qualifies each name with the table name; in this class both methods produce the
 * same text. The definition has an INT auto-increment key, a required link to tblCalAuftr, text,
 * date and FLOAT amount columns, and a BIT flag with a zero default.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace renviNo
{
    /// <summary>SQL STAMENT FOR TABLE tblCalZahlg</summary>
    public static class chk_tblCalZahlg
    {
        /// <summary>
        /// The definition is rebuilt on every call, so each query reflects the current column rows
        /// and no state is shared between calls.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlStatement = "";
            DataSet dsTableDef = fktGetTableDef();


            // The * default applies only when the definition has no Col table; when Col exists,
            // each ColumnName becomes an explicit column.
            List<string> ColList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                ColList = new List<string>();

                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string s = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // List.Contains compares names exactly, so a repeated column row is listed
                    // once, while names that differ only in case are both kept.
                    if (!ColList.Contains(s)) ColList.Add(s);
                }

            }

            // With the twelve column rows below, this yields 'Select tblCalZahlg.ID_CZahl,
            // tblCalZahlg.CAftr_ID, ..., tblCalZahlg.SkontoBool'; each name after the first gets
            // its prefix from the join separator.
            sqlStatement = "Select tblCalZahlg." + string.Join(", tblCalZahlg.", ColList);


            sqlStatement = sqlStatement ?? "";
            // No WHERE clause is appended, so the statement returns every row of the table.
            sqlStatement += " from tblCalZahlg ";
            sqlStatement = sqlStatement ?? "";

            return sqlStatement;
        }


        /// <summary>
        /// For this table this produces the same text as fktGetSqlQuery: the qualified column list
        /// plus FROM, with no filter.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlStatement = "";
            DataSet dsTableDef = fktGetTableDef();


            List<string> ColList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                ColList = new List<string>();

                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string s = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!ColList.Contains(s)) ColList.Add(s);
                }

            }


            sqlStatement = "Select tblCalZahlg." + string.Join(", tblCalZahlg.", ColList);
            sqlStatement = sqlStatement ?? "";
            sqlStatement += " from tblCalZahlg ";
            sqlStatement = sqlStatement ?? "";
            return sqlStatement;
        }

        /// <summary>TableDefinition for TABLE tblCalZahlg</summary>
        public static DataSet fktGetTableDef()
        {
            // The Tab, Col and Ref tables come from zClassDsEmptyTableDef; this method only fills
            // rows: one Tab row, twelve Col rows and one Ref row.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drTab = ds.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblCalZahlg";
            ds.Tables["Tab"].Rows.Add(drTab);

            // The key column is marked by isPK and named by PKname, and it is the only column here
            // that carries AutoIncStart and AutoInc.
            DataRow drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_CZahl";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblCalZahlg";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // A seed of 393,000,000 with step 1 leaves 1,754,483,647 key values below the INT
            // ceiling of 2,147,483,647.
            drCol["AutoIncStart"] = 393000000;
            drCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "CAftr_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drCol);

            // From here on, the text, date and amount columns record ColumnLength 0 and are
            // nullable, so only ID_CZahl, CAftr_ID and SkontoBool are declared non-nullable.
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AZ";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "RechnungNr";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Datum";
            drCol["ColumnType"] = "DATE";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);

            // These amounts use FLOAT, so a value such as 0.1 is held as a binary approximation
            // rather than an exact decimal.
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Netto";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Mehrwertsteuer";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Brutto";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Skonto";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "SkontoBrutto";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ZahlSkonto";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "SkontoBool";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            // The default is written in SQL Server's parenthesized expression form, meaning 0 is
            // stored when an insert leaves out SkontoBool, which keeps the non-nullable rule
            // satisfied.
            drCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(drCol);


            // The single Ref row ties CAftr_ID to ID_CAftr in tblCalAuftr.
            DataRow drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblCalAuftr_tblCalZahlg";
            drRef["ColumnName"] = "CAftr_ID";
            drRef["RefTableName"] = "tblCalAuftr";
            drRef["RefColumnName"] = "ID_CAftr";
            ds.Tables["Ref"].Rows.Add(drRef);

            return ds;
        }

        /// <summary>
        /// Mirrors the RefTableName values of the Ref rows as a separate literal, so a Ref row
        /// added above without updating this list leaves the two out of step.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblCalAuftr" };

        /// <summary>
        /// No query built in this class contains this placeholder, so nothing here binds a value to
        /// it.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// Both descriptive fields are null here; they are public and writable, so a caller can set
        /// them at run time.
        /// </summary>
        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;

    }

}
