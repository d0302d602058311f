/*
 * Describes tblDvConVerkn, whose two key columns both refer to tblDvCon, and builds a plain SELECT
 * over its columns. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, four Col
 * rows and three Ref rows. Both query builders rebuild that definition on each call and select
 * every distinct ColumnName, prefixed with the table name. No join or filter is added, so the
 * arguments do not affect the text.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
    public static class chk_tblDvConVerkn
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // sqlText
            string sqlText = "";


            // A fresh definition per call keeps the select list in step with fktGetTableDef.
            DataSet colListDS = fktGetTableDef();

            // default columns
            //<ColumnList>
            List<string> colList = new List<string> { "*" };

            // Col exists here, so the "*" fallback is replaced by the four defined columns.
            if (colListDS.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < colListDS.Tables["Col"].Rows.Count; i++)
                {
                    string newColName = colListDS.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Names are added once each, in the order of the Col rows.
                    if (!colList.Contains(newColName)) colList.Add(newColName);
                }
            }
            //</ColumnList>

            sqlText = $"Select tblDvConVerkn.{string.Join(", tblDvConVerkn.", colList)}";

            // Both this and the join step append empty text. The final query is "Select
            // tblDvConVerkn.DvCon_ID_1, tblDvConVerkn.DvCon_ID_2, tblDvConVerkn.rowguid,
            // tblDvConVerkn.LnSta_ID from tblDvConVerkn ".
            sqlText += (
                $""
                );


            // join list
            //<JoinList>
            sqlText += $" from tblDvConVerkn ";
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
        /// Returns the same text as fktGetSqlQuery, built the same way.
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

            sqlText = $"Select tblDvConVerkn.{string.Join(", tblDvConVerkn.", colList)}";

            sqlText += (
                $""
                );


            // join list
            //<JoinList>
            sqlText += $" from tblDvConVerkn ";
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

            // The Tab row's ID_Tables is read after Add and copied into each Col and Ref row so
            // they belong to this table.
            DataRow rowTab = dsTableDef.Tables["Tab"].NewRow();
            rowTab["TableName"] = @"tblDvConVerkn";
            dsTableDef.Tables["Tab"].Rows.Add(rowTab);


            // table tblDvConVerkn
            #region table tblDvConVerkn

            // column DvCon_ID_1
            DataRow rowDvCon_ID_1 = dsTableDef.Tables["Col"].NewRow();
            rowDvCon_ID_1["ColumnName"] = @"DvCon_ID_1";
            // DvCon_ID_1 and DvCon_ID_2 share PKname and form a composite key. The pair (A, B) may
            // appear once, and (B, A) counts as a different key value.
            rowDvCon_ID_1["isPK"] = @"True";
            rowDvCon_ID_1["PKname"] = @"PK_tblDvConVerkn";
            rowDvCon_ID_1["ColumnType"] = @"UNIQUEIDENTIFIER";
            rowDvCon_ID_1["Tables_ID"] = rowTab["ID_Tables"];
            rowDvCon_ID_1["ColumnLength"] = 0;
            rowDvCon_ID_1["isNullable"] = @"False";
            dsTableDef.Tables["Col"].Rows.Add(rowDvCon_ID_1);

            // column DvCon_ID_2
            DataRow rowDvCon_ID_2 = dsTableDef.Tables["Col"].NewRow();
            rowDvCon_ID_2["ColumnName"] = @"DvCon_ID_2";
            rowDvCon_ID_2["isPK"] = @"True";
            rowDvCon_ID_2["PKname"] = @"PK_tblDvConVerkn";
            rowDvCon_ID_2["ColumnType"] = @"UNIQUEIDENTIFIER";
            rowDvCon_ID_2["Tables_ID"] = rowTab["ID_Tables"];
            rowDvCon_ID_2["ColumnLength"] = 0;
            rowDvCon_ID_2["isNullable"] = @"False";
            dsTableDef.Tables["Col"].Rows.Add(rowDvCon_ID_2);

            // column rowguid
            DataRow rowrowguid = dsTableDef.Tables["Col"].NewRow();
            rowrowguid["ColumnName"] = @"rowguid";
            rowrowguid["ColumnType"] = @"UNIQUEIDENTIFIER";
            rowrowguid["Tables_ID"] = rowTab["ID_Tables"];
            rowrowguid["ColumnLength"] = 0;
            rowrowguid["isNullable"] = @"False";
            // rowguid gets its value from the database expression newsequentialid() when an insert
            // leaves it out.
            rowrowguid["DefaultValue"] = @"(newsequentialid())";
            dsTableDef.Tables["Col"].Rows.Add(rowrowguid);

            // column LnSta_ID
            DataRow rowLnSta_ID = dsTableDef.Tables["Col"].NewRow();
            rowLnSta_ID["ColumnName"] = @"LnSta_ID";
            // The only nullable column, and the only INT; it carries ColumnLength 10 where the
            // UNIQUEIDENTIFIER columns carry 0.
            rowLnSta_ID["ColumnType"] = @"INT";
            rowLnSta_ID["Tables_ID"] = rowTab["ID_Tables"];
            rowLnSta_ID["ColumnLength"] = 10;
            rowLnSta_ID["isNullable"] = @"True";
            dsTableDef.Tables["Col"].Rows.Add(rowLnSta_ID);


            // FK tblDvConVerkn -> tblDvLnkStatu
            DataRow rowFK1 = dsTableDef.Tables["Ref"].NewRow();
            // LnSta_ID points at tblDvLnkStatu.ID_LnSta.
            rowFK1["Tables_ID"] = rowTab["ID_Tables"];
            rowFK1["ConstraintName"] = @"FK_tblDvConVerkn_tblDvLnkStatu";
            rowFK1["ColumnName"] = @"LnSta_ID";
            rowFK1["RefTableName"] = @"tblDvLnkStatu";
            rowFK1["RefColumnName"] = @"ID_LnSta";
            dsTableDef.Tables["Ref"].Rows.Add(rowFK1);

            // FK tblDvConVerkn -> tblDvCon
            DataRow rowFK2 = dsTableDef.Tables["Ref"].NewRow();
            // This Ref row and the next both point at tblDvCon.ID_DvCon, one for each ID column.
            // They differ only in ColumnName and ConstraintName.
            rowFK2["Tables_ID"] = rowTab["ID_Tables"];
            rowFK2["ConstraintName"] = @"FK_tblDvConVerkn_tblDvCon";
            rowFK2["ColumnName"] = @"DvCon_ID_2";
            rowFK2["RefTableName"] = @"tblDvCon";
            rowFK2["RefColumnName"] = @"ID_DvCon";
            dsTableDef.Tables["Ref"].Rows.Add(rowFK2);

            // FK tblDvConVerkn -> tblDvCon1
            DataRow rowFK3 = dsTableDef.Tables["Ref"].NewRow();
            rowFK3["Tables_ID"] = rowTab["ID_Tables"];
            rowFK3["ConstraintName"] = @"FK_tblDvConVerkn_tblDvCon1";
            rowFK3["ColumnName"] = @"DvCon_ID_1";
            rowFK3["RefTableName"] = @"tblDvCon";
            rowFK3["RefColumnName"] = @"ID_DvCon";
            dsTableDef.Tables["Ref"].Rows.Add(rowFK3);

            #endregion

            return dsTableDef;
        }



        #region //<resLs>

        #region referenceTables

        /// <summary>
        /// tblDvCon is listed once although two Ref rows name it. The order follows first
        /// appearance in fktGetTableDef, and the list has to be kept in step with the Ref rows by
        /// hand.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblDvLnkStatu", "tblDvCon" };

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
