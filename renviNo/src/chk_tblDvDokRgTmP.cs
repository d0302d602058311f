/*
 * Describes the tblDvDokRgTmP table as an in-memory DataSet and derives its select statement from
 * that description. fktGetTableDef creates a fresh zClassDsEmptyTableDef and adds one Tab row,
 * nine Col rows and two Ref rows, each Col and Ref row copying the Tab row's ID_Tables. Both query
 * methods rebuild that definition and join its column names, so the Col rows are the single place
 * that decides which columns are selected. The table links a tblDvDokRgBdg row to a tblPerso row
 * and carries six BIT flags.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblDvDokRgTmP
    {
        /// <summary>
        /// Holds the same tables that the two Ref rows in fktGetTableDef reference; being a static
        /// list, it is shared by every caller.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDvDokRgBdg", "tblPerso" };
        public static string eeAufGwPlaceholder = "@AufGwID";

        // additional information
        public static string eeTableNameUserDescription = null; // not set
        public static string eeColumnDefinition = null; // not set

        //
        // BEGIN:: Query for Data
        //
        /// <summary>
        /// Returns the standard SQL for the Query in this DataTable
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";

            // The definition is rebuilt on each call, so the query costs one DataSet construction
            // and never lags behind a change to the Col rows.
            DataSet ds = fktGetTableDef();
            List<string> arrCols = new List<string> { "*" };

            // fktGetTableDef writes rows into its Col table before it returns, so this branch runs
            // and replaces the "*" default with the nine defined names.
            if (ds.Tables.Contains("Col"))
            {
                arrCols = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string strColumnName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips a name already in the list, so duplicate Col rows cannot produce a
                    // repeated select column; the comparison is case-sensitive.
                    if (!arrCols.Contains(strColumnName)) arrCols.Add(strColumnName);
                }
            }

            // string.Join puts the table prefix between names and the literal supplies it for the
            // first, so two names ID_RgTmP and RgBdg_ID give "Select tblDvDokRgTmP.ID_RgTmP,
            // tblDvDokRgTmP.RgBdg_ID".
            strSql = "Select tblDvDokRgTmP." + string.Join(", tblDvDokRgTmP.", arrCols);
            strSql = strSql ?? "";
            // The result ends "from tblDvDokRgTmP " with a space, ready for a caller to append
            // further clauses.
            strSql += " from tblDvDokRgTmP ";
            strSql = strSql ?? "";
            return strSql;
        } // end of fktGetSqlQuery()

        /// <summary>
        /// Returns text identical to fktGetSqlQuery, since the column list and from clause are
        /// built the same way from the same definition.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // alternate Query

            string strSql = "";

            DataSet ds = fktGetTableDef();
            List<string> arrCols = new List<string> { "*" };

            if (ds.Tables.Contains("Col"))
            {
                arrCols = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string strColumnName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!arrCols.Contains(strColumnName)) arrCols.Add(strColumnName);
                }
            }

            strSql = "Select tblDvDokRgTmP." + string.Join(", tblDvDokRgTmP.", arrCols);
            strSql = strSql ?? "";
            strSql += " from tblDvDokRgTmP ";
            strSql = strSql ?? "";
            return strSql;
        } // end of fktGetAlternateSqlQuery()
        //
        // END:: Query for Data
        //

        // returns the TableDefinition
        public static DataSet fktGetTableDef()
        {
            // Provides the Tab, Col and Ref tables; each is looked up by name below, and a missing
            // one would give null and fail at NewRow.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drTab;
            DataRow dr;

            // table descriptions
            drTab = ds.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblDvDokRgTmP";
            // Adding the Tab row first means every later read of drTab["ID_Tables"] sees the value
            // the row holds once it belongs to the Tab table.
            ds.Tables["Tab"].Rows.Add(drTab);

            // The single INT key: the only Col row with isPK, PKname and the AutoIncStart and
            // AutoInc identity settings.
            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_RgTmP";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblDvDokRgTmP";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dr["AutoIncStart"] = 46000000;
            dr["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(dr);
            dr = ds.Tables["Col"].NewRow();
            // Foreign key to ID_RgBdg of tblDvDokRgBdg, declared with the same INT type and length
            // 10 as that key.
            dr["ColumnName"] = "RgBdg_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(dr);
            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Perso_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(dr);
            dr = ds.Tables["Col"].NewRow();
            // All six flags are NOT NULL and default to 0, so an insert may omit any of them.
            dr["ColumnName"] = "readAllow";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(dr);
            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "readDeny";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(dr);
            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "writeAllow";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(dr);
            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "writeDeny";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(dr);
            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "delAllow";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(dr);
            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "delDeny";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(dr);

            // Two Ref rows, one per foreign key: RgBdg_ID to tblDvDokRgBdg.ID_RgBdg and Perso_ID
            // to tblPerso.ID_Perso, each carrying its own constraint name.
            dr = ds.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblDvDokRgTmP_tblDvDokRgBdg";
            dr["ColumnName"] = "RgBdg_ID";
            dr["RefTableName"] = "tblDvDokRgBdg";
            dr["RefColumnName"] = "ID_RgBdg";
            ds.Tables["Ref"].Rows.Add(dr);

            dr = ds.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblDvDokRgTmP_tblPerso";
            dr["ColumnName"] = "Perso_ID";
            dr["RefTableName"] = "tblPerso";
            dr["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(dr);

            return ds;
        } // end of fktGetTableDef()
    } // end of public static class
} // end of namespace
