/*
 * Describes tblEventPNHir, a table of Event_ID and PnHir_ID pairs keyed on both columns, and
 * builds a SELECT over them. Both query methods rebuild the definition on each call, qualify the
 * two columns with the table name and add no filter, so the text reads every pair.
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
    public static class chk_tblEventPNHir
    {
        public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            String mySql = "";

            DataSet dsT = chk_tblEventPNHir.fktGetTableDef();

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

            // With the two Col rows this gives "Select tblEventPNHir.Event_ID,
            // tblEventPNHir.PnHir_ID from tblEventPNHir ". Without a Col table it would be "Select
            // tblEventPNHir.* from tblEventPNHir ".
            mySql = "Select tblEventPNHir." + String.Join(", tblEventPNHir.", liCol);
            mySql = mySql ?? "";
            
            mySql += " from tblEventPNHir ";
            
            mySql = mySql ?? "";
            


            return mySql;
        }

        /// <summary>
        /// Follows the same steps as fktGetSqlQuery and returns the same text for this table.
        /// </summary>
        public static String fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            String mySql = "";

            DataSet dsT = chk_tblEventPNHir.fktGetTableDef();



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

            mySql = "Select tblEventPNHir." + String.Join(", tblEventPNHir.", liCol);
            mySql = mySql ?? "";
            
            mySql += " from tblEventPNHir ";
            
            mySql = mySql ?? "";
            return mySql;
        }


        /// <summary>
        /// Lists the two tables the Ref rows in fktGetTableDef point at: tblEvent for Event_ID and
        /// tblPNHir for PnHir_ID.
        /// </summary>
        public static List<String> eeListReferenceTables = new List<string>() { "tblEvent", "tblPNHir" };
        public static String eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


        /// <summary>
        /// Builds a new DataSet on every call with one Tab row, two Col rows and two Ref rows, each
        /// linked to the Tab row through its ID_Tables value.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drT = ds.Tables["Tab"].NewRow();
            drT["TableName"] = "tblEventPNHir"; ds.Tables["Tab"].Rows.Add(drT);



            DataRow drC = ds.Tables["Col"].NewRow();
            // Both Col rows set isPK with the same PKname, so the key spans the pair. A given
            // Event_ID can appear with several PnHir_ID values, and the reverse, but each pair
            // only once.
            drC["ColumnName"] = "Event_ID"; drC["isPK"] = "TRUE";         drC["PKname"] = "PK_tblEventPNHir_tblEvent";            drC["ColumnType"] = "UNIQUEIDENTIFIER";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 0;         drC["isNullable"] = "FALSE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "PnHir_ID"; drC["isPK"] = "TRUE";         drC["PKname"] = "PK_tblEventPNHir_tblEvent";            drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "FALSE"; ds.Tables["Col"].Rows.Add(drC);

            DataRow drR = ds.Tables["Ref"].NewRow();
            // Each key column is also a foreign key, so every pair must name an existing row in
            // tblEvent and in tblPNHir.
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK_tblEventPNHir_tblEvent";         drR["ColumnName"] = "Event_ID";         drR["RefTableName"] = "tblEvent";        drR["RefColumnName"] = "ID_Event"; ds.Tables["Ref"].Rows.Add(drR);
            drR = ds.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK_tblEventPNHir_tblPNHir";         drR["ColumnName"] = "PnHir_ID";         drR["RefTableName"] = "tblPNHir";        drR["RefColumnName"] = "ID_PNHir"; ds.Tables["Ref"].Rows.Add(drR);


            return ds;
        }


    }
}
