/*
 * Describes tblCnfigCnect, a table with an auto-incrementing INT key and four further columns, and
 * builds a SELECT from that description. Unlike a table with foreign keys, its fktGetTableDef adds
 * a Tab row and Col rows but no Ref rows. Both query builders call fktGetTableDef, collect the
 * ColumnName values in row order and prefix each with the table name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblCnfigCnect
    {
        /// <summary>
        /// Returns "Select tblCnfigCnect.ID_CfgCo, tblCnfigCnect.ConnID, tblCnfigCnect.Zähler,
        /// tblCnfigCnect.ClientPC, tblCnfigCnect.ClientUser from tblCnfigCnect " with no WHERE
        /// clause. The non-ASCII column name Zähler is inserted as is, without brackets.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();
            List<string> sListColumnNames = new List<string>() { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                sListColumnNames = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate names are skipped, so each column appears once, in first-seen
                    // order.
                    if (!sListColumnNames.Contains(sColName)) sListColumnNames.Add(sColName);
                }
            }

            sSqlQuery = "Select tblCnfigCnect." + string.Join(", tblCnfigCnect.", sListColumnNames);

            sSqlQuery += " from tblCnfigCnect ";

            
            return sSqlQuery;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery by identical steps.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();
            List<string> sListColumnNames = new List<string>() { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                sListColumnNames = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!sListColumnNames.Contains(sColName)) sListColumnNames.Add(sColName);
                }
            }

            sSqlQuery = "Select tblCnfigCnect." + string.Join(", tblCnfigCnect.", sListColumnNames);

            sSqlQuery += " from tblCnfigCnect ";

            
            return sSqlQuery;
        }


        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            
            //Erstelle Tabellenvorlage für Tabelle tblCnfigCnect
            DataRow drEditTabDef = ds.Tables["Tab"].NewRow();
            drEditTabDef["TableName"] = "tblCnfigCnect";
            ds.Tables["Tab"].Rows.Add(drEditTabDef);

            //Column ID_CfgCo
            DataRow drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "ID_CfgCo";
            // The boolean-like flags in this definition are assigned as "True"/"False" strings, in
            // that letter case.
            drEditColDef["isPK"] = "True";
            drEditColDef["PKname"] = "PK_tblCnfigCnect";
            drEditColDef["ColumnType"] = "INT";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 10;
            drEditColDef["isNullable"] = "False";
            // AutoIncStart 1 and AutoInc 1 set the key counter to start at 1 and step by 1.
            drEditColDef["AutoIncStart"] = 1;
            drEditColDef["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column ConnID
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "ConnID";
            drEditColDef["ColumnType"] = "VARCHAR";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            // ConnID is the widest column here, at up to 1000 characters, and is required.
            drEditColDef["ColumnLength"] = 1000;
            drEditColDef["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column Zähler
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "Zähler";
            drEditColDef["ColumnType"] = "INT";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 10;
            drEditColDef["isNullable"] = "False";
            // DefaultValue is stored as the text "((0))", the parenthesized expression form of a
            // default of 0, so Zähler is 0 when no value is given.
            drEditColDef["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column ClientPC
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "ClientPC";
            drEditColDef["ColumnType"] = "VARCHAR";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 100;
            // ClientPC and ClientUser are both limited to 100 characters and may be NULL.
            drEditColDef["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column ClientUser
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "ClientUser";
            drEditColDef["ColumnType"] = "VARCHAR";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 100;
            drEditColDef["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drEditColDef);
           
            // The returned DataSet holds one Tab row and five Col rows; its Ref table stays as the
            // empty template leaves it.
            return ds;
        }


        /// <summary>
        /// This list holds one entry, while fktGetTableDef defines no foreign keys for this table.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {
            "",
        };

        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Both description fields are null for this table.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
