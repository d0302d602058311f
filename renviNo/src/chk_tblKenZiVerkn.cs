/*
 * Describes the tblKenZiVerkn table as data and builds a SELECT from it. Each row holds two
 * tblKenZi keys, KenZi_ID_1 and KenZi_ID_2. It is identified by its own auto-increment key
 * ID_KeVer rather than by that pair. Both query methods rebuild the definition on each call and
 * return the same unfiltered column list, in the Col order KenZi_ID_1, KenZi_ID_2, ID_KeVer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblKenZiVerkn
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlString = "";
            DataSet dsDefTabType = fktGetTableDef();
            // Stays "*" only when the definition has no Col table. Otherwise it is rebuilt from
            // the ColumnName values, with duplicates skipped.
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
            // This gives "Select tblKenZiVerkn.KenZi_ID_1, tblKenZiVerkn.KenZi_ID_2,
            // tblKenZiVerkn.ID_KeVer from tblKenZiVerkn ". The key comes last because its Col row
            // is added last.
            sqlString = "Select tblKenZiVerkn." + String.Join(", tblKenZiVerkn.", fields);
            sqlString = sqlString ?? "";
            sqlString += " from tblKenZiVerkn ";
            sqlString = sqlString ?? "";
            return sqlString;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery for this table.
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
            sqlString = "Select tblKenZiVerkn." + String.Join(", tblKenZiVerkn.", fields);
            sqlString = sqlString ?? "";
            sqlString += " from tblKenZiVerkn ";
            sqlString = sqlString ?? "";
            return sqlString;
        }

        /// <summary>
        /// Creates and fills a new definition on each call. The Tab row is added before its
        /// ID_Tables is copied into each Col and Ref row.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsDefTabType = new zClassDsEmptyTableDef();
            DataRow drTable = dsDefTabType.Tables["Tab"].NewRow();                                    
            drTable["TableName"] = "tblKenZiVerkn";
            dsDefTabType.Tables["Tab"].Rows.Add(drTable);                                      
            DataRow dr = dsDefTabType.Tables["Col"].NewRow();
            // Neither link column is part of the key, and the definition holds no unique
            // constraint on the pair of link columns.
            dr["ColumnName"] = "KenZi_ID_1";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "KenZi_ID_2";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_KeVer";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblKenZiVerkn";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            // Numbering starts at 98000000 with step 1, so the first rows get 98000000, 98000001,
            // 98000002.
            dr["AutoIncStart"] = 98000000;
            dr["AutoInc"] = 1;
            dsDefTabType.Tables["Col"].Rows.Add(dr);
                                    // Both foreign keys point to tblKenZi.ID_KenZi, so their
                                    // constraint names must differ; the second one carries the
                                    // trailing 1.
                                    DataRow drRef = dsDefTabType.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblKenZiVerkn_tblKenZi";
            drRef["ColumnName"] = "KenZi_ID_1";
            drRef["RefTableName"] = "tblKenZi";
            drRef["RefColumnName"] = "ID_KenZi";
            dsDefTabType.Tables["Ref"].Rows.Add(drRef);
            drRef = dsDefTabType.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblKenZiVerkn_tblKenZi1";
            drRef["ColumnName"] = "KenZi_ID_2";
            drRef["RefTableName"] = "tblKenZi";
            drRef["RefColumnName"] = "ID_KenZi";
            dsDefTabType.Tables["Ref"].Rows.Add(drRef);

                        return dsDefTabType;
        }   
        /// <summary>
        /// Holds tblKenZi once, even though both Ref rows reference it.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblKenZi" };

        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;        
    }
}
