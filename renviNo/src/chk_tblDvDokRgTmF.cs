/*
 * Builds an in-memory description of the tblDvDokRgTmF table and turns it into a select statement.
 * fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row, nine Col rows and two Ref
 * rows. Both query methods call it anew and join the Col names into the column list, so editing
 * the Col rows changes the selected columns of both queries. The table links a tblDvDokRgBdg row
 * to a tblFirma row through two foreign keys and carries six BIT flags.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblDvDokRgTmF
    {
        /// <summary>
        /// Names the same two tables the Ref rows in fktGetTableDef point to; the list is one
        /// static instance, so any change to it is seen by every later reader.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDvDokRgBdg", "tblFirma" };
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

            // A new definition is built on every call and nothing is cached, so the returned text
            // always follows the current Col rows.
            DataSet ds = fktGetTableDef();
            List<string> arrCols = new List<string> { "*" };

            // fktGetTableDef adds rows to its Col table before returning, so that table is present
            // here and the list is built from its nine rows rather than the "*" fallback.
            if (ds.Tables.Contains("Col"))
            {
                arrCols = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string strColumnName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Contains keeps only the first occurrence of a name and compares
                    // case-sensitively, so a repeated "Firma_ID" row yields one column while
                    // "firma_ID" would yield a second.
                    if (!arrCols.Contains(strColumnName)) arrCols.Add(strColumnName);
                }
            }

            // The literal prefixes the first name and the separator prefixes the rest, giving
            // "Select tblDvDokRgTmF.ID_RgTmF, tblDvDokRgTmF.RgBdg_ID, tblDvDokRgTmF.Firma_ID" and
            // so on through tblDvDokRgTmF.delDeny.
            strSql = "Select tblDvDokRgTmF." + string.Join(", tblDvDokRgTmF.", arrCols);
            strSql = strSql ?? "";
            // The trailing space lets a caller append a clause such as a where directly.
            strSql += " from tblDvDokRgTmF ";
            strSql = strSql ?? "";
            return strSql;
        } // end of fktGetSqlQuery()

        /// <summary>
        /// Produces the same text as fktGetSqlQuery, because both derive the columns from
        /// fktGetTableDef in the same way and end with the same from clause.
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

            strSql = "Select tblDvDokRgTmF." + string.Join(", tblDvDokRgTmF.", arrCols);
            strSql = strSql ?? "";
            strSql += " from tblDvDokRgTmF ";
            strSql = strSql ?? "";
            return strSql;
        } // end of fktGetAlternateSqlQuery()
        //
        // END:: Query for Data
        //

        // returns the TableDefinition
        public static DataSet fktGetTableDef()
        {
            // Supplies the Tab, Col and Ref tables filled below; the indexer returns null for an
            // unknown table name, so a misspelt name would make the NewRow call throw.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drTab;
            DataRow dr;

            // table descriptions
            drTab = ds.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblDvDokRgTmF";
            // The Tab row is added before any Col or Ref row reads drTab["ID_Tables"], so each of
            // them copies the value that column holds once the row is in its table.
            ds.Tables["Tab"].Rows.Add(drTab);

            // Only the key row sets isPK, PKname, AutoIncStart and AutoInc; the other Col rows
            // leave these fields as NewRow created them.
            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_RgTmF";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblDvDokRgTmF";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dr["AutoIncStart"] = 47000000;
            dr["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(dr);
            dr = ds.Tables["Col"].NewRow();
            // INT with length 10, matching ID_RgBdg in the tblDvDokRgBdg definition, which the
            // first Ref row below names as its target.
            dr["ColumnName"] = "RgBdg_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(dr);
            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Firma_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(dr);
            dr = ds.Tables["Col"].NewRow();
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

            // Each Ref row maps one local column to a key of another table: RgBdg_ID to
            // tblDvDokRgBdg.ID_RgBdg here, Firma_ID to tblFirma.ID_Firma below.
            dr = ds.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblDvDokRgTmF_tblDvDokRgBdg";
            dr["ColumnName"] = "RgBdg_ID";
            dr["RefTableName"] = "tblDvDokRgBdg";
            dr["RefColumnName"] = "ID_RgBdg";
            ds.Tables["Ref"].Rows.Add(dr);

            dr = ds.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblDvDokRgTmF_tblFirma";
            dr["ColumnName"] = "Firma_ID";
            dr["RefTableName"] = "tblFirma";
            dr["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(dr);

            return ds;
        } // end of fktGetTableDef()
    } // end of public static class
} // end of namespace
