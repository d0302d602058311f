/*
 * Describes the tblKenZiPerso table as data and builds a SELECT from it. The definition has just
 * two columns, KenZi_ID and Perso_ID, which together form the primary key and each reference
 * another table. So each row links one tblKenZi entry to one tblPerso entry, and a given pair can
 * occur only once. Both query methods rebuild the definition on each call and return the same
 * column list over the whole table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblKenZiPerso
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
            // With the two Col rows this gives "Select tblKenZiPerso.KenZi_ID,
            // tblKenZiPerso.Perso_ID from tblKenZiPerso ", with no filter.
            sqlString = "Select tblKenZiPerso." + String.Join(", tblKenZiPerso.", fields);
            sqlString = sqlString ?? "";
            sqlString += " from tblKenZiPerso ";
            sqlString = sqlString ?? "";
            return sqlString;
        }


        /// <summary>
        /// Produces the same text as fktGetSqlQuery for this table.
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
            sqlString = "Select tblKenZiPerso." + String.Join(", tblKenZiPerso.", fields);
            sqlString = sqlString ?? "";
            sqlString += " from tblKenZiPerso ";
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
            drTable["TableName"] = "tblKenZiPerso";
            dsDefTabType.Tables["Tab"].Rows.Add(drTable);                                      
            DataRow dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "KenZi_ID";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblKenZiPerso";
            // KenZi_ID is VARCHAR(10), the same type and length as ID_KenZi in the tblKenZi
            // definition it references.
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "Perso_ID";
            // Perso_ID shares PKname PK_tblKenZiPerso with KenZi_ID, making the key composite.
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblKenZiPerso";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
                                    // Each key column is also a foreign key: KenZi_ID to
                                    // tblKenZi.ID_KenZi and Perso_ID to tblPerso.ID_Perso.
                                    DataRow drRef = dsDefTabType.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblKenZiPerso_tblKenZi";
            drRef["ColumnName"] = "KenZi_ID";
            drRef["RefTableName"] = "tblKenZi";
            drRef["RefColumnName"] = "ID_KenZi";
            dsDefTabType.Tables["Ref"].Rows.Add(drRef);
            drRef = dsDefTabType.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblKenZiPerso_tblPerso";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsDefTabType.Tables["Ref"].Rows.Add(drRef);

                        return dsDefTabType;
        }   
        /// <summary>
        /// Lists the two referenced tables in the same order as the Ref rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblKenZi", "tblPerso" };

        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;        
    }
}
