/*
 * Describes the tblKenZiAufGw table as data and builds a plain SELECT from it. fktGetTableDef
 * builds a new definition with four columns, a two-column primary key and three foreign keys. Both
 * query methods call it, list the Col rows' names, and return the same string. Each row pairs a
 * tblKenZi key with a tblAuftrGwerk key, and the optional FldTy_ID points to tblFoldrTypen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblKenZiAufGw
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlString = "";
            DataSet dsDefTabType = fktGetTableDef();
            // Stays "*" only if the definition has no Col table. Otherwise it is rebuilt from the
            // ColumnName values, with duplicates skipped.
            List<string> fields = new List<string> { "*" };
            if (dsDefTabType.Tables.Contains("Col"))
            {
                fields = new List<string>();
                for (int iCol = 0; iCol < dsDefTabType.Tables["Col"].Rows.Count; iCol++)
                {
                    string fieldname = dsDefTabType.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!fields.Contains(fieldname))
                        fields.Add(fieldname);
                }
            }
            // This gives "Select tblKenZiAufGw.KenZi_ID, tblKenZiAufGw.AufGw_ID,
            // tblKenZiAufGw.AlternativName, tblKenZiAufGw.FldTy_ID". The FROM clause below has no
            // WHERE, so all rows are returned.
            sqlString = "Select tblKenZiAufGw." + String.Join(", tblKenZiAufGw.", fields);
            sqlString = sqlString ?? "";
            sqlString += " from tblKenZiAufGw ";
            sqlString = sqlString ?? "";
            return sqlString;
        }


        /// <summary>
        /// Builds the same column list and FROM clause as fktGetSqlQuery, so both methods return
        /// identical text for this table.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlString = "";
            DataSet dsDefTabType = fktGetTableDef();
            List<string> fields = new List<string> { "*" };
            if (dsDefTabType.Tables.Contains("Col"))
            {
                fields = new List<string>();
                for (int iCol = 0; iCol < dsDefTabType.Tables["Col"].Rows.Count; iCol++)
                {
                    string fieldname = dsDefTabType.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!fields.Contains(fieldname))
                        fields.Add(fieldname);
                }
            }
            sqlString = "Select tblKenZiAufGw." + String.Join(", tblKenZiAufGw.", fields);
            sqlString = sqlString ?? "";
            sqlString += " from tblKenZiAufGw ";
            sqlString = sqlString ?? "";
            return sqlString;
        }

        /// <summary>
        /// Creates and fills a new definition on each call. Both query methods take their column
        /// order from the order of the Col rows added here.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsDefTabType = new zClassDsEmptyTableDef();
            DataRow drTable = dsDefTabType.Tables["Tab"].NewRow();                                    
            drTable["TableName"] = "tblKenZiAufGw";
            dsDefTabType.Tables["Tab"].Rows.Add(drTable);                                      
            DataRow dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "KenZi_ID";
            // KenZi_ID and AufGw_ID both carry PKname PK_tblKenZiAufGw and together form one
            // composite key, so a given KenZi_ID can appear only once per AufGw_ID.
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblKenZiAufGw";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "AufGw_ID";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblKenZiAufGw";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "AlternativName";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 50;
            dr["isNullable"] = "True";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "FldTy_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "TRUE";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
                                    // Both key columns are also foreign keys, to tblAuftrGwerk and
                                    // tblKenZi. The nullable FldTy_ID references tblFoldrTypen,
                                    // and under SQL foreign-key rules a NULL there needs no
                                    // matching row.
                                    DataRow drRef = dsDefTabType.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblKenZiAufGw_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dsDefTabType.Tables["Ref"].Rows.Add(drRef);
            drRef = dsDefTabType.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblKenZiAufGw_tblKenZi";
            drRef["ColumnName"] = "KenZi_ID";
            drRef["RefTableName"] = "tblKenZi";
            drRef["RefColumnName"] = "ID_KenZi";
            dsDefTabType.Tables["Ref"].Rows.Add(drRef);
            drRef = dsDefTabType.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblKenZiAufGw_tblFoldrTypen";
            drRef["ColumnName"] = "FldTy_ID";
            drRef["RefTableName"] = "tblFoldrTypen";
            drRef["RefColumnName"] = "ID_FldTy";
            dsDefTabType.Tables["Ref"].Rows.Add(drRef);

                        return dsDefTabType;
        }   
        /// <summary>
        /// This list holds the three tables referenced by the foreign keys of the definition.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk", "tblKenZi", "tblFoldrTypen" };

        /// <summary>
        /// Holds a parameter name in SQL Server's @ syntax, with the same value as in the other
        /// table classes.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Both fields are null here, so any code that reads them must handle null.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;        
    }
}
