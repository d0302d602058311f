/*
 * Builds select text for tblDvConBeghg and describes its five columns and two foreign keys as rows
 * of a zClassDsEmptyTableDef set. fktGetSqlQuery takes the column list from fktGetTableDef and
 * adds fields joined from tblDvCon, tblDvDok, tblDcTyp, tblPerso, tblFirma and tblKenZi,
 * optionally filtered on tblBeghg.AufGw_ID. fktGetAlternateSqlQuery returns the same column list
 * from the table alone.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblDvConBeghg
    {
        /// <summary>
        /// Both names appear as a RefTableName below.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblBeghg", "tblDvCon" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        /// <summary>
        /// The select list is the table's own columns followed by joined fields, several of them
        /// renamed with as, e.g. tblFirma.Name as Firma.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string mySQL = "";

            DataSet rDef = chk_tblDvConBeghg.fktGetTableDef();
            List<string> colList = new List<string>() { "*" };

            if (rDef.Tables.Contains("Col")) {
                colList = new List<string>();
                for (int rr = 0; rr < rDef.Tables["Col"].Rows.Count; rr++)
                {
                    string colName = rDef.Tables["Col"].Rows[rr]["ColumnName"].ToString();
                    if (!colList.Contains(colName)) colList.Add(colName);
                }
            }

            mySQL = "Select tblDvConBeghg." + String.Join(", tblDvConBeghg.", colList);
            // String.Join ends on the last column name, so this starts with a comma to continue
            // the same select list.
            mySQL += " ,tblDvCon.Bezeichnung ,tblDvCon.Revision, tblDvCon.RevText, tblDvCon.AktivCont";
			mySQL +=  ",tblDvCon.Bemerkung, tblDvCon.Datum, tblDvCon.KenZi_ID," ;
			mySQL += "  tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma, tblKenZi.Bezeichnung as Dokumentart " ;
			// Repeats DvCon_ID under the alias ImageID, so the result holds both columns with the
			// same value.
			mySQL += ", tblDvConBeghg.DvCon_ID ImageID," ;
			// Under SQL Server's default null handling, a null Name, Vorname or FirmaKuerzel makes
			// the whole Einsteller value null; otherwise parts A, B and C give A, B (C).
			mySQL += "  tblPerso.Name + ', ' + tblPerso.Vorname + ' ('+tblFirma.FirmaKuerzel+')' as Einsteller," ;
			// Joins the two values with a dot, e.g. plan and pdf give plan.pdf; a null on either
			// side gives null.
			mySQL += "  Dateiname+'.'+Typ as Datei " ;
			// tblKenZi.Bezeichnung is returned twice, once as Dokumentart and once as
			// Navigationseintrag.
			mySQL += ",tblKenZi.Bezeichnung as Navigationseintrag   " ;
            mySQL += " from tblDvConBeghg ";
			// The first four joins are inner, so a row appears only when tblBeghg, tblDvCon,
			// tblDvDok and tblDcTyp all match, and once per matching tblDvDok row. The last three
			// joins are left outer and give nulls when there is no match.
			mySQL += " join tblBeghg on ID_Beghg = Beghg_ID " +
                     " join tblDvCon on ID_DvCon = DvCon_ID " +
					 " join tblDvDok on ID_DvCon = tblDvDok.DvCon_ID " +
					 " join tblDcTyp on ID_DcTyp = DcTyp_ID " +
					 " left outer join tblPerso on ID_Perso = tblDvCon.Perso_ID " +
					 " left outer join tblFirma on ID_Firma = tblPerso.Firma_ID " +
					 " left outer join tblKenZi on ID_KenZi = KenZi_ID " ;
            // Starts with where because no earlier clause exists; without it the statement returns
            // joined rows for every tblBeghg row.
            if (addAufGwWhere == true) mySQL += " where tblBeghg.AufGw_ID = " + eeAufGwPlaceholder;

            return mySQL;
        }



        /// <summary>
        /// Returns only the table's own columns with no joins or filter, so its rows need no match
        /// in other tables.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string mySQL = "";

            DataSet rDef = chk_tblDvConBeghg.fktGetTableDef();
            List<string> colList = new List<string>() { "*" };

            if (rDef.Tables.Contains("Col")) {
                colList = new List<string>();
                for (int rr = 0; rr < rDef.Tables["Col"].Rows.Count; rr++)
                {
                    string colName = rDef.Tables["Col"].Rows[rr]["ColumnName"].ToString();
                    if (!colList.Contains(colName)) colList.Add(colName);
                }
            }

            mySQL = "Select tblDvConBeghg." + String.Join(", tblDvConBeghg.", colList);
            mySQL += " from tblDvConBeghg ";

            return mySQL;
        }






        /// <summary>
        /// Returns a new set on each call; the Col and Ref rows take the Tab row's ID_Tables value.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet refs = new zClassDsEmptyTableDef();

            DataRow tRow;
            DataRow cRow;
            DataRow rRow;


            tRow = refs.Tables["Tab"].NewRow();
            tRow["TableName"] = "tblDvConBeghg";

            refs.Tables["Tab"].Rows.Add(tRow);


            // The primary key column, not nullable, with its constraint name stored exactly as
            // given.
            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "ID_DcBeg";
            cRow["isPK"] = "TRUE";
            cRow["PKname"] = "PK__tblDvCon__BF04C946D7282858";
            cRow["ColumnType"] = "UNIQUEIDENTIFIER";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 0;
            cRow["isNullable"] = "FALSE";

            refs.Tables["Col"].Rows.Add(cRow);

            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "DvCon_ID";
            cRow["ColumnType"] = "UNIQUEIDENTIFIER";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 0;
            cRow["isNullable"] = "TRUE";

            refs.Tables["Col"].Rows.Add(cRow);

            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "Beghg_ID";
            cRow["ColumnType"] = "UNIQUEIDENTIFIER";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 0;
            cRow["isNullable"] = "TRUE";

            refs.Tables["Col"].Rows.Add(cRow);

            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "rowguid";
            cRow["ColumnType"] = "UNIQUEIDENTIFIER";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 0;
            cRow["isNullable"] = "False";
            cRow["DefaultValue"] = "(newsequentialid())";

            refs.Tables["Col"].Rows.Add(cRow);

            // A not-nullable BIT with default ((1)) stored as SQL text, so a row inserted without
            // a value gets 1.
            cRow = refs.Tables["Col"].NewRow();
            cRow["ColumnName"] = "inFormular";
            cRow["ColumnType"] = "BIT";
            cRow["Tables_ID"] = tRow["ID_Tables"];
            cRow["ColumnLength"] = 0;
            cRow["isNullable"] = "False";
            cRow["DefaultValue"] = "((1))";

            refs.Tables["Col"].Rows.Add(cRow);


            // Adds two foreign keys, Beghg_ID to tblBeghg.ID_Beghg and DvCon_ID to
            // tblDvCon.ID_DvCon; both local columns are nullable.
            rRow = refs.Tables["Ref"].NewRow();

            rRow["Tables_ID"] = tRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblDvConBeghg_tblBeghg";
            rRow["ColumnName"] = "Beghg_ID";
            rRow["RefTableName"] = "tblBeghg";
            rRow["RefColumnName"] = "ID_Beghg";

            refs.Tables["Ref"].Rows.Add(rRow);

            rRow = refs.Tables["Ref"].NewRow();
            rRow["Tables_ID"] = tRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblDvConBeghg_tblDvCon";
            rRow["ColumnName"] = "DvCon_ID";
            rRow["RefTableName"] = "tblDvCon";
            rRow["RefColumnName"] = "ID_DvCon";

            refs.Tables["Ref"].Rows.Add(rRow);

            return refs;
        }
    }
}
