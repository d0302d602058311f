/*
 * Describes the tblStatu table and derives a table-qualified SELECT from it. fktGetTableDef builds
 * a new definition: eight columns, a single auto-increment key, two default expressions and two
 * foreign keys. Each query builder calls it, collects the distinct column names in insertion order
 * and joins them after "Select tblStatu.". The public static fields at the end are shared,
 * writable state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblStatu
    {
        #region public Methods

        /// <summary>
        /// Returns "Select tblStatu.ID_Statu, tblStatu.StaKa_ID, ... , tblStatu.rowguid from
        /// tblStatu ", listing the eight columns in the order they are defined below.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string _rCode = "";
            DataSet dsDef = fktGetTableDef();
            List<string> lstCol = new List<string>() { "*" };
            if (dsDef.Tables.Contains("Col"))
            {
                lstCol = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string _col = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstCol.Contains(_col))
                        lstCol.Add(_col);
                }
            }

            _rCode = "Select tblStatu." + string.Join(", tblStatu.", lstCol);
            _rCode = _rCode ?? "";
            _rCode += " from tblStatu ";
            _rCode = _rCode ?? "";
            return _rCode;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery, so both change together when the definition
        /// changes.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string _rCode = "";
            DataSet dsDef = fktGetTableDef();
            List<string> lstCol = new List<string>() { "*" };
            if (dsDef.Tables.Contains("Col"))
            {
                lstCol = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string _col = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstCol.Contains(_col))
                        lstCol.Add(_col);
                }
            }

            _rCode = "Select tblStatu." + string.Join(", tblStatu.", lstCol);
            _rCode = _rCode ?? "";
            _rCode += " from tblStatu ";
            _rCode = _rCode ?? "";
            return _rCode;
        }

        public static DataSet fktGetTableDef()
        {
            DataSet dsTable = new zClassDsEmptyTableDef();
            DataRow drTable = dsTable.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblStatu";
            dsTable.Tables["Tab"].Rows.Add(drTable);
            DataRow drCol = dsTable.Tables["Col"].NewRow();
            // The key ID_Statu is marked as an auto-increment starting at 80000000 with step 1,
            // under constraint PK_tblStatu.
            drCol["ColumnName"] = "ID_Statu"; drCol["isPK"] = "True"; drCol["PKname"] = "PK_tblStatu"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "False"; drCol["AutoIncStart"] = 80000000; drCol["AutoInc"] = 1;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            // StaKa_ID is NOT NULL, while StaFo_ID below is nullable, although both are foreign
            // keys.
            drCol["ColumnName"] = "StaKa_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "False"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Kürzel"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 50; drCol["isNullable"] = "False"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Barcode"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 50; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "StaFo_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            // For the BIT column Aktion, DefaultValue holds the expression text ((0)); because it
            // is NOT NULL, that default supplies the value when none is given.
            drCol["ColumnName"] = "Aktion"; drCol["ColumnType"] = "BIT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "False"; drCol["DefaultValue"] = "((0))";
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            // rowguid is a NOT NULL UNIQUEIDENTIFIER whose default text calls SQL Server's
            // newsequentialid(); its ColumnLength is 0 like other fixed-size types here.
            drCol["ColumnName"] = "rowguid"; drCol["ColumnType"] = "UNIQUEIDENTIFIER"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "False"; drCol["DefaultValue"] = "(newsequentialid())";
            dsTable.Tables["Col"].Rows.Add(drCol);
            // StaKa_ID points to tblStatuKateg.ID_StaKa, and StaFo_ID points to
            // tblStatuFolge.ID_StaFo.
            DataRow drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = "FK_tblStatu_tblStatuKateg"; drRef["ColumnName"] = "StaKa_ID"; drRef["RefTableName"] = "tblStatuKateg"; drRef["RefColumnName"] = "ID_StaKa";
            dsTable.Tables["Ref"].Rows.Add(drRef);
            drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = "FK_tblStatu_tblStatuFolge"; drRef["ColumnName"] = "StaFo_ID"; drRef["RefTableName"] = "tblStatuFolge"; drRef["RefColumnName"] = "ID_StaFo";
            dsTable.Tables["Ref"].Rows.Add(drRef);
            return dsTable;
        }

        #endregion public Methods

        #region Global Variables

        /// <summary>
        /// Repeats the Ref rows' target tables in their order; it is a separate literal and does
        /// not follow edits to the Ref rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblStatuKateg", "tblStatuFolge" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        #endregion Global Variables
    }
}
