/*
 * Describes the table tblLstVzPoSta as rows in a table-definition DataSet and builds SELECT text
 * from that description. fktGetTableDef builds a new zClassDsEmptyTableDef on each call and adds
 * one Tab row plus one Col row per column. Both query methods call it and read the ColumnName
 * values back, so the select list follows the definition. The primary query sorts by indexIntern;
 * the alternate query leaves the order open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblLstVzPoSta
    {
        /// <summary>
        /// Builds the column list from the Col rows in order, drops repeated names, and falls back
        /// to * if the DataSet has no Col table. With the four columns defined below, the result is
        /// "Select tblLstVzPoSta.ID_LvPSt, tblLstVzPoSta.StatusNr, tblLstVzPoSta.StatusName,
        /// tblLstVzPoSta.indexIntern from tblLstVzPoSta  order by indexIntern".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQ = "";
            DataSet ds = fktGetTableDef();
            List<string> colList = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colList.Contains(colName)) colList.Add(colName);
                }
            }
            // The table prefix appears once before the join and once in each separator, so every
            // column, the first included, comes out qualified.
            sqlQ = "Select tblLstVzPoSta." + string.Join(", tblLstVzPoSta.", colList); //Alle Spalten
            sqlQ = sqlQ ?? ""; sqlQ = sqlQ + " from tblLstVzPoSta " ;//Haupt-Tabelle
            sqlQ = sqlQ ?? ""; sqlQ = sqlQ + " order by indexIntern";
            return sqlQ;
        }
        /// <summary>
        /// Produces the same select and from text as fktGetSqlQuery but with no order by clause.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQ = "";
            DataSet ds = fktGetTableDef();
            List<string> colList = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colList.Contains(colName)) colList.Add(colName);
                }
            }

            sqlQ = "Select tblLstVzPoSta." + string.Join(", tblLstVzPoSta.", colList); //Alle Spalten
            sqlQ = sqlQ ?? ""; sqlQ = sqlQ + " from tblLstVzPoSta " ;//Haupt-Tabelle
            sqlQ = sqlQ ?? "";
            return sqlQ;
        }
        public static DataSet fktGetTableDef()
        {
            // Creates a new DataSet on every call, so a caller can change the result without
            // affecting later calls.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow rTab = ds.Tables["Tab"].NewRow();
            rTab["TableName"] = "tblLstVzPoSta";
            ds.Tables["Tab"].Rows.Add(rTab);

            DataRow rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "ID_LvPSt";
            rCol["isPK"] = "TRUE";
            rCol["PKname"] = "PK_tblLstVzPoSta";
            rCol["ColumnType"] = "INT";
            // Ties the column row to its table row through the ID_Tables value the Tab row holds
            // once it has been added.
            rCol["Tables_ID"] = rTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "FALSE";
            // Stores seed 1991000000 and step 1 in the AutoIncStart and AutoInc columns for the
            // primary key.
            rCol["AutoIncStart"] = 1991000000;
            rCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "StatusNr";
            rCol["ColumnType"] = "VARCHAR";
            rCol["Tables_ID"] = rTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "StatusName";
            rCol["ColumnType"] = "VARCHAR";
            rCol["Tables_ID"] = rTab["ID_Tables"];
            rCol["ColumnLength"] = 100;
            rCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "indexIntern";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rCol);


            return ds;
        }
        public static List<string> eeListReferenceTables = new List<string>() { "" };

        //Statics
        public static string eeAufGwPlaceholder = "@AufGwID"; //Default für den Parameter '@AufGwID'

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null; 

    }//Class

}//Namespace
