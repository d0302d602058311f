/*
 * Describes the table tblLstVzRLPos and builds two SELECT statements for it. fktGetTableDef fills
 * a fresh zClassDsEmptyTableDef with the table row, thirteen columns and four foreign keys,
 * including one that refers back to this same table. Both query methods list the defined columns
 * qualified with the table name, then add columns taken from joined tables. fktGetSqlQuery also
 * builds a trade code and a concatenated list of norm codes. fktGetAlternateSqlQuery returns the
 * trade's plain description and no norm list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblLstVzRLPos
    {

        public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string DBstring = "";
            DataSet tableDef = fktGetTableDef();



            // The list falls back to "*" only when the definition has no Col table.
            List<string> lst = new List<string>();
            lst.Add("*");
            if (tableDef.Tables.Contains("Col"))
            {
                lst = new List<string>();
                for (int colIndx = 0; colIndx <= tableDef.Tables["Col"].Rows.Count - 1; colIndx++)
                {
                        string colName = tableDef.Tables["Col"].Rows[colIndx]["ColumnName"].ToString();
                    if (!(lst.Contains(colName))) lst.Add(colName);
                }
            }

            // Each base column is qualified with tblLstVzRLPos, so names shared with the joined
            // tables stay unambiguous.
            DBstring = "Select tblLstVzRLPos." + string.Join(", tblLstVzRLPos." , lst);
            // LV and zurMengenermittlung come from the tblLstVzRohLv row matched by the inner join
            // below.
            DBstring += " , tblLstVzRohLv.Bezeichnung as LV , tblLstVzRohLv.zurMengenermittlung  ";
            // Gewerk pads the trade ID to three digits and appends the short code. For ID 7 and
            // code "X", '000'+'7' is '0007', RIGHT(...,3) gives '007', and the result is '007-X'.
            // When BGwrk_ID is null, the CASE returns null.
            DBstring += " ,case when BGwrk_ID is not null then RIGHT('000'+CAST(tblBimGwerk.ID_BGwrk AS VARCHAR(3))," +
                 "3)  + '-' + tblBimGwerk.Kürzel else null end as Gewerk ";
            // This correlated subquery gathers every norm code linked to the current position
            // through tblLstVzRLPNm and tblNormList into one string.
            DBstring += " ,( SELECT DISTINCT ";
            DBstring += " SUBSTRING(";

            DBstring += " (";
            // Each code is cast to varchar(200) and prefixed with '|'. FOR XML PATH('') then joins
            // the rows into one string with no element tags, for example '|A|B'.
            DBstring += " SELECT '|'+ CONVERT(varchar(200), nl.Kürzel )  ";
            DBstring += " FROM tblLstVzRLPNm pn1 ";
            DBstring += " join tblNormList nl on nl.ID_NrmLi = pn1.NrmLi_ID ";
            DBstring += " WHERE pn1.LvRPo_ID = pn2.LvRPo_ID ";
            DBstring += " ORDER BY pn1.LvRPo_ID ";
            DBstring += " FOR XML PATH ('')";
            DBstring += " )";
            // SUBSTRING from position 2 drops the leading '|', so '|A|B' becomes 'A|B', and it
            // keeps at most 1000 characters.
            DBstring += ", 2, 1000) [nmID] ";
            DBstring += " FROM tblLstVzRLPNm pn2 ";
            // ID_LvRPo refers to the outer position row. DISTINCT reduces the one-row-per-link
            // results to a single value, and a position with no norm links gets Norm as null.
            DBstring += " where ID_LvRPo = pn2.LvRPo_ID) as Norm ";
            DBstring += " from tblLstVzRLPos ";
            // This is an inner join, so a position whose LvRLv_ID matches no tblLstVzRohLv row is
            // left out of the result.
            DBstring += " join tblLstVzRohLv on ID_LvRLv = LvRLv_ID ";
            // This is a left join, so positions without a trade are kept and show null trade
            // columns.
            DBstring += " left join tblBimGwerk on ID_BGwrk = BGwrk_ID ";

            return DBstring;
        }


        /// <summary>
        /// Uses the same base columns and joins as fktGetSqlQuery, but Gewerk is the plain
        /// tblBimGwerk.Bezeichnung and there is no Norm column.
        /// </summary>
        public static String fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) //'for more complex sql definitions
        {


            string DBstring = "";
            DataSet tableDef = fktGetTableDef();



            List<string> lst = new List<string>();
            lst.Add("*");
            if (tableDef.Tables.Contains("Col"))
            {
                lst = new List<string>();
                for (int colIndx = 0; colIndx <= tableDef.Tables["Col"].Rows.Count - 1; colIndx++)
                {
                    string colName = tableDef.Tables["Col"].Rows[colIndx]["ColumnName"].ToString();
                    if (!(lst.Contains(colName))) lst.Add(colName);
                }
            }

            DBstring = "Select tblLstVzRLPos." + string.Join(", tblLstVzRLPos.", lst);
            DBstring += " , tblBimGwerk.Bezeichnung Gewerk, tblLstVzRohLv.Bezeichnung as LV, tblLstVzRohLv.zurMengenermittlung ";
            DBstring += " from tblLstVzRLPos ";
            DBstring += " join tblLstVzRohLv on ID_LvRLv = LvRLv_ID ";
            DBstring += " left join tblBimGwerk on ID_BGwrk = BGwrk_ID ";

            return DBstring;
        }




        public static DataSet fktGetTableDef()
        {
            // Each call creates a new DataSet filled in the order below. That order also sets the
            // column order of both queries.
            DataSet DB = new zClassDsEmptyTableDef();
            DataRow drTab;
            DataRow drCol;
            DataRow drRef;

            drTab = DB.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblLstVzRLPos";
            DB.Tables["Tab"].Rows.Add(drTab);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_LvRPo";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblLstVzRLPos";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 1986000000;
            drCol["AutoInc"] = 1;
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "LvRLv_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            // LvRPo_par_ID is nullable and, through the Ref row FK_tblLstVzRLPos_tblLstVzRLPos,
            // points to another row's ID_LvRPo in this same table.
            drCol["ColumnName"] = "LvRPo_par_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BGwrk_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Typ";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "TRUE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Einheit";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "TRUE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Kurzbezeichnung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "FALSE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Beschreibung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Menge";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Einheitspreis";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "TeilleistungsNr";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 500;
            drCol["isNullable"] = "TRUE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "tblBimLv_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "extendImportData";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            DB.Tables["Col"].Rows.Add(drCol);

            // Each Ref row names the local column, the referenced table and the referenced column.
            // BGwrk_ID is the key used by the tblBimGwerk join in both queries.
            drRef = DB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimGwerk_tblLstVzRLPos";
            drRef["ColumnName"] = "BGwrk_ID";
            drRef["RefTableName"] = "tblBimGwerk";
            drRef["RefColumnName"] = "ID_BGwrk";
            DB.Tables["Ref"].Rows.Add(drRef);

            drRef = DB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblLstVzRLPos_tblLstVzRLPos";
            drRef["ColumnName"] = "LvRPo_par_ID";
            drRef["RefTableName"] = "tblLstVzRLPos";
            drRef["RefColumnName"] = "ID_LvRPo";
            DB.Tables["Ref"].Rows.Add(drRef);

            // LvRLv_ID is the key used by the inner join to tblLstVzRohLv.
            drRef = DB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblLstVzRohLv_tblLstVzRLPos";
            drRef["ColumnName"] = "LvRLv_ID";
            drRef["RefTableName"] = "tblLstVzRohLv";
            drRef["RefColumnName"] = "ID_LvRLv";
            DB.Tables["Ref"].Rows.Add(drRef);

            // tblBimLv_ID points to tblBimLv.ID_tblBimLv.
            drRef = DB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimLv_tblLstVzRLPos";
            drRef["ColumnName"] = "tblBimLv_ID";
            drRef["RefTableName"] = "tblBimLv";
            drRef["RefColumnName"] = "ID_tblBimLv";
            DB.Tables["Ref"].Rows.Add(drRef);

            return DB;
        }

        //'needed to get referenced fkts
        public static List<string> eeListReferenceTables = new List<string>() { "tblBimGwerk", "tblLstVzRLPos", "tblLstVzRohLv" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;//<column>,<column2>,....

    }
}
