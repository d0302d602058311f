/*
 * Describes the two-column table tblBimObjec as rows of a DataSet and turns that description into
 * a SELECT statement. fktGetTableDef fills one "Tab" row and the "Col" rows; both query builders
 * call it afresh on every use and read back only the ColumnName values, so the select list follows
 * whatever the definition holds. No "Ref" rows are added, and neither query has a join or a where
 * clause.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblBimObjec
    {
        public static List<string> eeListReferenceTables = new List<string> { "" };
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// For the current definition this returns "Select tblBimObjec.ID_BObje,
        /// tblBimObjec.Allright_BauteilID from tblBimObjec ". The trailing space keeps any text a
        /// caller appends apart from the table name.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string stReturn = "";
            DataSet dsDef = fktGetTableDef();

            //Now get names of columns from table definition
            List<string> listQueryColumns = new List<string> { "*" };
            // Without a "Col" table the "*" entry would stand, and the select list would be just
            // tblBimObjec.*.
            if (dsDef.Tables.Contains("Col")) //is alway true
            {
                listQueryColumns = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string stColumnName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skipping names already listed stops a repeated ColumnName row from putting
                    // the same column into the select list twice.
                    if (!listQueryColumns.Contains(stColumnName)) listQueryColumns.Add(stColumnName);
                }
            }
            // The literal qualifies the first column and the Join separator qualifies each later
            // one, so every column carries the table prefix.
            stReturn = "Select tblBimObjec." + String.Join(", tblBimObjec.", listQueryColumns);
            stReturn += " from tblBimObjec ";

            return stReturn;
        }

        /// <summary>
        /// Builds the same string as fktGetSqlQuery for the same arguments.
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
            stReturn = "Select tblBimObjec." + String.Join(", tblBimObjec.", listQueryColumns);
            stReturn += " from tblBimObjec ";

            return stReturn;
        }

        public static DataSet fktGetTableDef()
        {
            DataSet dsBuildIn = new zClassDsEmptyTableDef();

            DataRow drNew = dsBuildIn.Tables["Tab"].NewRow();
            drNew["TableName"] = "tblBimObjec";
            dsBuildIn.Tables["Tab"].Rows.Add(drNew);

            DataRow drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_BObje";
            drColumn["isPK"] = "True";
            drColumn["PKname"] = "PK_tblBimObjec";
            drColumn["ColumnType"] = "INT";
            // Each column row copies ID_Tables from the table row into Tables_ID, which ties the
            // column to that table entry.
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            // The key column also records a start value and a step of 1 for generated keys.
            drColumn["AutoIncStart"] = 964000000;
            drColumn["AutoInc"] = 1;

            dsBuildIn.Tables["Col"].Rows.Add(drColumn);

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Allright_BauteilID";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 50;
            drColumn["isNullable"] = "False";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 50 , PK=False, NN=False, DefVal(Nil)

            return dsBuildIn;
        }

        //This are not required as the definition is build in
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
