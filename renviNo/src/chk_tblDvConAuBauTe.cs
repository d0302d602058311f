/*
 * Builds SQL select text for tblDvConAuBauTe and describes that table's columns and foreign keys
 * as rows of a data set. Both query builders call fktGetTableDef on every call and take their
 * select list from its Col rows. They then add left outer joins out to tblBimAu, tblDvCon,
 * tblDcArt and tblPrdkt, and a filter on tblDcArt.AufGw_ID. fktGetTableDef fills one Tab row, six
 * Col rows and five Ref rows into a new zClassDsEmptyTableDef, and links each Col and Ref row to
 * the table through the Tab row's ID_Tables value. The methods only build strings and data sets,
 * and nothing here opens a connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblDvConAuBauTe
    {
        /// <summary>
        /// Names four tables, each of which also appears as a RefTableName in the Ref rows built by
        /// fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDvCon", "tblBimAuBauTe", "tblPrdkt", "tblDvLnkStatu" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        /// <summary>
        /// Lists each column from fktGetTableDef, qualified with tblDvConAuBauTe, then appends
        /// lookup names from the joined tables. With addAufGwWhere false the text still keeps the
        /// tblDcArt.AufGw_ID is not null filter and only drops the match on tblBimAu.AufGw_ID.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string mySQL = "";

            DataSet rDef = chk_tblDvConAuBauTe.fktGetTableDef();
            // This is the fallback select list: if the definition has no Col table, the join below
            // gives Select tblDvConAuBauTe.* instead.
            List<string> colList = new List<string>() { "*" };

            if (rDef.Tables.Contains("Col")) {
                colList = new List<string>();
                for (int rr = 0; rr < rDef.Tables["Col"].Rows.Count; rr++)
                {
                    string colName = rDef.Tables["Col"].Rows[rr]["ColumnName"].ToString();
                    // Skips a repeated column name so that no column is selected twice, and keeps
                    // the order of the Col rows.
                    if (!colList.Contains(colName)) colList.Add(colName);
                }
            }

            // String.Join puts the prefix between the names, and the leading literal supplies it
            // for the first one, e.g. [ID_DcABt, DvCon_ID] gives Select tblDvConAuBauTe.ID_DcABt,
            // tblDvConAuBauTe.DvCon_ID.
            mySQL = "Select tblDvConAuBauTe." + String.Join(", tblDvConAuBauTe.", colList);
            mySQL += " ,tblDvConDcArt.DcArt_ID,tblDcArt.Bezeichnung as DcArt, tblPrdkt.Bezeichnung as Prdkt, tblDvCon.Bezeichnung ";
            mySQL += " from tblDvConAuBauTe ";
            // Every join is left outer, so a row with no match keeps its own columns and gets
            // nulls for the joined ones. tblBimAu is reached only through tblBimAuBauTe, and
            // tblDcArt only through tblDvConDcArt.
            mySQL += " left outer join tblBimAuBauTe on ID_tblBimAuBauTe = tblBimAuBauTe_ID " +
                     " left outer join tblBimAu on ID_tblBimAu = tblBimAu_ID " +
                     " left outer join tblDvCon on ID_DvCon = DvCon_ID " +
                     " left outer join tblDvConDcArt on ID_DvCon = tblDvConDcArt.DvCon_ID " +
                     " left outer join tblDcArt on ID_DcArt = DcArt_ID " +
                     " left outer join tblPrdkt on ID_Prdkt = Prdkt_ID ";
            // Requiring a non-null column of the left-joined tblDcArt drops every row that found
            // no tblDcArt match, so that chain acts like inner joins. A row is returned once for
            // each matching tblDvConDcArt row.
            mySQL += " where tblDcArt.AufGw_ID is not null ";
            // Uses and because the where clause above is always present; the placeholder is
            // inserted unquoted as a parameter name, not as a value.
            if (addAufGwWhere == true) mySQL += " and tblBimAu.AufGw_ID = " + eeAufGwPlaceholder;

            return mySQL;
        }



        /// <summary>
        /// Produces the same statement text as fktGetSqlQuery for the same addAufGwWhere value. The
        /// two bodies are separate, so editing one leaves the other unchanged.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string mySQL = "";

            DataSet rDef = chk_tblDvConAuBauTe.fktGetTableDef();
            List<string> colList = new List<string>() { "*" };

            // Derives the column list the same way as fktGetSqlQuery, rebuilding the definition on
            // each call.
            if (rDef.Tables.Contains("Col")) {
                colList = new List<string>();
                for (int rr = 0; rr < rDef.Tables["Col"].Rows.Count; rr++)
                {
                    string colName = rDef.Tables["Col"].Rows[rr]["ColumnName"].ToString();
                    if (!colList.Contains(colName)) colList.Add(colName);
                }
            }

            mySQL = "Select tblDvConAuBauTe." + String.Join(", tblDvConAuBauTe.", colList);
            mySQL += " ,tblDvConDcArt.DcArt_ID,tblDcArt.Bezeichnung as DcArt, tblPrdkt.Bezeichnung as Prdkt, tblDvCon.Bezeichnung ";
            mySQL += " from tblDvConAuBauTe ";
            mySQL += " left outer join tblBimAuBauTe on ID_tblBimAuBauTe = tblBimAuBauTe_ID " +
                     " left outer join tblBimAu on ID_tblBimAu = tblBimAu_ID " +
                     " left outer join tblDvCon on ID_DvCon = DvCon_ID " +
                     " left outer join tblDvConDcArt on ID_DvCon = tblDvConDcArt.DvCon_ID " +
                     " left outer join tblDcArt on ID_DcArt = DcArt_ID " +
                     " left outer join tblPrdkt on ID_Prdkt = Prdkt_ID ";
            mySQL += " where tblDcArt.AufGw_ID is not null ";
            if (addAufGwWhere == true) mySQL += " and tblBimAu.AufGw_ID = " + eeAufGwPlaceholder;

            return mySQL;
        }







        /// <summary>
        /// Returns a new set on each call, so a caller can change it without affecting later calls.
        /// Rows are filled in the order Tab, Col, Ref.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // The set must expose tables named Tab, Col and Ref with the columns assigned below; a
            // missing table or column name makes the indexer calls fail at run time.
            DataSet refs = new zClassDsEmptyTableDef();

            DataRow tRow;
            DataRow cRow;
            DataRow rRow;


            tRow = refs.Tables["Tab"].NewRow();
            tRow["TableName"] = "tblDvConAuBauTe";

            refs.Tables["Tab"].Rows.Add(tRow);


            // This is the primary key column, and the only one here with AutoIncStart, AutoInc and
            // isNullable False set.
            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "ID_DcABt";
            cRow["isPK"] = "True";
            cRow["PKname"] = "PK_tblDvConAuBauTe";
            cRow["ColumnType"] = "INT";
            // Read from tRow after it was added to Tab, so every Col row takes whatever ID_Tables
            // value that row holds.
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "False";
            cRow["AutoIncStart"] = 984000000;
            cRow["AutoInc"] = 1;

            refs.Tables["Col"].Rows.Add(cRow);

            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "DvCon_ID";
            // Uniqueidentifier columns are recorded with ColumnLength 0, and INT columns with 10.
            cRow["ColumnType"] = "UNIQUEIDENTIFIER";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 0;
            cRow["isNullable"] = "True";

            refs.Tables["Col"].Rows.Add(cRow);

            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "tblBimAuBauTe_ID";
            cRow["ColumnType"] = "INT";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "True";

            refs.Tables["Col"].Rows.Add(cRow);

            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "LDDef_ID";
            cRow["ColumnType"] = "INT";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "True";

            refs.Tables["Col"].Rows.Add(cRow);

            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "Prdkt_ID";
            cRow["ColumnType"] = "INT";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "True";

            refs.Tables["Col"].Rows.Add(cRow);

            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "LnSta_ID";
            cRow["ColumnType"] = "INT";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "True";

            refs.Tables["Col"].Rows.Add(cRow);


            // Adds one Ref row per foreign key column (DvCon_ID, tblBimAuBauTe_ID, LDDef_ID,
            // Prdkt_ID and LnSta_ID), each naming the referenced table and key column.
            rRow = refs.Tables["Ref"].NewRow();

            rRow["Tables_ID"] = tRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblDvConAuBauTe_tblDvCon";
            rRow["ColumnName"] = "DvCon_ID";
            rRow["RefTableName"] = "tblDvCon";
            rRow["RefColumnName"] = "ID_DvCon";

            refs.Tables["Ref"].Rows.Add(rRow);

            rRow = refs.Tables["Ref"].NewRow();
            rRow["Tables_ID"] = tRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblDvConAuBauTe_tblBimAuBauTe";
            rRow["ColumnName"] = "tblBimAuBauTe_ID";
            rRow["RefTableName"] = "tblBimAuBauTe";
            rRow["RefColumnName"] = "ID_tblBimAuBauTe";

            refs.Tables["Ref"].Rows.Add(rRow);

            rRow = refs.Tables["Ref"].NewRow();
            rRow["Tables_ID"] = tRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblDvConAuBauTe_tblLDDef";
            rRow["ColumnName"] = "LDDef_ID";
            rRow["RefTableName"] = "tblLDDef";
            rRow["RefColumnName"] = "ID_LDDef";

            refs.Tables["Ref"].Rows.Add(rRow);

            rRow = refs.Tables["Ref"].NewRow();
            rRow["Tables_ID"] = tRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblDvConAuBauTe_tblPrdkt";
            rRow["ColumnName"] = "Prdkt_ID";
            rRow["RefTableName"] = "tblPrdkt";
            rRow["RefColumnName"] = "ID_Prdkt";

            refs.Tables["Ref"].Rows.Add(rRow);

            rRow = refs.Tables["Ref"].NewRow();
            rRow["Tables_ID"] = tRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblDvConAuBauTe_tblDvLnkStatu";
            rRow["ColumnName"] = "LnSta_ID";
            rRow["RefTableName"] = "tblDvLnkStatu";
            rRow["RefColumnName"] = "ID_LnSta";

            refs.Tables["Ref"].Rows.Add(rRow);

            return refs;
        }


    }
}
