/*
 * Describes the tblKenZiVerAw table as data and builds a SELECT from it. fktGetTableDef builds
 * eight columns, an auto-increment INT key and five foreign keys. Both query methods rebuild that
 * definition on each call and return the same unfiltered column list. Firma_ID, KenZi_ID and
 * Perso_ID are required. The two SMALLDATETIME columns, AufGw_ID and EloTp_ID may be NULL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblKenZiVerAw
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
            // With the eight Col rows this gives "Select tblKenZiVerAw.ID_KVeAw,
            // tblKenZiVerAw.Firma_ID, ..., tblKenZiVerAw.EloTp_ID", in Col row order.
            sqlString = "Select tblKenZiVerAw." + String.Join(", tblKenZiVerAw.", fields);
            sqlString = sqlString ?? "";
            sqlString += " from tblKenZiVerAw ";
            sqlString = sqlString ?? "";
            return sqlString;
        }


        /// <summary>
        /// Produces the same text as fktGetSqlQuery, since both read the same definition and add
        /// only the FROM clause.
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
            sqlString = "Select tblKenZiVerAw." + String.Join(", tblKenZiVerAw.", fields);
            sqlString = sqlString ?? "";
            sqlString += " from tblKenZiVerAw ";
            sqlString = sqlString ?? "";
            return sqlString;
        }

        /// <summary>
        /// Creates and fills a new definition on each call. The Tab row is added first, and its
        /// ID_Tables value is copied into every Col and Ref row as Tables_ID.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsDefTabType = new zClassDsEmptyTableDef();
            DataRow drTable = dsDefTabType.Tables["Tab"].NewRow();                                    
            drTable["TableName"] = "tblKenZiVerAw";
            dsDefTabType.Tables["Tab"].Rows.Add(drTable);                                      
            DataRow dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_KVeAw";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblKenZiVerAw";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            // AutoIncStart 1 and AutoInc 1 mean the first generated key is 1, then 2, 3 and so on.
            // ID_KVeAw is the only column here with these settings.
            dr["AutoIncStart"] = 1;
            dr["AutoInc"] = 1;
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "Firma_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 10;
            // Firma_ID is NOT NULL, so every row must name a tblFirma entry through the foreign
            // key defined below.
            dr["isNullable"] = "False";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "KenZi_ID";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "Perso_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "GültigVon";
            // SMALLDATETIME is a fixed-size SQL Server type with minute precision, so ColumnLength
            // is 0 as for the other fixed-size types.
            dr["ColumnType"] = "SMALLDATETIME";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "GültigBis";
            dr["ColumnType"] = "SMALLDATETIME";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "AufGw_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 10;
            // AufGw_ID is nullable here, unlike in tblKenZiAufGw where it is part of the key. A
            // non-NULL value must still exist in tblAuftrGwerk, because of the foreign key below.
            dr["isNullable"] = "True";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
            dr = dsDefTabType.Tables["Col"].NewRow();
            dr["ColumnName"] = "EloTp_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";
            dsDefTabType.Tables["Col"].Rows.Add(dr);
                                    // The five Ref rows cover the four INT and VARCHAR link
                                    // columns plus EloTp_ID. Their referenced tables appear in
                                    // eeListReferenceTables in the same order.
                                    DataRow drRef = dsDefTabType.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblKenZiVerAw_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dsDefTabType.Tables["Ref"].Rows.Add(drRef);
            drRef = dsDefTabType.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblKenZiVerAw_tblEloDcTmpla";
            drRef["ColumnName"] = "EloTp_ID";
            drRef["RefTableName"] = "tblEloDcTmpla";
            drRef["RefColumnName"] = "ID_EloTp";
            dsDefTabType.Tables["Ref"].Rows.Add(drRef);
            drRef = dsDefTabType.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblKenZiVerAw_tblFirma";
            drRef["ColumnName"] = "Firma_ID";
            drRef["RefTableName"] = "tblFirma";
            drRef["RefColumnName"] = "ID_Firma";
            dsDefTabType.Tables["Ref"].Rows.Add(drRef);
            drRef = dsDefTabType.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblKenZiVerAw_tblKenZi";
            drRef["ColumnName"] = "KenZi_ID";
            drRef["RefTableName"] = "tblKenZi";
            drRef["RefColumnName"] = "ID_KenZi";
            dsDefTabType.Tables["Ref"].Rows.Add(drRef);
            drRef = dsDefTabType.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblKenZiVerAw_tblPerso";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsDefTabType.Tables["Ref"].Rows.Add(drRef);

                        return dsDefTabType;
        }   
        /// <summary>
        /// Each referenced table appears once, matching the RefTableName values of the five Ref
        /// rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk", "tblEloDcTmpla", "tblFirma", "tblKenZi", "tblPerso" };

        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;        
    }
}
