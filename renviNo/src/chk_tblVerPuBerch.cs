/*
 * Describes tblVerPuBerch as data and derives a SELECT from it that is always restricted to one
 * AufGw_ID. fktGetTableDef builds the table, its five column rows and its two foreign-key rows in
 * a fresh zClassDsEmptyTableDef. Both query methods rebuild that definition on each call and read
 * only its column names. The WHERE clause appends eeAufGwPlaceholder as it stands at call time, so
 * the statement is only complete once a parameter of that name is bound at execution.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace renviNo
{
    //VersandPunkt-Bereich
    public static class chk_tblVerPuBerch
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string ret = "";
            DataSet tblDef = chk_tblVerPuBerch.fktGetTableDef();
            List<string> cols = new List<string>() { "*" };
            if (tblDef.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < tblDef.Tables["Col"].Rows.Count; i++)
                {
                    String str = tblDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!(cols.Contains(str))) cols.Add(str);
                }
            }
            ret = "Select tblVerPuBerch." + string.Join(", tblVerPuBerch.", cols);
            ret = ret + "";
            ret = ret + " from tblVerPuBerch ";
            // The filter is added unconditionally. The placeholder is concatenated as a token
            // rather than a value, so the caller supplies the AufGw id as a command parameter.
            // Reassigning eeAufGwPlaceholder changes the token in every later query.
            ret = ret + " where AufGw_ID = " + chk_tblVerPuBerch.eeAufGwPlaceholder;
            return ret;
        }
        /// <summary>
        /// Uses the same steps and returns the same text as fktGetSqlQuery, filter included.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string ret = "";
            DataSet tblDef = chk_tblVerPuBerch.fktGetTableDef();
            List<string> cols = new List<string>() { "*" };
            if (tblDef.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < tblDef.Tables["Col"].Rows.Count; i++)
                {
                    String str = tblDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!(cols.Contains(str))) cols.Add(str);
                }
            }
            ret = "Select tblVerPuBerch." + string.Join(", tblVerPuBerch.", cols);
            ret = ret + "";
            ret = ret + " from tblVerPuBerch ";
            ret = ret + " where AufGw_ID = " + chk_tblVerPuBerch.eeAufGwPlaceholder;
            return ret;
        }
        public static DataSet fktGetTableDef()
        {
            // Returns a new DataSet on each call, so callers can alter the returned definition
            // without affecting later calls.
            DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow rowTab = tableDef.Tables["Tab"].NewRow();
            rowTab["TableName"] = "tblVerPuBerch";
            tableDef.Tables["Tab"].Rows.Add(rowTab);
            DataRow rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ID_VPBer";
            rowCol["isPK"] = "True";
            rowCol["PKname"] = "PK_tblVerPuBerch";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "False";
            rowCol["AutoIncStart"] = 108000000;
            rowCol["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = tableDef.Tables["Col"].NewRow();
            // Declared not nullable, and this is the column the generated query filters on.
            rowCol["ColumnName"] = "AufGw_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Name";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 200;
            rowCol["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "formBereich";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 100;
            rowCol["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "VerPn_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            // AufGw_ID references tblAuftrGwerk.ID_AufGw and VerPn_ID references
            // tblVerEiPnkte.ID_VerPn. Each Ref row copies the Tab row's ID_Tables to link it to
            // this table.
            DataRow rowRef = tableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblVerPuBrech_tblAuftrGwerk";
            rowRef["ColumnName"] = "AufGw_ID";
            rowRef["RefTableName"] = "tblAuftrGwerk";
            rowRef["RefColumnName"] = "ID_AufGw";
            tableDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = tableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblVerPuBrech_tblVerEiPnkte";
            rowRef["ColumnName"] = "VerPn_ID";
            rowRef["RefTableName"] = "tblVerEiPnkte";
            rowRef["RefColumnName"] = "ID_VerPn";
            tableDef.Tables["Ref"].Rows.Add(rowRef);
            return tableDef;
        }
        /// <summary>
        /// Lists the two RefTableName values used above. They are kept in step with the Ref rows by
        /// hand.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk", "tblVerEiPnkte" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = "FornularbereichVergabepunkte";
        public static string eeColumnDefinition = null;
    }
}
