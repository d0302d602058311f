/*
 * Describes the tblPUpSt table as an in-memory DataSet and builds the SELECT statements that read
 * it. fktGetTableDef fills a zClassDsEmptyTableDef instance with one Tab row, seven Col rows and
 * two Ref rows. Both query builders call it first and take their column list from the Col rows, so
 * adding or renaming a column there also changes the generated SQL. The queries add a person name,
 * status fields and the description through left joins, and can filter by the @AufGwID parameter.
 * The public static fields hold more metadata, and any code can reassign them.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace renviNo
{
    public static class chk_tblPUpSt
    {
        /// <summary>
        /// Example with the Col rows below: "Select tblPUpSt.ID_PUpSt, tblPUpSt.ProUp_ID, ...,
        /// tblPUpSt.Datum ,tblPerso.Name + ', ' + tblPerso.Vorname as Person, ... from tblPUpSt
        /// left outer join ...". When addAufGwWhere is false, no WHERE is appended and every joined
        /// row is returned.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string value = "";
            DataSet ds_tblPUpSt = fktGetTableDef();
            // "*" is kept only when the DataSet has no Col table, which gives "Select tblPUpSt.*".
            // Otherwise the list holds the defined column names in row order, with each name kept
            // once.
            List<string> columns = new List<string>() { "*" };

            if (ds_tblPUpSt.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < ds_tblPUpSt.Tables["Col"].Rows.Count; i++)
                {
                    string tmpSpalte = ds_tblPUpSt.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(tmpSpalte)) columns.Add(tmpSpalte);
                }
            }
            value = "Select tblPUpSt." + string.Join(", tblPUpSt.", columns);
            // In SQL Server, + joins strings, so Person reads "Name, Vorname". If either part is
            // NULL, the whole value is NULL under default settings. Beschreibung is already in the
            // column list, so it appears twice: under its own name and as Grund.
            value += " ,tblPerso.Name + ', ' + tblPerso.Vorname as Person, tblProSt.StatusText , tblProSt.StatusNr , tblPUpSt.Beschreibung as Grund ";
            value += " from tblPUpSt ";
            // Left outer joins keep each tblPUpSt row even when it has no matching person or
            // status. The join keys are unqualified, so each one must exist in only one of the
            // joined tables.
            value += "left outer join tblPerso on ID_Perso = tblPUpSt.Perso_ID " +
" left outer join tblProSt on ID_ProSt = ProSt_ID " +
" left outer join tblProUp on ID_ProUp = ProUp_ID " +
" left outer join tblProHp on ID_ProHp = ProHp_ID " +
" left outer join tblProto on ID_Proto = Proto_ID ";
            // tblProto is left-joined, so a row whose chain reaches no tblProto has NULL here. The
            // comparison is then not true, and the row is dropped. The caller must bind a
            // parameter named @AufGwID, which is written literally here.
            if (addAufGwWhere) value += " where tblProto.AufGw_ID = @AufGwID ";
            return value;
        }

        /// <summary>
        /// Gives the same columns as fktGetSqlQuery, but joins tblProSt after the tblProto chain.
        /// It filters on an unqualified AufGw_ID, which must resolve to a single joined table.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string value = "";
            DataSet ds_tblPUpSt = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };

            if (ds_tblPUpSt.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < ds_tblPUpSt.Tables["Col"].Rows.Count; i++)
                {
                    string tmpSpalte = ds_tblPUpSt.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(tmpSpalte)) columns.Add(tmpSpalte);
                }
            }
            value = "Select tblPUpSt." + string.Join(", tblPUpSt.", columns);
            value += " ,tblPerso.Name + ', ' + tblPerso.Vorname as Person, tblProSt.StatusText , tblProSt.StatusNr, tblPUpSt.Beschreibung as Grund ";
            value += " from tblPUpSt ";
            value += "left outer join tblPerso on ID_Perso = tblPUpSt.Perso_ID " +
" left outer join tblProUp on ID_ProUp = ProUp_ID " +
" left outer join tblProHp on ID_ProHp = ProHp_ID " +
" left outer join tblProto on ID_Proto = Proto_ID " +
" left outer join tblProSt on ID_ProSt = ProSt_ID ";
            if (addAufGwWhere) value += " where AufGw_ID = @AufGwID ";
            return value;
        }
        /// <summary>
        /// Builds a new DataSet on every call, and both query builders rebuild it each time they
        /// run. The order of the Col rows sets the column order of the generated SELECT.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // only returns a DataSet, which represents the table structure of the table tblPUpSt

            DataSet tableDef = new zClassDsEmptyTableDef();
            // define tblPUpSt columns
            DataRow newRow_Tab = tableDef.Tables["Tab"].NewRow();
            newRow_Tab["TableName"] = "tblPUpSt";
            // The Tab row is added before ID_Tables is read for the Col and Ref rows. They
            // therefore copy the value the row holds once it is in the Tab table.
            tableDef.Tables["Tab"].Rows.Add(newRow_Tab);

            DataRow newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "ID_PUpSt";
            newRow_Col["isPK"] = "True";
            newRow_Col["PKname"] = "PK_tblPUpSt";
            newRow_Col["ColumnType"] = "INT";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 10;
            newRow_Col["isNullable"] = "False";
            // Only the key column gets AutoIncStart and AutoInc. Read as a seed and a step, they
            // give 123000000, 123000001, and so on.
            newRow_Col["AutoIncStart"] = 123000000;
            newRow_Col["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "ProUp_ID";
            newRow_Col["ColumnType"] = "INT";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 10;
            newRow_Col["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "Status";
            newRow_Col["ColumnType"] = "VARCHAR";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 50;
            newRow_Col["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "ProSt_ID";
            newRow_Col["ColumnType"] = "INT";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 10;
            // ProSt_ID is nullable, which fits the left join to tblProSt: a row without a status
            // still appears, with NULL StatusText and StatusNr.
            newRow_Col["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "Beschreibung";
            newRow_Col["ColumnType"] = "VARCHAR";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 500;
            newRow_Col["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "Perso_ID";
            newRow_Col["ColumnType"] = "INT";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 10;
            newRow_Col["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            newRow_Col = tableDef.Tables["Col"].NewRow();
            newRow_Col["ColumnName"] = "Datum";
            newRow_Col["ColumnType"] = "SMALLDATETIME";
            newRow_Col["Tables_ID"] = newRow_Tab["ID_Tables"]; // key must exist, if key doesn't exist, exceptions can be thrown
            newRow_Col["ColumnLength"] = 0;
            newRow_Col["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(newRow_Col);

            //  define tblPUpSt references

            DataRow newRow_Ref = tableDef.Tables["Ref"].NewRow();

            // Each Ref row links ColumnName in this table to RefColumnName in RefTableName; here
            // ProUp_ID points to tblProUp.ID_ProUp.
            newRow_Ref["Tables_ID"] = newRow_Tab["ID_Tables"];
            newRow_Ref["ConstraintName"] = "FK_tblPUpSt_tblProUp";
            newRow_Ref["ColumnName"] = "ProUp_ID";
            newRow_Ref["RefTableName"] = "tblProUp";
            newRow_Ref["RefColumnName"] = "ID_ProUp";
            tableDef.Tables["Ref"].Rows.Add(newRow_Ref);

            newRow_Ref = tableDef.Tables["Ref"].NewRow();

            newRow_Ref["Tables_ID"] = newRow_Tab["ID_Tables"];
            newRow_Ref["ConstraintName"] = "FK_tblPUpSt_tblProSt";
            newRow_Ref["ColumnName"] = "ProSt_ID";
            newRow_Ref["RefTableName"] = "tblProSt";
            newRow_Ref["RefColumnName"] = "ID_ProSt";
            tableDef.Tables["Ref"].Rows.Add(newRow_Ref);


            return tableDef;
        }
        /// <summary>
        /// This list is kept by hand, apart from the Ref rows in fktGetTableDef; a change to one
        /// does not update the other.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblProUp", "tblProSt" };
        public static string eeTableNameUserDescription = "Statuus zu ProtokollUnterpunkt";
        /// <summary>
        /// Holds the same text the queries above write literally, so changing only this field does
        /// not change their SQL.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeColumnDefinition = null;
    }
}
