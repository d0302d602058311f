/*
 * Describes the tblWebFeldrNoVis table and builds a SELECT statement over its columns.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, three Col rows and no Ref
 * rows. Both query methods call it and join the ColumnName values. ID_WFNoV is the only key
 * column, and the database generates it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
   public static class chk_tblWebFeldrNoVis
   {
      /// <summary>
      /// For this table the result is "Select tblWebFeldrNoVis.ID_WFNoV, tblWebFeldrNoVis.Maske,
      /// tblWebFeldrNoVis.Feld from tblWebFeldrNoVis ", with the columns in the order
      /// fktGetTableDef adds them.
      /// </summary>
      public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
      {
         string sqlQuery = "";
         DataSet eTableDefinition = fktGetTableDef();
         List<string> listSelectColumns = new List<string> { "*" };

         if(eTableDefinition.Tables.Contains("Col"))
         {
            listSelectColumns = new List<string>();
            for(int i = 0; i < eTableDefinition.Tables["Col"].Rows.Count; i++)
            {
               string sSelCol = eTableDefinition.Tables["Col"].Rows[i]["ColumnName"].ToString();
               // Duplicate names are dropped, so a column repeated in the definition is selected
               // only once.
               if(!listSelectColumns.Contains(sSelCol)) listSelectColumns.Add(sSelCol);
            }
         }
         sqlQuery = "Select tblWebFeldrNoVis." + string.Join(", tblWebFeldrNoVis.", listSelectColumns);

         sqlQuery = sqlQuery ?? "";
         sqlQuery = sqlQuery + " from tblWebFeldrNoVis ";


         sqlQuery = sqlQuery ?? "";

         return sqlQuery;
      }
      ///<summary>
      ///Verwendet zu Spaltenalternativname 
      /// </summary> 
      public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
      {
         // Returns exactly what fktGetSqlQuery returns for this table.
         string sqlQuery = "";
         DataSet eTableDefinition = fktGetTableDef();
         List<string> listSelectColumns = new List<string> { "*" };

         if(eTableDefinition.Tables.Contains("Col"))
         {
            listSelectColumns = new List<string>();
            for(int i = 0; i < eTableDefinition.Tables["Col"].Rows.Count; i++)
            {
               string sSelCol = eTableDefinition.Tables["Col"].Rows[i]["ColumnName"].ToString();
               if(!listSelectColumns.Contains(sSelCol)) listSelectColumns.Add(sSelCol);
            }
         }
         sqlQuery = "Select tblWebFeldrNoVis." + string.Join(", tblWebFeldrNoVis.", listSelectColumns);

         sqlQuery = sqlQuery ?? "";
         sqlQuery = sqlQuery + " from tblWebFeldrNoVis ";


         sqlQuery = sqlQuery ?? "";

         return sqlQuery;
      }
      public static DataSet fktGetTableDef()
      {
         // A fresh DataSet is built on every call, so changes a caller makes to it do not reach
         // the next call.
         DataSet elDsTableDefinition = new zClassDsEmptyTableDef();

         DataRow elDrTable = elDsTableDefinition.Tables["Tab"].NewRow();
         elDrTable["TableName"] = "tblWebFeldrNoVis";
         elDsTableDefinition.Tables["Tab"].Rows.Add(elDrTable);

         DataRow elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "ID_WFNoV";
         elDrColumn["isPK"] = "True";
         elDrColumn["PKname"] = "PK_tblWebFeldrNoVis";
         elDrColumn["ColumnType"] = "INT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 10;
         elDrColumn["isNullable"] = "False";
         // The database generates ID_WFNoV starting at 1 and stepping by 1, so the first rows get
         // 1, 2 and 3.
         elDrColumn["AutoIncStart"] = 1;
         elDrColumn["AutoInc"] = 1;
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Maske";
         elDrColumn["ColumnType"] = "VARCHAR";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 50;
         // Maske may be null while Feld must be set; both hold at most 50 characters.
         elDrColumn["isNullable"] = "True";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Feld";
         elDrColumn["ColumnType"] = "VARCHAR";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 50;
         elDrColumn["isNullable"] = "False";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         return elDsTableDefinition;
      }
      /// <summary>
      /// fktGetTableDef adds no Ref rows here, yet this list holds one empty-string entry, so its
      /// Count is 1 rather than 0.
      /// </summary>
      public static List<string> eeListReferenceTables = new List<string>{
         ""
      };
      public static string eeAufGwPlaceholder = "@AufGwID";
      ///<summary>
      ///Verwendet für Spaltennachname im UI
      /// Hier v1
      /// </summary> 
      public static string eeTableNameUserDescription = null;
      ///<summary>
      ///Verwendet für Spalten im CYRIBEX
      /// Hier v1
      /// </summary> 
      public static string eeColumnDefinition = null;
   }
}
