/*
 * Describes the tblFnzZaKo table as rows in a table-definition DataSet and builds a select
 * statement from that description. The table has a key column, two non-null links to tblFnzZahlung
 * and tblFnzKosten, and an optional Bemerkung text. Both query methods call fktGetTableDef and
 * read its Col rows to list columns, so adding a Col row there also adds that column to both
 * queries. Neither method adds a where clause, so the statement covers every row of the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace renviNo
{
    public static class chk_tblFnzZaKo
    {

        //Functions ########################################################
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the column list from fktGetTableDef's Col rows in insertion order, keeping
            // the first of any repeated name; the "*" start value stays only if the DataSet has no
            // Col table.
            string strReturn = "";
            DataSet ds = fktGetTableDef();

            List<String> fieldList = new List<String> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                fieldList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    String str = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!fieldList.Contains(str)) fieldList.Add(str);
                }
            }

            // Joining with ", tblFnzZaKo." qualifies every name after the first, and the leading
            // literal qualifies the first; the result is "Select tblFnzZaKo.ID_FnzZaKo,
            // tblFnzZaKo.FnzZahlung_ID, tblFnzZaKo.FnzKosten_ID, tblFnzZaKo.Bemerkung from
            // tblFnzZaKo " with a trailing space.
            strReturn = "Select tblFnzZaKo." + string.Join(", tblFnzZaKo.", fieldList);
            strReturn = strReturn ?? "";
            strReturn += " from tblFnzZaKo ";
            strReturn = strReturn ?? "";

            return strReturn;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery, built by the same steps, so a change to one
        /// needs the matching change in the other.
        /// </summary>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strReturn = "";
            DataSet ds = fktGetTableDef();

            List<String> fieldList = new List<String> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                fieldList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    String str = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!fieldList.Contains(str)) fieldList.Add(str);
                }
            }

            strReturn = "Select tblFnzZaKo." + string.Join(", tblFnzZaKo.", fieldList);
            strReturn = strReturn ?? "";
            strReturn += " from tblFnzZaKo ";
            strReturn = strReturn ?? "";

            return strReturn;
        }


        /// <summary>
        /// Fills a fresh zClassDsEmptyTableDef with one Tab row naming the table, then one Col row
        /// per column in select order, then one Ref row per foreign key. Each Col and Ref row
        /// copies the Tab row's ID_Tables value, which ties it to that table row.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsReturn = new zClassDsEmptyTableDef();
            DataRow rowTab = dsReturn.Tables["Tab"].NewRow();
            rowTab["TableName"] = "tblFnzZaKo";
            dsReturn.Tables["Tab"].Rows.Add(rowTab);

            DataRow rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ID_FnzZaKo";
            // ID_FnzZaKo is the only column marked isPK, with the constraint name PK_tblFnzZaKo;
            // flags are stored as the strings "TRUE" and "FALSE".
            rowCol["isPK"] = "TRUE";
            rowCol["PKname"] = "PK_tblFnzZaKo";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "FALSE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "FnzZahlung_ID";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "FALSE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "FnzKosten_ID";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "FALSE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Bemerkung";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            //referenzen
            DataRow rowRef = dsReturn.Tables["Ref"].NewRow();
            // Each Ref row names the constraint, the local column and the referenced table and
            // column. FnzKosten_ID points to tblFnzKosten.ID_FnzKosten and FnzZahlung_ID points to
            // tblFnzZahlung.ID_FnzZahlung, the same two tables listed in eeListReferenceTables.
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblFnzKosten_tblFnzZaKo";
            rowRef["ColumnName"] = "FnzKosten_ID";
            rowRef["RefTableName"] = "tblFnzKosten";
            rowRef["RefColumnName"] = "ID_FnzKosten";
            dsReturn.Tables["Ref"].Rows.Add(rowRef);

            rowRef = dsReturn.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblFnzZahlung_tblFnzZaKo";
            rowRef["ColumnName"] = "FnzZahlung_ID";
            rowRef["RefTableName"] = "tblFnzZahlung";
            rowRef["RefColumnName"] = "ID_FnzZahlung";
            dsReturn.Tables["Ref"].Rows.Add(rowRef);


            return dsReturn;
        }

        //Lists ########################################################
        public static List<String> eeListReferenceTables = new List<String> { "tblFnzKosten", "tblFnzZahlung" };

        //Constants and placeholder ########################################################
        public static string eeAufGwPlaceholder = "@AufGwID";

        //local variablen and objects ######################################################## 
        public static string eeTableNameUserDescription = null;
        /// <summary>
        /// eeTableNameUserDescription and eeColumnDefinition start as null, and nothing in this
        /// class assigns them.
        /// </summary>
        public static string eeColumnDefinition = null;

    }
}
