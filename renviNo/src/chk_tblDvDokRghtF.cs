/*
 * Describes the tblDvDokRghtF table in an in-memory DataSet and builds its select statement from
 * that description. fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row, eight Col
 * rows and two Ref rows, and both query methods call it and join the Col names into the select
 * list. The table is keyed jointly by a tblDvDok row and a tblFirma row and carries six BIT flags
 * that default to 0.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblDvDokRghtF
    {
        /// <summary>
        /// Matches the RefTableName values of the two Ref rows; it is one static list shared by all
        /// callers.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDvDok", "tblFirma" };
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

            // Each call builds a new definition, so the column list cannot go stale relative to
            // the Col rows below.
            DataSet ds = fktGetTableDef();
            List<string> arrCols = new List<string> { "*" };

            // The Col table always exists when fktGetTableDef returns, since it adds rows to it,
            // so the "*" default is replaced by the eight names.
            if (ds.Tables.Contains("Col"))
            {
                arrCols = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string strColumnName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Adds each name once, in Col row order, so the select list follows the order
                    // of the rows below.
                    if (!arrCols.Contains(strColumnName)) arrCols.Add(strColumnName);
                }
            }

            // With the eight columns this yields "Select tblDvDokRghtF.DvDok_ID,
            // tblDvDokRghtF.Firma_ID, tblDvDokRghtF.readAllow" and so on up to
            // tblDvDokRghtF.delDeny.
            strSql = "Select tblDvDokRghtF." + string.Join(", tblDvDokRghtF.", arrCols);
            strSql = strSql ?? "";
            // The trailing space lets a caller concatenate a where or order clause without adding
            // its own separator.
            strSql += " from tblDvDokRghtF ";
            strSql = strSql ?? "";
            return strSql;
        } // end of fktGetSqlQuery()

        /// <summary>
        /// Gives the same text as fktGetSqlQuery, because the same definition and the same join and
        /// from steps produce it.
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

            strSql = "Select tblDvDokRghtF." + string.Join(", tblDvDokRghtF.", arrCols);
            strSql = strSql ?? "";
            strSql += " from tblDvDokRghtF ";
            strSql = strSql ?? "";
            return strSql;
        } // end of fktGetAlternateSqlQuery()
        //
        // END:: Query for Data
        //

        // returns the TableDefinition
        public static DataSet fktGetTableDef()
        {
            // Supplies the Tab, Col and Ref tables filled below; a table name missing from it
            // would make the NewRow call throw.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drTab;
            DataRow dr;

            // table descriptions
            drTab = ds.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblDvDokRghtF";
            // The Tab row goes in before any Col or Ref row copies drTab["ID_Tables"], so they all
            // receive the value that column holds once the row is added.
            ds.Tables["Tab"].Rows.Add(drTab);

            // DvDok_ID and Firma_ID both set isPK "True" with the same PKname, so the definition
            // marks a two-column key; neither sets AutoIncStart or AutoInc.
            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "DvDok_ID";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblDvDokRghtF";
            // UNIQUEIDENTIFIER gets ColumnLength 0, as the BIT columns do, while the INT key part
            // below uses 10.
            dr["ColumnType"] = "UNIQUEIDENTIFIER";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(dr);
            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Firma_ID";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblDvDokRghtF";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(dr);
            dr = ds.Tables["Col"].NewRow();
            // Each of the six flags is NOT NULL with DefaultValue "((0))", the expression text of
            // a default of 0, so an insert may leave any flag out.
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

            // Each key column is also a foreign key: DvDok_ID to tblDvDok.ID_DvDok here and
            // Firma_ID to tblFirma.ID_Firma below.
            dr = ds.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblDvDokRghtF_tblDvDok";
            dr["ColumnName"] = "DvDok_ID";
            dr["RefTableName"] = "tblDvDok";
            dr["RefColumnName"] = "ID_DvDok";
            ds.Tables["Ref"].Rows.Add(dr);

            dr = ds.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblDvDokRghtF_tblFirma";
            dr["ColumnName"] = "Firma_ID";
            dr["RefTableName"] = "tblFirma";
            dr["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(dr);

            return ds;
        } // end of fktGetTableDef()
    } // end of public static class
} // end of namespace
