/*
 * Describes the tblBimLv table in two forms: fktGetTableDef fills a table-definition DataSet with
 * one Tab row, one Col row per column and one Ref row per foreign key, and the two query builders
 * read that definition back to produce a SELECT over tblBimLv. fktGetSqlQuery emits SQL Server
 * syntax and fktGetAlternateSqlQuery emits MySQL syntax. Both take the column list from the Col
 * rows in their stored order, add computed and empty text columns, join tblBimLvAbflg and
 * tblBimLvVerz, and sort by Order. Each call to a query builder rebuilds the definition from
 * scratch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{  ///<summary>
   ///returns the SQL-Statement as a string
   ///</summary>

    public static class chk_tblBimLv
    {
        //*********************ZELLEN-TEXT START******************
        //Text0: get sql-Querry
        public static string fktGetSqlQuery(bool addAufGwWhere = true,
                                           sqlQueryParameter param = null)
        {
            string retString = "";
            // Builds a fresh definition on every call, and the query text is derived from it, so
            // adding, removing or reordering Col rows in fktGetTableDef changes the selected
            // columns and their order here.
            DataSet dstab = fktGetTableDef();
            // Starts as a lone "*" entry, which is kept only if the definition set has no table
            // named Col.
            List<string> definedColumns = new List<string>() { "*" };
            if (dstab.Tables.Contains("Col"))
            {
                // Replaces the fallback so that "*" is not mixed in with the real column names.
                definedColumns = new List<string>();
                for (int i = 0; i < dstab.Tables["Col"].Rows.Count; i++)
                {
                    string col = dstab.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips a name already in the list, so a duplicated Col row keeps the position
                    // of its first occurrence and the SELECT names each column once.
                    if (!definedColumns.Contains(col))
                        definedColumns.Add(col);
                }
            }
            // Wraps every name in square brackets, the T-SQL quoting that also lets the reserved
            // word Order serve as a column name, so the text starts "Select [ID_tblBimLv], [Typ],
            // ...". For TLNr "12.345.6", CHARINDEX gives 3, SUBSTRING(TLNr,1,3) is "12." and
            // REPLACE strips the dot, so TLSplitGewerk is "12". TLSplitNummer starts at position 4
            // and yields "345.6", capped at 100 characters. Without a dot CHARINDEX is 0, so
            // TLSplitGewerk is empty and TLSplitNummer is TLNr itself.
            retString = "Select [" + string.Join("], [", definedColumns) + "]" +
                $" ,REPLACE(SUBSTRING(TLNr,1,(CHARINDEX('.',TLNr))),'.','')" +
                $" as TLSplitGewerk," +
                $"  SUBSTRING(TLNr, (CHARINDEX('.', TLNr) + 1), 100) as TLSplitNummer"

                + $" ,'' as TLGwerk, '' as TLNum, '' as TLHier1, '' as TLHier2,"
                + $" '' as TLHier3, '' as TLPost, '' as Hierarchy"

                + $" ,tblBimLv_ID_Vor as parent,"
                + $" Rang , ID_tblBimLv as newID, tblBimLvVerz.TypText as LVname "
                 + $" from tblBimLv "
                 + $" left outer join tblBimLvAbflg on ID_tblBimLv = tblBimLv_ID_Nach" +
                $"  left outer join tblBimLvVerz on ID_tblBimLvVerz = tblBimLvVerz_ID" +
                $"  order by [Order]";


            // The returned text joins each tblBimLv row to the tblBimLvAbflg rows whose
            // tblBimLv_ID_Nach equals its ID, exposing tblBimLv_ID_Vor as parent and Rang. A row
            // with no such link still appears, with parent and Rang NULL, and a row with two links
            // appears twice. The tblBimLvVerz join supplies TypText as LVname, which is NULL when
            // tblBimLvVerz_ID matches nothing. The seven '' columns are constant empty strings in
            // every row.
            return retString;

        }

        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true,
                                                     sqlQueryParameter param = null)
        {
            string retString = "";
            // Reads the same definition as fktGetSqlQuery, so both queries select the same stored
            // columns in the same order.
            DataSet dstab = fktGetTableDef();
            List<string> definedColumns = new List<string>() { "*" };
            if (dstab.Tables.Contains("Col"))
            {
                definedColumns = new List<string>();
                for (int i = 0; i < dstab.Tables["Col"].Rows.Count; i++)
                {
                    string col = dstab.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Same duplicate rule as in fktGetSqlQuery: the first occurrence wins.
                    if (!definedColumns.Contains(col))
                        definedColumns.Add(col);
                }
            }
            // Quotes names with backticks and uses INSTR(TLNr,'.'), the MySQL forms, in place of
            // brackets and CHARINDEX. For TLNr "12.345.6" the split still gives "12" and "345.6".
            // INSTR also returns 0 when no dot exists, which leaves TLSplitGewerk empty.
            // TLSplitNummer uses SUBSTRING without a length, so it returns the whole rest of TLNr
            // rather than at most 100 characters. The joins, the constant columns and the ordering
            // match fktGetSqlQuery.
            retString = "Select `" +
                    string.Join("`, `",
                                 definedColumns) + "`" +
                 $" ,REPLACE(SUBSTRING(TLNr,1,(INSTR(TLNr,'.'))),'.','') " +
                 $"as TLSplitGewerk," +
                $"  SUBSTRING(TLNr,(INSTR(TLNr,'.')+1)) as TLSplitNummer "

                + $" ,'' as TLGwerk, '' as TLNum, '' as TLHier1, '' as TLHier2,"
                + $" '' as TLHier3, '' as TLPost, '' as Hierarchy"

                + $" ,tblBimLv_ID_Vor as parent,"
                + $" Rang , ID_tblBimLv as newID, tblBimLvVerz.TypText as LVname  "
                 + $" from tblBimLv "
                 + $" left outer join tblBimLvAbflg on ID_tblBimLv = tblBimLv_ID_Nach " +
                 $" left outer join tblBimLvVerz on ID_tblBimLvVerz = tblBimLvVerz_ID" +
                 $" order by `Order` ";


            return retString;

        }

        //*********************ZELLEN-TEXT ENDE******************


        //!!!!!!!!!!!!!!!!!!!!!!!!START USER-CODE 1!!!!!!!!!!!!!!!!!!!!!!!!!!!!
        public static List<string> eeListReferenceTables =
            new List<string>() { "tblBimLvVerz", "tblNormList" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        //!!!!!!!!!!!!!!!!!!!!!!!!END USER-CODE 1!!!!!!!!!!!!!!!!!!!!!!!!!!!


        /// <summary>
        /// returns the table definition as a DataSet
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            // zClassDsEmptyTableDef supplies the Tab, Col and Ref tables. Every row below is
            // created by NewRow on its own table, so it already has that table's columns before
            // the named fields are set.
            DataSet dsRet = new zClassDsEmptyTableDef();
            DataRow drTab = dsRet.Tables["Tab"].NewRow();

            //***********START paste from TableDesigner*****************
            //TABLES
            drTab["TableName"] = "tblBimLv";
            // The Tab row is added before any Col or Ref row reads its ID_Tables, so each of them
            // copies the value that field holds once the row is in the table.
            dsRet.Tables["Tab"].Rows.Add(drTab);
            //COLUMNS
            DataRow drCol = dsRet.Tables["Col"].NewRow();
            // Col rows are added in the order their columns appear in the queries built above,
            // because those builders walk the Col rows by index.
            drCol["ColumnName"] = "ID_tblBimLv";
            // Flags such as isPK and isNullable are set from the strings "True" and "False".
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblBimLv";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            // AutoIncStart and AutoInc give the first value and the step of the auto-increment for
            // this key; no other column in this definition sets them.
            drCol["AutoIncStart"] = 945000000;
            drCol["AutoInc"] = 1;
            dsRet.Tables["Col"].Rows.Add(drCol);

            // Calls NewRow again for each column, because drCol still refers to the row just
            // added, and editing it would change that column instead. Every column after the key
            // sets ColumnName, ColumnType, Tables_ID, ColumnLength and isNullable, and most also
            // set DefaultValue.
            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Typ";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 45;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Ebene";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "PosNum0";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "PosNum1";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "PosNum2";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "PosNum3";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            // PosNum3 and PosNum4 set no DefaultValue, unlike PosNum0 to PosNum2, so that field
            // keeps whatever the new row held.
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "PosNum4";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "GewerkNr";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            // TLNr, at 150 characters, is the column both queries split at its first dot into
            // TLSplitGewerk and TLSplitNummer.
            drCol["ColumnName"] = "TLNr";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 150;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Kurzbezeichnung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Langtext";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Einheit";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "DIN";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Zeit";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BildName";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Menge";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MaterialPreis";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "LohnPreis";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "EinheitsPreis";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "GsmtPreisRech";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "PreisZuAb";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "GsmtPreisEff";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MwSt";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "GsmtPreisBrutto";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "PreisErr";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BieterVergleich";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "PhasenVergleich";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "PreisNotiz";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "PreisDatum";
            drCol["ColumnType"] = "DATETIME";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MengeName";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MengeFormel";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MengeErgebnis";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MengeEinheit";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MengeDatum";
            drCol["ColumnType"] = "DATETIME";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MengeNotiz";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "SplittMenge";
            drCol["ColumnType"] = "FLOAT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Berechnungsart";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            // tblBimLvVerz_ID is the key both queries join to tblBimLvVerz.ID_tblBimLvVerz, and
            // the first Ref row below records that link.
            drCol["ColumnName"] = "tblBimLvVerz_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            // Order is a reserved word in SQL, which is why both query builders quote every column
            // name; it is also the sort key of both queries.
            drCol["ColumnName"] = "Order";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            // Kennung, DINText and NrmLi_ID set no DefaultValue.
            drCol["ColumnName"] = "Kennung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "True";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "DINText";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            // NrmLi_ID is the column the second Ref row ties to tblNormList.ID_NrmLi.
            drCol["ColumnName"] = "NrmLi_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsRet.Tables["Col"].Rows.Add(drCol);

            //REFERENCES
            DataRow drRef = dsRet.Tables["Ref"].NewRow();
            // Each Ref row records one foreign key: the local ColumnName, the RefTableName and
            // RefColumnName it points to, and the constraint name. The two RefTableName values are
            // the same two names held in eeListReferenceTables.
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_LvVerz_tblBimLv";
            drRef["ColumnName"] = "tblBimLvVerz_ID";
            drRef["RefTableName"] = "tblBimLvVerz";
            drRef["RefColumnName"] = "ID_tblBimLvVerz";
            dsRet.Tables["Ref"].Rows.Add(drRef);
            // A second NewRow is needed for the second key, since writing to the first drRef after
            // adding it would overwrite that foreign key.
            drRef = dsRet.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblNormList_tblBimLv";
            drRef["ColumnName"] = "NrmLi_ID";
            drRef["RefTableName"] = "tblNormList";
            drRef["RefColumnName"] = "ID_NrmLi";
            dsRet.Tables["Ref"].Rows.Add(drRef);

            //***********END paste from TableDesigner*******************
            return dsRet;
        }
    }
}
