/*
 * Describes the tblStatuExter table and derives a SELECT listing its columns. fktGetTableDef
 * builds a new definition with an auto-increment key, two required foreign keys, a Unicode text
 * column and a rowguid with a default expression. The query builders rebuild it on each call and
 * emit one "tblStatuExter."-qualified entry per distinct column name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblStatuExter
    {
        #region public Methods

        /// <summary>
        /// Yields "Select tblStatuExter.ID_StaEx, tblStatuExter.Statu_ID, tblStatuExter.Firma_ID,
        /// tblStatuExter.Bezeichnung, tblStatuExter.rowguid from tblStatuExter ".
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

            _rCode = "Select tblStatuExter." + string.Join(", tblStatuExter.", lstCol);
            _rCode = _rCode ?? "";
            _rCode += " from tblStatuExter ";
            _rCode = _rCode ?? "";
            return _rCode;
        }

        /// <summary>
        /// Matches fktGetSqlQuery's output exactly.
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

            _rCode = "Select tblStatuExter." + string.Join(", tblStatuExter.", lstCol);
            _rCode = _rCode ?? "";
            _rCode += " from tblStatuExter ";
            _rCode = _rCode ?? "";
            return _rCode;
        }

        public static DataSet fktGetTableDef()
        {
            DataSet dsTable = new zClassDsEmptyTableDef();
            DataRow drTable = dsTable.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblStatuExter";
            dsTable.Tables["Tab"].Rows.Add(drTable);
            DataRow drCol = dsTable.Tables["Col"].NewRow();
            // ID_StaEx is marked as an auto-increment starting at 90000000 with step 1, under
            // PK_tblStatuExter.
            drCol["ColumnName"] = "ID_StaEx"; drCol["isPK"] = "True"; drCol["PKname"] = "PK_tblStatuExter"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "False"; drCol["AutoIncStart"] = 90000000; drCol["AutoInc"] = 1;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            // Statu_ID and Firma_ID are both NOT NULL foreign keys, so each row of this table
            // needs a tblStatu row and a tblFirma row.
            drCol["ColumnName"] = "Statu_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "False"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Firma_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "False"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            // Bezeichnung is NVARCHAR with length 50 and nullable, whereas the column of the same
            // name in tblStatu is a NOT NULL VARCHAR.
            drCol["ColumnName"] = "Bezeichnung"; drCol["ColumnType"] = "NVARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 50; drCol["isNullable"] = "True"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            // rowguid is required, and its DefaultValue stores the text (newsequentialid()).
            drCol["ColumnName"] = "rowguid"; drCol["ColumnType"] = "UNIQUEIDENTIFIER"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "False"; drCol["DefaultValue"] = "(newsequentialid())";
            dsTable.Tables["Col"].Rows.Add(drCol);
            // Firma_ID points to tblFirma.ID_Firma and Statu_ID to tblStatu.ID_Statu, in that
            // order, matching the list below.
            DataRow drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = "FK_tblStatuExter_tblFirma"; drRef["ColumnName"] = "Firma_ID"; drRef["RefTableName"] = "tblFirma"; drRef["RefColumnName"] = "ID_Firma";
            dsTable.Tables["Ref"].Rows.Add(drRef);
            drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = "FK_tblStatuExter_tblStatu"; drRef["ColumnName"] = "Statu_ID"; drRef["RefTableName"] = "tblStatu"; drRef["RefColumnName"] = "ID_Statu";
            dsTable.Tables["Ref"].Rows.Add(drRef);
            return dsTable;
        }

        #endregion public Methods

        #region Global Variables

        /// <summary>
        /// Holds the two referenced table names as a separate literal; it is not read from the Ref
        /// rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblFirma", "tblStatu" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        #endregion Global Variables
    }
}
