/*
 * Describes tblDvConVrtrg, which pairs a tblDvCon row with a tblVrtrg row, and builds a plain
 * SELECT over its columns. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, two
 * Col rows and two Ref rows. Both query builders rebuild that definition on each call and select
 * each distinct ColumnName, qualified with the table name. They add no joins or filter, so
 * addAufGwWhere and param have no effect on the result.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
    public static class chk_tblDvConVrtrg
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // sqlText
            string sqlText = "";


            // A new definition each call keeps the query aligned with fktGetTableDef.
            DataSet colListDS = fktGetTableDef();

            // default columns
            //<ColumnList>
            List<string> colList = new List<string> { "*" };

            // Col is present here, so the list becomes DvCon_ID and Vrtrg_ID instead of "*".
            if (colListDS.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < colListDS.Tables["Col"].Rows.Count; i++)
                {
                    string newColName = colListDS.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate names are skipped; order follows the Col rows.
                    if (!colList.Contains(newColName)) colList.Add(newColName);
                }
            }
            //</ColumnList>

            sqlText = $"Select tblDvConVrtrg.{string.Join(", tblDvConVrtrg.", colList)}";

            // Both this and the join step append empty text. The result is "Select
            // tblDvConVrtrg.DvCon_ID, tblDvConVrtrg.Vrtrg_ID from tblDvConVrtrg ".
            sqlText += (
                $""
                );


            // join list
            //<JoinList>
            sqlText += $" from tblDvConVrtrg ";
            sqlText = (
                sqlText +
                $""
                );
            //</JoinList>

            // standard where clause
            //<WhereClause>
            #region no AufGw column
            #endregion
            //</WhereClause>


            // return
            return sqlText;
        }

        /// <summary>
        /// Builds the same text as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // sqlText
            string sqlText = "";


            DataSet colListDS = fktGetTableDef();

            // default columns
            //<ColumnList>
            List<string> colList = new List<string> { "*" };

            if (colListDS.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < colListDS.Tables["Col"].Rows.Count; i++)
                {
                    string newColName = colListDS.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colList.Contains(newColName)) colList.Add(newColName);
                }
            }
            //</ColumnList>

            sqlText = $"Select tblDvConVrtrg.{string.Join(", tblDvConVrtrg.", colList)}";

            sqlText += (
                $""
                );


            // join list
            //<JoinList>
            sqlText += $" from tblDvConVrtrg ";
            sqlText = (
                sqlText +
                $""
                );
            //</JoinList>

            // standard where clause
            //<WhereClause>
            #region no AufGw column
            #endregion
            //</WhereClause>


            // return
            return sqlText;
        }



        //<XSDTableDefinition>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            // The Tab row's ID_Tables, read after Add, is copied into every Col and Ref row.
            DataRow rowTab = dsTableDef.Tables["Tab"].NewRow();
            rowTab["TableName"] = @"tblDvConVrtrg";
            dsTableDef.Tables["Tab"].Rows.Add(rowTab);


            // table tblDvConVrtrg
            #region table tblDvConVrtrg

            // column DvCon_ID
            DataRow rowDvCon_ID = dsTableDef.Tables["Col"].NewRow();
            rowDvCon_ID["ColumnName"] = @"DvCon_ID";
            // Flags here are upper-case "TRUE" and "FALSE", where other definitions use "True" and
            // "False". Because they are strings, code comparing them must ignore case to treat the
            // two forms alike.
            rowDvCon_ID["isPK"] = @"TRUE";
            rowDvCon_ID["PKname"] = @"PK_tblDvConVrtrg";
            rowDvCon_ID["ColumnType"] = @"UNIQUEIDENTIFIER";
            rowDvCon_ID["Tables_ID"] = rowTab["ID_Tables"];
            rowDvCon_ID["ColumnLength"] = 0;
            rowDvCon_ID["isNullable"] = @"FALSE";
            dsTableDef.Tables["Col"].Rows.Add(rowDvCon_ID);

            // column Vrtrg_ID
            DataRow rowVrtrg_ID = dsTableDef.Tables["Col"].NewRow();
            rowVrtrg_ID["ColumnName"] = @"Vrtrg_ID";
            rowVrtrg_ID["isPK"] = @"TRUE";
            rowVrtrg_ID["PKname"] = @"PK_tblDvConVrtrg";
            // The composite key mixes types: DvCon_ID is UNIQUEIDENTIFIER with length 0, while
            // Vrtrg_ID is INT with length 10.
            rowVrtrg_ID["ColumnType"] = @"INT";
            rowVrtrg_ID["Tables_ID"] = rowTab["ID_Tables"];
            rowVrtrg_ID["ColumnLength"] = 10;
            rowVrtrg_ID["isNullable"] = @"FALSE";
            dsTableDef.Tables["Col"].Rows.Add(rowVrtrg_ID);


            // FK tblDvConV__DvCon__279E2383 -> tblDvCon
            DataRow rowFK1 = dsTableDef.Tables["Ref"].NewRow();
            rowFK1["Tables_ID"] = rowTab["ID_Tables"];
            rowFK1["ConstraintName"] = @"FK__tblDvConV__DvCon__279E2383";
            // DvCon_ID points at tblDvCon.ID_DvCon. The ConstraintName is stored as a literal and
            // carries no meaning the code uses.
            rowFK1["ColumnName"] = @"DvCon_ID";
            rowFK1["RefTableName"] = @"tblDvCon";
            rowFK1["RefColumnName"] = @"ID_DvCon";
            dsTableDef.Tables["Ref"].Rows.Add(rowFK1);

            // FK tblDvConV__Vrtrg__289247BC -> tblVrtrg
            DataRow rowFK2 = dsTableDef.Tables["Ref"].NewRow();
            rowFK2["Tables_ID"] = rowTab["ID_Tables"];
            rowFK2["ConstraintName"] = @"FK__tblDvConV__Vrtrg__289247BC";
            // Vrtrg_ID points at tblVrtrg.ID_Vrtrg, so both key columns are foreign keys.
            rowFK2["ColumnName"] = @"Vrtrg_ID";
            rowFK2["RefTableName"] = @"tblVrtrg";
            rowFK2["RefColumnName"] = @"ID_Vrtrg";
            dsTableDef.Tables["Ref"].Rows.Add(rowFK2);

            #endregion

            return dsTableDef;
        }



        #region //<resLs>

        #region referenceTables

        /// <summary>
        /// Lists the two RefTableName values in Ref row order, and must be kept in step with them
        /// by hand.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblDvCon", "tblVrtrg" };

        #endregion

        #region lookup colums



        #endregion

        #region lookup tables

        #endregion

        #region default values

        #endregion

        #endregion


        //<Datafields>

        public static string eeAufGwPlaceholder = "@AufGwID";
        
        /// <summary>
        /// Null for this table.
        /// </summary>
        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;

        //</Datafields>

    }
}
