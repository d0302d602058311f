/*
 * Defines table tblBimObjecValue, with five columns and one foreign key to tblBimObjec, as DataSet
 * rows and builds a SELECT from the column names. fktGetTableDef creates a new DataSet on each
 * call and fills a "Tab" row, five "Col" rows and one "Ref" row. Both query methods call it and
 * keep only the ColumnName values. The foreign key lives only in the definition: the query reads
 * tblBimObjecValue alone, without joining tblBimObjec.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblBimObjecValue
    {
        /// <summary>
        /// Names the single table that the Ref row in fktGetTableDef points to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblBimObjec" };
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// Produces "Select tblBimObjecValue.ID_BObVa, tblBimObjecValue.BObje_ID,
        /// tblBimObjecValue.Bezeichnung, tblBimObjecValue.Value, tblBimObjecValue.Schicht from
        /// tblBimObjecValue ", with the columns in the order their rows are added to the
        /// definition.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string stReturn = "";
            DataSet dsDef = fktGetTableDef();

            //Now get names of columns from table definition
            List<string> listQueryColumns = new List<string> { "*" };
            // Only if the definition had no "Col" table would the "*" entry survive, giving
            // tblBimObjecValue.*.
            if (dsDef.Tables.Contains("Col")) //is alway true
            {
                listQueryColumns = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string stColumnName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate ColumnName rows are dropped here, so adding a column twice to the
                    // definition does not double it in the query.
                    if (!listQueryColumns.Contains(stColumnName)) listQueryColumns.Add(stColumnName);
                }
            }
            stReturn = "Select tblBimObjecValue." + String.Join(", tblBimObjecValue.", listQueryColumns);
            stReturn += " from tblBimObjecValue ";

            return stReturn;
        }

        /// <summary>
        /// Same result as fktGetSqlQuery for the same arguments.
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
            stReturn = "Select tblBimObjecValue." + String.Join(", tblBimObjecValue.", listQueryColumns);
            stReturn += " from tblBimObjecValue ";

            return stReturn;
        }

        public static DataSet fktGetTableDef()
        {
            // The new zClassDsEmptyTableDef already holds the "Tab", "Col" and "Ref" tables that
            // the rows below are added to, since none of them is created here.
            DataSet dsBuildIn = new zClassDsEmptyTableDef();

            DataRow drNew = dsBuildIn.Tables["Tab"].NewRow();
            drNew["TableName"] = "tblBimObjecValue";
            dsBuildIn.Tables["Tab"].Rows.Add(drNew);

            DataRow drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_BObVa";
            drColumn["isPK"] = "True";
            drColumn["PKname"] = "PK_tblBimObjecValue";
            drColumn["ColumnType"] = "INT";
            // Copying ID_Tables from the table row into Tables_ID ties every column and reference
            // row to tblBimObjecValue.
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            // Only the key column gets a start value and a step of 1 for generated keys.
            drColumn["AutoIncStart"] = 965000000;
            drColumn["AutoInc"] = 1;

            dsBuildIn.Tables["Col"].Rows.Add(drColumn);

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            // BObje_ID is INT with length 10, like ID_BObje in tblBimObjec, the key it refers to
            // through the Ref row below. It is one of two columns here marked not nullable.
            drColumn["ColumnName"] = "BObje_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: INT 10 , PK=False, NN=False, DefVal(Nil)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Bezeichnung";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 100;
            drColumn["isNullable"] = "True";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 100 , PK=False, NN=False, DefVal(Nil)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Value";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            // The query builders read only ColumnName, so lengths, types and nullability here,
            // including this length of 0, have no effect on the generated SQL.
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "True";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 0 , PK=False, NN=False, DefVal(Nil)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Schicht";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 10 , PK=False, NN=False, DefVal(Nil)

            //add reference FK_tblBimObjecValue_tblBimObjec
            DataRow drRef = dsBuildIn.Tables["Ref"].NewRow();
            // The Ref row records that BObje_ID points to ID_BObje of tblBimObjec under the name
            // FK_tblBimObjecValue_tblBimObjec.
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimObjecValue_tblBimObjec";
            drRef["ColumnName"] = "BObje_ID";
            drRef["RefTableName"] = "tblBimObjec";
            drRef["RefColumnName"] = "ID_BObje";
            dsBuildIn.Tables["Ref"].Rows.Add(drRef);

            return dsBuildIn;
        }

        //This are not required as the definition is build in
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
