/*
 * Describes tblBimBauTeUZ as a DataSet holding one table row and nine column rows, and builds a
 * SELECT that names each of those columns. The flow matches chk_tblBimBauTeTR. Both query builders
 * call fktGetTableDef, collect its column names in order and join them into "Select
 * tblBimBauTeUZ.… from tblBimBauTeUZ ".
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblBimBauTeUZ
    {

        /// <summary>
        /// Public, mutable static fields shared by every caller; the list holds one empty-string
        /// entry, and the two description fields below start as null.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>()
        {
			""
        };
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// With the nine defined columns this returns "Select tblBimBauTeUZ.ID_tblBimBauTeUZ,
        /// tblBimBauTeUZ.Betongüteklasse, … , tblBimBauTeUZ.BewehrungMattenstahlTyp from
        /// tblBimBauTeUZ ", with no WHERE clause and a trailing space.
        /// </summary>
        public static string fktGetSqlQuery(
              bool addAufGwWhere = true
            , sqlQueryParameter param = null)
        {
            string sqlquery = "";
            // default definition of columns to be used from the table tblBimBauTeUZ
            DataSet dataSetOfTableTblBimBauTeUZ = fktGetTableDef();
            // Kept only when the DataSet has no "Col" table; the query then becomes "Select
            // tblBimBauTeUZ.* from tblBimBauTeUZ ".
            List<string> columnListAll = new List<string>() {
                    "*"   // * instead of the column names means "ALL"
            };
            // check if a definition is given and if so use it
            if (dataSetOfTableTblBimBauTeUZ.Tables.Contains("Col")) //If a proper table definition is found in dataset
            {
                columnListAll = new List<string>();
                for (int i = 0; i < dataSetOfTableTblBimBauTeUZ.Tables["Col"].Rows.Count; ++i)
                {
                    string colName = dataSetOfTableTblBimBauTeUZ.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps the first occurrence of each name by exact, case-sensitive comparison
                    // and preserves definition order; a row with a DBNull name would add an empty
                    // entry.
                    if (!columnListAll.Contains(colName)) columnListAll.Add(colName);
                }
            }


            // The literal supplies the prefix for the first name, and the join separator supplies
            // it for each later one; names are inserted without quoting.
            sqlquery =
                    "Select tblBimBauTeUZ." + string.Join(", tblBimBauTeUZ.", columnListAll);

            sqlquery = sqlquery ?? "";

            sqlquery = sqlquery + " from tblBimBauTeUZ ";

            sqlquery = sqlquery ?? "";

            return (sqlquery);
        } // public static string fktGetSqlQuery(
        /// <summary>
        /// Same steps and the same output as fktGetSqlQuery; an edit to one must be mirrored in the
        /// other to keep them equal.
        /// </summary>
        public static string fktGetAlternateSqlQuery(
              bool addAufGwWhere = true
            , sqlQueryParameter param = null)
        {
            string sqlquery = "";
            // default definition of columns to be used from the table tblBimBauTeUZ
            DataSet dataSetOfTableTblBimBauTeUZ = fktGetTableDef();
            List<string> columnListAll = new List<string>() {
                    "*"   // * instead of the column names means "ALL"
            };
            // check if a definition is given and if so use it
            if (dataSetOfTableTblBimBauTeUZ.Tables.Contains("Col")) //If a proper table definition is found in dataset
            {
                columnListAll = new List<string>();
                for (int i = 0; i < dataSetOfTableTblBimBauTeUZ.Tables["Col"].Rows.Count; ++i)
                {
                    string colName = dataSetOfTableTblBimBauTeUZ.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnListAll.Contains(colName)) columnListAll.Add(colName);
                }
            }


            sqlquery =
                    "Select tblBimBauTeUZ." + string.Join(", tblBimBauTeUZ.", columnListAll);

            sqlquery = sqlquery ?? "";

            sqlquery = sqlquery + " from tblBimBauTeUZ ";

            sqlquery = sqlquery ?? "";
            return (sqlquery);
        } // public static string fktGetAlternateSqlQuery(

        /// <summary>
        /// Builds a new DataSet on each call. The key row comes first, and the remaining eight
        /// columns follow the same pattern: VARCHAR, length 50, nullable, with the text "(NULL)" as
        /// default.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            DataRow iRow = dsTableDef.Tables["Tab"].NewRow();
            iRow["TableName"] = "tblBimBauTeUZ";
            dsTableDef.Tables["Tab"].Rows.Add(iRow);

            DataRow cRow;


            // Key column: INT, length 10, not nullable, with the key name PK_tblBimBauTeUZ; its
            // start value differs from the one used for tblBimBauTeTR.
            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "ID_tblBimBauTeUZ";
            cRow["isPK"] = "True";
            cRow["PKname"] = "PK_tblBimBauTeUZ";
            cRow["ColumnType"] = "INT";
            // Copies ID_Tables from the table row added above, so that row must already be in
            // place; each later column row repeats this link.
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "False";
            cRow["AutoIncStart"] = 912000000;
            cRow["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            // Names with umlauts, like this one, go into the generated SQL exactly as written.
            cRow["ColumnName"] = "Betongüteklasse";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "Sichtbeton";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "Bewehrungsgrad";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "Schalung";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "BewehrungRundstahl";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "BewehrungRundstahlTyp";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "BewehrungMattenstahl";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            cRow = dsTableDef.Tables["Col"].NewRow();

            cRow["ColumnName"] = "BewehrungMattenstahlTyp";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = iRow["ID_Tables"];
            cRow["ColumnLength"] = 50;
            cRow["isNullable"] = "True";
            cRow["DefaultValue"] = "(NULL)";
            dsTableDef.Tables["Col"].Rows.Add(cRow);

            // The result holds one "Tab" row and nine "Col" rows: the key plus eight VARCHAR
            // columns.
            return (dsTableDef);
        } // public static DataSet fktGetTableDef ()

    } // public static class chk_tblBimBauTeUZ
} // namespace renviNo
