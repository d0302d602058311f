/*
 * Builds the read query for tblProje and describes that table's thirteen columns as a DataSet. The
 * SELECT lists every column from fktGetTableDef with the tblProje. prefix and sorts by ProjektNr.
 * No filter is ever added, so every project row is read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblProje
    {
        /// <summary>
        /// Ignores addAufGwWhere and param, so every project row is returned whatever the caller
        /// passes. The resulting text is identical to that of fktGetAlternateSqlQuery.
        /// </summary>
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSQl = "";

            DataSet dsTableDef = fktGetTableDef();
            // This default yields tblProje.* only when the definition has no Col table.
            List<string> listColumnsFin = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                listColumnsFin = new List<string> { };
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string key = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (listColumnsFin.Contains(key) == false) { listColumnsFin.Add(key); }
                }
            }

            strSQl = "Select tblProje." + String.Join(", tblProje.", listColumnsFin);
            strSQl = (strSQl ?? "");
            strSQl += " from tblProje ";
            // ProjektNr is a nullable varchar, so in SQL Server's ascending order rows without a
            // number come first and numbers compare as text, with '100' before '20'.
            strSQl += " order by ProjektNr ";
            return strSQl;
        }

        /// <summary>
        /// Returns the same query as fktGetSqlQuery, and both parameters are ignored here as well.
        /// </summary>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSQl = "";

            DataSet dsTableDef = fktGetTableDef();
            List<string> listColumnsFin = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                listColumnsFin = new List<string> { };
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string key = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (listColumnsFin.Contains(key) == false) { listColumnsFin.Add(key); }
                }
            }

            strSQl = "Select tblProje." + String.Join(", tblProje.", listColumnsFin);
            strSQl = (strSQl ?? "");
            strSQl += " from tblProje ";
            strSQl += " order by ProjektNr ";
            return strSQl;
        }

        /// <summary>
        /// Describes tblProje with one Tab row and one Col row per column, each tied to the Tab row
        /// through its ID_Tables. No Ref rows are added, so the definition describes no foreign
        /// keys.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            DataRow dr;
            dr = dsTableDef.Tables["Tab"].NewRow();
            dr["TableName"] = "tblProje";
            dsTableDef.Tables["Tab"].Rows.Add(dr);
            DataRow drInTab = dr;

            DataRow dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            // This is the primary key, with auto-increment start 10000000 and step 1.
            dc["ColumnName"] = "ID_Proje";
            dc["isPK"] = "True";
            dc["PKname"] = "PK_tblProje";
            dc["ColumnType"] = "INT";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 10;
            dc["isNullable"] = "False";
            dc["AutoIncStart"] = 10000000;
            dc["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(dc);
            DataRow drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "ProjektNr";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "Bezeichnung";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "Status";
            dc["ColumnType"] = "TINYINT";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 0;
            dc["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "ProjektleiterIntern";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 50;
            dc["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "Start";
            dc["ColumnType"] = "DATE";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 0;
            dc["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "Ende";
            dc["ColumnType"] = "DATE";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 0;
            dc["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            // rowguid is non-nullable with newsequentialid() as its default expression, so the
            // database fills it when an insert leaves it out.
            dc["ColumnName"] = "rowguid";
            dc["ColumnType"] = "UNIQUEIDENTIFIER";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 0;
            dc["isNullable"] = "False";
            dc["DefaultValue"] = "(newsequentialid())";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "IndexIntern";
            dc["ColumnType"] = "INT";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 10;
            dc["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "EloAr_ID";
            dc["ColumnType"] = "INT";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 10;
            dc["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "DccAnLen";
            dc["ColumnType"] = "TINYINT";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 0;
            dc["isNullable"] = "True";
            // DefaultValue stores the SQL default expression as text: 2 here and 6 for
            // DccPgCounter.
            dc["DefaultValue"] = "((2))";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "DccPgCounter";
            dc["ColumnType"] = "TINYINT";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 0;
            dc["isNullable"] = "True";
            dc["DefaultValue"] = "((6))";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            // url is non-nullable and has no DefaultValue, so an insert built from this definition
            // has to supply it.
            dc["ColumnName"] = "url";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 200;
            dc["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            return dsTableDef;
        }
        public static List<string> eeListReferenceTables = new List<string> { "" };
        /// <summary>
        /// Kept alongside the other tables' fields, although this class's own queries never insert
        /// the placeholder.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
