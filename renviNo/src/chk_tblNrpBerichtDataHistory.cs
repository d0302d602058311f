/*
 * Describes the tblNrpBerichtDataHistory table as rows in a zClassDsEmptyTableDef data set and
 * builds a SELECT for it from that description. fktGetTableDef fills one Tab row, seven Col rows
 * and three Ref rows. Each query builder calls it anew, takes the column names from Col, and
 * chains left outer joins through tblNrpBerichtDataValue and tblNrpBerichtData to tblNrpBericht.
 * Both builders read the static eeAufGwPlaceholder at the time they are called.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace renviNo
{
    public static class chk_tblNrpBerichtDataHistory
    {
        /// <summary>
        /// Holds only tblNrpBerichtDataValue, the target of the DataValue_ID reference; the
        /// tblNrpBerichtData and tblPerso targets declared in fktGetTableDef are not listed here.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblNrpBerichtDataValue"};

        /// <summary>
        /// Returns SQL text only; nothing is run. With addAufGwWhere true, which is the default,
        /// the text ends in a where clause naming the parameter held in eeAufGwPlaceholder, so
        /// whoever executes it must bind a value under that name.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlquery = "";
            System.Data.DataSet dsTableDef = chk_tblNrpBerichtDataHistory.fktGetTableDef();
            // Stays as the single entry * only when the definition has no Col table; otherwise it
            // is rebuilt from Col, skipping a repeated name so no column is selected twice.
            List<string> xtlCols = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                xtlCols = new List<string>();
                for (int iiCol = 0; iiCol < dsTableDef.Tables["Col"].Rows.Count; iiCol++)
                {
                    string xCol = dsTableDef.Tables["Col"].Rows[iiCol]["ColumnName"].ToString();
                    if (!xtlCols.Contains(xCol)) xtlCols.Add(xCol);
                }
            }
            // The prefix on every column matters because Datum and BerichtData_ID also exist in
            // tblNrpBerichtDataValue. With the seven defined columns the text reads Select
            // tblNrpBerichtDataHistory.ID_DataHistory, tblNrpBerichtDataHistory.DataValue_ID and
            // so on through Urprungsdaten.
            sqlquery = "Select tblNrpBerichtDataHistory." + string.Join(", tblNrpBerichtDataHistory.", xtlCols); // all columns automatically generated
            sqlquery += " from tblNrpBerichtDataHistory ";
            // A left outer join keeps history rows whose DataValue_ID is null or unmatched.
            // ID_DataValue is the primary key of tblNrpBerichtDataValue, so each history row meets
            // at most one value row.
            sqlquery += " left outer join tblNrpBerichtDataValue on ID_DataValue = DataValue_ID ";
            // BerichtData_ID is qualified because the history table has a column of the same name.
            // The join follows the value row's BerichtData_ID, not the history row's own.
            sqlquery += " left outer join tblNrpBerichtData on ID_BerichtData = tblNrpBerichtDataValue.BerichtData_ID ";
            sqlquery += " left outer join tblNrpBericht on ID_Bericht = Bericht_ID ";
            if (addAufGwWhere) sqlquery = sqlquery + " where AufGw_ID = " + eeAufGwPlaceholder;
            return sqlquery;
        }


        /// <summary>
        /// Builds the same text as fktGetSqlQuery for the same addAufGwWhere value.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlquery = "";
            System.Data.DataSet dsTableDef = chk_tblNrpBerichtDataHistory.fktGetTableDef();
            List<string> xtlCols = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                xtlCols = new List<string>();
                for (int iiCol = 0; iiCol < dsTableDef.Tables["Col"].Rows.Count; iiCol++)
                {
                    string xCol = dsTableDef.Tables["Col"].Rows[iiCol]["ColumnName"].ToString();
                    if (!xtlCols.Contains(xCol)) xtlCols.Add(xCol);
                }
            }
            sqlquery = "Select tblNrpBerichtDataHistory." + string.Join(", tblNrpBerichtDataHistory.", xtlCols); // all columns automatically generated
            sqlquery += " from tblNrpBerichtDataHistory ";
            sqlquery += " left outer join tblNrpBerichtDataValue on ID_DataValue = DataValue_ID ";
            sqlquery += " left outer join tblNrpBerichtData on ID_BerichtData = tblNrpBerichtDataValue.BerichtData_ID ";
            sqlquery += " left outer join tblNrpBericht on ID_Bericht = Bericht_ID ";
            if (addAufGwWhere) sqlquery = sqlquery + " where AufGw_ID = " + eeAufGwPlaceholder;
            return sqlquery;
        }

        /// <summary>
        /// Public and writable: assigning a new value changes the parameter name that both builders
        /// emit on their next call.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;





        /// <summary>
        /// cl_tblNrpBerichtDataHistory fktGetTableDef();
        /// </summary>
        /// <returns> dsTableDef </returns>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet dsTableDef = new zClassDsEmptyTableDef();
            DataRow drTable;
            DataRow drCol;
            DataRow drRef;

            // The Tab row is added first so that every Col and Ref row can copy its ID_Tables into
            // Tables_ID and point back to it.
            drTable = dsTableDef.Tables["Tab"].NewRow(); drTable["TableName"] = "tblNrpBerichtDataHistory"; dsTableDef.Tables["Tab"].Rows.Add(drTable);

            // Only the key column sets isPK and PKname. Flags are stored as the strings TRUE and
            // FALSE, not as booleans.
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "ID_DataHistory"; drCol["isPK"] = ("TRUE"); drCol["PKname"] = ("PK_tblNrpBerichtDataHistory"); drCol["ColumnType"] = ("UNIQUEIDENTIFIER"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (0); drCol["isNullable"] = ("FALSE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "DataValue_ID"; drCol["ColumnType"] = ("UNIQUEIDENTIFIER"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (0); drCol["isNullable"] = ("TRUE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "BerichtData_ID"; drCol["ColumnType"] = ("UNIQUEIDENTIFIER"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (0); drCol["isNullable"] = ("TRUE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "Datum"; drCol["ColumnType"] = ("SMALLDATETIME"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (0); drCol["isNullable"] = ("TRUE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "Datum_Ursprung"; drCol["ColumnType"] = ("SMALLDATETIME"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (0); drCol["isNullable"] = ("TRUE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "Perso_ID_Ursprung"; drCol["ColumnType"] = ("INT"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (10); drCol["isNullable"] = ("TRUE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "Urprungsdaten"; drCol["ColumnType"] = ("VARCHAR"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (-1); drCol["isNullable"] = ("TRUE"); dsTableDef.Tables["Col"].Rows.Add(drCol);


            // One Ref row per foreign key, pairing a local column with its target table and
            // column.
            drRef = dsTableDef.Tables["Ref"].NewRow(); drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = ("FK_tblNrpBerichtDataValue_tblNrpBerichtDataHistory"); drRef["ColumnName"] = ("DataValue_ID"); drRef["RefTableName"] = ("tblNrpBerichtDataValue"); drRef["RefColumnName"] = ("ID_DataValue"); dsTableDef.Tables["Ref"].Rows.Add(drRef);
            drRef = dsTableDef.Tables["Ref"].NewRow(); drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = ("FK__tblNrpBer__Beric__2AA3E209"); drRef["ColumnName"] = ("BerichtData_ID"); drRef["RefTableName"] = ("tblNrpBerichtData"); drRef["RefColumnName"] = ("ID_BerichtData"); dsTableDef.Tables["Ref"].Rows.Add(drRef);
            drRef = dsTableDef.Tables["Ref"].NewRow(); drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = ("FK__tblNrpBer__Perso__2B980642"); drRef["ColumnName"] = ("Perso_ID_Ursprung"); drRef["RefTableName"] = ("tblPerso"); drRef["RefColumnName"] = ("ID_Perso"); dsTableDef.Tables["Ref"].Rows.Add(drRef);

            return dsTableDef;
        }

        

    }
}
