/*
 * Describes the table tblPImTp in memory and builds an unfiltered SELECT over it. fktGetTableDef
 * fills a new table-definition DataSet with one Tab row, six Col rows and no Ref rows. Both query
 * builders call it and list its Col rows, in order, each prefixed with the table name. The two
 * builders return the same text. The definition has no AufGw_ID column, so neither builder adds a
 * where clause or uses eeAufGwPlaceholder.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblPImTp 
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSql = "";
            System.Data.DataSet dsTableDef = fktGetTableDef();
            // Falls back to "*" when the definition has no Col table, which gives "Select
            // tblPImTp.*".
            List<string> lsAllSelectColumns = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                lsAllSelectColumns = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string sCol = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips repeated names and keeps the first occurrence, so the select list
                    // follows the Col row order.
                    if (!lsAllSelectColumns.Contains(sCol))
                        lsAllSelectColumns.Add(sCol);
                }
            }
            // With the six Col rows this gives "Select tblPImTp.ID_PImTp, tblPImTp.Name,
            // tblPImTp.Kennung, tblPImTp.trueValue, tblPImTp.falseValue, tblPImTp.Columns".
            sSql = "Select " + "tblPImTp." + String.Join(", tblPImTp.", lsAllSelectColumns);
            sSql = sSql ?? "";
            // The statement has no join and no where clause, so every row of tblPImTp is returned.
            sSql += " from " + "tblPImTp" + " ";
			sSql = sSql ?? "";
            return sSql;
        }
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSql = "";
            System.Data.DataSet dsTableDef = fktGetTableDef();
            List<string> lsAllSelectColumns = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                lsAllSelectColumns = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string sCol = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lsAllSelectColumns.Contains(sCol))
                        lsAllSelectColumns.Add(sCol);
                }
            }
            // Produces the same text as fktGetSqlQuery, so both entry points give callers
            // identical results.
            sSql = "Select " + "tblPImTp." + String.Join(", tblPImTp.", lsAllSelectColumns);
            sSql = sSql ?? "";
            sSql += " from " + "tblPImTp" + " ";
			sSql = sSql ?? "";
            return sSql;
        }

        public static System.Data.DataSet fktGetTableDef()
        {
            // Returns a new DataSet on every call, and the order of the Col rows below sets the
            // order of the select list.
            System.Data.DataSet dtableDef = new zClassDsEmptyTableDef();
            System.Data.DataRow drT = dtableDef.Tables["Tab"].NewRow();
            drT["TableName"] = "tblPImTp";
            dtableDef.Tables["Tab"].Rows.Add(drT);
			
			System.Data.DataRow drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "ID_PImTp";
            // This is the only key column and it auto-increments from 1 by 1. Every other column
            // here is declared nullable.
            drC["isPK"] = "TRUE";
            drC["PKname"] = "PK_tblPImTp";
            drC["ColumnType"] = "INT";
            // ID_Tables is read after the Tab row is added, so each Col row carries the value the
            // Tab row holds at that point.
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "FALSE";
            drC["AutoIncStart"] = 1;
            drC["AutoInc"] = 1;
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "Name";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 200;
            drC["isNullable"] = "TRUE";
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "Kennung";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 200;
            drC["isNullable"] = "TRUE";
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "trueValue";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "TRUE";
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "falseValue";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "TRUE";
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "Columns";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = -1;
            drC["isNullable"] = "TRUE";
            dtableDef.Tables["Col"].Rows.Add(drC);


            // No Ref rows are added, so this definition records no foreign keys.
            return dtableDef;

        }
        public static List<string> eeListReferenceTables = new List<string>() {""};
        
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

    
    }
}
