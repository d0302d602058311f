/*
 * Describes the link table tblBimLvAbflg, whose rows pair two tblBimLv IDs as tblBimLv_ID_Vor and
 * tblBimLv_ID_Nach with a Rang, and builds a plain SELECT of its defined columns. fktGetTableDef
 * fills the definition DataSet. Both query builders rebuild it on each call and prefix every
 * column with the table name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{  ///<summary>
   ///returns the SQL-Statement as a string
   ///</summary>

    public static class chk_tblBimLvAbflg
    {
        //*********************ZELLEN-TEXT START******************
        //Text0: get sql-Querry
        public static string fktGetSqlQuery(bool addAufGwWhere = true,
                                           sqlQueryParameter param = null)
        {
            string retString = "";
            DataSet dstab = fktGetTableDef();
            List<string> definedColumns = new List<string>() { "*" };
            if (dstab.Tables.Contains("Col"))
            {
                definedColumns = new List<string>();
                for (int i = 0; i < dstab.Tables["Col"].Rows.Count; i++)
                {
                    string col = dstab.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate Col names are dropped, and the first occurrence is kept.
                    if (!definedColumns.Contains(col))
                        definedColumns.Add(col);
                }
            }
            // Prefixes every name with the table, giving "Select tblBimLvAbflg.tblBimLv_ID_Vor,
            // tblBimLvAbflg.tblBimLv_ID_Nach, tblBimLvAbflg.Rang". Names are not quoted, so this
            // holds only while none of them is a reserved word.
            retString = "Select tblBimLvAbflg." + string.Join(", tblBimLvAbflg.", definedColumns)
            ;
            // No ORDER BY is added, so the row order is left to the database.
            retString += " from tblBimLvAbflg ";

            return retString;

        }

        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true,
                                                     sqlQueryParameter param = null)
        {
            string retString = "";
            DataSet dstab = fktGetTableDef();
            List<string> definedColumns = new List<string>() { "*" };
            if (dstab.Tables.Contains("Col"))
            {
                definedColumns = new List<string>();
                for (int i = 0; i < dstab.Tables["Col"].Rows.Count; i++)
                {
                    string col = dstab.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!definedColumns.Contains(col))
                        definedColumns.Add(col);
                }
            }
            // Builds the same text as fktGetSqlQuery, so both dialects receive identical SQL.
            retString = "Select tblBimLvAbflg." + string.Join(", tblBimLvAbflg.", definedColumns)
            ;
            retString += " from tblBimLvAbflg ";

            return retString;

        }

        //*********************ZELLEN-TEXT ENDE******************


        //!!!!!!!!!!!!!!!!!!!!!!!!START USER-CODE 1!!!!!!!!!!!!!!!!!!!!!!!!!!!!
        public static List<string> eeListReferenceTables =
            new List<string>() { "tblBimLv" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        //!!!!!!!!!!!!!!!!!!!!!!!!END USER-CODE 1!!!!!!!!!!!!!!!!!!!!!!!!!!!


        /// <summary>
        /// returns the table definition as a DataSet
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            DataSet dsRet = new zClassDsEmptyTableDef();
            DataRow drTab = dsRet.Tables["Tab"].NewRow();

            //***********START paste from TableDesigner*****************
            //TABLES
            drTab["TableName"] = "tblBimLvAbflg";
            dsRet.Tables["Tab"].Rows.Add(drTab);
            //COLUMNS
            DataRow drCol = dsRet.Tables["Col"].NewRow();
            // tblBimLv_ID_Vor and tblBimLv_ID_Nach both carry isPK "True" under the same PKname,
            // which together forms one two-column key. A given pair of IDs can therefore be stored
            // only once, while either ID on its own may repeat.
            drCol["ColumnName"] = "tblBimLv_ID_Vor";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblBimLvAbflg";
            drCol["ColumnType"] = "INT";
            // Tables_ID is read from the Tab row after it was added, as in every Col and Ref row
            // here.
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "tblBimLv_ID_Nach";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblBimLvAbflg";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Rang";
            drCol["ColumnType"] = "TINYINT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dsRet.Tables["Col"].Rows.Add(drCol);

            //REFERENCES
            DataRow drRef = dsRet.Tables["Ref"].NewRow();
            // Both Ref rows point at tblBimLv.ID_tblBimLv, one from each key column, matching the
            // single tblBimLv entry in eeListReferenceTables.
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimLvAbflg_tblBimLv";
            drRef["ColumnName"] = "tblBimLv_ID_Nach";
            drRef["RefTableName"] = "tblBimLv";
            drRef["RefColumnName"] = "ID_tblBimLv";
            dsRet.Tables["Ref"].Rows.Add(drRef);
            drRef = dsRet.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimLvAbflg_tblBimLv1";
            drRef["ColumnName"] = "tblBimLv_ID_Vor";
            drRef["RefTableName"] = "tblBimLv";
            drRef["RefColumnName"] = "ID_tblBimLv";
            dsRet.Tables["Ref"].Rows.Add(drRef);

            //***********END paste from TableDesigner*******************
            return dsRet;
        }
    }
}
