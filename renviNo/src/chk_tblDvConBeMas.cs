/*
 * Builds select text for tblDvConBeMas and describes its twelve columns and two foreign keys as
 * rows of a zClassDsEmptyTableDef set. The query builders take their column list from
 * fktGetTableDef on every call and return the whole table with no joins or filter. The definition
 * mixes INT, VARCHAR and uniqueidentifier columns, and links to tblDvCon and tblMngel through its
 * Ref rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblDvConBeMas
    {
        /// <summary>
        /// Both names appear as a RefTableName in the Ref rows below.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblMngel", "tblDvCon" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        /// <summary>
        /// Lists the twelve columns in Col order, e.g. Select tblDvConBeMas.ID_BeMas,
        /// tblDvConBeMas.Text, and so on, from tblDvConBeMas. With no where clause, the result
        /// holds every row of the table.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string mySQL = "";

            DataSet rDef = chk_tblDvConBeMas.fktGetTableDef();
            List<string> colList = new List<string>() { "*" };

            if (rDef.Tables.Contains("Col")) {
                colList = new List<string>();
                for (int rr = 0; rr < rDef.Tables["Col"].Rows.Count; rr++)
                {
                    string colName = rDef.Tables["Col"].Rows[rr]["ColumnName"].ToString();
                    // Skips a name already listed; all twelve names here are distinct, so all are
                    // kept.
                    if (!colList.Contains(colName)) colList.Add(colName);
                }
            }

            mySQL = "Select tblDvConBeMas." + String.Join(", tblDvConBeMas.", colList);
            mySQL += " from tblDvConBeMas ";

            return mySQL;
        }



        /// <summary>
        /// Returns the same text as fktGetSqlQuery, built by a separate copy of the same steps.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string mySQL = "";

            DataSet rDef = chk_tblDvConBeMas.fktGetTableDef();
            List<string> colList = new List<string>() { "*" };

            if (rDef.Tables.Contains("Col")) {
                colList = new List<string>();
                for (int rr = 0; rr < rDef.Tables["Col"].Rows.Count; rr++)
                {
                    string colName = rDef.Tables["Col"].Rows[rr]["ColumnName"].ToString();
                    if (!colList.Contains(colName)) colList.Add(colName);
                }
            }

            mySQL = "Select tblDvConBeMas." + String.Join(", tblDvConBeMas.", colList);
            mySQL += " from tblDvConBeMas ";

            return mySQL;
        }



        /// <summary>
        /// Returns a new set on each call, filled Tab first, then Col, then Ref. The isPK and
        /// isNullable flags are stored as text strings, not as booleans.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet refs = new zClassDsEmptyTableDef();

            DataRow tRow;
            DataRow cRow;
            DataRow rRow;


            tRow = refs.Tables["Tab"].NewRow();
            tRow["TableName"] = "tblDvConBeMas";

            refs.Tables["Tab"].Rows.Add(tRow);


            // A single-column primary key that is not nullable; no AutoIncStart is set for this
            // uniqueidentifier key.
            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "ID_BeMas";
            cRow["isPK"] = "TRUE";
            cRow["PKname"] = "PK_tblDvConBeMas";
            cRow["ColumnType"] = "UNIQUEIDENTIFIER";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 0;
            cRow["isNullable"] = "FALSE";

            refs.Tables["Col"].Rows.Add(cRow);

            cRow = refs.Tables["Col"].NewRow();
            // VARCHAR columns record their declared length: 10 here and for Farbe, and 4 for Typ.
            cRow["ColumnName"] = "Text";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "TRUE";

            refs.Tables["Col"].Rows.Add(cRow);

            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "Seite";
            cRow["ColumnType"] = "INT";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "TRUE";

            refs.Tables["Col"].Rows.Add(cRow);

            // The four Pos columns share one shape, nullable INT with ColumnLength 10, like Seite.
            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "PosX1";
            cRow["ColumnType"] = "INT";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "TRUE";


            refs.Tables["Col"].Rows.Add(cRow);

            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "PosY1";
            cRow["ColumnType"] = "INT";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "TRUE";

            refs.Tables["Col"].Rows.Add(cRow);

            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "PosX2";
            cRow["ColumnType"] = "INT";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "TRUE";

            refs.Tables["Col"].Rows.Add(cRow);

            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "PosY2";
            cRow["ColumnType"] = "INT";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "TRUE";

            refs.Tables["Col"].Rows.Add(cRow);



            // Like the key, DvCon_ID is marked not nullable, so together with the second Ref row
            // every row is tied to a tblDvCon row.
            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "DvCon_ID";
            cRow["ColumnType"] = "UNIQUEIDENTIFIER";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 0;
            cRow["isNullable"] = "FALSE";

            refs.Tables["Col"].Rows.Add(cRow);

            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "Farbe";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "TRUE";

            refs.Tables["Col"].Rows.Add(cRow);

            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "Typ";
            cRow["ColumnType"] = "VARCHAR";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 4;
            cRow["isNullable"] = "TRUE";

            refs.Tables["Col"].Rows.Add(cRow);

            // Nullable, so a row may exist without a tblMngel link; the first Ref row covers this
            // column.
            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "Mngel_ID";
            cRow["ColumnType"] = "UNIQUEIDENTIFIER";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 0;
            cRow["isNullable"] = "TRUE";

            refs.Tables["Col"].Rows.Add(cRow);

            // Line width or font size of the mark, read by zClassPDFExport.zGetPdfBemassung.
            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "FontSize";
            cRow["ColumnType"] = "INT";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 10;
            cRow["isNullable"] = "TRUE";

            refs.Tables["Col"].Rows.Add(cRow);


            // Each Ref row ties a local column to the referenced table's key column, here Mngel_ID
            // to tblMngel.ID_Mngel; ConstraintName is stored exactly as given.
            rRow = refs.Tables["Ref"].NewRow();
            rRow["Tables_ID"] = tRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblMngel_tblDvConBeMas";
            rRow["ColumnName"] = "Mngel_ID";
            rRow["RefTableName"] = "tblMngel";
            rRow["RefColumnName"] = "ID_Mngel";
            refs.Tables["Ref"].Rows.Add(rRow);


            rRow = refs.Tables["Ref"].NewRow();
            rRow["Tables_ID"] = tRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblDvCon_tblDvConBeMas";
            rRow["ColumnName"] = "DvCon_ID";
            rRow["RefTableName"] = "tblDvCon";
            rRow["RefColumnName"] = "ID_DvCon";
            refs.Tables["Ref"].Rows.Add(rRow);

            return refs;
        }
    }
}
