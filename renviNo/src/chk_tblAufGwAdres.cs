/*
 * Describes the tblAufGwAdres table in memory and turns that description into a SELECT statement.
 * fktGetTableDef fills a fresh DataSet with one Tab row, three Col rows and two Ref rows. Each Col
 * and Ref row carries the Tab row's ID_Tables value. Both query methods call fktGetTableDef and
 * list the Col rows' column names, each prefixed with the table name. The public static fields
 * hold per-table settings that any caller can read or replace, and a replacement is seen by every
 * caller in the process.
 */
using System; 
using System.Data;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using System.Net.Mail;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblAufGwAdres
    {
        /// <summary>
        /// Rebuilds the definition on each call and, from the three Col rows, returns "Select
        /// tblAufGwAdres.ID_AgAdres, tblAufGwAdres.AufGw_ID, tblAufGwAdres.Adres_ID from
        /// tblAufGwAdres ", with a trailing space.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            DataSet dsT = fktGetTableDef();
            List<string> cols = new List<string>() { "*" };
            if (dsT.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int iRow = 0; iRow < dsT.Tables["Col"].Rows.Count; iRow++)
                {
                    string strCol = dsT.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    // A name already in the list is skipped, so a column defined twice is selected
                    // once, at its first position.
                    if (cols.Contains(strCol) == false) cols.Add(strCol);
                }
            }
            // String.Join only puts the prefix between names, so the first prefix comes from the
            // literal; the "*" fallback would give "tblAufGwAdres.*".
            strSql = "Select " + "tblAufGwAdres." + String.Join(", tblAufGwAdres.", cols);
            strSql = strSql ?? "";
            strSql += " from tblAufGwAdres ";
            strSql = strSql ?? "";
            return strSql;
        }

        /// <summary>
        /// Produces the same string as fktGetSqlQuery for this table.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            DataSet dsT = fktGetTableDef();
            List<string> cols = new List<string>() { "*" };
            if (dsT.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int iRow = 0; iRow < dsT.Tables["Col"].Rows.Count; iRow++)
                {
                    string strCol = dsT.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (cols.Contains(strCol) == false) cols.Add(strCol);
                }
            }
            strSql = "Select " + "tblAufGwAdres." + String.Join(", tblAufGwAdres.", cols);
            strSql = strSql ?? "";
            strSql += " from tblAufGwAdres ";
            strSql = strSql ?? "";
            return strSql;
        }

        /// <summary>
        /// Returns a new DataSet each time, so a caller may change it without affecting later
        /// calls.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsDef = new zClassDsEmptyTableDef();
            DataRow drNew = dsDef.Tables["Tab"].NewRow();
            drNew["TableName"] = "tblAufGwAdres";
            dsDef.Tables["Tab"].Rows.Add(drNew);
            DataRow drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_AgAdres";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // The key column records an identity start of 349000000 with step 1, and it is the
            // only Col row marked as primary key.
            drCol["AutoIncStart"] = 349000000;
            drCol["AutoInc"] = 1;
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblAufGwAdres";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Adres_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsDef.Tables["Col"].Rows.Add(drCol);



            DataRow drRef = dsDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAdres_tblAufGwAdres";
            drRef["ColumnName"] = "Adres_ID";
            drRef["RefTableName"] = "tblAdres";
            drRef["RefColumnName"] = "ID_Adres";
            dsDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftrGwerk_tblAufGwAdres";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dsDef.Tables["Ref"].Rows.Add(drRef);

            return dsDef;
        }

        /// <summary>
        /// Typed in by hand rather than read from the Ref rows below; it names each referenced
        /// table once, so adding a Ref row means editing this list too.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAdres", "tblAuftrGwerk" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


    }

}
