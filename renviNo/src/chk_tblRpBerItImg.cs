/*
 * Describes one database table, tblRpBerItImg, as rows in a DataSet and builds select statements
 * from that description. fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row, four
 * Col rows and two Ref rows. Both query builders call it on every invocation and turn the Col rows
 * into an explicit, table-qualified column list. The select adds a file name from tblDvDok and can
 * narrow the rows to one AufGw_ID through a chain of left joins up to tblRprtsBeric. The public
 * static fields give the placeholder name, the referenced tables and a display text for the same
 * table.
 */
using System;
using System.Collections.Generic;
namespace renviNo
{   /* <TableSourceCode> */
    public static class chk_tblRpBerItImg
    {   /*fktGetSqlQuery(optional AufGw_ID als Parameter)*/
        /// <summary>
        /// Builds the column list from fktGetTableDef and appends the joined file name as
        /// Bezeichnung. When addAufGwWhere is true, it ends with a where on the report's AufGw_ID
        /// using eeAufGwPlaceholder, so the caller must bind a parameter of that name.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {   /* <SqlStringText> */
            string sRet = "";
            System.Data.DataSet xTables = fktGetTableDef();
            // "*" is kept only when the definition has no Col table, giving "tblRpBerItImg.*".
            List<string> xColsSort = new List<string> { "*" };
            if (xTables.Tables.Contains("Col"))
            {
                xColsSort = new List<string> { };
                for (int i = 0; i < xTables.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = xTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A repeated column name is kept once, at its first position, so each column
                    // appears a single time in the select.
                    if (!xColsSort.Contains(sColName))
                    {
                        xColsSort.Add(sColName);
                    }
                }
            }
            // With the four Col rows this yields "Select tblRpBerItImg.ID_RBIIm,
            // tblRpBerItImg.RBItm_ID, tblRpBerItImg.DvCon_ID, tblRpBerItImg.BildText".
            sRet = "Select tblRpBerItImg." + string.Join(", tblRpBerItImg.", xColsSort);
            sRet += " ,tblDvDok.Dateiname as Bezeichnung ";
            sRet += " from tblRpBerItImg ";
            sRet += " left outer join tblDvDok on tblDvDok.DvCon_ID = tblRpBerItImg.DvCon_ID ";
            // The join conditions use unqualified column names, so each of ID_RBItm, RBItm_ID,
            // ID_RBEnt, RBEnt_ID, ID_RpBer and RpBer_ID must exist in only one joined table or the
            // database rejects the statement as ambiguous.
            sRet += " left outer join tblRpBerItem on ID_RBItm = RBItm_ID left outer join tblRpBerEntry on ID_RBEnt = RBEnt_ID  left outer join tblRprtsBeric on ID_RpBer = RpBer_ID ";
            // The filter tests a column of the last left-joined table. An image whose chain does
            // not reach a report has NULL there and is dropped whenever this clause is added.
            if (addAufGwWhere) sRet += " where tblRprtsBeric.AufGw_ID = " + eeAufGwPlaceholder;
            return sRet;
        }   /* </SqlStringText> */
        /*fktGetSqlAlternateQuery(optional AufGw_ID als Parameter)*/
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {   /* <SqlStringText> */
            // Produces the same text as fktGetSqlQuery step for step, so the two stay equal only
            // while they are edited together.
            string sRet = "";
            System.Data.DataSet xTables = fktGetTableDef();
            List<string> xColsSort = new List<string> { "*" };
            if (xTables.Tables.Contains("Col"))
            {
                xColsSort = new List<string> { };
                for (int i = 0; i < xTables.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = xTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!xColsSort.Contains(sColName))
                    {
                        xColsSort.Add(sColName);
                    }
                }
            }
            sRet = "Select tblRpBerItImg." + string.Join(", tblRpBerItImg.", xColsSort);
            sRet += " ,tblDvDok.Dateiname as Bezeichnung ";
            sRet += " from tblRpBerItImg ";
            sRet += " left outer join tblDvDok on tblDvDok.DvCon_ID = tblRpBerItImg.DvCon_ID ";
            sRet += " left outer join tblRpBerItem on ID_RBItm = RBItm_ID left outer join tblRpBerEntry on ID_RBEnt = RBEnt_ID  left outer join tblRprtsBeric on ID_RpBer = RpBer_ID ";
            if (addAufGwWhere) sRet += " where tblRprtsBeric.AufGw_ID = " + eeAufGwPlaceholder;
            return sRet;
        }   /* </SqlStringText> */
        public static System.Data.DataSet fktGetTableDef()
        {
            // The Tab, Col and Ref tables are expected to exist in a new zClassDsEmptyTableDef.
            // Every row below is created with NewRow on them and added in order, and the Col order
            // fixes the column order of the generated select.
            System.Data.DataSet oRet = new zClassDsEmptyTableDef();

            System.Data.DataRow rTable = oRet.Tables["Tab"].NewRow();
            rTable["TableName"] = "tblRpBerItImg";
            oRet.Tables["Tab"].Rows.Add(rTable);

            System.Data.DataRow rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "ID_RBIIm"; rCol["isPK"] = "TRUE"; rCol["PKname"] = "PK_tblRpBerItImg";
            // Tables_ID is read from the Tab row after that row was added to Tab, so any value Tab
            // assigns on Add is what each Col and Ref row carries.
            rCol["ColumnType"] = ("INT"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = 10; rCol["isNullable"] = "FALSE";
            rCol["AutoIncStart"] = 1; rCol["AutoInc"] = 1;
            oRet.Tables["Col"].Rows.Add(rCol);

            rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "RBItm_ID";
            rCol["ColumnType"] = ("INT"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = 10; rCol["isNullable"] = "FALSE";
            oRet.Tables["Col"].Rows.Add(rCol);

            rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "DvCon_ID";
            rCol["ColumnType"] = ("UNIQUEIDENTIFIER"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = 0; rCol["isNullable"] = "FALSE";
            oRet.Tables["Col"].Rows.Add(rCol);

            rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "BildText";
            rCol["ColumnType"] = ("VARCHAR"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = 300; rCol["isNullable"] = "TRUE";
            oRet.Tables["Col"].Rows.Add(rCol);



            // Each Ref row names a foreign-key constraint whose local ColumnName points at
            // RefColumnName in RefTableName. Here RBItm_ID goes to tblRpBerItem and DvCon_ID goes
            // to tblDvCon.
            System.Data.DataRow rRef = oRet.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rTable["ID_Tables"]; rRef["ConstraintName"] = "FK_tblRpBerItem_tblRpBerItImg";
            rRef["ColumnName"] = "RBItm_ID"; rRef["RefTableName"] = "tblRpBerItem"; rRef["RefColumnName"] = "ID_RBItm";
            oRet.Tables["Ref"].Rows.Add(rRef);

            rRef = oRet.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rTable["ID_Tables"]; rRef["ConstraintName"] = "FK_tblDvCon_tblRpBerItImg";
            rRef["ColumnName"] = "DvCon_ID"; rRef["RefTableName"] = "tblDvCon"; rRef["RefColumnName"] = "ID_DvCon";
            oRet.Tables["Ref"].Rows.Add(rRef);


            return oRet;
        }
        //ReferenceTables
        public static List<string> eeListReferenceTables = new List<string> { "tblRpBerItem", "tblDvCon" };
        /// <summary>
        /// Parameter name appended to the where clause of both queries; renaming it changes the
        /// name the caller has to bind.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = "Bilder zu Berichtseinträgen";
        public static string eeColumnDefinition = null;
    }   /* </TableSourceCode> */
}
