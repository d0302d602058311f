/*
 * Holds a built-in definition of table tblBimObjecColum, a key column plus one text column, and
 * derives a SELECT statement from it. fktGetTableDef builds a fresh DataSet with a "Tab" row and
 * two "Col" rows on each call. fktGetSqlQuery and fktGetAlternateSqlQuery call it and join the
 * ColumnName values into a qualified select list. The definition has no "Ref" rows, and the
 * queries neither join nor filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblBimObjecColum
    {
        public static List<string> eeListReferenceTables = new List<string> { "" };
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// Yields "Select tblBimObjecColum.ID_BObCo, tblBimObjecColum.ColumnName from
        /// tblBimObjecColum ", with a trailing space before any clause a caller appends.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string stReturn = "";
            DataSet dsDef = fktGetTableDef();

            //Now get names of columns from table definition
            List<string> listQueryColumns = new List<string> { "*" };
            // If the definition lacked a "Col" table, the list would keep its single "*" and the
            // query would select tblBimObjecColum.*.
            if (dsDef.Tables.Contains("Col")) //is alway true
            {
                listQueryColumns = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string stColumnName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A ColumnName seen before is left out, so the select list never names one
                    // column twice.
                    if (!listQueryColumns.Contains(stColumnName)) listQueryColumns.Add(stColumnName);
                }
            }
            stReturn = "Select tblBimObjecColum." + String.Join(", tblBimObjecColum.", listQueryColumns);
            stReturn += " from tblBimObjecColum ";

            return stReturn;
        }

        /// <summary>
        /// Returns exactly what fktGetSqlQuery returns for the same arguments.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string stReturn = "";
            DataSet dsDef = fktGetTableDef();

            //Now get names of columns from table definition
            List<string> listQueryColumns = new List<string> { "*" };
            if (dsDef.Tables.Contains("Col")) //is alway true
            {
                listQueryColumns = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string stColumnName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listQueryColumns.Contains(stColumnName)) listQueryColumns.Add(stColumnName);
                }
            }
            stReturn = "Select tblBimObjecColum." + String.Join(", tblBimObjecColum.", listQueryColumns);
            stReturn += " from tblBimObjecColum ";

            return stReturn;
        }

        public static DataSet fktGetTableDef()
        {
            DataSet dsBuildIn = new zClassDsEmptyTableDef();

            DataRow drNew = dsBuildIn.Tables["Tab"].NewRow();
            drNew["TableName"] = "tblBimObjecColum";
            dsBuildIn.Tables["Tab"].Rows.Add(drNew);

            DataRow drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_BObCo";
            drColumn["isPK"] = "True";
            drColumn["PKname"] = "PK_tblBimObjecColum";
            drColumn["ColumnType"] = "INT";
            // Tables_ID takes the table row's ID_Tables, so this column row belongs to the
            // tblBimObjecColum entry.
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            // Only the key column stores a start value and a step for generated keys.
            drColumn["AutoIncStart"] = 966000000;
            drColumn["AutoInc"] = 1;

            dsBuildIn.Tables["Col"].Rows.Add(drColumn);

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            // The second column is itself called ColumnName, so this row's ColumnName field holds
            // that same word and the query selects tblBimObjecColum.ColumnName.
            drColumn["ColumnName"] = "ColumnName";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 100;
            drColumn["isNullable"] = "False";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 100 , PK=False, NN=False, DefVal(Nil)

            return dsBuildIn;
        }

        //This are not required as the definition is build in
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
