/*
 * Describes tblDvConVerknRecom, which holds one XML value per tblDvCon row, and builds a plain
 * SELECT over its columns. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, two
 * Col rows and one Ref row. Both query builders rebuild that definition per call and turn its
 * ColumnName values into a qualified select list. Neither adds joins or a WHERE clause, so the
 * arguments do not change the output.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
    public static class chk_tblDvConVerknRecom
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // sqlText
            string sqlText = "";


            // Rebuilt on each call; the select list mirrors fktGetTableDef.
            DataSet colListDS = fktGetTableDef();

            // default columns
            //<ColumnList>
            List<string> colList = new List<string> { "*" };

            // The definition always includes Col here, so the "*" fallback is not used.
            if (colListDS.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < colListDS.Tables["Col"].Rows.Count; i++)
                {
                    string newColName = colListDS.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Each name is added once, in Col row order.
                    if (!colList.Contains(newColName)) colList.Add(newColName);
                }
            }
            //</ColumnList>

            sqlText = $"Select tblDvConVerknRecom.{string.Join(", tblDvConVerknRecom.", colList)}";

            // Nothing is appended here or in the join step. The query is "Select
            // tblDvConVerknRecom.DvCon_ID, tblDvConVerknRecom.XmlDaten from tblDvConVerknRecom ".
            sqlText += (
                $""
                );


            // join list
            //<JoinList>
            sqlText += $" from tblDvConVerknRecom ";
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
        /// Yields the same text as fktGetSqlQuery.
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

            sqlText = $"Select tblDvConVerknRecom.{string.Join(", tblDvConVerknRecom.", colList)}";

            sqlText += (
                $""
                );


            // join list
            //<JoinList>
            sqlText += $" from tblDvConVerknRecom ";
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

            // ID_Tables of this Tab row, read after Add, links each Col and Ref row to it.
            DataRow rowTab = dsTableDef.Tables["Tab"].NewRow();
            rowTab["TableName"] = @"tblDvConVerknRecom";
            dsTableDef.Tables["Tab"].Rows.Add(rowTab);


            // table tblDvConVerknRecom
            #region table tblDvConVerknRecom

            // column DvCon_ID
            DataRow rowDvCon_ID = dsTableDef.Tables["Col"].NewRow();
            rowDvCon_ID["ColumnName"] = @"DvCon_ID";
            // DvCon_ID alone is the primary key, so the table holds at most one row per key value.
            // The Ref row below ties that value to tblDvCon.ID_DvCon.
            rowDvCon_ID["isPK"] = @"True";
            rowDvCon_ID["PKname"] = @"PK_tblDvConVerknRecom";
            rowDvCon_ID["ColumnType"] = @"UNIQUEIDENTIFIER";
            rowDvCon_ID["Tables_ID"] = rowTab["ID_Tables"];
            rowDvCon_ID["ColumnLength"] = 0;
            rowDvCon_ID["isNullable"] = @"False";
            dsTableDef.Tables["Col"].Rows.Add(rowDvCon_ID);

            // column XmlDaten
            DataRow rowXmlDaten = dsTableDef.Tables["Col"].NewRow();
            rowXmlDaten["ColumnName"] = @"XmlDaten";
            // Stored as the SQL XML type, nullable, with ColumnLength 0 like the UNIQUEIDENTIFIER
            // column.
            rowXmlDaten["ColumnType"] = @"XML";
            rowXmlDaten["Tables_ID"] = rowTab["ID_Tables"];
            rowXmlDaten["ColumnLength"] = 0;
            rowXmlDaten["isNullable"] = @"True";
            dsTableDef.Tables["Col"].Rows.Add(rowXmlDaten);


            // FK tblDvConVerknRecom -> tblDvCon
            DataRow rowFK1 = dsTableDef.Tables["Ref"].NewRow();
            rowFK1["Tables_ID"] = rowTab["ID_Tables"];
            rowFK1["ConstraintName"] = @"FK_tblDvConVerknRecom_tblDvCon";
            rowFK1["ColumnName"] = @"DvCon_ID";
            rowFK1["RefTableName"] = @"tblDvCon";
            rowFK1["RefColumnName"] = @"ID_DvCon";
            dsTableDef.Tables["Ref"].Rows.Add(rowFK1);

            #endregion

            return dsTableDef;
        }



        #region //<resLs>

        #region referenceTables

        /// <summary>
        /// Matches the single Ref row's RefTableName.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblDvCon" };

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
        /// Left null for this table.
        /// </summary>
        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;

        //</Datafields>

    }
}
