/*
 * Describes tblDemonAnbTeAnbTe, a key plus two INT columns AnbTe_ID_1 and AnbTe_ID_2, and builds a
 * SELECT that adds columns from the tblAnbTe rows those two columns are joined to and from their
 * tblStkLs rows. The builders take the column list from fktGetTableDef, then left-join tblAnbTe
 * and tblStkLs twice, once per side, under aliases ending in 1 and 2. With addAufGwWhere the
 * result is limited by the AufGw_ID of the first side's tblStkLs row only. fktGetSqlQuery and
 * fktGetAlternateSqlQuery produce identical text.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblDemonAnbTeAnbTe
    {
        public static List<string> eeListReferenceTables = new List<string>{ ""
                                                                       };

        #region sqlQuery
        public static string fktGetSqlQuery(
                Boolean addAufGwWhere = true
              , sqlQueryParameter param = null
              )
        {
            string sqlQueryStr = "";
            DataSet dt = fktGetTableDef();
            // Becomes the distinct ColumnName values in Col row order: ID_DemAA, AnbTe_ID_1,
            // AnbTe_ID_2.
            List<string> eleList = new List<string> { "*" };
            if (dt.Tables.Contains("Col"))
            {
                eleList = new List<string> { };
                for (int i = 0; i < dt.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dt.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!eleList.Contains(colName))
                    {
                        eleList.Add(colName);
                    }
                }
            }
            sqlQueryStr = "Select tblDemonAnbTeAnbTe." + string.Join(", tblDemonAnbTeAnbTe.", eleList);
            // Each joined value gets an alias with a 1 or 2 suffix, because both sides read the
            // same column names (StkLsNr, StkLsIndex, TeileNr) from the same tables.
            sqlQueryStr += " ,st1.StkLsNr as StkLsNr1, st1.StkLsIndex as StkLsIndex1 ,at1.TeileNr as TeileNr1"
                    + ",  st2.StkLsNr as StkLsNr2, st2.StkLsIndex as StkLsIndex2 ,at2.TeileNr as TeileNr2 ";
            sqlQueryStr += " from tblDemonAnbTeAnbTe ";
            // Left outer joins keep a tblDemonAnbTeAnbTe row even when a referenced tblAnbTe or
            // tblStkLs row is missing, filling the joined values with NULL.
            sqlQueryStr += " left outer join tblAnbTe at1 on at1.ID_AnbTe = AnbTe_ID_1 "
                    + " left outer join tblStkLs st1 on st1.ID_StkLs = at1.StkLs_ID "
                    + " left outer join tblAnbTe at2 on at2.ID_AnbTe = AnbTe_ID_2 "
                    + " left outer join tblStkLs st2 on st2.ID_StkLs = at2.StkLs_ID ";
            // Only st1 is filtered, so the second side may belong to any AufGw_ID; a row whose
            // first-side tblStkLs row is missing has NULL there and is dropped by this condition.
            // The placeholder is inserted as text and must be supplied as a parameter when the
            // query runs.
            if (addAufGwWhere)
                sqlQueryStr += " where st1.AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQueryStr;
        }
        #endregion sqlQuery

        #region AlternateSqlQuery
        /// <summary>
        /// Produces exactly the text of fktGetSqlQuery, including the optional filter.
        /// </summary>
        public static string fktGetAlternateSqlQuery(
                Boolean addAufGwWhere = true
              , sqlQueryParameter param = null
              )
        {
            string sqlQueryStr = "";
            DataSet dt = fktGetTableDef();
            List<string> eleList = new List<string> { "*" };
            if (dt.Tables.Contains("Col"))
            {
                eleList = new List<string> { };
                for (int i = 0; i < dt.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dt.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!eleList.Contains(colName))
                    {
                        eleList.Add(colName);
                    }
                }
            }
            sqlQueryStr = "Select tblDemonAnbTeAnbTe." + string.Join(", tblDemonAnbTeAnbTe.", eleList);
            sqlQueryStr += " ,st1.StkLsNr as StkLsNr1, st1.StkLsIndex as StkLsIndex1 ,at1.TeileNr as TeileNr1"
                    + ",  st2.StkLsNr as StkLsNr2, st2.StkLsIndex as StkLsIndex2 ,at2.TeileNr as TeileNr2 ";
            sqlQueryStr += " from tblDemonAnbTeAnbTe ";
            sqlQueryStr += " left outer join tblAnbTe at1 on at1.ID_AnbTe = AnbTe_ID_1 "
                    + " left outer join tblStkLs st1 on st1.ID_StkLs = at1.StkLs_ID "
                    + " left outer join tblAnbTe at2 on at2.ID_AnbTe = AnbTe_ID_2 "
                    + " left outer join tblStkLs st2 on st2.ID_StkLs = at2.StkLs_ID ";
            if (addAufGwWhere)
                sqlQueryStr += " where st1.AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQueryStr;
        }
        #endregion AlternateSqlQuery

        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static DataSet fktGetTableDef()
        {
            DataSet dt = new zClassDsEmptyTableDef();
            // Col rows copy ID_Tables from this Tab row after it has been added.
            DataRow dr = dt.Tables["Tab"].NewRow();
            dr["TableName"] = "tblDemonAnbTeAnbTe";
            dt.Tables["Tab"].Rows.Add(dr);

            // Only the key sets isPK, PKname, AutoIncStart and AutoInc; no Ref rows are added, so
            // the two tblAnbTe links exist only in the join text of the query builders.
            DataRow drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_DemAA";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblDemonAnbTeAnbTe";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AnbTe_ID_1";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AnbTe_ID_2";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dt.Tables["Col"].Rows.Add(drCol);

            return dt;
        }
    }
}
