/*
 * Describes the tblWebFeldrVorse table and builds a SELECT statement over its columns.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, nine Col rows and two Ref
 * rows. Both query methods call it and join the column names into the select list. The single key
 * ID_WFeld is generated by the database. UIKat_ID and AufGw_ID link to tblWebUIKat and
 * tblAuftrGwerk, and either may be null. Spalte, OrdinalNr and Aktiv must be set, and Aktiv
 * defaults to 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
   public static class chk_tblWebFeldrVorse
   {
      /// <summary>
      /// Gives "Select tblWebFeldrVorse.ID_WFeld, tblWebFeldrVorse.UIKat_ID,
      /// tblWebFeldrVorse.Maske, tblWebFeldrVorse.Art, tblWebFeldrVorse.ProcBez,
      /// tblWebFeldrVorse.Spalte, tblWebFeldrVorse.OrdinalNr, tblWebFeldrVorse.Aktiv,
      /// tblWebFeldrVorse.AufGw_ID from tblWebFeldrVorse ", with all nine columns in definition
      /// order.
      /// </summary>
      public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
      {
         string sqlQuery = "";
         DataSet eTableDefinition = fktGetTableDef();
         List<string> listSelectColumns = new List<string> { "*" };

         // The list falls back to "*" only when the definition lacks a Col table. fktGetTableDef
         // writes to Tables["Col"] before it returns, so the explicit list is what comes back
         // here.
         if(eTableDefinition.Tables.Contains("Col"))
         {
            listSelectColumns = new List<string>();
            for(int i = 0; i < eTableDefinition.Tables["Col"].Rows.Count; i++)
            {
               string sSelCol = eTableDefinition.Tables["Col"].Rows[i]["ColumnName"].ToString();
               if(!listSelectColumns.Contains(sSelCol)) listSelectColumns.Add(sSelCol);
            }
         }
         sqlQuery = "Select tblWebFeldrVorse." + string.Join(", tblWebFeldrVorse.", listSelectColumns);

         sqlQuery = sqlQuery ?? "";
         // The space before from ends the last column name, and the trailing space is kept in the
         // returned text.
         sqlQuery = sqlQuery + " from tblWebFeldrVorse ";


         sqlQuery = sqlQuery ?? "";

         return sqlQuery;
      }
      ///<summary>
      ///Verwendet zu Spaltenalternativname 
      /// </summary> 
      public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
      {
         // Builds its text the same way as fktGetSqlQuery, so both return the identical string for
         // this table.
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
         sqlQuery = "Select tblWebFeldrVorse." + string.Join(", tblWebFeldrVorse.", listSelectColumns);

         sqlQuery = sqlQuery ?? "";
         sqlQuery = sqlQuery + " from tblWebFeldrVorse ";


         sqlQuery = sqlQuery ?? "";

         return sqlQuery;
      }
      public static DataSet fktGetTableDef()
      {
         // Each call rebuilds the DataSet from the values below. The description therefore stays
         // the same between calls, but it is rebuilt every time a query is requested.
         DataSet elDsTableDefinition = new zClassDsEmptyTableDef();

         DataRow elDrTable = elDsTableDefinition.Tables["Tab"].NewRow();
         elDrTable["TableName"] = "tblWebFeldrVorse";
         elDsTableDefinition.Tables["Tab"].Rows.Add(elDrTable);

         DataRow elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "ID_WFeld";
         elDrColumn["isPK"] = "True";
         elDrColumn["PKname"] = "PK_tblWebFeldrVorse";
         elDrColumn["ColumnType"] = "INT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 10;
         elDrColumn["isNullable"] = "False";
         // The database generates ID_WFeld starting at 160000000 and rising by 1 for each insert.
         elDrColumn["AutoIncStart"] = 160000000;
         elDrColumn["AutoInc"] = 1;
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "UIKat_ID";
         elDrColumn["ColumnType"] = "INT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 10;
         // UIKat_ID may be null here, unlike in tblWebFeldrSecur and tblWebFeldrCyribex.
         elDrColumn["isNullable"] = "True";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Maske";
         elDrColumn["ColumnType"] = "VARCHAR";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 50;
         elDrColumn["isNullable"] = "True";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         // Maske, Art and ProcBez are optional texts of at most 50 characters each.
         elDrColumn["ColumnName"] = "Art";
         elDrColumn["ColumnType"] = "VARCHAR";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 50;
         elDrColumn["isNullable"] = "True";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "ProcBez";
         elDrColumn["ColumnType"] = "VARCHAR";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 50;
         elDrColumn["isNullable"] = "True";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Spalte";
         elDrColumn["ColumnType"] = "VARCHAR";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 50;
         // Spalte is the one required text column of this table.
         elDrColumn["isNullable"] = "False";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "OrdinalNr";
         elDrColumn["ColumnType"] = "TINYINT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 0;
         // OrdinalNr is required here, unlike in tblWebFeldrCyribex, and TINYINT limits it to 0 to
         // 255.
         elDrColumn["isNullable"] = "False";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Aktiv";
         elDrColumn["ColumnType"] = "BIT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 0;
         elDrColumn["isNullable"] = "False";
         // An insert that omits Aktiv stores 1, since the default is given in SQL Server's "((1))"
         // expression form.
         elDrColumn["DefaultValue"] = "((1))";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "AufGw_ID";
         elDrColumn["ColumnType"] = "INT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 10;
         // A null AufGw_ID is allowed, and SQL Server skips the foreign key check for null values.
         elDrColumn["isNullable"] = "True";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         // The two Ref rows below match the two names in eeListReferenceTables, in the same order.
         DataRow elDrReferenz = elDsTableDefinition.Tables["Ref"].NewRow();

         elDrReferenz["Tables_ID"] = elDrTable["ID_Tables"];
         elDrReferenz["ConstraintName"] = "FK_tblWebFeldrVorse_tblWebUIKat";
         elDrReferenz["ColumnName"] = "UIKat_ID";
         elDrReferenz["RefTableName"] = "tblWebUIKat";
         elDrReferenz["RefColumnName"] = "ID_UIKat";
         elDsTableDefinition.Tables["Ref"].Rows.Add(elDrReferenz);
         elDrReferenz = elDsTableDefinition.Tables["Ref"].NewRow();

         elDrReferenz["Tables_ID"] = elDrTable["ID_Tables"];
         elDrReferenz["ConstraintName"] = "FK_tblWebFeldrVorse_tblAuftrGwerk";
         elDrReferenz["ColumnName"] = "AufGw_ID";
         elDrReferenz["RefTableName"] = "tblAuftrGwerk";
         elDrReferenz["RefColumnName"] = "ID_AufGw";
         elDsTableDefinition.Tables["Ref"].Rows.Add(elDrReferenz);

         return elDsTableDefinition;
      }
      /// <summary>
      /// Lists only the tables named by the Ref rows; each name here appears as a RefTableName
      /// above.
      /// </summary>
      public static List<string> eeListReferenceTables = new List<string>{
         "tblWebUIKat","tblAuftrGwerk"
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
