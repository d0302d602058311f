/*
 * Describes tblDccPj as an in-memory DataSet and produces SELECT text from it. fktGetTableDef adds
 * one Tab row, eight Col rows covering a key, two foreign keys, a number and four text columns,
 * and two Ref rows for the foreign keys. Both query builders call fktGetTableDef each time,
 * collect the distinct ColumnName values in Col row order and prefix each with tblDccPj. Neither
 * builder appends a where clause, so both return the same text and the result is not narrowed to
 * one AufGw_ID.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblDccPj
    {
        /// <summary>
        /// Matches the RefTableName values of the two Ref rows, in the same order; this list is
        /// separate, so it has to be changed along with them.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>{ "tblDccA2"
                                                                       , "tblProje"
                                                                       };

        #region sqlQuery
        public static string fktGetSqlQuery(
                Boolean addAufGwWhere = true
              , sqlQueryParameter param = null
              )
        {
            string sqlQueryStr = "";
            DataSet dt = fktGetTableDef();
            // Stays '*' only if the dataset lacks a Col table; otherwise the loop below rebuilds
            // it from an empty list.
            List<string> eleList = new List<string> { "*" };
            if (dt.Tables.Contains("Col"))
            {
                eleList = new List<string> { };
                for (int i = 0; i < dt.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dt.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skipping names already listed means a ColumnName added twice to Col would be
                    // selected once, at its first position.
                    if (!eleList.Contains(colName))
                    {
                        eleList.Add(colName);
                    }
                }
            }
            // For the eight Col rows this starts 'Select tblDccPj.ID_DccPj, tblDccPj.Proje_ID,
            // tblDccPj.DccA2_ID' and ends with tblDccPj.SynonEn.
            sqlQueryStr = "Select tblDccPj." + string.Join(", tblDccPj.", eleList);
            if (sqlQueryStr != null)
                sqlQueryStr = sqlQueryStr + "";
            sqlQueryStr += " from tblDccPj ";
            if (sqlQueryStr != null)
                sqlQueryStr = sqlQueryStr + "";

            return sqlQueryStr;
        }
        #endregion sqlQuery

        #region AlternateSqlQuery
        /// <summary>
        /// Duplicates fktGetSqlQuery step for step; keep the two in line when the selection
        /// changes.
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
            sqlQueryStr = "Select tblDccPj." + string.Join(", tblDccPj.", eleList);
            if (sqlQueryStr != null)
                sqlQueryStr = sqlQueryStr + "";
            sqlQueryStr += " from tblDccPj ";
            if (sqlQueryStr != null)
                sqlQueryStr = sqlQueryStr + "";

            return sqlQueryStr;
        }
        #endregion AlternateSqlQuery

        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static DataSet fktGetTableDef()
        {
            DataSet dt = new zClassDsEmptyTableDef();
            // The Tab row is added before any Col or Ref row reads its ID_Tables, so all of them
            // share the value it holds at that point.
            DataRow dr = dt.Tables["Tab"].NewRow();
            dr["TableName"] = "tblDccPj";
            dt.Tables["Tab"].Rows.Add(dr);

            // The key is the only Col row that sets isPK, PKname, AutoIncStart and AutoInc.
            DataRow drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_DccPj";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblDccPj";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            drCol["AutoIncStart"] = 17000000;
            drCol["AutoInc"] = 1;
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Proje_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            // DccA2_ID is VARCHAR of length 2, not INT, and its Ref row below points it at
            // tblDccA2.ID_DccA2.
            drCol["ColumnName"] = "DccA2_ID";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 2;
            drCol["isNullable"] = "False";
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Nummer";
            drCol["ColumnType"] = "TINYINT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            // TINYINT gets ColumnLength 0, as other fixed-size types in these definitions do,
            // while INT columns carry 10.
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            // The four text columns from here on are all VARCHAR 100 and nullable, unlike the key,
            // the foreign keys and Nummer.
            drCol["ColumnName"] = "BeschDe";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "True";
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "SynonDe";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "True";
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BeschEn";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "True";
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "SynonEn";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "True";
            dt.Tables["Col"].Rows.Add(drCol);

            // Each Ref row maps a local column to a referenced table and column under a constraint
            // name of the form FK_tblDccPj_ followed by the target table.
            DataRow drRef = dt.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDccPj_tblDccA2";
            drRef["ColumnName"] = "DccA2_ID";
            drRef["RefTableName"] = "tblDccA2";
            drRef["RefColumnName"] = "ID_DccA2";
            dt.Tables["Ref"].Rows.Add(drRef);

            drRef = dt.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDccPj_tblProje";
            drRef["ColumnName"] = "Proje_ID";
            drRef["RefTableName"] = "tblProje";
            drRef["RefColumnName"] = "ID_Proje";
            dt.Tables["Ref"].Rows.Add(drRef);

            return dt;
        }
    }
}
