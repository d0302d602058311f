/*
 * Defines the columns of tblRprts, including page size and border settings with SQL default
 * values, and builds a select over exactly those columns. fktGetTableDef returns one Tab row and
 * twelve Col rows and no Ref rows, so no foreign key is recorded. The two query methods share the
 * same steps: call fktGetTableDef, collect the distinct ColumnName values in order, and prefix
 * each with the table name. This is the only class here with a user-facing table description set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblRprts
    {
        public static List<string> eeListReferenceTables = new List<string> { "" };
        public static string eeAufGwPlaceholder = null;
        /// <summary>
        /// A readable name for the table, held for code outside this class; neither query method
        /// reads it.
        /// </summary>
        public static string eeTableNameUserDescription = "Formulare";
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string SQLabfrage = "";

            DataSet dsColDef = fktGetTableDef();

            // Used only when the definition has no Col table, in which case the select becomes
            // "tblRprts.*".
            List<string> colNames = new List<string> { @"*" };
            if (dsColDef.Tables.Contains(@"Col"))
            {
                colNames = new List<string>();
                for (int i = 0; i < dsColDef.Tables["Col"].Rows.Count; i++)
                {
                    string colname = dsColDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate names are skipped, so the list keeps the order of the first
                    // occurrences.
                    if (!colNames.Contains(colname))
                        colNames.Add(colname);
                }
            }

            // With the twelve Col rows this yields "Select tblRprts.ID_Rprts,
            // tblRprts.Bezeichnung, … tblRprts.borderRight from tblRprts ", in the order the rows
            // are added.
            SQLabfrage = @"Select tblRprts." + string.Join(@", tblRprts.", colNames);
            SQLabfrage = SQLabfrage??"";
            
            SQLabfrage += @" from tblRprts ";

            SQLabfrage = SQLabfrage??"";

            return SQLabfrage;
        }

        /// <summary>
        /// Same steps and same output as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string SQLabfrage = "";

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

            SQLabfrage = @"Select tblRprts." + string.Join(@", tblRprts.", colNames);
            SQLabfrage = SQLabfrage??"";

            SQLabfrage += @" from tblRprts ";

            SQLabfrage = SQLabfrage??"";

            return SQLabfrage;
        }


        public static DataSet fktGetTableDef()
        {
            DataSet dsCol = new zClassDsEmptyTableDef();

            DataRow drTab = dsCol.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblRprts";
            // Added to Tab first, so each Col row below copies the ID_Tables value this row holds
            // after Add.
            dsCol.Tables["Tab"].Rows.Add(drTab);

            DataRow drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_Rprts";
            // Only the key column sets isPK, PKname and the auto-increment start and step; the
            // later rows leave those fields unset.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblRprts";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 1000000;
            drCol["AutoInc"] = 1;
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "FALSE";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "isDefault";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            // DefaultValue holds SQL expression text, not a typed value, so the bit default is the
            // literal "(0)".
            drCol["DefaultValue"] = "(0)";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Type";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            // The single quotes are part of the stored text, which makes the default a SQL string
            // literal rather than a column or keyword.
            drCol["DefaultValue"] = "'FREE'";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "subType";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 100;
            // Unlike the other columns, subType and alternateDataTyp are marked nullable and have
            // no DefaultValue.
            drCol["isNullable"] = "True";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "alternateDataTyp";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "True";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "pageWidth";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // Numeric defaults are also stored as text; pageWidth and pageHeight both default to
            // the values written here.
            drCol["DefaultValue"] = "210";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "pageHeight";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "296";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            // The four border columns share the same type, length, nullability and default of
            // "10".
            drCol["ColumnName"] = "borderTop";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "10";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "borderBottom";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "10";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "borderLeft";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "10";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "borderRight";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "10";
            dsCol.Tables["Col"].Rows.Add(drCol);

            return dsCol;
        }
    }
}
