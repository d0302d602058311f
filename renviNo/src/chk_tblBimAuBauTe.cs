/*
 * Describes table tblBimAuBauTe in code and builds its read queries from that description.
 * fktGetTableDef returns a fresh DataSet with one table row, 29 column rows and four foreign-key
 * rows. Both query builders turn the column rows, in order, into a quoted SELECT list and add
 * computed columns: the Teilleistungsnummer split at its first dot, amount columns, a parent id,
 * Rang, an integer cast of Variable, and columns joined from tblBimAu, tblHobInStu and tblBimLv.
 * fktGetSqlQuery uses SQL Server functions and rounds the amounts, while fktGetAlternateSqlQuery
 * uses INSTR, backtick quoting and unrounded amounts. Both filter on the parameter in
 * eeAufGwPlaceholder unless told not to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblBimAuBauTe
    {
        /// <summary>
        /// Returns an SQL Query string to get all items from tblBimAuBauTe
        /// </summary>
        /// <param name="addAufGwWhere">optional, true by default e.g. false to sepecify custom WHERE</param>
        /// <param name="param">optional, specifies defaul parameters for specific SQL columns</param>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            DataSet ds = fktGetTableDef();
            // Falls back to * only if the definition lacks a Col table; otherwise the list is
            // rebuilt from the Col rows.
            List<string> colspec = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                colspec = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips repeated names while keeping definition order, so the SELECT list
                    // follows the order of the Col rows in fktGetTableDef.
                    if (!colspec.Contains(colName)) colspec.Add(colName);
                }
            }

            // Each name is wrapped in square brackets, so names such as inStüLi pass as written;
            // the separator adds the tblBimAuBauTe. qualifier before every name after the first,
            // giving Select [ID_tblBimAuBauTe], tblBimAuBauTe.[Positionsnummer], ….
            sql = "Select [" + string.Join("], tblBimAuBauTe.[", colspec) + "]";
            // Splits Teilleistungsnummer at its first dot: for 012.345 CHARINDEX gives 4,
            // SUBSTRING(…,1,4) gives 012. and REPLACE drops the dot, so TLSplitGewerk is 012,
            // while TLSplitNummer takes up to 100 characters from position 5, giving 345. Without
            // a dot CHARINDEX returns 0, so TLSplitGewerk is empty and TLSplitNummer is the whole
            // value, which fits because the column holds at most 100 characters.
            sql += " ,REPLACE(SUBSTRING(Teilleistungsnummer,1,(CHARINDEX('.',Teilleistungsnummer))),'.','') as TLSplitGewerk  ,SUBSTRING(Teilleistungsnummer,(CHARINDEX('.',Teilleistungsnummer)+1),100) as TLSplitNummer, tblHobInStu.Bez as InsStu " ;
            // Amounts are rounded to two decimals, e.g. 3.14159 becomes 3.14. CAST(Variable as
            // int) needs Variable to be NULL or integer text in every selected row, or SQL Server
            // stops the query with a conversion error. LVPosMenge is always the text '-'.
            sql += " ,ROUND(Lohn,2) as LohnBetrag, Round(Material,2) as MaterialBetrag,ROUND(tblBimAuBauTe.Einheitspreis,2) as EinheitspreisBetrag  ,ROUND(Betrag,2) as BetragBetrag  ,tblBimAuBauTe_ID_Vor as parent, tblBimAuBauTeAbflg.Rang ,CAST(Variable as int) as LvId, '-' as LVPosMenge " ;
            // The tblBimAu name is aliased zuord so it stays apart from this table's own
            // Bezeichnung column.
            sql += " ,tblBimLv.GewerkNr, tblBimAu.Bezeichnung as zuord ";

            sql += " from tblBimAuBauTe ";
            // Left joins keep every tblBimAuBauTe row even when a reference is NULL or unmatched.
            // The join to tblBimAuBauTeAbflg yields one row per matching record, so an item with
            // several such records appears several times, and an item with none gets a NULL Rang.
            sql += " left outer join tblBimAu on tblBimAu.ID_tblBimAu = tblBimAuBauTe.tblBimAu_ID " +
                " left outer join tblHobInStu on tblHobInStu.ID_HInSt = tblBimAuBauTe.HInSt_ID " +
                " left outer join tblBimAuBauTeAbflg on tblBimAuBauTeAbflg.tblBimAuBauTe_ID_Nach = ID_tblBimAuBauTe"+
                " left outer join tblBimLv on tblBimLv.ID_tblBimLv = tblBimAuBauTe.tblBimLv_ID "; 

            // The filter is qualified with tblBimAuBauTe because tblBimAu, joined above, also has
            // an AufGw_ID column; the caller must bind a value to @AufGwId.
            if (addAufGwWhere) sql += " WHERE tblBimAuBauTe.AufGw_ID = " + eeAufGwPlaceholder + " ";
            return sql;
        }

        /// <summary>
        /// Returns an ALTERNATE SQL Query string to get all items from tblBimAuBauTe
        /// The query version chance when using different databasetypes (e.g. Microsoft MS-Access instead of Microsoft SQL-Server)
        /// </summary>
        /// <param name="addAufGwWhere">optional, true by default e.g. false to sepecify custom WHERE</param>
        /// <param name="param">optional, specifies defaul parameters for specific SQL columns</param>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            DataSet ds = fktGetTableDef();
            List<string> colspec = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                colspec = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colspec.Contains(colName)) colspec.Add(colName);
                }
            }

            // Quotes names with backticks instead of square brackets; apart from that, the
            // qualifier pattern is the same as in fktGetSqlQuery.
            sql = "Select `" + string.Join("`, tblBimAuBauTe.`", colspec) + "`";
            // INSTR takes the searched string first and the dot second, the reverse argument order
            // of CHARINDEX; SUBSTRING is given no length here, so TLSplitNummer takes everything
            // after the dot.
            sql += " ,REPLACE(SUBSTRING(Teilleistungsnummer,1,(INSTR(Teilleistungsnummer,'.'))),'.','') as TLSplitGewerk,  SUBSTRING(Teilleistungsnummer,(INSTR(Teilleistungsnummer,'.')+1)) as TLSplitNummer, tblHobInStu.Bez as InsStu  " ;
            // Amounts pass through unrounded under the same aliases, so they can carry more than
            // two decimals, unlike the values from fktGetSqlQuery.
            sql += " ,Lohn as LohnBetrag, Material as MaterialBetrag, tblBimAuBauTe.Einheitspreis as EinheitspreisBetrag  ,Betrag as BetragBetrag  ,tblBimAuBauTe_ID_Vor as parent, tblBimAuBauTeAbflg.Rang ,CAST(Variable as int) as LvId, '-' as LVPosMenge " ;
            sql += " ,tblBimLv.GewerkNr, tblBimAu.Bezeichnung as zuord ";

            sql += " from tblBimAuBauTe ";
            sql += " left outer join tblBimAu on tblBimAu.ID_tblBimAu = tblBimAuBauTe.tblBimAu_ID " +
                " left outer join tblHobInStu on tblHobInStu.ID_HInSt = tblBimAuBauTe.HInSt_ID " +
                " left outer join tblBimAuBauTeAbflg on tblBimAuBauTeAbflg.tblBimAuBauTe_ID_Nach = ID_tblBimAuBauTe"+
                " left outer join tblBimLv on tblBimLv.ID_tblBimLv = tblBimAuBauTe.tblBimLv_ID "; 

            // Same parameter filter as in fktGetSqlQuery, qualified for the same reason.
            if (addAufGwWhere) sql += " WHERE tblBimAuBauTe.AufGw_ID = " + eeAufGwPlaceholder + " ";
            return sql;
        }


        /// <summary>
        ///  tblBimAuBauTe:  Definition (Schema) of table tblBimAuBauTe as DataSet
        /// </summary>
        public static DataSet fktGetTableDef()
        {

            // A new DataSet is built per call; dr1 is the single Tab row, and every later Col and
            // Ref row copies its ID_Tables value to refer back to it.
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow dr;
            DataRow dr1 = ds.Tables["Tab"].NewRow();
            dr1["TableName"] = "tblBimAuBauTe";

            ds.Tables["Tab"].Rows.Add(dr1);


            // Row order from here on fixes the column order of both SELECT lists.
            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_tblBimAuBauTe";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblBimAuBauTe";

            dr["ColumnType"] = "INT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";

            dr["AutoIncStart"] = 930000000;
            dr["AutoInc"] = 1;

            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Positionsnummer";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 150;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Kurztext_Ansatz";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 200;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Menge";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 50;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Variable";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 50;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Einheit";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 50;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Typ";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 50;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Bezeichnung";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Bauwerkstruktur";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 100;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Bauteil";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 50;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Teilbild";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 50;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "ListMengen";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 500;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Teilleistungsnummer";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 100;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "inStüLi";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 50;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            // Lohn, Material, Einheitspreis and Betrag are the FLOAT columns that the queries
            // expose again as LohnBetrag, MaterialBetrag, EinheitspreisBetrag and BetragBetrag;
            // FLOAT rows carry ColumnLength 0.
            dr["ColumnName"] = "Lohn";

            dr["ColumnType"] = "FLOAT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Material";

            dr["ColumnType"] = "FLOAT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Einheitspreis";

            dr["ColumnType"] = "FLOAT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Betrag";

            dr["ColumnType"] = "FLOAT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "LVMenge";

            dr["ColumnType"] = "FLOAT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            // tblBimAu_ID and AufGw_ID are the only non-nullable columns among those named in the
            // Ref rows below, so each row must point to a tblBimAu record and to a tblAuftrGwerk
            // record.
            dr["ColumnName"] = "tblBimAu_ID";

            dr["ColumnType"] = "INT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "tblBimLv_ID";

            dr["ColumnType"] = "INT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "AufGw_ID";

            dr["ColumnType"] = "INT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "HInSt_ID";

            dr["ColumnType"] = "INT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "GaebLvPosNr";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 50;
            dr["isNullable"] = "True";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "GaebLvID";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 50;
            dr["isNullable"] = "True";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "DIN";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 50;
            dr["isNullable"] = "True";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            // The BIT flags alternativ and bedarf are non-nullable with default ((0)), so a row
            // inserted without them holds 0.
            dr["ColumnName"] = "alternativ";

            dr["ColumnType"] = "BIT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            // tblBimAuBauTe_ID_alternativ has no Ref row, so no foreign key is recorded for it.
            dr["ColumnName"] = "tblBimAuBauTe_ID_alternativ";

            dr["ColumnType"] = "INT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "bedarf";

            dr["ColumnType"] = "BIT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";


            ds.Tables["Col"].Rows.Add(dr);

            // Four references, each to a different table; these are the four names in
            // eeListReferenceTables, with tblBimAu referenced through its key ID_tblBimAu.
            DataRow dr2 = ds.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "FK_tblBimAuBauTe_tblHobInStu";
            dr2["ColumnName"] = "HInSt_ID";
            dr2["RefTableName"] = "tblHobInStu";
            dr2["RefColumnName"] = "ID_HInSt";
            ds.Tables["Ref"].Rows.Add(dr2);

            dr2 = ds.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "AufGw_tblBimAuBauTe";
            dr2["ColumnName"] = "AufGw_ID";
            dr2["RefTableName"] = "tblAuftrGwerk";
            dr2["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(dr2);

            dr2 = ds.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "BimAu_tblBimAuBauTe";
            dr2["ColumnName"] = "tblBimAu_ID";
            dr2["RefTableName"] = "tblBimAu";
            dr2["RefColumnName"] = "ID_tblBimAu";
            ds.Tables["Ref"].Rows.Add(dr2);

            dr2 = ds.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "BimLv_tblBimAuBauTe";
            dr2["ColumnName"] = "tblBimLv_ID";
            dr2["RefTableName"] = "tblBimLv";
            dr2["RefColumnName"] = "ID_tblBimLv";
            ds.Tables["Ref"].Rows.Add(dr2);

            // Result holds 1 Tab row, 29 Col rows and 4 Ref rows.
            return ds;
        }

        /// <summary>
        /// Constant that lists all tables referenced by tabel tblBimAuBauTe, to be included in reports
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>
                { "tblHobInStu", "tblAuftrGwerk", "tblBimAu", "tblBimLv" };


        /// <summary>
        /// Constant "placeholder" for database column tblAuftrGwerk.AufGwId
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwId";


        /// <summary>
        /// Table User Description e.g. German Name for table
        /// </summary>
        public static string eeTableNameUserDescription = null;


        /// <summary>
        /// Annotation for table columns e.g. Tooltip information
        /// </summary>
        public static string eeColumnDefinition = null;

    }


}
