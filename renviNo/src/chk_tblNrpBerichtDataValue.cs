/*
 * Describes the tblNrpBerichtDataValue table as rows in a zClassDsEmptyTableDef data set and
 * builds a SELECT for it from that description. fktGetTableDef fills one Tab row, six Col rows and
 * two Ref rows. Each query builder calls it anew, takes the column names from Col, and left-joins
 * tblNrpBerichtData and then tblNrpBericht.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace renviNo
{
    public static class chk_tblNrpBerichtDataValue
    {
        /// <summary>
        /// Holds only tblNrpBerichtData, the target of BerichtData_ID; the tblPerso target of
        /// Perso_ID is not listed.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblNrpBerichtData"};

        /// <summary>
        /// Returns SQL text only; nothing is run. With addAufGwWhere true, which is the default,
        /// the text ends in a where clause naming the parameter held in eeAufGwPlaceholder, so
        /// whoever executes it must bind a value under that name.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlquery = "";
            System.Data.DataSet dsTableDef = chk_tblNrpBerichtDataValue.fktGetTableDef();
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
            // With the six defined columns this yields Select tblNrpBerichtDataValue.ID_DataValue,
            // tblNrpBerichtDataValue.BerichtData_ID and so on through Perso_ID. The prefix keeps
            // these apart from any same-named column of the joined tables.
            sqlquery = "Select tblNrpBerichtDataValue." + string.Join(", tblNrpBerichtDataValue.", xtlCols); // all columns automatically generated
            sqlquery += " from tblNrpBerichtDataValue ";
            // BerichtData_ID is never null by the definition. Even so, the left outer join still
            // keeps a value row that has no matching tblNrpBerichtData row, filling that row's
            // joined columns with null.
            sqlquery += " left outer join tblNrpBerichtData on ID_BerichtData = BerichtData_ID ";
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
            System.Data.DataSet dsTableDef = chk_tblNrpBerichtDataValue.fktGetTableDef();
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
            sqlquery = "Select tblNrpBerichtDataValue." + string.Join(", tblNrpBerichtDataValue.", xtlCols); // all columns automatically generated
            sqlquery += " from tblNrpBerichtDataValue ";
            sqlquery += " left outer join tblNrpBerichtData on ID_BerichtData = BerichtData_ID ";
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
        /// cl_tblNrpBerichtDataValue fktGetTableDef();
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
            drTable = dsTableDef.Tables["Tab"].NewRow(); drTable["TableName"] = "tblNrpBerichtDataValue"; dsTableDef.Tables["Tab"].Rows.Add(drTable);

            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "ID_DataValue"; drCol["isPK"] = ("TRUE"); drCol["PKname"] = ("PK_tblNrpBerichtDataValue"); drCol["ColumnType"] = ("UNIQUEIDENTIFIER"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (0); drCol["isNullable"] = ("FALSE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            // Apart from the key, BerichtData_ID is the only column marked not nullable.
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "BerichtData_ID"; drCol["ColumnType"] = ("UNIQUEIDENTIFIER"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (0); drCol["isNullable"] = ("FALSE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "Entry_ID"; drCol["ColumnType"] = ("UNIQUEIDENTIFIER"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (0); drCol["isNullable"] = ("TRUE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "Daten"; drCol["ColumnType"] = ("VARCHAR"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (-1); drCol["isNullable"] = ("TRUE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "Datum"; drCol["ColumnType"] = ("SMALLDATETIME"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (0); drCol["isNullable"] = ("TRUE"); dsTableDef.Tables["Col"].Rows.Add(drCol);
            drCol = dsTableDef.Tables["Col"].NewRow(); drCol["ColumnName"] = "Perso_ID"; drCol["ColumnType"] = ("INT"); drCol["Tables_ID"] = drTable["ID_Tables"]; drCol["ColumnLength"] = (10); drCol["isNullable"] = ("TRUE"); dsTableDef.Tables["Col"].Rows.Add(drCol);


            // One Ref row per foreign key, pairing a local column with its target table and
            // column.
            drRef = dsTableDef.Tables["Ref"].NewRow(); drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = ("FK_tblNrpBerichtData_tblNrpBerichtDataValue"); drRef["ColumnName"] = ("BerichtData_ID"); drRef["RefTableName"] = ("tblNrpBerichtData"); drRef["RefColumnName"] = ("ID_BerichtData"); dsTableDef.Tables["Ref"].Rows.Add(drRef);
            drRef = dsTableDef.Tables["Ref"].NewRow(); drRef["Tables_ID"] = drTable["ID_Tables"]; drRef["ConstraintName"] = ("FK__tblNrpBer__Perso__2C8C2A7B"); drRef["ColumnName"] = ("Perso_ID"); drRef["RefTableName"] = ("tblPerso"); drRef["RefColumnName"] = ("ID_Perso"); dsTableDef.Tables["Ref"].Rows.Add(drRef);

            return dsTableDef;
        }

        

    }
}
