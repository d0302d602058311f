/*
 * Describes the tblBericMngel table as rows in a DataSet and builds a SELECT over its columns from
 * that description. fktGetTableDef fills one table row, three column rows and two reference rows.
 * Both query methods call it each time, read the column names back from its Col table and join
 * them into the select list.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// Schema definition and queries for the link between reports and defects.
    /// </summary>
    public static class chk_tblBericMngel
    {
        /// <summary>
        /// Holds the same two table names that the Ref rows in fktGetTableDef use as RefTableName.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>
        (new string[]{"tblMngel", "tblBeric"});
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Always selects every row. No where clause is added, whatever addAufGwWhere or param
        /// hold.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string outStr = "";
            DataSet dsDef = fktGetTableDef();
            // Falls back to a star select when the definition has no Col table, giving "Select
            // tblBericMngel.* from tblBericMngel ".
            List<string> colList = new List<string>(new string[]{"*"});
            if(dsDef.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for(int i=0; i<dsDef.Tables["Col"].Rows.Count;i++)
                {
                    string fld = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips repeated names and keeps the order in which names first appear, so the
                    // select list follows the order of the Col rows.
                    if(!colList.Contains(fld))
                        colList.Add(fld);
                }
            }
            // With the three columns defined below this gives "Select tblBericMngel.ID_BerMn,
            // tblBericMngel.Beric_ID, tblBericMngel.Mngel_ID", and the from clause is appended
            // after it.
            outStr = "Select tblBericMngel." + string.Join(", tblBericMngel.", colList); 
            outStr = outStr ?? "";
            // The trailing space lets a caller append further clauses directly.
            outStr += " from tblBericMngel ";
            outStr = outStr ?? "";
            return outStr;
        }

        /// <summary>
        /// Same text as fktGetSqlQuery.
        /// </summary>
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
            outStr = "Select tblBericMngel." + string.Join(", tblBericMngel.", colList); 
            outStr = outStr ?? "";
            outStr += " from tblBericMngel ";
            outStr = outStr ?? "";
            return outStr;
        }

        public static DataSet fktGetTableDef()
        {
            // The code expects this DataSet to already contain tables named Tab, Col and Ref. A
            // missing one gives a null table and the NewRow calls would throw.
            DataSet outDB = new zClassDsEmptyTableDef();
            
            DataRow drTab;
            DataRow drCol;
            DataRow drRef;
            drTab = outDB.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblBericMngel";
            outDB.Tables["Tab"].Rows.Add(drTab);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_BerMn";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblBericMngel";
            drCol["ColumnType"] = "INT";
            // Each column row copies whatever ID_Tables value the table row holds, and that value
            // ties the column to the table.
            drCol["Tables_ID"] = drTab["ID_Tables"];
            // This length of 10 goes with the INT type.
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // The key is an identity column that starts at 1 and grows by 1.
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Beric_ID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            // Beric_ID is stored with length -1 and is not nullable, so every link row must name a
            // report.
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "FALSE";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            // Mngel_ID is nullable, so a link row may exist without a defect.
            drCol["ColumnName"] = "Mngel_ID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            // Both references point from this link table to the defect table and to the report
            // header.
            drRef = outDB.Tables["Ref"].NewRow();
            // The Ref row states that Mngel_ID references ID_Mngel in tblMngel under the
            // constraint name given here.
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblMngel_tblBericMngel";
            drRef["ColumnName"] = "Mngel_ID";
            drRef["RefTableName"] = "tblMngel";
            drRef["RefColumnName"] = "ID_Mngel";
            outDB.Tables["Ref"].Rows.Add(drRef);
            
            drRef = outDB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBeric_tblBericMngel";
            // This row maps Beric_ID to ID_Beric in tblBeric.
            drRef["ColumnName"] = "Beric_ID";
            drRef["RefTableName"] = "tblBeric";
            drRef["RefColumnName"] = "ID_Beric";
            outDB.Tables["Ref"].Rows.Add(drRef);
            
            // Each call builds and returns a new DataSet, so a caller that changes it does not
            // affect later calls.
            return outDB;
        }
    }
}
