/*
 * Describes the tblKenZi table as data and builds SELECT statements from that description.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, nine Col rows and three Ref
 * rows. Both query builders call it on every call and read the Col rows back as their column list,
 * so an added or renamed Col row changes the generated SQL with no other edit. fktGetSqlQuery also
 * joins tblMaske for two display columns, while fktGetAlternateSqlQuery selects only tblKenZi's
 * own columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblKenZi
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlString = "";
            DataSet dsDefTabType = fktGetTableDef();
            // The "*" fallback is kept only when the definition has no Col table. Otherwise the
            // list is cleared and rebuilt from the ColumnName values, in Col row order.
            List<string> fields = new List<string> { "*" };
            if (dsDefTabType.Tables.Contains("Col"))
            {
                fields = new List<string>();
                for (int iCol = 0; iCol < dsDefTabType.Tables["Col"].Rows.Count; iCol++)
                {
                    string fieldname = dsDefTabType.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    // A name that is already in the list is skipped, so a column entered twice in
                    // the definition is selected once.
                    if (!fields.Contains(fieldname))
                        fields.Add(fieldname);
                }
            }
            // With the nine Col rows this gives "Select tblKenZi.ID_KenZi, tblKenZi.Bezeichnung,
            // tblKenZi.Maske_ID, ..., tblKenZi.upload".
            sqlString = "Select tblKenZi." + String.Join(", tblKenZi.", fields);
            // Bezeichnung exists in both tables, so every use is qualified. The computed KenZi
            // column joins key and text: ID_KenZi 'A1' with Bezeichnung 'Test' gives 'A1 - Test'.
            // Under SQL's null rules for +, a NULL Bezeichnung makes KenZi NULL.
            sqlString += " , ID_KenZi + ' - ' + tblKenZi.Bezeichnung as KenZi ,tblMaske.Bezeichnung as Maske ";
            sqlString += " from tblKenZi ";
            // This is an inner join, so tblKenZi rows whose Maske_ID is NULL or has no matching
            // ID_Maske are not returned.
            sqlString += " join tblMaske on ID_Maske = Maske_ID ";
            return sqlString;
        }


        /// <summary>
        /// Uses the same column list as fktGetSqlQuery, but has no join, so rows with a NULL
        /// Maske_ID are also returned.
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
            sqlString = "Select tblKenZi." + String.Join(", tblKenZi.", fields);
            sqlString = sqlString ?? "";
            sqlString += " from tblKenZi ";
            sqlString = sqlString ?? "";
            return sqlString;
        }

        /// <summary>
        /// Each call creates and fills a new definition. The Col rows are added in the order the
        /// SELECT lists them.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsDefTabType = new zClassDsEmptyTableDef();
            DataRow drTable = dsDefTabType.Tables["Tab"].NewRow();                                    
            drTable["TableName"] = "tblKenZi";
            // The Tab row is added before its ID_Tables is read. Every Col and Ref row copies that
            // value into Tables_ID to tie itself to this table.
            dsDefTabType.Tables["Tab"].Rows.Add(drTable);                                      
            DataRow dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_KenZi";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblKenZi";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "Bezeichnung";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 100;
            dr["isNullable"] = "True";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "Maske_ID";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 5;
            dr["isNullable"] = "True";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "Mgmnt_ID";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 5;
            dr["isNullable"] = "True";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "DccA1_ID";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 1;
            dr["isNullable"] = "True";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "DccA2_ID";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 2;
            dr["isNullable"] = "True";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "rowguid";
            // Fixed-size types such as UNIQUEIDENTIFIER and BIT carry ColumnLength 0. DefaultValue
            // holds the SQL default expression as text.
            dr["ColumnType"] = "UNIQUEIDENTIFIER";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "(newsequentialid())";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "HiddenGlobSearch";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            // Both BIT columns are NOT NULL, with defaults ((0)) here and ((1)) for upload. An
            // insert that omits them gets these values.
            dr["DefaultValue"] = "((0))";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "upload";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((1))";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
                                    // Each Ref row names the local column, the referenced table
                                    // and that table's key column. The three referenced tables are
                                    // the entries of eeListReferenceTables, in the same order.
                                    DataRow drRef = dsDefTabType.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblKenZi_tblDccA1";
            drRef["ColumnName"] = "DccA1_ID";
            drRef["RefTableName"] = "tblDccA1";
            drRef["RefColumnName"] = "ID_DccA1";
            dsDefTabType.Tables["Ref"].Rows.Add(drRef);
            drRef = dsDefTabType.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblKenZi_tblDccA2";
            drRef["ColumnName"] = "DccA2_ID";
            drRef["RefTableName"] = "tblDccA2";
            drRef["RefColumnName"] = "ID_DccA2";
            dsDefTabType.Tables["Ref"].Rows.Add(drRef);
            drRef = dsDefTabType.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblKenZi_tblMaske";
            drRef["ColumnName"] = "Maske_ID";
            drRef["RefTableName"] = "tblMaske";
            drRef["RefColumnName"] = "ID_Maske";
            dsDefTabType.Tables["Ref"].Rows.Add(drRef);

                        return dsDefTabType;
        }   
        public static List<string> eeListReferenceTables = new List<string> { "tblDccA1", "tblDccA2", "tblMaske" };

        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Both fields are null here, so any code that reads them must handle null.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;        
    }
}
