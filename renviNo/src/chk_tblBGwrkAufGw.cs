/*
 * Describes the table tblBGwrkAufGw, whose rows pair an AufGw_ID with a BGwrk_ID and hold an
 * optional Uebersetzung text. fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row,
 * three Col rows and two Ref rows. Both query builders call fktGetTableDef and turn its Col rows
 * into a plain column list for a SELECT. Neither query builder adds a WHERE clause.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblBGwrkAufGw
    {
        /// <summary>
        /// Lists the same two tables that the Ref rows of fktGetTableDef point to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>
        (new string[]{"tblBimGwerk","tblAuftrGwerk"});
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Builds the SELECT from a freshly built definition, so the column list always follows the
        /// Col rows defined below.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string outStr = "";
            DataSet dsDef = fktGetTableDef();
            // If the definition has no "Col" table, the list stays as "*", giving "Select
            // tblBGwrkAufGw.*".
            List<string> colList = new List<string>(new string[]{"*"});
            if(dsDef.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for(int i=0; i<dsDef.Tables["Col"].Rows.Count;i++)
                {
                    string fld = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips a column name that is already listed, so repeated Col rows cannot
                    // produce a duplicate select column.
                    if(!colList.Contains(fld))
                        colList.Add(fld);
                }
            }
            // With the three columns defined below, this gives "Select tblBGwrkAufGw.AufGw_ID,
            // tblBGwrkAufGw.BGwrk_ID, tblBGwrkAufGw.Uebersetzung".
            outStr = "Select tblBGwrkAufGw." + string.Join(", tblBGwrkAufGw.", colList); 
            outStr = outStr ?? "";
            outStr += " from tblBGwrkAufGw ";
            outStr = outStr ?? "";
            return outStr;
        }

        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string outStr = "";
            DataSet dsDef = fktGetTableDef();
            List<string> colList = new List<string>(new string[]{"*"});
            if(dsDef.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for(int i=0; i<dsDef.Tables["Col"].Rows.Count;i++)
                {
                    string fld = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if(!colList.Contains(fld))
                        colList.Add(fld);
                }
            }
            outStr = "Select tblBGwrkAufGw." + string.Join(", tblBGwrkAufGw.", colList); 
            outStr = outStr ?? "";
            outStr += " from tblBGwrkAufGw ";
            outStr = outStr ?? "";
            return outStr;
        }

        /// <summary>
        /// Returns a new DataSet on each call, so callers can change it without touching later
        /// results.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet outDB = new zClassDsEmptyTableDef();
            
            DataRow drTab;
            DataRow drCol;
            DataRow drRef;
            drTab = outDB.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblBGwrkAufGw";
            outDB.Tables["Tab"].Rows.Add(drTab);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            // Both key columns carry the same PKname, so the primary key is the AufGw_ID and
            // BGwrk_ID pair. isPK and isNullable are stored as text, not as booleans.
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblBGwrkAufGw";
            drCol["ColumnType"] = "INT";
            // Copies whatever ID_Tables holds on the Tab row once it has been added, which links
            // this column to that table row.
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BGwrk_ID";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblBGwrkAufGw";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Uebersetzung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "TRUE";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            // Each foreign key column points to the ID column of its parent table: BGwrk_ID to
            // tblBimGwerk.ID_BGwrk, and AufGw_ID to tblAuftrGwerk.ID_AufGw.
            drRef = outDB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimGwerk_tblBGwrkAufGw";
            drRef["ColumnName"] = "BGwrk_ID";
            drRef["RefTableName"] = "tblBimGwerk";
            drRef["RefColumnName"] = "ID_BGwrk";
            outDB.Tables["Ref"].Rows.Add(drRef);
            
            drRef = outDB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftrGwerk_tblBGwrkAufGw";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            outDB.Tables["Ref"].Rows.Add(drRef);
            
            return outDB;
        }
    }
}
