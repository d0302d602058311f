/*
 * Describes six database tables as in-memory metadata and turns each description into a plain
 * SELECT statement. Every static class follows one pattern: fktGetTableDef fills a fresh
 * zClassDsEmptyTableDef DataSet with one row in its Tab table, one Col row per column and one Ref
 * row per foreign key. fktGetSqlQuery and fktGetAlternateSqlQuery call fktGetTableDef and read
 * back only the ColumnName values of the Col rows to build the column list. No database connection
 * is opened here. The only state shared between calls is the public static ee fields, which any
 * code can read or reassign.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Data.SqlClient;

namespace renviNo
{
    //neue Seite chk_tblWkstoPrüfB
    public static class chk_tblWkstoPrüfB
    {

        /// <summary>
        /// Builds the SELECT for tblWkstoPrüfB from the column list that fktGetTableDef describes,
        /// so adding, removing or renaming a Col row there changes this query with no edit here. A
        /// whole new DataSet is built on every call, so nothing is cached between calls.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere=true, sqlQueryParameter param = null)
        {
            string strSQl= "";
            //loading Table Definition


            DataSet ds =  fktGetTableDef();

            // "*" is only a fallback for a definition without a Col table. In that case the result
            // is "Select tblWkstoPrüfB.* from tblWkstoPrüfB ".
            List<string> ColumnNameList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col")) {
                ColumnNameList = new List<string>();
                for (int iCol = 0; iCol < ds.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColNeu = ds.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    // The Contains check keeps the first occurrence of a name and drops later
                    // repeats, so the order of the SELECT follows the order in which the Col rows
                    // were added.
                    if(!ColumnNameList.Contains(strColNeu))                        ColumnNameList.Add(strColNeu);

                }
            }

            // The table prefix is written once before the first name and again inside every
            // separator. For the first two columns this gives "Select tblWkstoPrüfB.ID_PrüfB,
            // tblWkstoPrüfB.AufGw_ID", and the 14 columns below give 14 qualified names.
            strSQl = "Select tblWkstoPrüfB." + string.Join(", tblWkstoPrüfB.",ColumnNameList);
            strSQl = strSQl ?? "";
            strSQl += " from tblWkstoPrüfB ";

            strSQl = strSQl ?? "";
            return strSQl;
        }
        /// <summary>
        /// Returns exactly the same text as fktGetSqlQuery, built the same way. A change to one of
        /// the two methods does not carry over to the other.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSQl = "";
            //loading Table Definition


            DataSet ds = fktGetTableDef();

            List<string> ColumnNameList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                ColumnNameList = new List<string>();
                for (int iCol = 0; iCol < ds.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColNeu = ds.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!ColumnNameList.Contains(strColNeu)) ColumnNameList.Add(strColNeu);

                }
            }

            strSQl = "Select tblWkstoPrüfB." + string.Join(", tblWkstoPrüfB.", ColumnNameList);
            strSQl = strSQl ?? "";
            strSQl += " from tblWkstoPrüfB ";

            strSQl = strSQl ?? "";
            return strSQl;
        }

        /// <summary>
        /// Returns a new DataSet on each call, so a caller may change the rows it gets without
        /// affecting any other caller. It describes 14 columns and 10 foreign keys. Of the columns,
        /// only ID_PrüfB, Bedingung, Prüfumfang and Bezeichnung have no Ref row.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet r = new zClassDsEmptyTableDef();

            DataRow resTab;
            DataRow resCol;
            DataRow resRef;



            // The Tab row is added before any Col or Ref row, and its ID_Tables value is copied
            // into each of them as Tables_ID. That copy is what ties every column and reference to
            // this table row.
            resTab = r.Tables["Tab"].NewRow();
            resTab["TableName"] = "tblWkstoPrüfB";
            r.Tables["Tab"].Rows.Add(resTab);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "ID_PrüfB";
            // The flags are written as the text "True" and "False", not as bool values. Only the
            // key column sets isPK and PKname; the other columns leave them unset.
            resCol["isPK"] = "True";
            resCol["PKname"] = "PK_tblWkstoPrüfB";
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "False";
            // Only this key column carries AutoIncStart and AutoInc. Every other column leaves
            // both fields unset.
            resCol["AutoIncStart"] = 153000000;
            resCol["AutoInc"] = 1;
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "AufGw_ID";
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "False";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "Wksto_ID";
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "True";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "PzArt_ID";
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "True";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "Ausfü_ID";
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "True";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "Prdkt_ID";
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "True";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "Bedingung";
            resCol["ColumnType"] = "VARCHAR";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            // Bedingung is the widest column described in this file, at 5000. Every other VARCHAR
            // here is 50 or 100.
            resCol["ColumnLength"] = 5000;
            resCol["isNullable"] = "True";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "Prüfumfang";
            resCol["ColumnType"] = "TINYINT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            // TINYINT uses ColumnLength 0, while each INT in this file uses 10. The BIT column in
            // tblWkstoPzArt also uses 0.
            resCol["ColumnLength"] = 0;
            resCol["isNullable"] = "True";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "PrüfA_ID_Lieferer";
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "True";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "PrüfA_ID_Fertiger";
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "True";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "PrüfA_ID_Bauüberwacher";
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "True";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "PrüfA_ID_Kunde";
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "True";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "PrüfA_ID_Prüfer";
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "True";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "Bezeichnung";
            resCol["ColumnType"] = "VARCHAR";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 50;
            resCol["isNullable"] = "True";
            r.Tables["Col"].Rows.Add(resCol);


            // There is one Ref row per foreign-key column. Each Ref row repeats the Tables_ID of
            // the Tab row and names the local column, the target table and the target key column.
            resRef = r.Tables["Ref"].NewRow();
            resRef["Tables_ID"] = resTab["ID_Tables"];
            resRef["ConstraintName"] = "FK_tblWkstoPrüfB_tblAuftrGwerk";
            resRef["ColumnName"] = "AufGw_ID";
            resRef["RefTableName"] = "tblAuftrGwerk";
            resRef["RefColumnName"] = "ID_AufGw";
            r.Tables["Ref"].Rows.Add(resRef);
            resRef = r.Tables["Ref"].NewRow();
            resRef["Tables_ID"] = resTab["ID_Tables"];
            resRef["ConstraintName"] = "FK_tblWkstoPrüfB_tblPrdkt";
            resRef["ColumnName"] = "Prdkt_ID";
            resRef["RefTableName"] = "tblPrdkt";
            resRef["RefColumnName"] = "ID_Prdkt";
            r.Tables["Ref"].Rows.Add(resRef);
            resRef = r.Tables["Ref"].NewRow();
            resRef["Tables_ID"] = resTab["ID_Tables"];
            resRef["ConstraintName"] = "FK_tblWkstoPrüfB_tblWksto";
            resRef["ColumnName"] = "Wksto_ID";
            resRef["RefTableName"] = "tblWksto";
            resRef["RefColumnName"] = "ID_Wksto";
            r.Tables["Ref"].Rows.Add(resRef);
            resRef = r.Tables["Ref"].NewRow();
            resRef["Tables_ID"] = resTab["ID_Tables"];
            resRef["ConstraintName"] = "FK_tblWkstoPrüfB_tblWkstoAusfü";
            resRef["ColumnName"] = "Ausfü_ID";
            resRef["RefTableName"] = "tblWkstoAusfü";
            resRef["RefColumnName"] = "ID_Ausfü";
            r.Tables["Ref"].Rows.Add(resRef);
            resRef = r.Tables["Ref"].NewRow();
            resRef["Tables_ID"] = resTab["ID_Tables"];
            // Five Ref rows point at the same target, tblWkstoPrüfA.ID_PrüfA: Lieferer, Fertiger,
            // Bauüberwacher, Kunde and Prüfer. Their constraint names differ only by the suffix:
            // none, then 1 to 4.
            resRef["ConstraintName"] = "FK_tblWkstoPrüfB_tblWkstoPrüfA";
            resRef["ColumnName"] = "PrüfA_ID_Lieferer";
            resRef["RefTableName"] = "tblWkstoPrüfA";
            resRef["RefColumnName"] = "ID_PrüfA";
            r.Tables["Ref"].Rows.Add(resRef);
            resRef = r.Tables["Ref"].NewRow();
            resRef["Tables_ID"] = resTab["ID_Tables"];
            resRef["ConstraintName"] = "FK_tblWkstoPrüfB_tblWkstoPrüfA1";
            resRef["ColumnName"] = "PrüfA_ID_Fertiger";
            resRef["RefTableName"] = "tblWkstoPrüfA";
            resRef["RefColumnName"] = "ID_PrüfA";
            r.Tables["Ref"].Rows.Add(resRef);
            resRef = r.Tables["Ref"].NewRow();
            resRef["Tables_ID"] = resTab["ID_Tables"];
            resRef["ConstraintName"] = "FK_tblWkstoPrüfB_tblWkstoPrüfA2";
            resRef["ColumnName"] = "PrüfA_ID_Bauüberwacher";
            resRef["RefTableName"] = "tblWkstoPrüfA";
            resRef["RefColumnName"] = "ID_PrüfA";
            r.Tables["Ref"].Rows.Add(resRef);
            resRef = r.Tables["Ref"].NewRow();
            resRef["Tables_ID"] = resTab["ID_Tables"];
            resRef["ConstraintName"] = "FK_tblWkstoPrüfB_tblWkstoPrüfA3";
            resRef["ColumnName"] = "PrüfA_ID_Kunde";
            resRef["RefTableName"] = "tblWkstoPrüfA";
            resRef["RefColumnName"] = "ID_PrüfA";
            r.Tables["Ref"].Rows.Add(resRef);
            resRef = r.Tables["Ref"].NewRow();
            resRef["Tables_ID"] = resTab["ID_Tables"];
            resRef["ConstraintName"] = "FK_tblWkstoPrüfB_tblWkstoPrüfA4";
            resRef["ColumnName"] = "PrüfA_ID_Prüfer";
            resRef["RefTableName"] = "tblWkstoPrüfA";
            resRef["RefColumnName"] = "ID_PrüfA";
            r.Tables["Ref"].Rows.Add(resRef);
            resRef = r.Tables["Ref"].NewRow();
            resRef["Tables_ID"] = resTab["ID_Tables"];
            resRef["ConstraintName"] = "FK_tblWkstoPrüfB_tblWkstoPzArt";
            resRef["ColumnName"] = "PzArt_ID";
            resRef["RefTableName"] = "tblWkstoPzArt";
            resRef["RefColumnName"] = "ID_PzArt";
            r.Tables["Ref"].Rows.Add(resRef);
            return r;
        }


        /// <summary>
        /// Holds each distinct RefTableName of the Ref rows once, in the order the rows first name
        /// it. The ten Ref rows name six tables, because tblWkstoPrüfA appears five times. The list
        /// is a separate literal, so a new Ref row does not update it.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> {
            "tblAuftrGwerk",
            "tblPrdkt",
            "tblWksto",
            "tblWkstoAusfü",
            "tblWkstoPrüfA",
            "tblWkstoPzArt"
        };
        /// <summary>
        /// The same text is declared in every class in this file. Because the field is static and
        /// writable, an assignment anywhere changes the value every later reader sees.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Starts as null in every class here. Any text must be assigned from outside these
        /// classes.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
    //end of Seite chk_tblWkstoPrüfB



    //neue Seite chk_tblWkstoPzArt
    public static class chk_tblWkstoPzArt
    {

        /// <summary>
        /// Produces "Select tblWkstoPzArt.ID_PzArt, tblWkstoPzArt.Nr, tblWkstoPzArt.Bezeichnung,
        /// tblWkstoPzArt.ForWksto from tblWkstoPzArt ", with the columns in the order
        /// fktGetTableDef adds them.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere=true, sqlQueryParameter param = null)
        {
            string strSQl= "";
            //loading Table Definition


            DataSet ds =  fktGetTableDef();

            List<string> ColumnNameList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col")) {
                ColumnNameList = new List<string>();
                for (int iCol = 0; iCol < ds.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColNeu = ds.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if(!ColumnNameList.Contains(strColNeu))                        ColumnNameList.Add(strColNeu);

                }
            }

            strSQl = "Select tblWkstoPzArt." + string.Join(", tblWkstoPzArt.",ColumnNameList);
            strSQl = strSQl ?? "";
            strSQl += " from tblWkstoPzArt ";

            strSQl = strSQl ?? "";
            return strSQl;
        }
        /// <summary>
        /// Returns exactly the same text as fktGetSqlQuery for this table.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSQl = "";
            //loading Table Definition


            DataSet ds = fktGetTableDef();

            List<string> ColumnNameList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                ColumnNameList = new List<string>();
                for (int iCol = 0; iCol < ds.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColNeu = ds.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!ColumnNameList.Contains(strColNeu)) ColumnNameList.Add(strColNeu);

                }
            }

            strSQl = "Select tblWkstoPzArt." + string.Join(", tblWkstoPzArt.", ColumnNameList);
            strSQl = strSQl ?? "";
            strSQl += " from tblWkstoPzArt ";

            strSQl = strSQl ?? "";
            return strSQl;
        }

        /// <summary>
        /// Describes four columns and no foreign keys. That is why no Ref row is declared or added,
        /// and the Ref table of the returned DataSet stays empty.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet r = new zClassDsEmptyTableDef();

            DataRow resTab;
            DataRow resCol;



            resTab = r.Tables["Tab"].NewRow();
            resTab["TableName"] = "tblWkstoPzArt";
            r.Tables["Tab"].Rows.Add(resTab);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "ID_PzArt";
            resCol["isPK"] = "True";
            resCol["PKname"] = "PK_tblWkstoPzArt";
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "False";
            // This key starts at 151000000, while tblWkstoPrüfB starts at 153000000 and
            // tblWkstoTrans at 510000000. Each of these three classes sets its own start value.
            resCol["AutoIncStart"] = 151000000;
            resCol["AutoInc"] = 1;
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "Nr";
            resCol["ColumnType"] = "VARCHAR";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 50;
            // Nr is the only column besides the key that is marked not nullable, and it is text
            // with length 50.
            resCol["isNullable"] = "False";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "Bezeichnung";
            resCol["ColumnType"] = "VARCHAR";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 100;
            resCol["isNullable"] = "True";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "ForWksto";
            resCol["ColumnType"] = "BIT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 0;
            resCol["isNullable"] = "False";
            // This is the only column in the file with a DefaultValue. The doubled parentheses
            // follow the form in which SQL Server reports default expressions.
            resCol["DefaultValue"] = "((0))";
            r.Tables["Col"].Rows.Add(resCol);


            return r;
        }


        /// <summary>
        /// This list holds one empty entry, not zero entries, so code that reads it sees a Count of
        /// 1 even though this table has no Ref rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> {
            ""
        };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
    //end of Seite chk_tblWkstoPzArt



    //neue Seite chk_tblWkstoPzArtVerkn
    public static class chk_tblWkstoPzArtVerkn
    {

        /// <summary>
        /// Produces "Select tblWkstoPzArtVerkn.PzArt_ID, tblWkstoPzArtVerkn.Wksto_ID from
        /// tblWkstoPzArtVerkn ".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere=true, sqlQueryParameter param = null)
        {
            string strSQl= "";
            //loading Table Definition


            DataSet ds =  fktGetTableDef();

            List<string> ColumnNameList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col")) {
                ColumnNameList = new List<string>();
                for (int iCol = 0; iCol < ds.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColNeu = ds.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if(!ColumnNameList.Contains(strColNeu))                        ColumnNameList.Add(strColNeu);

                }
            }

            strSQl = "Select tblWkstoPzArtVerkn." + string.Join(", tblWkstoPzArtVerkn.",ColumnNameList);
            strSQl = strSQl ?? "";
            strSQl += " from tblWkstoPzArtVerkn ";

            strSQl = strSQl ?? "";
            return strSQl;
        }
        /// <summary>
        /// Returns exactly the same text as fktGetSqlQuery for this table.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSQl = "";
            //loading Table Definition


            DataSet ds = fktGetTableDef();

            List<string> ColumnNameList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                ColumnNameList = new List<string>();
                for (int iCol = 0; iCol < ds.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColNeu = ds.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!ColumnNameList.Contains(strColNeu)) ColumnNameList.Add(strColNeu);

                }
            }

            strSQl = "Select tblWkstoPzArtVerkn." + string.Join(", tblWkstoPzArtVerkn.", ColumnNameList);
            strSQl = strSQl ?? "";
            strSQl += " from tblWkstoPzArtVerkn ";

            strSQl = strSQl ?? "";
            return strSQl;
        }

        /// <summary>
        /// Describes a table made only of two key columns. Each of them is also a foreign key:
        /// PzArt_ID to tblWkstoPzArt and Wksto_ID to tblWksto.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet r = new zClassDsEmptyTableDef();

            DataRow resTab;
            DataRow resCol;
            DataRow resRef;



            resTab = r.Tables["Tab"].NewRow();
            resTab["TableName"] = "tblWkstoPzArtVerkn";
            r.Tables["Tab"].Rows.Add(resTab);

            // PzArt_ID and Wksto_ID both set isPK to "True" and carry the same PKname. Sharing the
            // name is how this metadata expresses one key that spans two columns, with PzArt_ID
            // listed first. Neither column has AutoIncStart.
            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "PzArt_ID";
            resCol["isPK"] = "True";
            resCol["PKname"] = "PK_tblWkstoPzArtVerkn";
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "False";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "Wksto_ID";
            resCol["isPK"] = "True";
            resCol["PKname"] = "PK_tblWkstoPzArtVerkn";
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "False";
            r.Tables["Col"].Rows.Add(resCol);


            // Both key columns get a Ref row, so each pair in this table points to one existing
            // tblWksto row and one existing tblWkstoPzArt row.
            resRef = r.Tables["Ref"].NewRow();
            resRef["Tables_ID"] = resTab["ID_Tables"];
            resRef["ConstraintName"] = "FK_tblWkstoPzArtVerkn_tblWksto";
            resRef["ColumnName"] = "Wksto_ID";
            resRef["RefTableName"] = "tblWksto";
            resRef["RefColumnName"] = "ID_Wksto";
            r.Tables["Ref"].Rows.Add(resRef);
            resRef = r.Tables["Ref"].NewRow();
            resRef["Tables_ID"] = resTab["ID_Tables"];
            resRef["ConstraintName"] = "FK_tblWkstoPzArtVerkn_tblWkstoPzArt";
            resRef["ColumnName"] = "PzArt_ID";
            resRef["RefTableName"] = "tblWkstoPzArt";
            resRef["RefColumnName"] = "ID_PzArt";
            r.Tables["Ref"].Rows.Add(resRef);
            return r;
        }


        /// <summary>
        /// Matches the RefTableName values of the two Ref rows, in the same order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> {
            "tblWksto",
            "tblWkstoPzArt"
        };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
    //end of Seite chk_tblWkstoPzArtVerkn



    //neue Seite chk_tblWkstoStahl
    public static class chk_tblWkstoStahl
    {

        /// <summary>
        /// Produces "Select tblWkstoStahl.ID_Stahl, tblWkstoStahl.Beschreibung from tblWkstoStahl
        /// ".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere=true, sqlQueryParameter param = null)
        {
            string strSQl= "";
            //loading Table Definition


            DataSet ds =  fktGetTableDef();

            List<string> ColumnNameList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col")) {
                ColumnNameList = new List<string>();
                for (int iCol = 0; iCol < ds.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColNeu = ds.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if(!ColumnNameList.Contains(strColNeu))                        ColumnNameList.Add(strColNeu);

                }
            }

            strSQl = "Select tblWkstoStahl." + string.Join(", tblWkstoStahl.",ColumnNameList);
            strSQl = strSQl ?? "";
            strSQl += " from tblWkstoStahl ";

            strSQl = strSQl ?? "";
            return strSQl;
        }
        /// <summary>
        /// Returns exactly the same text as fktGetSqlQuery for this table.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSQl = "";
            //loading Table Definition


            DataSet ds = fktGetTableDef();

            List<string> ColumnNameList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                ColumnNameList = new List<string>();
                for (int iCol = 0; iCol < ds.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColNeu = ds.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!ColumnNameList.Contains(strColNeu)) ColumnNameList.Add(strColNeu);

                }
            }

            strSQl = "Select tblWkstoStahl." + string.Join(", tblWkstoStahl.", ColumnNameList);
            strSQl = strSQl ?? "";
            strSQl += " from tblWkstoStahl ";

            strSQl = strSQl ?? "";
            return strSQl;
        }

        /// <summary>
        /// Describes two columns and no foreign keys, so only the Tab and Col tables of the
        /// returned DataSet get rows.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet r = new zClassDsEmptyTableDef();

            DataRow resTab;
            DataRow resCol;



            resTab = r.Tables["Tab"].NewRow();
            resTab["TableName"] = "tblWkstoStahl";
            r.Tables["Tab"].Rows.Add(resTab);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "ID_Stahl";
            resCol["isPK"] = "True";
            resCol["PKname"] = "PK_tblWkstoStahl";
            // This key is VARCHAR of length 10, not INT, and has no AutoIncStart or AutoInc. The
            // rows describe no start value for it, unlike the INT keys of tblWkstoPrüfB,
            // tblWkstoPzArt and tblWkstoTrans.
            resCol["ColumnType"] = "VARCHAR";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "False";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "Beschreibung";
            resCol["ColumnType"] = "VARCHAR";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 100;
            resCol["isNullable"] = "True";
            r.Tables["Col"].Rows.Add(resCol);


            return r;
        }


        /// <summary>
        /// Holds one empty entry, the same as tblWkstoPzArt, because this table has no Ref rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> {
            ""
        };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
    //end of Seite chk_tblWkstoStahl



    //neue Seite chk_tblWkstoStrGz
    public static class chk_tblWkstoStrGz
    {

        /// <summary>
        /// Produces "Select tblWkstoStrGz.ID_StrGz, tblWkstoStrGz.Beschreibung from tblWkstoStrGz
        /// ".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere=true, sqlQueryParameter param = null)
        {
            string strSQl= "";
            //loading Table Definition


            DataSet ds =  fktGetTableDef();

            List<string> ColumnNameList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col")) {
                ColumnNameList = new List<string>();
                for (int iCol = 0; iCol < ds.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColNeu = ds.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if(!ColumnNameList.Contains(strColNeu))                        ColumnNameList.Add(strColNeu);

                }
            }

            strSQl = "Select tblWkstoStrGz." + string.Join(", tblWkstoStrGz.",ColumnNameList);
            strSQl = strSQl ?? "";
            strSQl += " from tblWkstoStrGz ";

            strSQl = strSQl ?? "";
            return strSQl;
        }
        /// <summary>
        /// Returns exactly the same text as fktGetSqlQuery for this table.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSQl = "";
            //loading Table Definition


            DataSet ds = fktGetTableDef();

            List<string> ColumnNameList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                ColumnNameList = new List<string>();
                for (int iCol = 0; iCol < ds.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColNeu = ds.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!ColumnNameList.Contains(strColNeu)) ColumnNameList.Add(strColNeu);

                }
            }

            strSQl = "Select tblWkstoStrGz." + string.Join(", tblWkstoStrGz.", ColumnNameList);
            strSQl = strSQl ?? "";
            strSQl += " from tblWkstoStrGz ";

            strSQl = strSQl ?? "";
            return strSQl;
        }

        /// <summary>
        /// Has the same two-column shape as tblWkstoStahl, with a Beschreibung column of length
        /// 100. The difference is the type of the key.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet r = new zClassDsEmptyTableDef();

            DataRow resTab;
            DataRow resCol;



            resTab = r.Tables["Tab"].NewRow();
            resTab["TableName"] = "tblWkstoStrGz";
            r.Tables["Tab"].Rows.Add(resTab);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "ID_StrGz";
            resCol["isPK"] = "True";
            resCol["PKname"] = "PK_tblWkstoStrGz";
            // The key is INT but, unlike the INT keys in tblWkstoPrüfB, tblWkstoPzArt and
            // tblWkstoTrans, it sets no AutoIncStart or AutoInc.
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "False";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "Beschreibung";
            resCol["ColumnType"] = "VARCHAR";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 100;
            resCol["isNullable"] = "True";
            r.Tables["Col"].Rows.Add(resCol);


            return r;
        }


        /// <summary>
        /// Holds one empty entry, because this table has no Ref rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> {
            ""
        };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
    //end of Seite chk_tblWkstoStrGz



    //neue Seite chk_tblWkstoTrans
    public static class chk_tblWkstoTrans
    {

        /// <summary>
        /// Produces "Select tblWkstoTrans.ID_WksTa, tblWkstoTrans.Übersetzung,
        /// tblWkstoTrans.Wksto_ID from tblWkstoTrans ".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere=true, sqlQueryParameter param = null)
        {
            string strSQl= "";
            //loading Table Definition


            DataSet ds =  fktGetTableDef();

            List<string> ColumnNameList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col")) {
                ColumnNameList = new List<string>();
                for (int iCol = 0; iCol < ds.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColNeu = ds.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if(!ColumnNameList.Contains(strColNeu))                        ColumnNameList.Add(strColNeu);

                }
            }

            strSQl = "Select tblWkstoTrans." + string.Join(", tblWkstoTrans.",ColumnNameList);
            strSQl = strSQl ?? "";
            strSQl += " from tblWkstoTrans ";

            strSQl = strSQl ?? "";
            return strSQl;
        }
        /// <summary>
        /// Returns exactly the same text as fktGetSqlQuery for this table.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSQl = "";
            //loading Table Definition


            DataSet ds = fktGetTableDef();

            List<string> ColumnNameList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                ColumnNameList = new List<string>();
                for (int iCol = 0; iCol < ds.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColNeu = ds.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!ColumnNameList.Contains(strColNeu)) ColumnNameList.Add(strColNeu);

                }
            }

            strSQl = "Select tblWkstoTrans." + string.Join(", tblWkstoTrans.", ColumnNameList);
            strSQl = strSQl ?? "";
            strSQl += " from tblWkstoTrans ";

            strSQl = strSQl ?? "";
            return strSQl;
        }

        /// <summary>
        /// Describes three columns, all marked not nullable, and one foreign key. The key column's
        /// name, ID_WksTa, does not repeat the table name in the way the other key columns in this
        /// file do.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet r = new zClassDsEmptyTableDef();

            DataRow resTab;
            DataRow resCol;
            DataRow resRef;



            resTab = r.Tables["Tab"].NewRow();
            resTab["TableName"] = "tblWkstoTrans";
            r.Tables["Tab"].Rows.Add(resTab);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "ID_WksTa";
            resCol["isPK"] = "True";
            resCol["PKname"] = "PK_tblWkstoTrans";
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            resCol["isNullable"] = "False";
            // This key starts at 510000000 and steps by 1, as its AutoIncStart and AutoInc values
            // describe.
            resCol["AutoIncStart"] = 510000000;
            resCol["AutoInc"] = 1;
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "Übersetzung";
            resCol["ColumnType"] = "VARCHAR";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 50;
            resCol["isNullable"] = "False";
            r.Tables["Col"].Rows.Add(resCol);

            resCol = r.Tables["Col"].NewRow();
            resCol["ColumnName"] = "Wksto_ID";
            resCol["ColumnType"] = "INT";
            resCol["Tables_ID"] = resTab["ID_Tables"];
            resCol["ColumnLength"] = 10;
            // Wksto_ID is not nullable here, while the Wksto_ID of tblWkstoPrüfB is. Together with
            // the Ref row below, this means every row of this table is described as pointing to
            // one tblWksto row.
            resCol["isNullable"] = "False";
            r.Tables["Col"].Rows.Add(resCol);


            // This is the only Ref row for this table, and its target matches the single entry in
            // eeListReferenceTables.
            resRef = r.Tables["Ref"].NewRow();
            resRef["Tables_ID"] = resTab["ID_Tables"];
            resRef["ConstraintName"] = "FK_tblWkstoTrans_tblWksto";
            resRef["ColumnName"] = "Wksto_ID";
            resRef["RefTableName"] = "tblWksto";
            resRef["RefColumnName"] = "ID_Wksto";
            r.Tables["Ref"].Rows.Add(resRef);
            return r;
        }


        /// <summary>
        /// Holds one name because fktGetTableDef adds exactly one Ref row for this table.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> {
            "tblWksto"
        };
        /// <summary>
        /// Declared with the same text as in the other five classes. Each class has its own static
        /// copy, so reassigning one copy leaves the others unchanged.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
    //end of Seite chk_tblWkstoTrans
}
