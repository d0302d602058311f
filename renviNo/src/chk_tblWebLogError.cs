/*
 * Describes the tblWebLogError table and builds a SELECT statement over its columns.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, six Col rows and one Ref row.
 * Both query methods call it and join the column names. The database generates the key ID_WeErr
 * and, when an insert omits Zeit, fills it from the server clock. Fehler and Prozedur are required
 * texts, while Kategorie and the link Perso_ID to tblPerso are optional.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
   public static class chk_tblWebLogError
   {
      /// <summary>
      /// Gives "Select tblWebLogError.ID_WeErr, tblWebLogError.Perso_ID, tblWebLogError.Kategorie,
      /// tblWebLogError.Zeit, tblWebLogError.Fehler, tblWebLogError.Prozedur from tblWebLogError ",
      /// with the columns in the order of the Col rows.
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
               // A name already present is skipped, so the order follows each column's first
               // appearance in the definition.
               if(!listSelectColumns.Contains(sSelCol)) listSelectColumns.Add(sSelCol);
            }
         }
         sqlQuery = "Select tblWebLogError." + string.Join(", tblWebLogError.", listSelectColumns);

         sqlQuery = sqlQuery ?? "";
         sqlQuery = sqlQuery + " from tblWebLogError ";


         sqlQuery = sqlQuery ?? "";

         return sqlQuery;
      }
      ///<summary>
      ///Verwendet zu Spaltenalternativname 
      /// </summary> 
      public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
      {
         // Uses the same construction as fktGetSqlQuery and returns the same string.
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
         sqlQuery = "Select tblWebLogError." + string.Join(", tblWebLogError.", listSelectColumns);

         sqlQuery = sqlQuery ?? "";
         sqlQuery = sqlQuery + " from tblWebLogError ";


         sqlQuery = sqlQuery ?? "";

         return sqlQuery;
      }
      public static DataSet fktGetTableDef()
      {
         DataSet elDsTableDefinition = new zClassDsEmptyTableDef();

         // The Tab row goes in first so that its ID_Tables value can be copied into the Tables_ID
         // of every Col and Ref row.
         DataRow elDrTable = elDsTableDefinition.Tables["Tab"].NewRow();
         elDrTable["TableName"] = "tblWebLogError";
         elDsTableDefinition.Tables["Tab"].Rows.Add(elDrTable);

         DataRow elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "ID_WeErr";
         elDrColumn["isPK"] = "True";
         elDrColumn["PKname"] = "PK_tblWebLogError";
         elDrColumn["ColumnType"] = "INT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 10;
         elDrColumn["isNullable"] = "False";
         // The database generates ID_WeErr from 290000000 upward in steps of 1, so the first two
         // rows get 290000000 and 290000001.
         elDrColumn["AutoIncStart"] = 290000000;
         elDrColumn["AutoInc"] = 1;
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Perso_ID";
         elDrColumn["ColumnType"] = "INT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 10;
         elDrColumn["isNullable"] = "True";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Kategorie";
         elDrColumn["ColumnType"] = "VARCHAR";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         // Kategorie is capped at 10 characters, much shorter than the other text columns here.
         elDrColumn["ColumnLength"] = 10;
         elDrColumn["isNullable"] = "True";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Zeit";
         elDrColumn["ColumnType"] = "DATETIME";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 0;
         elDrColumn["isNullable"] = "False";
         // "(getdate())" makes SQL Server fill Zeit with the current server date and time when an
         // insert leaves it out.
         elDrColumn["DefaultValue"] = "(getdate())";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Fehler";
         elDrColumn["ColumnType"] = "VARCHAR";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         // Fehler allows up to 500 characters and Prozedur below allows 100. Both are not
         // nullable, so every insert must supply them.
         elDrColumn["ColumnLength"] = 500;
         elDrColumn["isNullable"] = "False";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Prozedur";
         elDrColumn["ColumnType"] = "VARCHAR";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 100;
         elDrColumn["isNullable"] = "False";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         // The single Ref row links Perso_ID to tblPerso.ID_Perso. Since Perso_ID is nullable, a
         // row may be stored without a person.
         DataRow elDrReferenz = elDsTableDefinition.Tables["Ref"].NewRow();

         elDrReferenz["Tables_ID"] = elDrTable["ID_Tables"];
         elDrReferenz["ConstraintName"] = "FK_tblWebLogError_tblPerso";
         elDrReferenz["ColumnName"] = "Perso_ID";
         elDrReferenz["RefTableName"] = "tblPerso";
         elDrReferenz["RefColumnName"] = "ID_Perso";
         elDsTableDefinition.Tables["Ref"].Rows.Add(elDrReferenz);

         return elDsTableDefinition;
      }
      /// <summary>
      /// Holds the one table named by the Ref row above.
      /// </summary>
      public static List<string> eeListReferenceTables = new List<string>{
         "tblPerso"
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
