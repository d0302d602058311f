/*
 * Describes tblExtension, which links an extension type, an AufGw_ID and a tblExtLogistic row, and
 * builds a SELECT over its columns plus tblExtTyp.IndexIntern. Both query methods rebuild the
 * definition on each call and use a left outer join, so rows still appear without a matching type.
 * By default they filter on AufGw_ID against the placeholder, which the caller must bind.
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
    public static class chk_tblExtension
    {
        public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            String mySql = "";

            DataSet dsT = chk_tblExtension.fktGetTableDef();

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

            mySql = "Select tblExtension." + String.Join(", tblExtension.", liCol);
            // IndexIntern is the only column taken from the joined table. With the four Col rows
            // the select reads "Select tblExtension.ID_Extension, tblExtension.ExtTyp_ID,
            // tblExtension.AufGw_ID, tblExtension.ExtLog_ID , tblExtTyp.IndexIntern ".
            mySql += " , tblExtTyp.IndexIntern ";
            mySql += " from tblExtension ";
            // The left outer join keeps every tblExtension row. When ExtTyp_ID is null or has no
            // match in tblExtTyp, IndexIntern comes back as null instead of the row being dropped.
            mySql += " left outer join tblExtTyp on ID_ExtTyp = ExtTyp_ID ";
            // AufGw_ID is nullable here, and a row with a null AufGw_ID never satisfies this
            // equality, so such rows drop out whenever the filter is on. No space follows the
            // placeholder.
            if (addAufGwWhere) mySql += " where AufGw_ID = " + eeAufGwPlaceholder;


            return mySql;
        }

        public static String fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            String mySql = "";

            DataSet dsT = chk_tblExtension.fktGetTableDef();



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

            mySql = "Select tblExtension." + String.Join(", tblExtension.", liCol);
            mySql += " , tblExtTyp.IndexIntern ";
            mySql += " from tblExtension ";
            // Same join and filter as fktGetSqlQuery, so both methods return identical text for
            // this table.
            mySql += " left outer join tblExtTyp on ID_ExtTyp = ExtTyp_ID ";
            if (addAufGwWhere) mySql += " where AufGw_ID = " + eeAufGwPlaceholder;

            return mySql;
        }


        /// <summary>
        /// The three entries match the three Ref rows in fktGetTableDef, in the same order.
        /// </summary>
        public static List<String> eeListReferenceTables = new List<string>() { "tblExtLogistic", "tblExtTyp", "tblAuftrGwerk" };
        public static String eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


        /// <summary>
        /// Builds a new DataSet on every call with one Tab row, four Col rows and three Ref rows,
        /// each tied to the Tab row through its ID_Tables value.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drT = ds.Tables["Tab"].NewRow();
            drT["TableName"] = "tblExtension"; ds.Tables["Tab"].Rows.Add(drT);



            DataRow drC = ds.Tables["Col"].NewRow();
            // ID_Extension is the single key column and the only one with AutoIncStart and AutoInc
            // set; the other three columns are all nullable.
            drC["ColumnName"] = "ID_Extension"; drC["isPK"] = "TRUE";         drC["PKname"] = "PK_tblExtension";            drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "FALSE";            drC["AutoIncStart"] = 1  ;    drC["AutoInc"] = 1;             ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "ExtTyp_ID";         drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "AufGw_ID";         drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "ExtLog_ID";         drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drC);

            DataRow drR = ds.Tables["Ref"].NewRow();
            // Each nullable column is a foreign key: ExtLog_ID, ExtTyp_ID and AufGw_ID point at
            // the keys of tblExtLogistic, tblExtTyp and tblAuftrGwerk respectively.
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK_tblExtLogistic_tblExtension";         drR["ColumnName"] = "ExtLog_ID";         drR["RefTableName"] = "tblExtLogistic";        drR["RefColumnName"] = "ID_ExtLog"; ds.Tables["Ref"].Rows.Add(drR);
            drR = ds.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK_tblExtTyp_tblExtension";         drR["ColumnName"] = "ExtTyp_ID";         drR["RefTableName"] = "tblExtTyp";        drR["RefColumnName"] = "ID_ExtTyp"; ds.Tables["Ref"].Rows.Add(drR);
            drR = ds.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK_tblAuftrGwerk_tblExtension";         drR["ColumnName"] = "AufGw_ID";         drR["RefTableName"] = "tblAuftrGwerk";        drR["RefColumnName"] = "ID_AufGw"; ds.Tables["Ref"].Rows.Add(drR);


            return ds;
        }


    }
}
