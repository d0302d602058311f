/*
 * Describes the process status table tblProSt. fktGetTableDef builds its metadata DataSet with six
 * columns and one foreign key to tblAuftrGwerk. Both query builders turn the Col rows into a plain
 * select of those columns and produce identical text. That text is filtered by AufGw_ID through
 * eeAufGwPlaceholder only when addAufGwWhere is true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblProSt
    {
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk" }; // Liste der Tabellen, welche über eine FK eine Beziehung haben
        /// <summary>
        /// Unlike in the list-entry queries, this placeholder appears only inside the optional
        /// WHERE, so no parameter needs binding when addAufGwWhere is false.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwId";
        public static string eeTableNameUserDescription = "Prozessstatuus";
        public static string eeColumnDefinition = null;

        // Function returns the definition of the table:
        // - SqlQuery of the table
        // - DataSet of the table
        // - Description of the table for display
        #region define Table for readIn and wrtOut                                                       

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            #region create a query of the columns
            string sql = "";
            // The definition is rebuilt on every call, and the select list follows the order of
            // its Col rows.
            System.Data.DataSet dsMetaTable = chk_tblProSt.fktGetTableDef();
            List<string> columnNames = new List<string>() { "*" };
            if (dsMetaTable.Tables.Contains("Col"))
            {
                columnNames = new List<string>();
                for (int i = 0; i < dsMetaTable.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsMetaTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Only repeated names are skipped; no column is excluded here.
                    if (!columnNames.Contains(colName))
                        columnNames.Add(colName);
                }
            }
            #endregion
            // With the six defined columns this yields 'Select tblProSt.ID_ProSt,
            // tblProSt.AufGw_ID, ..., tblProSt.istFertig from tblProSt'.
            sql = "Select tblProSt." + string.Join(", tblProSt.", columnNames);
            sql = sql ?? "";
            sql += " from tblProSt ";

            // Without the flag, the statuses of every AufGw are returned.
            if (addAufGwWhere)
                sql = sql + " where AufGw_ID = " + eeAufGwPlaceholder;

            return sql;
        }

        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            #region create a query of the columns
            string sql = "";
            System.Data.DataSet dsMetaTable = chk_tblProSt.fktGetTableDef();
            List<string> columnNames = new List<string>() { "*" };
            if (dsMetaTable.Tables.Contains("Col"))
            {
                columnNames = new List<string>();
                for (int i = 0; i < dsMetaTable.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsMetaTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnNames.Contains(colName))
                        columnNames.Add(colName);
                }
            }
            #endregion
            // Builds the same statement as fktGetSqlQuery, step for step.
            sql = "Select tblProSt." + string.Join(", tblProSt.", columnNames);
            sql = sql ?? "";
            sql += " from tblProSt ";

            if (addAufGwWhere)
                sql = sql + " where AufGw_ID = " + eeAufGwPlaceholder;

            return sql;
        }

        public static System.Data.DataSet fktGetTableDef()
        {
            // Each call returns a new DataSet, whose Tab, Col and Ref tables are filled below.
            System.Data.DataSet dsTables = new zClassDsEmptyTableDef();


            DataRow drTable = dsTables.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblProSt";
            dsTables.Tables["Tab"].Rows.Add(drTable);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            DataRow drCol = dsTables.Tables["Col"].NewRow();
            // Primary key, counting from 1 in steps of 1.
            drCol["ColumnName"] = "ID_ProSt";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblProSt";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            dsTables.Tables["Col"].Rows.Add(drCol);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            drCol = dsTables.Tables["Col"].NewRow();
            // The owning AufGw. It cannot be null, the optional WHERE filters on it, and it is the
            // source column of the single foreign key.
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "StatusNr";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsTables.Tables["Col"].Rows.Add(drCol);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "StatusText";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Folge";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsTables.Tables["Col"].Rows.Add(drCol);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            drCol = dsTables.Tables["Col"].NewRow();
            // A BIT that cannot be null and defaults to (0). The default list-entry query reads
            // this flag from the latest status row of tblPLiSt.
            drCol["ColumnName"] = "istFertig";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dsTables.Tables["Col"].Rows.Add(drCol);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            DataRow drRef = dsTables.Tables["Ref"].NewRow();
            // This single reference row matches the one table listed in eeListReferenceTables.
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblProSt_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dsTables.Tables["Ref"].Rows.Add(drRef);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            return dsTables;
        }
        #endregion
    }
}
