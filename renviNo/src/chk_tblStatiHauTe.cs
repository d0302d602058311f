/*
 * Describes the link table tblStatiHauTe and derives a SELECT over its columns. fktGetTableDef
 * builds a new definition with two key columns and two foreign keys. The query builders rebuild
 * that definition on each call and join its column names, prefixed with the table name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblStatiHauTe
    {
        #region public Methods

        /// <summary>
        /// With this definition it returns "Select tblStatiHauTe.Stati_ID, tblStatiHauTe.HauTe_ID
        /// from tblStatiHauTe ".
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

            _rCode = "Select tblStatiHauTe." + string.Join(", tblStatiHauTe.", lstCol);
            _rCode = _rCode ?? "";
            _rCode += " from tblStatiHauTe ";
            _rCode = _rCode ?? "";
            return _rCode;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery, by identical steps.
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

            _rCode = "Select tblStatiHauTe." + string.Join(", tblStatiHauTe.", lstCol);
            _rCode = _rCode ?? "";
            _rCode += " from tblStatiHauTe ";
            _rCode = _rCode ?? "";
            return _rCode;
        }

        public static DataSet fktGetTableDef()
        {
            DataSet dsTable = new zClassDsEmptyTableDef();
            DataRow drTable = dsTable.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblStatiHauTe";
            dsTable.Tables["Tab"].Rows.Add(drTable);
            DataRow drCol = dsTable.Tables["Col"].NewRow();
            // Both Col rows carry isPK "True" and the same PKname, so PK_tblStatiHauTe spans
            // Stati_ID and HauTe_ID together. Neither has auto-increment settings, so both key
            // values come from the referenced tables.
            drCol["ColumnName"] = "Stati_ID"; drCol["isPK"] = "True"; drCol["PKname"] = "PK_tblStatiHauTe"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "False"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "HauTe_ID"; drCol["isPK"] = "True"; drCol["PKname"] = "PK_tblStatiHauTe"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "False"; ;
            dsTable.Tables["Col"].Rows.Add(drCol);
            // Each key column is also a foreign key: HauTe_ID to tblHauTe.ID_HauTe, Stati_ID to
            // tblStati.ID_Stati.
            DataRow drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = "FK_tblStatiHauTe_tblHauTe"; drRef["ColumnName"] = "HauTe_ID"; drRef["RefTableName"] = "tblHauTe"; drRef["RefColumnName"] = "ID_HauTe";
            dsTable.Tables["Ref"].Rows.Add(drRef);
            drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = "FK_tblStatiHauTe_tblStati"; drRef["ColumnName"] = "Stati_ID"; drRef["RefTableName"] = "tblStati"; drRef["RefColumnName"] = "ID_Stati";
            dsTable.Tables["Ref"].Rows.Add(drRef);
            return dsTable;
        }

        #endregion public Methods

        #region Global Variables

        /// <summary>
        /// Lists the same two tables, in the same order, as the Ref rows; it is kept separately
        /// from them.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblHauTe", "tblStati" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        #endregion Global Variables
    }
}
