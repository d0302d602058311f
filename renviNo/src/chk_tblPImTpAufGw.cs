/*
 * Describes the table tblPImTpAufGw in memory and builds an unfiltered SELECT over it. Its two
 * columns, PImTp_ID and AufGw_ID, together form the primary key, and each one points to another
 * table. Every row therefore pairs one tblPImTp row with one tblAuftrGwerk row. Both query
 * builders call fktGetTableDef on every call and build the same select list from its Col rows.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblPImTpAufGw 
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSql = "";
            System.Data.DataSet dsTableDef = fktGetTableDef();
            // Falls back to "*" when the definition has no Col table, which gives "Select
            // tblPImTpAufGw.*".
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
            // With the two Col rows this gives "Select tblPImTpAufGw.PImTp_ID,
            // tblPImTpAufGw.AufGw_ID".
            sSql = "Select " + "tblPImTpAufGw." + String.Join(", tblPImTpAufGw.", lsAllSelectColumns);
            sSql = sSql ?? "";
            // No where clause is added, so pairs for every AufGw value are returned.
            sSql += " from " + "tblPImTpAufGw" + " ";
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
            // Produces the same text as fktGetSqlQuery.
            sSql = "Select " + "tblPImTpAufGw." + String.Join(", tblPImTpAufGw.", lsAllSelectColumns);
            sSql = sSql ?? "";
            sSql += " from " + "tblPImTpAufGw" + " ";
			sSql = sSql ?? "";
            return sSql;
        }

        public static System.Data.DataSet fktGetTableDef()
        {
            // Returns a new DataSet on every call, so callers can change it without affecting each
            // other.
            System.Data.DataSet dtableDef = new zClassDsEmptyTableDef();
            System.Data.DataRow drT = dtableDef.Tables["Tab"].NewRow();
            drT["TableName"] = "tblPImTpAufGw";
            dtableDef.Tables["Tab"].Rows.Add(drT);
			
			System.Data.DataRow drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "PImTp_ID";
            // Both key columns share the PKname PK_tblPImTpAufGw, which marks a single two-column
            // key. Neither column auto-increments, because both values name rows in other tables.
            drC["isPK"] = "TRUE";
            drC["PKname"] = "PK_tblPImTpAufGw";
            drC["ColumnType"] = "INT";
            // ID_Tables is read after the Tab row is added, so each Col and Ref row carries the
            // value the Tab row holds at that point.
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "FALSE";
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "AufGw_ID";
            drC["isPK"] = "TRUE";
            drC["PKname"] = "PK_tblPImTpAufGw";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "FALSE";
            dtableDef.Tables["Col"].Rows.Add(drC);


			// Each key column gets its own Ref row: PImTp_ID points to tblPImTp.ID_PImTp and
			// AufGw_ID points to tblAuftrGwerk.ID_AufGw.
			System.Data.DataRow drR = dtableDef.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];
            drR["ConstraintName"] = "FK_tblPimTp_tblPImTpAufGw";
            drR["ColumnName"] = "PImTp_ID";
            drR["RefTableName"] = "tblPImTp";
            drR["RefColumnName"] = "ID_PImTp";
            dtableDef.Tables["Ref"].Rows.Add(drR);

			drR = dtableDef.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];
            drR["ConstraintName"] = "tblAuftrGwerk_tblPImTpAufGw";
            drR["ColumnName"] = "AufGw_ID";
            drR["RefTableName"] = "tblAuftrGwerk";
            drR["RefColumnName"] = "ID_AufGw";
            dtableDef.Tables["Ref"].Rows.Add(drR);


            return dtableDef;

        }
        /// <summary>
        /// Names the targets of the two Ref rows, in the same order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPImTp","tblAuftrGwerk" };
        
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

    
    }
}
