using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// Table definition and select query for tblDvDokRgBdg, which holds one named condition per
    /// row, tied to a tblAuftrGwerk row through AufGw_ID.
    /// </summary>
    public static class chk_tblDvDokRgBdg
    {
        /// <summary>
        /// Holds the tables named in the Ref rows of fktGetTableDef; keep the two in step when a
        /// reference is added or removed.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk" };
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

            DataSet ds = fktGetTableDef();
            List<string> arrCols = new List<string> { "*" };

            // If the definition has no Col table, arrCols stays "*" and the query begins "Select
            // tblDvDokRgBdg.* from tblDvDokRgBdg ".
            if (ds.Tables.Contains("Col"))
            {
                arrCols = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string strColumnName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A column name that repeats is listed only once, so a doubled Col row cannot
                    // produce a duplicate select column.
                    if (!arrCols.Contains(strColumnName)) arrCols.Add(strColumnName);
                }
            }

            // With the four columns below this gives "Select tblDvDokRgBdg.ID_RgBdg,
            // tblDvDokRgBdg.Name, tblDvDokRgBdg.AufGw_ID, tblDvDokRgBdg.Bedingung from
            // tblDvDokRgBdg ", followed by the AufGw_ID filter when addAufGwWhere is set. The
            // trailing space lets callers append a clause directly.
            strSql = "Select tblDvDokRgBdg." + string.Join(", tblDvDokRgBdg.", arrCols);
            strSql = strSql ?? "";
            strSql += " from tblDvDokRgBdg ";
            if (addAufGwWhere) strSql += "where tblDvDokRgBdg.AufGw_ID = " + eeAufGwPlaceholder + " ";
            strSql = strSql ?? "";
            return strSql;
        } // end of fktGetSqlQuery()

        /// <summary>
        /// Builds the same select and from text as fktGetSqlQuery from the same column list, so a
        /// column change here affects both queries.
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

            strSql = "Select tblDvDokRgBdg." + string.Join(", tblDvDokRgBdg.", arrCols);
            strSql = strSql ?? "";
            strSql += " from tblDvDokRgBdg ";
            strSql = strSql ?? "";
            return strSql;
        } // end of fktGetAlternateSqlQuery()
        //
        // END:: Query for Data
        //

        // returns the TableDefinition
        public static DataSet fktGetTableDef()
        {
            // A new DataSet is built on every call, so a caller may change the returned rows
            // without affecting later calls.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drTab;
            DataRow dr;

            // table descriptions
            drTab = ds.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblDvDokRgBdg";
            ds.Tables["Tab"].Rows.Add(drTab);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_RgBdg";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblDvDokRgBdg";
            dr["ColumnType"] = "INT";
            // Every Col and Ref row is linked to the single Tab row through its ID_Tables value.
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            // The identity starts at 45000000 and counts up by 1. The sibling tables start at
            // 46000000 and 47000000, which keeps their ID ranges apart.
            dr["AutoIncStart"] = 45000000;
            dr["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(dr);
            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Name";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 50;
            dr["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(dr);
            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "AufGw_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(dr);
            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Bedingung";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dr);

            // AufGw_ID must match an existing tblAuftrGwerk.ID_AufGw, so a condition row cannot be
            // stored without its order row.
            dr = ds.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblDvDokRgBdg_tblAuftrGwerk";
            dr["ColumnName"] = "AufGw_ID";
            dr["RefTableName"] = "tblAuftrGwerk";
            dr["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(dr);

            return ds;
        } // end of fktGetTableDef()
    } // end of public static class
} // end of namespace
