/*
 * Describes table tblBimAu in code and builds its read queries from that description.
 * fktGetTableDef fills a fresh DataSet with one table row, eight column rows and four foreign-key
 * rows. Both query builders call it and turn the column rows, in order, into the SELECT list. They
 * then add name and number columns joined from tblPlNBeEintr and tblBimGwerk. The two builders
 * differ only in how the joins are written, and both end with a filter on the parameter named by
 * eeAufGwPlaceholder unless the caller asks to write its own WHERE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblBimAu
    {
        /// <summary>
        /// Returns an SQL Query string to get all items from tblBimAu
        /// </summary>
        /// <param name="addAufGwWhere">optional, true by default e.g. false to sepecify custom WHERE</param>
        /// <param name="param">optional, specifies defaul parameters for specific SQL columns</param>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            DataSet ds = fktGetTableDef();
            // Starts as * so the query still selects every column if the definition had no Col
            // table; when Col exists the list is rebuilt from its rows.
            List<string> colspec = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                colspec = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps the first occurrence of each name in definition order, so a repeated
                    // ColumnName adds no second column; with the rows of fktGetTableDef this gives
                    // ID_tblBimAu, Bezeichnung, AufGw_ID and so on.
                    if (!colspec.Contains(colName)) colspec.Add(colName);
                }
            }

            // The literal prefix qualifies the first name and the join separator qualifies each
            // later one, giving Select tblBimAu.ID_tblBimAu, tblBimAu.Bezeichnung, …; with the *
            // fallback it becomes tblBimAu.*.
            sql = "Select tblBimAu." + string.Join(", tblBimAu.", colspec);
            // Gewerk and GewerkName both read tblBimGwerk.Bezeichnung, and the aliases keep these
            // joined names apart from tblBimAu's own Bezeichnung column.
            sql += ",tblPlNBeEintr.Bezeichnung as Planer, tblPlNBeEintr.Nummer as PlanerNummer  ,tblBimGwerk.Bezeichnung as Gewerk, tblBimGwerk.ID_BGwrk as GewerkNummer, tblBimGwerk.Bezeichnung as GewerkName " ;

            sql += " from tblBimAu ";
            // Left outer joins keep rows of tblBimAu whose Planer_tblPlNBeEintr_ID or BGwrk_ID is
            // NULL or has no match; the joined columns then come back NULL.
            sql += " left outer join tblPlNBeEintr on tblPlNBeEintr.ID_PlNEi = tblBimAu.Planer_tblPlNBeEintr_ID " +
                " left outer join tblBimGwerk on tblBimGwerk.ID_BGwrk = tblBimAu.BGwrk_ID ";

            // Only the parameter name goes into the text, so the caller must bind a value to
            // @AufGwId before running it; with false the string ends after the joins and a custom
            // WHERE can be appended.
            if (addAufGwWhere) sql += " where AufGw_ID = " + eeAufGwPlaceholder;
            return sql;
        }

        /// <summary>
        /// Returns an ALTERNATE SQL Query string to get all items from tblBimAu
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

            sql = "Select tblBimAu." + string.Join(", tblBimAu.", colspec);
            sql += ",tblPlNBeEintr.Bezeichnung as Planer, tblPlNBeEintr.Nummer as PlanerNummer  ,tblBimGwerk.Bezeichnung as Gewerk, tblBimGwerk.ID_BGwrk as GewerkNummer, tblBimGwerk.Bezeichnung as GewerkName " ;

            // Nests the first join in parentheses, the form Microsoft Access SQL needs when a FROM
            // clause chains two joins; the column list and the filter are built as in
            // fktGetSqlQuery.
            sql += " from (tblBimAu ";
            sql += " left outer join tblPlNBeEintr on tblPlNBeEintr.ID_PlNEi = tblBimAu.Planer_tblPlNBeEintr_ID) " +
                " left outer join tblBimGwerk on tblBimGwerk.ID_BGwrk = tblBimAu.BGwrk_ID ";

            if (addAufGwWhere) sql += " where AufGw_ID = " + eeAufGwPlaceholder;
            return sql;
        }


        /// <summary>
        ///  tblBimAu:  Definition (Schema) of table tblBimAu as DataSet
        /// </summary>
        public static DataSet fktGetTableDef()
        {

            // A new DataSet is built on every call, so a caller can change the result without
            // affecting later calls; it needs the Tab, Col and Ref tables of
            // zClassDsEmptyTableDef.
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow dr;
            DataRow dr1 = ds.Tables["Tab"].NewRow();
            dr1["TableName"] = "tblBimAu";

            ds.Tables["Tab"].Rows.Add(dr1);


            // dr is reused for each column row while dr1 stays the table row; the order of these
            // rows fixes the order of the SELECT list.
            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_tblBimAu";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblBimAu";

            dr["ColumnType"] = "INT";

            // Each column and reference row copies ID_Tables from the table row added above, which
            // ties it to tblBimAu.
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";

            dr["AutoIncStart"] = 935000000;
            dr["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Bezeichnung";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 100;
            dr["isNullable"] = "False";

            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "AufGw_ID";

            dr["ColumnType"] = "INT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";

            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Planer_tblPlNBeEintr_ID";

            dr["ColumnType"] = "INT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";
            // Defaults are kept as SQL expression text in parenthesized form, (NULL) here and
            // ((0)) for the BIT column collect.
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Gewerk_tblPlNBeEintr_ID";

            dr["ColumnType"] = "INT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";


            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "BGwrk_ID";

            dr["ColumnType"] = "INT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";

            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "Los";

            dr["ColumnType"] = "VARCHAR";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 50;
            dr["isNullable"] = "True";

            ds.Tables["Col"].Rows.Add(dr);

            dr = ds.Tables["Col"].NewRow();
            dr["ColumnName"] = "collect";

            dr["ColumnType"] = "BIT";

            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";

            ds.Tables["Col"].Rows.Add(dr);

            // Reference rows record a foreign key as local column plus target table and key
            // column; tblPlNBeEintr is the target twice, from Gewerk_tblPlNBeEintr_ID and from
            // Planer_tblPlNBeEintr_ID.
            DataRow dr2 = ds.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "FK_tblBimAu_tblBimGwerk";
            dr2["ColumnName"] = "BGwrk_ID";
            dr2["RefTableName"] = "tblBimGwerk";
            dr2["RefColumnName"] = "ID_BGwrk";
            ds.Tables["Ref"].Rows.Add(dr2);

            dr2 = ds.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "AufGw_tblBimAu";
            dr2["ColumnName"] = "AufGw_ID";
            dr2["RefTableName"] = "tblAuftrGwerk";
            dr2["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(dr2);

            dr2 = ds.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "FK_Gewerk_tblBimAu";
            dr2["ColumnName"] = "Gewerk_tblPlNBeEintr_ID";
            dr2["RefTableName"] = "tblPlNBeEintr";
            dr2["RefColumnName"] = "ID_PlNEi";
            ds.Tables["Ref"].Rows.Add(dr2);

            dr2 = ds.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "FK_Planer_tblBimAu";
            dr2["ColumnName"] = "Planer_tblPlNBeEintr_ID";
            dr2["RefTableName"] = "tblPlNBeEintr";
            dr2["RefColumnName"] = "ID_PlNEi";
            ds.Tables["Ref"].Rows.Add(dr2);

            // Result holds 1 Tab row, 8 Col rows and 4 Ref rows; the four references name three
            // distinct tables, the same three as eeListReferenceTables.
            return ds;
        }

        /// <summary>
        /// Constant that lists all tables referenced by tabel tblBimAu, to be included in reports
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>
                { "tblBimGwerk", "tblAuftrGwerk", "tblPlNBeEintr" };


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
