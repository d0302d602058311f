using System;
using System.Collections.Generic;
using System.Data;


namespace renviNo
{
    /// <summary>
    /// Static schema description of tblDwgVo, which has one foreign key to tblAuftrGwerk.
    /// </summary>
    public static class chk_tblDwgVo
    {
        /// <summary>
        /// hier wird eine Reihe von Tabellen beschrieben, die in Zusammenhang mit tblDwgVo.....
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {"tblAuftrGwerk"};

        /// <summary>
        /// Parameter name for an AufGw filter. fktGetSqlQuery adds one on AufGw_ID when requested.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        
        /// <summary>
        /// hier kann eine Optionale Beschreibung der eigentlichen Tabelle reingeschrieben werden.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        
        /// <summary>
        /// dieser Schlüssel aus ColumnDefinitionHelper.cs, enthält eine Beschreibung für die Spalten. Diese ist dann im
        /// DataSetSpalte Extended Property "ColumnDescription"
        /// </summary>
        public static string eeColumnDefinition = null;

        
        /// <summary>
        /// beschreibt eine funktion, die für die Datenbankabfrage von der Tabelle tblDwgVo verwendet werden soll.....
        /// </summary>
        /// <returns>string</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string lblSql = "";
            DataSet dsDefTable = fktGetTableDef();
            List<string> listSqlCol = new List<string>() { "*" };
            // Falls back to "*" only if the dataset has no "Col" table.
            if(dsDefTable.Tables.Contains("Col"))
            {
                listSqlCol = new List<string>();
                for (int intCol = 0; intCol < dsDefTable.Tables["Col"].Rows.Count; intCol++)
                {
                    string colName = dsDefTable.Tables["Col"].Rows[intCol]["ColumnName"].ToString();
                    // Skips repeated column names so the select list holds each column once.
                    if(!listSqlCol.Contains(colName))listSqlCol.Add(colName);
                }
            }
            
            // This produces "Select tblDwgVo.ID_DwgVo, tblDwgVo.name, tblDwgVo.AufGw_ID".
            lblSql = "Select tblDwgVo." + string.Join(", tblDwgVo." , listSqlCol);
            lblSql += " from tblDwgVo ";


            // Without addAufGwWhere, every order/trade is returned.
            if (addAufGwWhere) lblSql += " where tblDwgVo.AufGw_ID = " + eeAufGwPlaceholder;
            return lblSql;
        }

        /// <summary>
        /// beschreibt eine alternative funktion, die für die Datenbankabbfrage von der Tabelle tblDwgVo verwendet werden sollte.....
        /// </summary>
        /// <returns>string</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string lblSql = "";
            DataSet dsDefTable = fktGetTableDef();
            List<string> listSqlCol = new List<string>() { "*" };
            if(dsDefTable.Tables.Contains("Col"))
            {
                listSqlCol = new List<string>();
                for (int intCol = 0; intCol < dsDefTable.Tables["Col"].Rows.Count; intCol++)
                {
                    string colName = dsDefTable.Tables["Col"].Rows[intCol]["ColumnName"].ToString();
                    if(!listSqlCol.Contains(colName))listSqlCol.Add(colName);
                }
            }
            
            lblSql = "Select tblDwgVo." + string.Join(", tblDwgVo." , listSqlCol);
            lblSql += " from tblDwgVo ";

            // Like fktGetSqlQuery, but it ignores both parameters.
            return lblSql;
        }

        /// <summary>
        /// beschreibt das Dataset zur Tablle.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // zClassDsEmptyTableDef supplies the "Tab", "Col" and "Ref" tables that the rows below
            // are written into.
            DataSet ds = new zClassDsEmptyTableDef();
            
            DataRow drTables = ds.Tables["Tab"].NewRow();
            drTables["TableName"] = "tblDwgVo";
            ds.Tables["Tab"].Rows.Add(drTables);
            
            // hier alle Spaltendefinitionen
            
            DataRow drCols = ds.Tables["Col"].NewRow();
            drCols["ColumnName"] = "ID_DwgVo";
            drCols["isPK"] = "True";
            drCols["PKname"] = "PK_tblDwgVo";
            drCols["ColumnType"] = "INT";
            drCols["Tables_ID"] = drTables["ID_Tables"];
            drCols["ColumnLength"] = 10;
            drCols["isNullable"] = "False";
			// Identity values start at 11000000 and grow by 1.
			drCols["AutoIncStart"] = 11000000;
			drCols["AutoInc"] = 1;
			ds.Tables["Col"].Rows.Add(drCols);
            drCols = ds.Tables["Col"].NewRow();
            drCols["ColumnName"] = "name";
            drCols["ColumnType"] = "VARCHAR";
            drCols["Tables_ID"] = drTables["ID_Tables"];
            drCols["ColumnLength"] = 50;
            drCols["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drCols);
            drCols = ds.Tables["Col"].NewRow();
            drCols["ColumnName"] = "AufGw_ID";
            drCols["ColumnType"] = "INT";
            drCols["Tables_ID"] = drTables["ID_Tables"];
            drCols["ColumnLength"] = 10;
            // AufGw_ID is nullable here, so rows without an order/trade are allowed despite the
            // foreign key.
            drCols["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drCols);

            // The single Ref row matches eeListReferenceTables, which names tblAuftrGwerk.
            DataRow drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTables["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDwgVo_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(drRef);
            
            return ds;
        }
    }
}
