/*
 * Describes the table tblPImSt in memory and builds SELECT statements over it. fktGetTableDef
 * fills a new table-definition DataSet with one Tab row, six Col rows and two Ref rows. Both query
 * builders call it on every call and turn its Col rows, in order, into the select list. The main
 * query reaches the AufGw filter through tblPImVl, tblPdfFl and tblPdfFo, while the alternate
 * query filters on tblPImSt's own AufGw_ID. Both queries insert eeAufGwPlaceholder as a parameter
 * name, so the caller must bind its value before running the SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblPImSt 
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSql = "";
            System.Data.DataSet dsTableDef = fktGetTableDef();
            // Falls back to "*" when the definition has no Col table, which gives "Select
            // tblPImSt.*".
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
            // Prefixes every name, for example "Select tblPImSt.ID_PImSt, tblPImSt.PImVl_ID, ...",
            // which keeps AufGw_ID apart from tblPdfFo.AufGw_ID once the joins are added.
            sSql = "Select " + "tblPImSt." + String.Join(", tblPImSt.", lsAllSelectColumns);
            sSql = sSql ?? "";
            sSql += " from " + "tblPImSt" + " ";
			// Chains each row to tblPImVl, then tblPdfFl, then tblPdfFo. Outer joins keep rows
			// where a link is missing and fill the later tables with nulls.
			sSql +=" left outer join tblPImVl on ID_PImVl = PImVl_ID " 
				+ " left outer join tblPdfFl on ID_PdfFl = tblPImVl.PdfFl_ID "
				+ " left outer join tblPdfFo on ID_PdfFo = PdfFo_ID ";
			// A broken chain leaves tblPdfFo.AufGw_ID null, and null = @AufGwId is not true, so
			// this filter drops the rows the outer joins kept. It keeps only rows with no AufGw of
			// their own.
			if (addAufGwWhere) sSql += " where tblPdfFo.AufGw_ID = " + eeAufGwPlaceholder + " and tblPImSt.AufGw_ID is null";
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
            sSql = "Select " + "tblPImSt." + String.Join(", tblPImSt.", lsAllSelectColumns);
            sSql = sSql ?? "";
            sSql += " from " + "tblPImSt" + " ";
			sSql +=" ";
			// Without joins, the unqualified AufGw_ID can only be tblPImSt's own column, so this
			// returns rows tied directly to the AufGw.
			if (addAufGwWhere) sSql += " where AufGw_ID = " + eeAufGwPlaceholder;
            return sSql;
        }

        /// <summary>
        /// Returns a new DataSet on every call, so callers can change it without affecting each
        /// other.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet dtableDef = new zClassDsEmptyTableDef();
            System.Data.DataRow drT = dtableDef.Tables["Tab"].NewRow();
            drT["TableName"] = "tblPImSt";
            dtableDef.Tables["Tab"].Rows.Add(drT);
			
			System.Data.DataRow drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "ID_PImSt";
            drC["isPK"] = "True";
            drC["PKname"] = "PK_tblPImSt";
            drC["ColumnType"] = "INT";
            // ID_Tables is read after the Tab row is added, so each Col and Ref row carries the
            // value the Tab row holds at that point.
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "FALSE";
            // Auto-increment identity that starts at 1 and steps by 1.
            drC["AutoIncStart"] = 1;
            drC["AutoInc"] = 1;
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "PImVl_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "True";
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "AufGw_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "True";
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "Nr";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "FALSE";
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "Name";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 100;
            drC["isNullable"] = "FALSE";
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "Color";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 100;
            drC["isNullable"] = "TRUE";
            dtableDef.Tables["Col"].Rows.Add(drC);


			// PImVl_ID points to tblPImVl.ID_PImVl, the same link the main query joins on.
			System.Data.DataRow drR = dtableDef.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];
            drR["ConstraintName"] = "FK_tblPImVl_tblPImSt";
            drR["ColumnName"] = "PImVl_ID";
            drR["RefTableName"] = "tblPImVl";
            drR["RefColumnName"] = "ID_PImVl";
            dtableDef.Tables["Ref"].Rows.Add(drR);

			drR = dtableDef.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];
            drR["ConstraintName"] = "FK_tblAuftrGwerk_tblPImSt";
            drR["ColumnName"] = "AufGw_ID";
            drR["RefTableName"] = "tblAuftrGwerk";
            drR["RefColumnName"] = "ID_AufGw";
            dtableDef.Tables["Ref"].Rows.Add(drR);


            return dtableDef;

        }
        /// <summary>
        /// Names the targets of the two Ref rows, in the same order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPImVl","tblAuftrGwerk" };
        
        /// <summary>
        /// Spliced as text into both where clauses. Reassigning this static field changes every
        /// query built afterwards and the name the caller binds.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwId";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

    
    }
}
