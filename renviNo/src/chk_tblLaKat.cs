/*
 * Describes tblLaKat as a definition DataSet with one Tab row and three Col rows, and builds a
 * plain SELECT over those columns. Both query methods call fktGetTableDef, join its ColumnName
 * values into a qualified list and return the same text: "Select tblLaKat.ID_LaKat,
 * tblLaKat.Bezeichnung, tblLaKat.rowguid from tblLaKat ". No Ref rows are added, so the definition
 * carries no foreign keys.
 */
namespace renviNo
{
    public static class chk_tblLaKat
    {
        #region funktionen 

        public static string fktGetSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {

            //entire SQL query
            string eeTempQuery = "";

            //Get the column names
            System.Data.DataSet dsTemp = fktGetTableDef();

            // Column names are taken in Col-row order with repeats skipped. The "*" entry survives
            // only if the definition has no Col table.
            System.Collections.Generic.List<string> columns = new System.Collections.Generic.List<string>() { "*" };
            if (dsTemp.Tables.Contains("Col"))
            {
                columns = new System.Collections.Generic.List<string>();
                for (int i = 0; i < dsTemp.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTemp.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(colName)) columns.Add(colName);
                }
            }
            // No join or WHERE clause is built here, so the result covers every tblLaKat row.
            string ee = "Select tblLaKat." + string.Join(", tblLaKat.", columns) + "" +
                " from tblLaKat ";

            eeTempQuery = ee;
            return eeTempQuery;
        }
        /// <summary>
        /// Builds exactly the same text as fktGetSqlQuery from the same definition.
        /// </summary>
        public static string fktGetAlternateSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {

            //entire SQL query
            string eeTempQuery = "";

            //Get the column names
            System.Data.DataSet dsTemp = fktGetTableDef();

            System.Collections.Generic.List<string> columns = new System.Collections.Generic.List<string>() { "*" };
            if (dsTemp.Tables.Contains("Col"))
            {
                columns = new System.Collections.Generic.List<string>();
                for (int i = 0; i < dsTemp.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTemp.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(colName)) columns.Add(colName);
                }
            }
            string ee = "Select tblLaKat." + string.Join(", tblLaKat.", columns) + "" +
                " from tblLaKat ";

            eeTempQuery = ee;
            return eeTempQuery;
        }


        /// <summary>
        /// Überschreibung der DefinitionsTabelle vom Datenmodell für diese spezielle Tabelle
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            // A fresh definition DataSet is created per call. The three Col rows are linked to the
            // Tab row through its ID_Tables.
            System.Data.DataSet dsDatenmodell = new zClassDsEmptyTableDef();

            //Ergänzung der Tabelle in der Tabellendefinition
            System.Data.DataRow dr = dsDatenmodell.Tables["Tab"].NewRow();
            dr["TableName"] = "tblLaKat";
            dsDatenmodell.Tables["Tab"].Rows.Add(dr);

            //Ergänzung der Columns in der Tabellendefinition
            System.Data.DataRow drC = dsDatenmodell.Tables["Col"].NewRow();
            {
                // This is the primary key row, the only one with isPK, PKname and the
                // auto-increment settings.
                drC["ColumnName"] = "ID_LaKat";
                drC["isPK"] = true;
                drC["PKname"] = "PK_tblLaKat";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = false;
                drC["AutoIncStart"] = 14000000;
                drC["AutoInc"] = 1;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "Bezeichnung";
                drC["ColumnType"] = "VARCHAR";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 50;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                // rowguid is non-nullable but has a DefaultValue. The default is stored as the
                // literal SQL Server expression text, with its parentheses included.
                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "rowguid";
                drC["ColumnType"] = "UNIQUEIDENTIFIER";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 0;
                drC["isNullable"] = false;
                drC["DefaultValue"] = "(newsequentialid())";
                dsDatenmodell.Tables["Col"].Rows.Add(drC);
            }





            // The returned DataSet holds Col rows in the order ID_LaKat, Bezeichnung, rowguid,
            // which is also the SELECT order above.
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
