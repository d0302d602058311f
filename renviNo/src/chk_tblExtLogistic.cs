/*
 * Describes tblExtLogistic, a key column and Tonnage, and builds a SELECT that joins it to
 * tblExtension and tblExtTyp. tblExtLogistic carries no AufGw_ID of its own, so the query takes
 * that value and IndexIntern from the joined tables. By default it filters on
 * tblExtension.AufGw_ID against the placeholder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Drawing.Text;

namespace renviNo
{
    public static class chk_tblExtLogistic
    {
        public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            String mySql = "";

            DataSet dsT = chk_tblExtLogistic.fktGetTableDef();

            List<string> liCol = new List<string>()   {  "*" };

            if (dsT.Tables.Contains("Col"))
            {
                liCol = new List<string>();

                for (int i = 0; i < dsT.Tables["Col"].Rows.Count; i++)
                {
                    String col = dsT.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    if (!liCol.Contains(col)) liCol.Add(col);
                }
            }

            mySql = "Select tblExtLogistic." + String.Join(", tblExtLogistic.", liCol);
            // The extra columns follow the generated list, so for this definition the select reads
            // "tblExtLogistic.ID_ExtLog, tblExtLogistic.Tonnage , tblExtTyp.IndexIntern,
            // tblExtension.AufGw_ID".
            mySql += " , tblExtTyp.IndexIntern, tblExtension.AufGw_ID";
            mySql += " from tblExtLogistic ";
            // Both are inner joins. A tblExtLogistic row appears only when some tblExtension row
            // points at it through ExtLog_ID and that row's ExtTyp_ID matches a tblExtTyp row. It
            // appears once per such tblExtension row.
            mySql += " join tblExtension on ID_ExtLog = tblExtension.ExtLog_ID " +
                     " join tblExtTyp on ID_ExtTyp = ExtTyp_ID ";

            // No space follows the placeholder, so any text appended later must begin with one.
            // Passing false drops the filter and returns matches for every AufGw_ID.
            if (addAufGwWhere) mySql += " where tblExtension.AufGw_ID = " + eeAufGwPlaceholder;




            return mySql;
        }

        public static String fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            String mySql = "";

            DataSet dsT = chk_tblExtLogistic.fktGetTableDef();



            List<string> liCol = new List<string>()   {  "*" };


            if (dsT.Tables.Contains("Col"))
            {
                liCol = new List<string>();

                for (int i = 0; i < dsT.Tables["Col"].Rows.Count; i++)
                {
                    String col = dsT.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    if (!liCol.Contains(col)) liCol.Add(col);
                }
            }

            mySql = "Select tblExtLogistic." + String.Join(", tblExtLogistic.", liCol);
            mySql += " , tblExtTyp.IndexIntern, tblExtension.AufGw_ID";
            mySql += " from tblExtLogistic ";
            // Same joins as in fktGetSqlQuery; both methods return identical text for this table.
            mySql += " join tblExtension on ID_ExtLog = tblExtension.ExtLog_ID " +
                     " join tblExtTyp on ID_ExtTyp = ExtTyp_ID ";

            if (addAufGwWhere) mySql += " where tblExtension.AufGw_ID = " + eeAufGwPlaceholder;
            return mySql;
        }


        public static List<String> eeListReferenceTables = new List<string>() { "" };
        public static String eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


        /// <summary>
        /// Builds a new DataSet on every call with one Tab row and two Col rows. No Ref rows are
        /// added, so the Ref table stays empty for this definition.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drT = ds.Tables["Tab"].NewRow();
            drT["TableName"] = "tblExtLogistic"; ds.Tables["Tab"].Rows.Add(drT);


            DataRow drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "ID_ExtLog"; drC["isPK"] = "TRUE";         drC["PKname"] = "PK_tblExtLogistic";            drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] =    10;         drC["isNullable"] = "FALSE";            drC["AutoIncStart"] = 1  ;    drC["AutoInc"] = 1;             ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "Tonnage";         drC["ColumnType"] = "FLOAT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] =    0;         drC["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drC);


            return ds;
        }


    }
}
