/*
 * Describes the tblLanguDatum table, five columns with foreign keys to tblLangu and tblAuftrGwerk,
 * as a definition DataSet and builds SELECT text from it. Both query methods call fktGetTableDef
 * and turn its Col rows into the qualified list tblLanguDatum.ID_LanDa …
 * tblLanguDatum.Zahlenformat. They return identical text with no joins and no WHERE clause. The
 * AufGw_ID column is selected as data; neither method filters on it or inserts the placeholder.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblLanguDatum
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

            // Names are collected in Col-row order with duplicates skipped. The "*" fallback
            // applies only when no Col table exists.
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
            // The result is "Select tblLanguDatum.ID_LanDa, tblLanguDatum.Langu_ID,
            // tblLanguDatum.Datumsformat, tblLanguDatum.AufGw_ID, tblLanguDatum.Zahlenformat from
            // tblLanguDatum ". Rows for every AufGw_ID value come back, including NULL.
            string ee = "Select tblLanguDatum." + string.Join(", tblLanguDatum.", columns) + "" +
                " from tblLanguDatum ";

            eeTempQuery = ee;
            return eeTempQuery;
        }
        /// <summary>
        /// Returns the same string as fktGetSqlQuery, built in the same way.
        /// </summary>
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
            string ee = "Select tblLanguDatum." + string.Join(", tblLanguDatum.", columns) + "" +
                " from tblLanguDatum ";

            eeTempQuery = ee;
            return eeTempQuery;
        }

        /// <summary>
        /// Überschreibung der DefinitionsTabelle vom Datenmodell für diese spezielle Tabelle
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            // Each call builds a new definition DataSet, so the two query methods never share
            // state through it.
            System.Data.DataSet dsDatenmodell = new zClassDsEmptyTableDef();

            //Ergänzung der Tabelle in der Tabellendefinition
            DataRow dr = dsDatenmodell.Tables["Tab"].NewRow();
            dr["TableName"] = "tblLanguDatum";
            dsDatenmodell.Tables["Tab"].Rows.Add(dr);

            //Ergänzung der Columns in der Tabellendefinition
            DataRow drC = dsDatenmodell.Tables["Col"].NewRow();
            {
                // Only the primary key column sets isPK, PKname and the auto-increment start and
                // step.
                drC["ColumnName"] = "ID_LanDa";
                drC["isPK"] = true;
                drC["PKname"] = "PK_tblLanguDatum";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = false;
                drC["AutoIncStart"] = 640000000;
                drC["AutoInc"] = 1;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                // Langu_ID and Datumsformat are non-nullable, so each row needs a language
                // reference and a date format string. AufGw_ID and Zahlenformat may be NULL.
                drC["ColumnName"] = "Langu_ID";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = false;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "Datumsformat";
                drC["ColumnType"] = "VARCHAR";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 50;
                drC["isNullable"] = false;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                // AufGw_ID is nullable and is the column that the FK_tblLanguDatum_tblAuftrGwerk
                // row below refers to.
                drC["ColumnName"] = "AufGw_ID";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "Zahlenformat";
                drC["ColumnType"] = "VARCHAR";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 50;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);
            }



            //Ergänzung der Referencen in der Tabellendefinition
            DataRow drRef = dsDatenmodell.Tables["Ref"].NewRow();
            {
                // The two Ref rows cover both foreign key columns. AufGw_ID points to
                // tblAuftrGwerk.ID_AufGw, and Langu_ID points to tblLangu.ID_Langu, the primary
                // key defined in chk_tblLangu.
                drRef["Tables_ID"] = dr["ID_Tables"];
                drRef["ConstraintName"] = "FK_tblLanguDatum_tblAuftrGwerk";
                drRef["ColumnName"] = "AufGw_ID";
                drRef["RefTableName"] = "tblAuftrGwerk";
                drRef["RefColumnName"] = "ID_AufGw";
                dsDatenmodell.Tables["Ref"].Rows.Add(drRef);

                drRef = dsDatenmodell.Tables["Ref"].NewRow();
                drRef["Tables_ID"] = dr["ID_Tables"];
                drRef["ConstraintName"] = "FK_tblLanguDatum_tblLangu";
                drRef["ColumnName"] = "Langu_ID";
                drRef["RefTableName"] = "tblLangu";
                drRef["RefColumnName"] = "ID_Langu";
                dsDatenmodell.Tables["Ref"].Rows.Add(drRef);
            }






            // The RefTableName values, tblAuftrGwerk then tblLangu, match eeListReferenceTables
            // below in name and order.
            return dsDatenmodell;
        }
        #endregion
        /// <summary>
        /// Liste der zu referenzierenden Tabellen
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string> { "tblAuftrGwerk", "tblLangu" };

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
