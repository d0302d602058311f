using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    /// <summary>
    /// Describes table tblLangu, the languages, and adds a combined display column to its query.
    /// </summary>
    public static class chk_tblLangu
    {
        #region funktionen 

        /// <summary>
        /// die SQL-Query für diese Tabelle
        /// </summary>
        /// <param name="addAufGwWhere">Optionaler Filter</param>
        /// <param name="param">In der Query verwendete Parameter</param>
        /// <returns>SQL-Querystring</returns>
        public static string fktGetSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {

            //entire SQL query
            string eeTempQuery = "";

            //Get the column names
            DataSet dsTemp = fktGetTableDef();

            // The explicit column list from the definition replaces "*" whenever a "Col" table
            // exists.
            List<string> columns = new List<string>() { "*" };
            if (dsTemp.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < dsTemp.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTemp.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(colName)) columns.Add(colName);
                }
            }


            // Both parameters are ignored; the language list is never filtered by project
            // assignment.
            string queryStart = "Select tblLangu." + string.Join(", tblLangu.", columns) + "";

            // Bez joins abbreviation and name with ODBC escape functions, e.g. SprachKürzel "de"
            // and Sprache "Deutsch" give "de (Deutsch)". Nested CONCAT is used because the escape
            // takes two arguments.
            string queryStartWithBez = queryStart +
                ", {fn CONCAT (SprachKürzel,{fn CONCAT (' (',{fn CONCAT (Sprache,')' )} )} )} as Bez ";

            // Keep the leading space so "from" does not run into the Bez alias.
            eeTempQuery = queryStartWithBez +
                " from tblLangu ";

            return eeTempQuery;
        }


        /// <summary>
        /// die alternative SQL-Query für diese Tabelle
        /// </summary>
        /// <param name="addAufGwWhere">Anlegen eines Bauwerkfilters</param>
        /// <param name="param">In der Query verwendete Parameter</param>
        /// <returns>SQL-Querystring</returns>
        public static string fktGetAlternateSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {

            //entire SQL query
            string eeTempQuery = "";

            //Get the column names
            DataSet dsTemp = fktGetTableDef();

            List<string> columns = new List<string>() { "*" };
            if (dsTemp.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < dsTemp.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTemp.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(colName)) columns.Add(colName);
                }
            }
            string ee = "Select tblLangu." + string.Join(", tblLangu.", columns) + "" +
                " from tblLangu ";

            eeTempQuery = ee;
            return eeTempQuery;
        }

        /// <summary>
        /// Überschreibung der DefinitionsTabelle vom Datenmodell für diese spezielle Tabelle
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet dsDatenmodell = new zClassDsEmptyTableDef();

            //Ergänzung der Tabelle in der Tabellendefinition
            DataRow dr = dsDatenmodell.Tables["Tab"].NewRow();
            dr["TableName"] = "tblLangu";
            dsDatenmodell.Tables["Tab"].Rows.Add(dr);

            //Ergänzung der Columns in der Tabellendefinition
            DataRow drC = dsDatenmodell.Tables["Col"].NewRow();
            {
                // Identity values start at 620000000 and grow by 1.
                drC["ColumnName"] = "ID_Langu";
                drC["isPK"] = true;
                drC["PKname"] = "PK_tblLangu";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = false;
                drC["AutoIncStart"] = 620000000;
                drC["AutoInc"] = 1;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                // SprachKürzel is required and holds at most 10 characters; Bez relies on it.
                drC["ColumnName"] = "SprachKürzel";
                drC["ColumnType"] = "VARCHAR";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = false;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "Sprache";
                drC["ColumnType"] = "VARCHAR";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 50;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "webKürzel";
                drC["ColumnType"] = "VARCHAR";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 50;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);
            }





            return dsDatenmodell;
        }
        #endregion
        /// <summary>
        /// Liste der zu referenzierenden Tabellen
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string> { "" };

        /// <summary>
        /// der verwendete Platzhalter 
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// die Benutzerdefinierten Änderungen der des Tabellen Namens
        /// </summary>
        public static string eeTableNameUserDescription = null;


        /// <summary>
        /// die Benutzerdefinierten Änderungen der der Colum Namen
        /// </summary>
        public static string eeColumnDefinition = null;

    }//end class
}//end namespace
