/*
 * Describes tblEventKategorie as a DataSet of one Tab row, three Col rows and one Ref row, and
 * builds a SELECT over those columns. Both query methods rebuild the definition on each call. By
 * default they end with a filter on AufGw_ID that uses the placeholder in eeAufGwPlaceholder, so
 * whoever runs the text must bind that parameter.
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
    public static class chk_tblEventKategorie
    {
        /// <summary>
        /// The select list comes from fktGetTableDef. When addAufGwWhere is set, an AufGw_ID filter
        /// using eeAufGwPlaceholder is added; param is ignored.
        /// </summary>
        public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            String mySql = "";

            DataSet dsT = chk_tblEventKategorie.fktGetTableDef();

            // Without a Col table the list stays as the star and the text becomes "Select
            // tblEventKategorie.* from tblEventKategorie " plus any filter.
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

            // The select part is "Select tblEventKategorie.ID_Kategorie, tblEventKategorie.AufGw_ID,
            // tblEventKategorie.Bezeichnung from tblEventKategorie ".
            mySql = "Select tblEventKategorie." + String.Join(", tblEventKategorie.", liCol);
            mySql = mySql ?? "";
            
            mySql += " from tblEventKategorie ";
            
            mySql = mySql ?? "";
            
            // With the default argument the text ends in " where tblEventKategorie.AufGw_ID =
            // @AufGwID ". Passing false leaves out the filter, so the query then returns rows for
            // every AufGw_ID.
            if (addAufGwWhere) mySql += " where tblEventKategorie.AufGw_ID = " + eeAufGwPlaceholder + " ";

            return mySql;
        }

        /// <summary>
        /// Produces the same query as fktGetSqlQuery; param is ignored.
        /// </summary>
        public static String fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            String mySql = "";

            DataSet dsT = chk_tblEventKategorie.fktGetTableDef();



            List<string> liCol = new List<string>()   {  "*" };


            // Same column collection as in fktGetSqlQuery: the Col rows replace the star and
            // repeated names are kept once.
            if (dsT.Tables.Contains("Col"))
            {
                liCol = new List<string>();

                for (int i = 0; i < dsT.Tables["Col"].Rows.Count; i++)
                {
                    String col = dsT.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    if (!liCol.Contains(col)) liCol.Add(col);
                }
            }

            mySql = "Select tblEventKategorie." + String.Join(", tblEventKategorie.", liCol);
            mySql = mySql ?? "";
            
            mySql += " from tblEventKategorie ";
            
            mySql = mySql ?? "";
            
            if (addAufGwWhere) mySql += " where tblEventKategorie.AufGw_ID = " + eeAufGwPlaceholder + " ";
            return mySql;
        }


        public static List<String> eeListReferenceTables = new List<string>() { "tblAuftrGwerk" };
        /// <summary>
        /// The placeholder is read each time a query is built, so changing this static value
        /// changes the name that every later query expects the caller to bind.
        /// </summary>
        public static String eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


        /// <summary>
        /// Returns a new DataSet per call; the Col and Ref rows all copy ID_Tables from the Tab row
        /// added just before them.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drT = ds.Tables["Tab"].NewRow();
            drT["TableName"] = "tblEventKategorie"; ds.Tables["Tab"].Rows.Add(drT);



            DataRow drC = ds.Tables["Col"].NewRow();
            // ID_Kategorie alone carries isPK, so the key is a single column.
            drC["ColumnName"] = "ID_Kategorie"; drC["isPK"] = "TRUE";         drC["PKname"] = "PK_tblEventKategorie";            drC["ColumnType"] = "UNIQUEIDENTIFIER";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 0;         drC["isNullable"] = "FALSE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "AufGw_ID";         drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "FALSE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "Bezeichnung";         drC["ColumnType"] = "VARCHAR";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = -1;         drC["isNullable"] = "FALSE"; ds.Tables["Col"].Rows.Add(drC);

            DataRow drR = ds.Tables["Ref"].NewRow();
            // This is the only foreign key: AufGw_ID, the column the optional filter tests, points
            // at tblAuftrGwerk.ID_AufGw. That is why eeListReferenceTables holds just
            // tblAuftrGwerk.
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK_tblAuftrGwerk_tblEventKategorie";         drR["ColumnName"] = "AufGw_ID";         drR["RefTableName"] = "tblAuftrGwerk";        drR["RefColumnName"] = "ID_AufGw"; ds.Tables["Ref"].Rows.Add(drR);


            return ds;
        }


    }
}
