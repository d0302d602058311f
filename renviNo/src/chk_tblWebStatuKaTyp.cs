/*
 * Describes the table tblWebStatuKaTyp as an in-memory DataSet and turns that description into
 * SELECT text. fktGetTableDef fills one Tab row and three Col rows. Both query builders call it
 * and read back each Col row's ColumnName, so the select list follows the column definitions in
 * the order they were added. Neither builder adds a join or a where clause, and both return the
 * same text.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    static public class chk_tblWebStatuKaTyp
    {
        static public string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            var s = "";

            var ds = fktGetTableDef();
            var lCol = new List<string> { "*" };
            
            // fktGetTableDef has already added rows to Col, so this branch is taken and the named
            // list replaces the "*" fallback.
            if (ds.Tables.Contains("Col"))
            {
                lCol = new List<string>();
                for (var i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    var sc = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A name is added only once, so a repeated ColumnName would not be selected
                    // twice; the comparison is case-sensitive.
                    if (!lCol.Contains(sc)) lCol.Add(sc);
                }
            }

            // Joining with ", tblWebStatuKaTyp." prefixes every name after the first, and the
            // literal before the join prefixes the first. Here that gives "Select
            // tblWebStatuKaTyp.ID_WSKTy, tblWebStatuKaTyp.Bezeichnung,
            // tblWebStatuKaTyp.indexIntern from tblWebStatuKaTyp " with a trailing space.
            s = "Select tblWebStatuKaTyp." + string.Join(", tblWebStatuKaTyp.", lCol);

            s += " from tblWebStatuKaTyp ";

            return s;
        }

        static public string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            var s = "";

            var ds = fktGetTableDef();
            var lCol = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                lCol = new List<string>();
                for (var i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    var sc = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lCol.Contains(sc)) lCol.Add(sc);
                }
            }

            s = "Select tblWebStatuKaTyp." + string.Join(", tblWebStatuKaTyp.", lCol);

            s += " from tblWebStatuKaTyp ";

            return s;
        }
        /// <summary>
        /// Builds a new DataSet on each call, so a caller that changes the returned rows does not
        /// affect later calls or the query builders.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            var ds = new zClassDsEmptyTableDef();
            DataRow rListTab, rCol, rRef;

            rListTab = ds.Tables["Tab"].NewRow();
            rListTab["TableName"] = "tblWebStatuKaTyp";
            ds.Tables["Tab"].Rows.Add(rListTab);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "ID_WSKTy";
            rCol["isPK"] = "True";
            rCol["PKname"] = "PK_tblWebStatuKaTyp";
            rCol["ColumnType"] = "INT";
            // ID_Tables is read after the Tab row has been added, so each Col row copies whatever
            // value that row holds at this point.
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "FALSE";
            rCol["AutoIncStart"] = 431000000;
            rCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Bezeichnung";
            rCol["ColumnType"] = "VARCHAR";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 0;
            rCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "indexIntern";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "False";
            rCol["DefaultValue"] = "(0)";
            ds.Tables["Col"].Rows.Add(rCol);

            return ds;
        }
        public static List<string> eeListReferenceTables = new List<string> { "" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
