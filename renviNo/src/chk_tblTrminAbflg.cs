/*
 * Builds metadata and a SELECT statement for tblTrminAbflg, whose composite key pairs two
 * tblTrminHstry ids. fktGetTableDef describes the two key columns and their two foreign keys in a
 * zClassDsEmptyTableDef DataSet. The query methods read the column names from that definition and
 * join tblTrminHstry and then tblTrmin. When filtering by AufGw_ID is on, Perso_ID and Firma_ID
 * from the parameter object can each add a UNION branch that selects rows with no AufGw_ID for
 * that person or firm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Diagnostics.CodeAnalysis;

namespace renviNo {
    public static class chk_tblTrminAbflg {

        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// param may be null; then both ids are null, no UNION branch is added, and the text
        /// matches a call without parameters. queryName is read but does not affect the text.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {

            var Perso_ID = param == null ? null : param.Perso_ID;
            var Firma_ID = param == null ? null : param.Firma_ID;
            var queryName = param == null ? null : param.queryName;

            System.String sqlStat;
            sqlStat = "";

            // determine column list
            System.Data.DataSet tableDef = fktGetTableDef();
            List<string> listCols = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col")) {
                listCols = new List<string>();
                for (int i=0; i< tableDef.Tables["Col"].Rows.Count;i++) {
                    System.String colName = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listCols.Contains(colName))
                        listCols.Add(colName);
                }
            }

            // The selected columns are only tblTrminAbflg's (TrHst_ID_Vor, TrHst_ID_Nach). The
            // joined tables serve the WHERE conditions and add no columns.
            sqlStat = "Select tblTrminAbflg." + string.Join(", tblTrminAbflg.", listCols);
            sqlStat = sqlStat ?? "";
            sqlStat += " from tblTrminAbflg ";
            // The join chain uses only TrHst_ID_Vor; TrHst_ID_Nach is not joined. Left joins keep
            // tblTrminAbflg rows that have no match, with NULL in the joined columns.
            sqlStat += " left outer join tblTrminHstry on ID_TrHst = TrHst_ID_Vor  left outer join tblTrmin on ID_Trmin = Trmin_ID ";

            if (addAufGwWhere) {
                // AufGw_ID is unqualified, so the database must resolve it among the joined
                // tables; tblTrmin defines such a column. The UNION branches below are added only
                // inside this block.
                sqlStat = sqlStat + "  where AufGw_ID =  " + eeAufGwPlaceholder + " ";
                // Example: Perso_ID 7 adds "union Select ... where AufGw_ID is null and
                // tblTrmin.Perso_ID = 7 and tblTrmin.Firma_ID is null". UNION also removes
                // duplicate rows across the branches.
                if (Perso_ID != null) {
	                sqlStat += " union ";
                    sqlStat = sqlStat + "Select tblTrminAbflg." + string.Join(", tblTrminAbflg.", listCols);
                    sqlStat = sqlStat ?? "";
		
                    sqlStat += " from tblTrminAbflg ";
                    sqlStat += " left outer join tblTrminHstry on ID_TrHst = TrHst_ID_Vor  left outer join tblTrmin on ID_Trmin = Trmin_ID ";
		
                    long persoIdValue;
                    // Only the parsed long, formatted with the invariant culture, is written into
                    // the SQL text, never the raw value. If parsing fails, the literal "null" is
                    // written, and "= null" matches no row, so the branch adds nothing.
                    sqlStat = sqlStat + " where AufGw_ID is null and tblTrmin.Perso_ID = " + (long.TryParse(Perso_ID?.ToString(), out persoIdValue) ? persoIdValue.ToString(System.Globalization.CultureInfo.InvariantCulture) : "null") + " and tblTrmin.Firma_ID is null  ";
                }
                // This branch is independent of the Perso_ID branch; with both ids set, the
                // statement has three SELECTs. Its conditions are the reverse: Perso_ID is null
                // and Firma_ID must equal the parsed value.
                if (Firma_ID != null) {
	                sqlStat += " union ";
                    sqlStat = sqlStat + "Select tblTrminAbflg." + string.Join(", tblTrminAbflg.", listCols);
                    sqlStat = sqlStat ?? "";
		
                    sqlStat += " from tblTrminAbflg ";
                    sqlStat += " left outer join tblTrminHstry on ID_TrHst = TrHst_ID_Vor  left outer join tblTrmin on ID_Trmin = Trmin_ID ";
		
                    long firmaIdValue;
                    // Parsing and fallback work as in the Perso_ID branch; a value that does not
                    // parse turns this branch into "Firma_ID = null", which returns no rows.
                    sqlStat = sqlStat + " where AufGw_ID is null and tblTrmin.Perso_ID is null and tblTrmin.Firma_ID = " + (long.TryParse(Firma_ID?.ToString(), out firmaIdValue) ? firmaIdValue.ToString(System.Globalization.CultureInfo.InvariantCulture) : "null") + "";
                }
            }

            return sqlStat;
        }

        /// <summary>
        /// Builds exactly the same text as fktGetSqlQuery for the same arguments, including both
        /// UNION branches.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {

            var Perso_ID = param == null ? null : param.Perso_ID;
            var Firma_ID = param == null ? null : param.Firma_ID;
            var queryName = param == null ? null : param.queryName;

            System.String sqlStat;
            sqlStat = "";

            // determine column list
            System.Data.DataSet tableDef = fktGetTableDef();
            List<string> listCols = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col")) {
                listCols = new List<string>();
                for (int i=0; i< tableDef.Tables["Col"].Rows.Count;i++) {
                    System.String colName = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listCols.Contains(colName))
                        listCols.Add(colName);
                }
            }

            sqlStat = "Select tblTrminAbflg." + string.Join(", tblTrminAbflg.", listCols);
            sqlStat = sqlStat ?? "";
            sqlStat += " from tblTrminAbflg ";
            sqlStat += " left outer join tblTrminHstry on ID_TrHst = TrHst_ID_Vor  left outer join tblTrmin on ID_Trmin = Trmin_ID ";

            if (addAufGwWhere) {
                sqlStat = sqlStat + "  where AufGw_ID =  " + eeAufGwPlaceholder + " ";
                if (Perso_ID != null) {
	                sqlStat += " union ";
                    sqlStat = sqlStat + "Select tblTrminAbflg." + string.Join(", tblTrminAbflg.", listCols);
                    sqlStat = sqlStat ?? "";
		
                    sqlStat += " from tblTrminAbflg ";
                    sqlStat += " left outer join tblTrminHstry on ID_TrHst = TrHst_ID_Vor  left outer join tblTrmin on ID_Trmin = Trmin_ID ";
		
                    long persoIdValue;
                    sqlStat = sqlStat + " where AufGw_ID is null and tblTrmin.Perso_ID = " + (long.TryParse(Perso_ID?.ToString(), out persoIdValue) ? persoIdValue.ToString(System.Globalization.CultureInfo.InvariantCulture) : "null") + " and tblTrmin.Firma_ID is null  ";
                }
                if (Firma_ID != null) {
	                sqlStat += " union ";
                    sqlStat = sqlStat + "Select tblTrminAbflg." + string.Join(", tblTrminAbflg.", listCols);
                    sqlStat = sqlStat ?? "";
		
                    sqlStat += " from tblTrminAbflg ";
                    sqlStat += " left outer join tblTrminHstry on ID_TrHst = TrHst_ID_Vor  left outer join tblTrmin on ID_Trmin = Trmin_ID ";
		
                    long firmaIdValue;
                    sqlStat = sqlStat + " where AufGw_ID is null and tblTrmin.Perso_ID is null and tblTrmin.Firma_ID = " + (long.TryParse(Firma_ID?.ToString(), out firmaIdValue) ? firmaIdValue.ToString(System.Globalization.CultureInfo.InvariantCulture) : "null") + "";
                }
            }

            return sqlStat;
        }

        /// <summary>
        /// Holds only tblTrminHstry, the single table named by both "Ref" rows below.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new List<string>() { "tblTrminHstry" };

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static System.Data.DataSet fktGetTableDef() {
            System.Data.DataSet ds = new zClassDsEmptyTableDef();
            DataRow row;

            //---Table

            row = ds.Tables["Tab"].NewRow();
            row["TableName"] = @"tblTrminAbflg";
            ds.Tables["Tab"].Rows.Add(row);


            //Columns

            System.Data.DataRow col = ds.Tables["Col"].NewRow();
            // Both columns carry isPK "True" under the same PKname, so together they form one
            // composite primary key; neither has AutoInc values.
            col["ColumnName"] = "TrHst_ID_Vor";
            col["isPK"] = "True";
            col["PKname"] = "PK_tblTrminAbflg";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "TrHst_ID_Nach";
            col["isPK"] = "True";
            col["PKname"] = "PK_tblTrminAbflg";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(col);

            //References

            System.Data.DataRow refRow2 = ds.Tables["Ref"].NewRow();
            // Two foreign keys point at the same column tblTrminHstry.ID_TrHst, so they are told
            // apart only by their constraint names, which end in 1 and 2.
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrminAbflg_tblTrminHstry1";
            refRow2["ColumnName"] = "TrHst_ID_Vor";
            refRow2["RefTableName"] = "tblTrminHstry";
            refRow2["RefColumnName"] = "ID_TrHst";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrminAbflg_tblTrminHstry2";
            refRow2["ColumnName"] = "TrHst_ID_Nach";
            refRow2["RefTableName"] = "tblTrminHstry";
            refRow2["RefColumnName"] = "ID_TrHst";
            ds.Tables["Ref"].Rows.Add(refRow2);

            return ds;
        }
    }
}
