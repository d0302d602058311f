/*
 * Describes the table tblPImVl in memory and builds a SELECT that reaches AufGw through tblPdfFl
 * and tblPdfFo. fktGetTableDef fills a new table-definition DataSet with one Tab row, nine Col
 * rows and two Ref rows. One of those Ref rows is a self-reference through PImVl_ID_parent. Both
 * query builders call it on every call and list its Col rows with the tblPImVl. prefix. They
 * append the same joins and, when addAufGwWhere is true, the same where clause, so they return
 * identical text. The placeholder goes in as a parameter name whose value the caller binds.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblPImVl 
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSql = "";
            System.Data.DataSet dsTableDef = fktGetTableDef();
            // Falls back to "*" when the definition has no Col table, which gives "Select
            // tblPImVl.*".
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
            // Prefixes every name, for example "Select tblPImVl.ID_PImVl, tblPImVl.PdfFl_ID, ...",
            // which keeps names shared with the joined tables unambiguous.
            sSql = "Select " + "tblPImVl." + String.Join(", tblPImVl.", lsAllSelectColumns);
            sSql = sSql ?? "";
            // The trailing space separates the table name from the join text, which starts without
            // a space.
            sSql += " from " + "tblPImVl" + " ";
			// tblPdfFl is matched through tblPImVl.PdfFl_ID. tblPdfFo is matched through PdfFo_ID,
			// a column tblPImVl's definition lacks, so it comes from the joined tables.
			sSql +="left outer join tblPdfFl on ID_PdfFl = tblPImVl.PdfFl_ID " 
				+ " left outer join tblPdfFo on ID_PdfFo = PdfFo_ID ";
			// tblPImVl defines no AufGw_ID, so the unqualified name resolves through the joined
			// tables. If the chain yields null, null = @AufGwId is not true and the row is dropped
			// despite the outer joins. With addAufGwWhere false, every tblPImVl row is returned.
			if (addAufGwWhere) sSql += " where AufGw_ID = " + eeAufGwPlaceholder;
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
            sSql = "Select " + "tblPImVl." + String.Join(", tblPImVl.", lsAllSelectColumns);
            sSql = sSql ?? "";
            sSql += " from " + "tblPImVl" + " ";
			// Uses the same joins and filter as fktGetSqlQuery, so both builders return the same
			// statement.
			sSql +="left outer join tblPdfFl on ID_PdfFl = tblPImVl.PdfFl_ID " 
				+ " left outer join tblPdfFo on ID_PdfFo = PdfFo_ID ";
			if (addAufGwWhere) sSql += " where AufGw_ID = " + eeAufGwPlaceholder;
            return sSql;
        }

        public static System.Data.DataSet fktGetTableDef()
        {
            // Returns a new DataSet on every call, and the order of the Col rows below sets the
            // order of the select list.
            System.Data.DataSet dtableDef = new zClassDsEmptyTableDef();
            System.Data.DataRow drT = dtableDef.Tables["Tab"].NewRow();
            drT["TableName"] = "tblPImVl";
            dtableDef.Tables["Tab"].Rows.Add(drT);
			
			// Auto-increment identity that starts at 1 and steps by 1.
			System.Data.DataRow drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "ID_PImVl";
            drC["isPK"] = "True";
            drC["PKname"] = "PK_tblPImVl";
            drC["ColumnType"] = "INT";
            // ID_Tables is read after the Tab row is added, so each Col and Ref row carries the
            // value the Tab row holds at that point.
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "FALSE";
            drC["AutoIncStart"] = 1;
            drC["AutoInc"] = 1;
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "PdfFl_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            // Declared not nullable, so under this definition every row names a tblPdfFl row.
            drC["isNullable"] = "FALSE";
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "SollUebergabe";
            drC["ColumnType"] = "SMALLDATETIME";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "TRUE";
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "SollVersand";
            drC["ColumnType"] = "SMALLDATETIME";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "TRUE";
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "KopfZeile";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 200;
            drC["isNullable"] = "TRUE";
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "UebergabeText";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 200;
            drC["isNullable"] = "TRUE";
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "VersandText";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 200;
            drC["isNullable"] = "TRUE";
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "Stand";
            drC["ColumnType"] = "SMALLDATETIME";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "TRUE";
            dtableDef.Tables["Col"].Rows.Add(drC);

			drC = dtableDef.Tables["Col"].NewRow();
            // Optional link to another tblPImVl row, which lets rows form a parent-child
            // hierarchy. A null value marks a row with no parent.
            drC["ColumnName"] = "PImVl_ID_parent";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "True";
            dtableDef.Tables["Col"].Rows.Add(drC);


			System.Data.DataRow drR = dtableDef.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];
            drR["ConstraintName"] = "FK_tblPdfFl_tblPImVl";
            drR["ColumnName"] = "PdfFl_ID";
            drR["RefTableName"] = "tblPdfFl";
            drR["RefColumnName"] = "ID_PdfFl";
            dtableDef.Tables["Ref"].Rows.Add(drR);

			// A self-reference: PImVl_ID_parent points back to ID_PImVl in this same table.
			drR = dtableDef.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];
            drR["ConstraintName"] = "FK_tblPImVl_tblPImVl";
            drR["ColumnName"] = "PImVl_ID_parent";
            drR["RefTableName"] = "tblPImVl";
            drR["RefColumnName"] = "ID_PImVl";
            dtableDef.Tables["Ref"].Rows.Add(drR);


            return dtableDef;

        }
        /// <summary>
        /// Names tblPdfFl, the one Ref target other than tblPImVl itself.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPdfFl" };
        
        /// <summary>
        /// Spliced as text into the where clause of both builders. Reassigning this static field
        /// changes every query built afterwards.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwId";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

    
    }
}
