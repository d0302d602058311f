/*
 * Describes the table tblBimAuBauTeAbflg in code and builds SELECT text for it. fktGetTableDef
 * fills a fresh zClassDsEmptyTableDef with one row in Tab, one row per column in Col and one row
 * per foreign key in Ref, and links them all through the ID_Tables value of the Tab row. Each
 * query builder calls fktGetTableDef and reads the column names from Col, prefixing each with the
 * table name. It then appends a second copy of tblBimAuBauTe_ID_Vor as par, a left outer join to
 * tblBimAuBauTe and, by default, a filter on the @AufGwID parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;



namespace renviNo
{
    public static class chk_tblBimAuBauTeAbflg
    {
        /// <summary>
        /// Names the single table reached by this table's foreign keys; both Ref rows built in
        /// fktGetTableDef point at tblBimAuBauTe, so the list has one entry.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblBimAuBauTe" };

        /// <summary>
        /// Parameter name written into the WHERE clause as literal text, so whoever runs the query
        /// must bind a value under exactly this name; changing it here changes the generated SQL.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string returnValue = "";

            // collect the column names from the table definition
            DataSet ds = chk_tblBimAuBauTeAbflg.fktGetTableDef();
            // Falls back to selecting every column when the definition has no Col table, so the
            // query then starts with Select tblBimAuBauTeAbflg.*.
            List<String> columnList = new List<String>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                columnList = new List<String>();
                // Keeps the Col row order and skips a name already collected, so each column
                // appears once in the select list.
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string ColName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnList.Contains(ColName)) columnList.Add(ColName);

                }
            }

            // build querry
            returnValue = "Select tblBimAuBauTeAbflg." + string.Join(", tblBimAuBauTeAbflg.", columnList);

            // add references
            returnValue += " ,tblBimAuBauTeAbflg.tblBimAuBauTe_ID_Vor as par "; // zur app

            // With the three Col rows the text so far reads Select
            // tblBimAuBauTeAbflg.tblBimAuBauTe_ID_Vor, tblBimAuBauTeAbflg.tblBimAuBauTe_ID_Nach,
            // tblBimAuBauTeAbflg.Rang ,tblBimAuBauTeAbflg.tblBimAuBauTe_ID_Vor as par; the table
            // name before the first column comes from the Select prefix, because string.Join adds
            // it only between items.
            returnValue += " from tblBimAuBauTeAbflg ";
            // A left outer join keeps every row of tblBimAuBauTeAbflg, including those whose
            // tblBimAuBauTe_ID_Vor matches no ID_tblBimAuBauTe.
            returnValue += " left outer join tblBimAuBauTe on ID_tblBimAuBauTe = tblBimAuBauTe_ID_Vor "; // zur app

            // With addAufGwWhere false the text ends after the join and returns rows for every
            // AufGw_ID value.
            if (addAufGwWhere) returnValue += " where AufGw_ID = " + eeAufGwPlaceholder;

            return returnValue;
        }

        /// <summary>
        /// Builds the same text as fktGetSqlQuery, step for step, from the same definition.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string returnValue = "";

            // collect the column names from the table definition
            DataSet ds = chk_tblBimAuBauTeAbflg.fktGetTableDef();
            List<String> columnList = new List<String>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                columnList = new List<String>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string ColName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnList.Contains(ColName)) columnList.Add(ColName);

                }
            }
            returnValue = "Select tblBimAuBauTeAbflg." + string.Join(", tblBimAuBauTeAbflg.", columnList);

            // add references

            returnValue += " ,tblBimAuBauTeAbflg.tblBimAuBauTe_ID_Vor as par ";

            returnValue += " from tblBimAuBauTeAbflg ";
            returnValue += " left outer join tblBimAuBauTe on ID_tblBimAuBauTe = tblBimAuBauTe_ID_Vor "; // zur app

            if (addAufGwWhere) returnValue += " where AufGw_ID = " + eeAufGwPlaceholder;

            return returnValue;
        }

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


        /// <summary>
        /// Returns a new DataSet on each call, so changes a caller makes to it do not reach later
        /// calls.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow tabelDefinition_row;

            tabelDefinition_row = ds.Tables["Tab"].NewRow();
            tabelDefinition_row["TableName"] = "tblBimAuBauTeAbflg";
            ds.Tables["Tab"].Rows.Add(tabelDefinition_row);

            DataRow columnDefinition_row;

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "tblBimAuBauTe_ID_Vor";
            // Both tblBimAuBauTe_ID_Vor and tblBimAuBauTe_ID_Nach carry isPK True under the same
            // PKname, so together they form one composite key; the flags are stored as the text
            // True or False.
            columnDefinition_row["isPK"] = "True";
            columnDefinition_row["PKname"] = "PK_tblBimAuBauTeAbflg";
            columnDefinition_row["ColumnType"] = "INT";
            // Copies the ID_Tables value of the Tab row, so each Col and Ref row points back to
            // the table it belongs to.
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 10;
            columnDefinition_row["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "tblBimAuBauTe_ID_Nach";
            columnDefinition_row["isPK"] = "True";
            columnDefinition_row["PKname"] = "PK_tblBimAuBauTeAbflg";
            columnDefinition_row["ColumnType"] = "INT";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 10;
            columnDefinition_row["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "Rang";
            columnDefinition_row["ColumnType"] = "INT";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 10;
            // Rang is the only column here that allows nulls and is not part of the key.
            columnDefinition_row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);


            DataRow foreinKeyAssignment_row;
            // Each key column gets its own foreign key to ID_tblBimAuBauTe, so one row links two
            // rows of tblBimAuBauTe; the two constraint names differ only by the trailing 1.
            foreinKeyAssignment_row = ds.Tables["Ref"].NewRow();
            foreinKeyAssignment_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            foreinKeyAssignment_row["ConstraintName"] = "FK_tblBimAuBauTeAbflg_tblBimAuBauTe";
            foreinKeyAssignment_row["ColumnName"] = "tblBimAuBauTe_ID_Nach";
            foreinKeyAssignment_row["RefTableName"] = "tblBimAuBauTe";
            foreinKeyAssignment_row["RefColumnName"] = "ID_tblBimAuBauTe";
            ds.Tables["Ref"].Rows.Add(foreinKeyAssignment_row);

            foreinKeyAssignment_row = ds.Tables["Ref"].NewRow();
            foreinKeyAssignment_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            foreinKeyAssignment_row["ConstraintName"] = "FK_tblBimAuBauTeAbflg_tblBimAuBauTe1";
            foreinKeyAssignment_row["ColumnName"] = "tblBimAuBauTe_ID_Vor";
            foreinKeyAssignment_row["RefTableName"] = "tblBimAuBauTe";
            foreinKeyAssignment_row["RefColumnName"] = "ID_tblBimAuBauTe";
            ds.Tables["Ref"].Rows.Add(foreinKeyAssignment_row);

            return ds;
        }
    }

}
