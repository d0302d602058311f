/*
 * Holds an in-memory definition of the tblLogUsAct table and builds a select statement from it.
 * fktGetTableDef fills a new zClassDsEmptyTableDef DataSet with one Tab row, ten Col rows and
 * three Ref rows, each Ref tying a local ID column to the key column of another table. The three
 * tables in eeListReferenceTables are exactly the RefTableName values of those Ref rows, so the
 * two are kept in step. Both query methods rebuild the definition on each call and read only its
 * Col rows, so the Ref rows add no joins to the select text.
 */
using System;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblLogUsAct
    {
        /// <summary>
        /// Same tables, in the same order, as the Ref rows added at the end of fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblLogKateg", "tblPerso", "tblScanr" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string tmpRet = "";
            System.Data.DataSet dsRefTables = fktGetTableDef();
            var ColNames = new List<string> { "*" };
            if (dsRefTables.Tables.Contains("Col"))
            {
                ColNames = new List<string>();
                // Walks every Col row; with the ten defined columns the loop runs for i = 0
                // through 9 and ends with Scanr_ID.
                for (var i = 0; i <= dsRefTables.Tables["Col"].Rows.Count - 1; i++)
                {
                    var newColumnName = dsRefTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!ColNames.Contains(newColumnName))
                        ColNames.Add(newColumnName);
                }
            }
            // Gives "Select tblLogUsAct.ID_ActLo, tblLogUsAct.Datum, ... tblLogUsAct.Scanr_ID",
            // one prefixed name per Col row, and then appends " from tblLogUsAct " with no where
            // clause.
            tmpRet = "Select tblLogUsAct." + String.Join(", tblLogUsAct.", ColNames);
tmpRet = tmpRet ?? "";
            tmpRet += " from tblLogUsAct ";
tmpRet = tmpRet ?? "";
            return tmpRet;
        }

        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string tmpRet = "";
            System.Data.DataSet dsRefTables = fktGetTableDef();
            var ColNames = new List<string> { "*" };
            if (dsRefTables.Tables.Contains("Col"))
            {
                ColNames = new List<string>();
                for (var i = 0; i <= dsRefTables.Tables["Col"].Rows.Count - 1; i++)
                {
                    var newColumnName = dsRefTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!ColNames.Contains(newColumnName))
                        ColNames.Add(newColumnName);
                }
            }
            // Builds the same text as fktGetSqlQuery, with no joins or filter.
            tmpRet = "Select tblLogUsAct." + String.Join(", tblLogUsAct.", ColNames);
tmpRet = tmpRet ?? "";
            tmpRet += " from tblLogUsAct ";
tmpRet = tmpRet ?? "";
            return tmpRet;
        }

        public static System.Data.DataSet fktGetTableDef()
        {
            // A new DataSet is built on each call, so callers can alter the returned rows without
            // affecting later calls.
            System.Data.DataSet dsRefTabDef = new zClassDsEmptyTableDef();
            System.Data.DataRow myRowTab = dsRefTabDef.Tables["Tab"].NewRow();
            System.Data.DataRow myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            System.Data.DataRow myRowRef = dsRefTabDef.Tables["Ref"].NewRow();
            // Tabellendefinition
            myRowTab["TableName"] = "tblLogUsAct";
            dsRefTabDef.Tables["Tab"].Rows.Add(myRowTab);

            // Spaltendefinition
            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "ID_ActLo";
            myRowCol["isPK"] = "True";
            myRowCol["PKname"] = "PK_tblLogUsAct";
            myRowCol["ColumnType"] = "INT";
            // Copies whatever ID_Tables value the Tab row holds at this point, which ties the row
            // to that Tab row; every Col and Ref row below repeats this assignment.
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 10;
            myRowCol["isNullable"] = "False";
            // Only this column carries AutoIncStart and AutoInc values, each 1; the other columns
            // leave them unset.
            myRowCol["AutoIncStart"] = 1;
            myRowCol["AutoInc"] = 1;
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "Datum";
            myRowCol["ColumnType"] = "DATETIME";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            // The same length 0 is also given to the VARCHAR column Msg below, so 0 is not tied to
            // one column type.
            myRowCol["ColumnLength"] = 0;
            myRowCol["isNullable"] = "False";
            // DefaultValue holds SQL text with its parentheses rather than a .NET value; no other
            // column here gets a default.
            myRowCol["DefaultValue"] = "(getdate())";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            // ErKat_ID is non-null while Perso_ID and Scanr_ID below allow null, so only the
            // category reference is required on every row.
            myRowCol["ColumnName"] = "ErKat_ID";
            myRowCol["ColumnType"] = "INT";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 10;
            myRowCol["isNullable"] = "False";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "Msg";
            myRowCol["ColumnType"] = "VARCHAR";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 0;
            myRowCol["isNullable"] = "False";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "Aktion";
            myRowCol["ColumnType"] = "VARCHAR";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 1000;
            myRowCol["isNullable"] = "True";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "Session";
            myRowCol["ColumnType"] = "VARCHAR";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 50;
            myRowCol["isNullable"] = "True";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "ID1";
            myRowCol["ColumnType"] = "VARCHAR";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 50;
            myRowCol["isNullable"] = "True";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "ID2";
            myRowCol["ColumnType"] = "VARCHAR";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 50;
            myRowCol["isNullable"] = "True";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "Perso_ID";
            myRowCol["ColumnType"] = "INT";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 10;
            myRowCol["isNullable"] = "True";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "Scanr_ID";
            myRowCol["ColumnType"] = "INT";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 10;
            myRowCol["isNullable"] = "True";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            // Referenzdefinition
            myRowRef = dsRefTabDef.Tables["Ref"].NewRow();
            myRowRef["Tables_ID"] = myRowTab["ID_Tables"];
            myRowRef["ConstraintName"] = "FK_tblLogUsAct_tblLogKateg";
            myRowRef["ColumnName"] = "ErKat_ID";
            myRowRef["RefTableName"] = "tblLogKateg";
            myRowRef["RefColumnName"] = "ID_ErKat";
            dsRefTabDef.Tables["Ref"].Rows.Add(myRowRef);
            myRowRef = dsRefTabDef.Tables["Ref"].NewRow();
            myRowRef["Tables_ID"] = myRowTab["ID_Tables"];
            myRowRef["ConstraintName"] = "FK_tblLogUsAct_tblPerso";
            myRowRef["ColumnName"] = "Perso_ID";
            myRowRef["RefTableName"] = "tblPerso";
            myRowRef["RefColumnName"] = "ID_Perso";
            dsRefTabDef.Tables["Ref"].Rows.Add(myRowRef);
            myRowRef = dsRefTabDef.Tables["Ref"].NewRow();
            myRowRef["Tables_ID"] = myRowTab["ID_Tables"];
            myRowRef["ConstraintName"] = "FK_tblLogUsAct_tblScanr";
            myRowRef["ColumnName"] = "Scanr_ID";
            myRowRef["RefTableName"] = "tblScanr";
            myRowRef["RefColumnName"] = "ID_Scanr";
            dsRefTabDef.Tables["Ref"].Rows.Add(myRowRef);
            // The returned DataSet holds one Tab row, ten Col rows and three Ref rows.
            return dsRefTabDef;
        }
    }
}
