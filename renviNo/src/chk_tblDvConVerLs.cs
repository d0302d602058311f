/*
 * Describes the link table tblDvConVerLs in memory and builds a plain SELECT over its own columns.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, three Col rows and two Ref
 * rows. Both query builders call it each time and select every distinct ColumnName, qualified with
 * the table name. Neither builder adds joins or a filter, so addAufGwWhere and param leave the
 * result unchanged.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
    public static class chk_tblDvConVerLs
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // sqlText
            string sqlText = "";


            // Rebuilt per call, so the query always follows the current column definitions.
            DataSet colListDS = fktGetTableDef();

            // default columns
            //<ColumnList>
            List<string> colList = new List<string> { "*" };

            // The dataset built above contains Col, so the list becomes DvCon_ID, VerLs_ID and
            // rowguid instead of "*".
            if (colListDS.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < colListDS.Tables["Col"].Rows.Count; i++)
                {
                    string newColName = colListDS.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate names are skipped, keeping the order of first appearance.
                    if (!colList.Contains(newColName)) colList.Add(newColName);
                }
            }
            //</ColumnList>

            sqlText = $"Select tblDvConVerLs.{string.Join(", tblDvConVerLs.", colList)}";

            // Nothing is appended here or in the join step below. The result is "Select
            // tblDvConVerLs.DvCon_ID, tblDvConVerLs.VerLs_ID, tblDvConVerLs.rowguid from
            // tblDvConVerLs " with a trailing space. There is no WHERE clause, since the table has
            // no AufGw column.
            sqlText += (
                $""
                );


            // join list
            //<JoinList>
            sqlText += $" from tblDvConVerLs ";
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
        /// Produces the same text as fktGetSqlQuery, and likewise ignores both arguments.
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

            sqlText = $"Select tblDvConVerLs.{string.Join(", tblDvConVerLs.", colList)}";

            sqlText += (
                $""
                );


            // join list
            //<JoinList>
            sqlText += $" from tblDvConVerLs ";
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

            // The Tab row's ID_Tables, read after Add, is copied into each Col and Ref row to link
            // them to this table.
            DataRow rowTab = dsTableDef.Tables["Tab"].NewRow();
            rowTab["TableName"] = @"tblDvConVerLs";
            dsTableDef.Tables["Tab"].Rows.Add(rowTab);


            // table tblDvConVerLs
            #region table tblDvConVerLs

            // column DvCon_ID
            DataRow rowDvCon_ID = dsTableDef.Tables["Col"].NewRow();
            rowDvCon_ID["ColumnName"] = @"DvCon_ID";
            rowDvCon_ID["ColumnType"] = @"UNIQUEIDENTIFIER";
            // DvCon_ID and VerLs_ID both carry isPK with the same PKname, so together they form
            // one composite key. Each pair may occur once, while either ID alone may repeat.
            rowDvCon_ID["isPK"] = @"True";
            rowDvCon_ID["PKname"] = @"PK_tblDvConVerLs";
            rowDvCon_ID["Tables_ID"] = rowTab["ID_Tables"];
            rowDvCon_ID["ColumnLength"] = 0;
            // Flags are strings and their casing varies: "FALSE" here, "False" on rowguid below.
            rowDvCon_ID["isNullable"] = @"FALSE";
            dsTableDef.Tables["Col"].Rows.Add(rowDvCon_ID);

            // column VerLs_ID
            DataRow rowVerLs_ID = dsTableDef.Tables["Col"].NewRow();
            rowVerLs_ID["ColumnName"] = @"VerLs_ID";
            rowVerLs_ID["ColumnType"] = @"UNIQUEIDENTIFIER";
            rowVerLs_ID["isPK"] = @"True";
            rowVerLs_ID["PKname"] = @"PK_tblDvConVerLs";
            rowVerLs_ID["Tables_ID"] = rowTab["ID_Tables"];
            rowVerLs_ID["ColumnLength"] = 0;
            rowVerLs_ID["isNullable"] = @"FALSE";
            dsTableDef.Tables["Col"].Rows.Add(rowVerLs_ID);

            // column rowguid
            DataRow rowrowguid = dsTableDef.Tables["Col"].NewRow();
            rowrowguid["ColumnName"] = @"rowguid";
            rowrowguid["ColumnType"] = @"UNIQUEIDENTIFIER";
            rowrowguid["Tables_ID"] = rowTab["ID_Tables"];
            rowrowguid["ColumnLength"] = 0;
            rowrowguid["isNullable"] = @"False";
            // The default is the SQL Server expression newsequentialid(), stored as text with its
            // parentheses. The database fills rowguid with it when an insert gives no value.
            rowrowguid["DefaultValue"] = @"(newsequentialid())";
            dsTableDef.Tables["Col"].Rows.Add(rowrowguid);


            // FK tblVerLs -> tblDvConVerLs
            DataRow rowFK1 = dsTableDef.Tables["Ref"].NewRow();
            // Records that this table's VerLs_ID points at tblVerLs.ID_VerLs.
            rowFK1["Tables_ID"] = rowTab["ID_Tables"];
            rowFK1["ConstraintName"] = @"FK_tblVerLs_tblDvConVerLs";
            rowFK1["ColumnName"] = @"VerLs_ID";
            rowFK1["RefTableName"] = @"tblVerLs";
            rowFK1["RefColumnName"] = @"ID_VerLs";
            dsTableDef.Tables["Ref"].Rows.Add(rowFK1);

            // FK tblDvCon -> tblDvConVerLs
            DataRow rowFK2 = dsTableDef.Tables["Ref"].NewRow();
            // Records that this table's DvCon_ID points at tblDvCon.ID_DvCon, so both key columns
            // are foreign keys.
            rowFK2["Tables_ID"] = rowTab["ID_Tables"];
            rowFK2["ConstraintName"] = @"FK_tblDvCon_tblDvConVerLs";
            rowFK2["ColumnName"] = @"DvCon_ID";
            rowFK2["RefTableName"] = @"tblDvCon";
            rowFK2["RefColumnName"] = @"ID_DvCon";
            dsTableDef.Tables["Ref"].Rows.Add(rowFK2);

            #endregion

            return dsTableDef;
        }



        #region //<resLs>

        #region referenceTables

        /// <summary>
        /// Holds the RefTableName values of the two Ref rows in fktGetTableDef, in the same order,
        /// and needs updating when those change.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblVerLs", "tblDvCon" };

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
        /// Null here, unlike a class that sets a readable label in this field.
        /// </summary>
        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;

        //</Datafields>

    }
}
