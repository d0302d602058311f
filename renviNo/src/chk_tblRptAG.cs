/*
 * Builds the SELECT text for tblRptAG and the in-memory schema description it is based on. Both
 * query methods call fktGetTableDef, read the column names from its Col table and prefix each with
 * tblRptAG. They then append the tblRprts form fields through an outer join and can filter on the
 * AufGw placeholder, which stays in the text as a named parameter for the caller to supply.
 * fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row, five Col rows and two Ref
 * rows, all tied to the Tab row.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// Static description of tblRptAG, which links forms from tblRprts to an AufGw entry.
    /// </summary>
    public static class chk_tblRptAG
    {
        /// <summary>
        /// Lists only tblRprts, although fktGetTableDef also defines a foreign key to
        /// tblAuftrGwerk.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblRprts" };
        /// <summary>
        /// This text is inserted verbatim into the where clause, so it must match the parameter
        /// name the executing command supplies.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// The param argument is not read; addAufGwWhere adds a where clause on the AufGw
        /// placeholder.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string SQLabfrage = "";

            // Because the select list comes from this definition, a column added in fktGetTableDef
            // also appears in the query.
            DataSet dsColDef = fktGetTableDef();

            // The all-columns form is kept only when the definition has no Col table;
            // fktGetTableDef writes rows into Col, so that table is present there.
            List<string> colNames = new List<string> { @"*" };
            if (dsColDef.Tables.Contains(@"Col"))
            {
                colNames = new List<string>();
                for (int i = 0; i < dsColDef.Tables["Col"].Rows.Count; i++)
                {
                    string colname = dsColDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skipping repeats keeps the first-seen order of the column names.
                    if (!colNames.Contains(colname))
                        colNames.Add(colname);
                }
            }

            // The literal prefixes the first name and the separator prefixes each later one,
            // giving "Select tblRptAG.ID_RptAG, tblRptAG.Rprts_ID, tblRptAG.AufGw_ID,
            // tblRptAG.isDefault, tblRptAG.exportNameDef" for the five defined columns.
            SQLabfrage = @"Select tblRptAG." + string.Join(@", tblRptAG.", colNames);
            // Adds the form title and type; both come back null when Rprts_ID has no match,
            // because of the outer join.
            SQLabfrage += " ,tblRprts.Bezeichnung, tblRprts.Type ";
            SQLabfrage += @" from tblRptAG ";
            // Unqualified join columns work only while ID_Rprts and Rprts_ID each exist in just
            // one of the joined tables.
            SQLabfrage += " left outer join tblRprts on ID_Rprts = Rprts_ID ";
            // With false, no filter is added and rows for every AufGw entry are returned.
            if (addAufGwWhere)
                SQLabfrage += " where tblRptAG.AufGw_ID = " + eeAufGwPlaceholder + " ";
            return SQLabfrage;
        }

        /// <summary>
        /// Same text as fktGetSqlQuery; keep both in step.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string SQLabfrage = "";

            // The same five-column list is derived as in fktGetSqlQuery.
            DataSet dsColDef = fktGetTableDef();

            List<string> colNames = new List<string> { @"*" };
            if (dsColDef.Tables.Contains(@"Col"))
            {
                colNames = new List<string>();
                for (int i = 0; i < dsColDef.Tables["Col"].Rows.Count; i++)
                {
                    string colname = dsColDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colNames.Contains(colname))
                        colNames.Add(colname);
                }
            }

            SQLabfrage = @"Select tblRptAG." + string.Join(@", tblRptAG.", colNames);
            SQLabfrage += " ,tblRprts.Bezeichnung, tblRprts.Type ";
            SQLabfrage += @" from tblRptAG ";
            SQLabfrage += " left outer join tblRprts on ID_Rprts = Rprts_ID ";
            if (addAufGwWhere)
                SQLabfrage += " where tblRptAG.AufGw_ID = " + eeAufGwPlaceholder + " ";
            return SQLabfrage;
        }


        /// <summary>
        /// New definition on each call.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsCol = new zClassDsEmptyTableDef();

            // The Tab row is added first so that every Col and Ref row below can copy its
            // ID_Tables value, which links them to this table.
            DataRow drTab = dsCol.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblRptAG";
            dsCol.Tables["Tab"].Rows.Add(drTab);

            DataRow drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_RptAG";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblRptAG";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // IDs start at 5000000.
            drCol["AutoIncStart"] = 5000000;
            drCol["AutoInc"] = 1;
            dsCol.Tables["Col"].Rows.Add(drCol);
            // A fresh row is created for each column, because a row already added to a table
            // cannot be added a second time.
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Rprts_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "isDefault";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            // BIT carries no length, so 0 is stored.
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            // The default is written as the SQL expression text "(0)", parentheses included.
            drCol["DefaultValue"] = "(0)";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "exportNameDef";
            // Type is written in lower case, unlike the other definitions.
            drCol["ColumnType"] = "varchar";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            // This is the only column in the definition that allows null.
            drCol["isNullable"] = "TRUE";
            dsCol.Tables["Col"].Rows.Add(drCol);

            // Each Ref row maps a local column to the table and key column it references.
            DataRow drRef = dsCol.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblRprts_tblRptAG";
            drRef["ColumnName"] = "Rprts_ID";
            drRef["RefTableName"] = "tblRprts";
            drRef["RefColumnName"] = "ID_Rprts";
            dsCol.Tables["Ref"].Rows.Add(drRef);
            // This second key ties AufGw_ID to ID_AufGw in tblAuftrGwerk, the value the query's
            // where clause filters on.
            drRef = dsCol.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftrGwerk_tblRptAG";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dsCol.Tables["Ref"].Rows.Add(drRef);

            return dsCol;
        }
    }
}
