using System;
using System.Collections.Generic;
using System.Data;


namespace renviNo
{
    /// <summary>
    /// Static schema description of tblDvLnkStatu: column definitions in fktGetTableDef and the
    /// SELECT text built from them. It declares no foreign keys.
    /// </summary>
    public static class chk_tblDvLnkStatu
    {
        /// <summary>
        /// hier wird eine Reihe von Tabellen beschrieben, die in Zusammenhang mit tblDvLnkStatu.....
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {""};

        /// <summary>
        /// Parameter name that callers must bind. This class never uses it, because neither query
        /// here adds an AufGw filter.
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
        /// beschreibt eine funktion, die für die Datenbankabfrage von der Tabelle tblDvLnkStatu verwendet werden soll.....
        /// </summary>
        /// <returns>string</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string lblSql = "";
            // The table definition is rebuilt on every call, so the column list always matches
            // fktGetTableDef exactly.
            DataSet dsDefTable = fktGetTableDef();
            List<string> listSqlCol = new List<string>() { "*" };
            // Falls back to "*" only if the dataset has no "Col" table. It then yields
            // "tblDvLnkStatu.*".
            if(dsDefTable.Tables.Contains("Col"))
            {
                listSqlCol = new List<string>();
                for (int intCol = 0; intCol < dsDefTable.Tables["Col"].Rows.Count; intCol++)
                {
                    string colName = dsDefTable.Tables["Col"].Rows[intCol]["ColumnName"].ToString();
                    // Skips repeated column names so a duplicate definition row cannot produce a
                    // duplicate select column.
                    if(!listSqlCol.Contains(colName))listSqlCol.Add(colName);
                }
            }
            
            // Each column is prefixed with the table name. For example, ID_LnSta, Text and Nr give
            // "Select tblDvLnkStatu.ID_LnSta, tblDvLnkStatu.Text, tblDvLnkStatu.Nr".
            lblSql = "Select tblDvLnkStatu." + string.Join(", tblDvLnkStatu." , listSqlCol);
            lblSql += " from tblDvLnkStatu ";


            // addAufGwWhere and param are ignored, so the result is always unfiltered. The table
            // has no AufGw_ID column to filter on.
            return lblSql;
        }

        /// <summary>
        /// beschreibt eine alternative funktion, die für die Datenbankabbfrage von der Tabelle tblDvLnkStatu verwendet werden sollte.....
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
            
            lblSql = "Select tblDvLnkStatu." + string.Join(", tblDvLnkStatu." , listSqlCol);
            lblSql += " from tblDvLnkStatu ";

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
            drTables["TableName"] = "tblDvLnkStatu";
            ds.Tables["Tab"].Rows.Add(drTables);
            
            // hier alle Spaltendefinitionen
            
            DataRow drCols = ds.Tables["Col"].NewRow();
            drCols["ColumnName"] = "ID_LnSta";
            drCols["isPK"] = "True";
            drCols["PKname"] = "PK_tblDvLnkStatu";
            drCols["ColumnType"] = "INT";
            // Links each column row to the table row just added. This is read after Rows.Add so
            // the row is already in the table when its ID_Tables value is taken.
            drCols["Tables_ID"] = drTables["ID_Tables"];
            drCols["ColumnLength"] = 10;
            drCols["isNullable"] = "False";
            // Identity values start at 71000000 and grow by 1.
            drCols["AutoIncStart"] = 71000000;
            drCols["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drCols);
            drCols = ds.Tables["Col"].NewRow();
            drCols["ColumnName"] = "Text";
            drCols["ColumnType"] = "VARCHAR";
            drCols["Tables_ID"] = drTables["ID_Tables"];
            drCols["ColumnLength"] = 100;
            drCols["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drCols);
            drCols = ds.Tables["Col"].NewRow();
            drCols["ColumnName"] = "Nr";
            drCols["ColumnType"] = "VARCHAR";
            drCols["Tables_ID"] = drTables["ID_Tables"];
            drCols["ColumnLength"] = 10;
            // Nr must always be set, while Text may be null.
            drCols["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drCols);
            
            return ds;
        }
    }
}
