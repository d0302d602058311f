/*
 * Describes tblDemonHauTeAnbTe, a key plus two INT columns HauTe_ID and AnbTe_ID, and builds a
 * SELECT that joins those columns to tblHauTe and tblAnbTe and adds details from those rows. Each
 * side is left-joined to its own tblStkLs row, with aliases ending in _HT for the tblHauTe side
 * and _AT for the tblAnbTe side. With addAufGwWhere the rows are limited by the AufGw_ID of the
 * tblHauTe side's tblStkLs row. Both builders return the same text.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblDemonHauTeAnbTe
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
            // Ends up as ID_DemHA, HauTe_ID, AnbTe_ID, each prefixed with tblDemonHauTeAnbTe by
            // the Join below.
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
            sqlQueryStr = "Select tblDemonHauTeAnbTe." + string.Join(", tblDemonHauTeAnbTe.", eleList);
            // The _HT and _AT suffixes keep the same column names from the two tblStkLs joins, and
            // from tblHauTe and tblAnbTe, apart in the result.
            sqlQueryStr += " ,st1.StkLsNr as StkLsNr_HT, st1.StkLsIndex as StkLsIndex_HT ,ht.TeileNr as TeileNr_HT"
                    + ",  st2.StkLsNr as StkLsNr_AT, st2.StkLsIndex as StkLsIndex_AT ,at.TeileNr as TeileNr_AT ";
            sqlQueryStr += " from tblDemonHauTeAnbTe ";
            // Left outer joins keep each tblDemonHauTeAnbTe row even when a referenced row is
            // missing; its joined columns then come back NULL.
            sqlQueryStr += " left outer join tblHauTe ht on ht.ID_HauTe = HauTe_ID "
                    + " left outer join tblStkLs st1 on st1.ID_StkLs = ht.StkLs_ID "
                    + " left outer join tblAnbTe at on at.ID_AnbTe = AnbTe_ID "
                    + " left outer join tblStkLs st2 on st2.ID_StkLs = at.StkLs_ID ";
            // Only st1, reached through tblHauTe, is filtered: the tblAnbTe side may belong to any
            // AufGw_ID, and a row without a matching st1 has NULL AufGw_ID and fails the
            // condition. The caller has to bind the parameter the placeholder names.
            if (addAufGwWhere)
                sqlQueryStr += " where st1.AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQueryStr;
        }
        #endregion sqlQuery

        #region AlternateSqlQuery
        /// <summary>
        /// Mirrors fktGetSqlQuery exactly, filter included; edits to the joins or the filter must
        /// go into both.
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
            sqlQueryStr = "Select tblDemonHauTeAnbTe." + string.Join(", tblDemonHauTeAnbTe.", eleList);
            sqlQueryStr += " ,st1.StkLsNr as StkLsNr_HT, st1.StkLsIndex as StkLsIndex_HT ,ht.TeileNr as TeileNr_HT"
                    + ",  st2.StkLsNr as StkLsNr_AT, st2.StkLsIndex as StkLsIndex_AT ,at.TeileNr as TeileNr_AT ";
            sqlQueryStr += " from tblDemonHauTeAnbTe ";
            sqlQueryStr += " left outer join tblHauTe ht on ht.ID_HauTe = HauTe_ID "
                    + " left outer join tblStkLs st1 on st1.ID_StkLs = ht.StkLs_ID "
                    + " left outer join tblAnbTe at on at.ID_AnbTe = AnbTe_ID "
                    + " left outer join tblStkLs st2 on st2.ID_StkLs = at.StkLs_ID ";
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
            // The Tab row goes in before its ID_Tables is copied into each Col row.
            DataRow dr = dt.Tables["Tab"].NewRow();
            dr["TableName"] = "tblDemonHauTeAnbTe";
            dt.Tables["Tab"].Rows.Add(dr);

            // Only this key row sets isPK, PKname, AutoIncStart and AutoInc; the dataset gets no
            // Ref rows, so the tblHauTe and tblAnbTe links appear only in the query builders'
            // joins.
            DataRow drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_DemHA";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblDemonHauTeAnbTe";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "HauTe_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AnbTe_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dt.Tables["Col"].Rows.Add(drCol);

            return dt;
        }
    }
}
