/*
 * Describes the tblWebFeldrCyribex table as data and turns that description into a SELECT
 * statement. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, six Col rows and
 * three Ref rows. Both query methods call it on every use and read back only the ColumnName values
 * of the Col rows. The key is made of Perso_ID, UIKat_ID, Feld and AufGw_ID, so each row is one
 * Feld setting per person, UI category and AufGw. The static fields at the end hold the referenced
 * table names and other per-table values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
   /// <summary>
   /// Describes table tblWebFeldrCyribex: field order per person, UI category and AufGw, with an active
   /// flag.
   /// </summary>
   public static class chk_tblWebFeldrCyribex
   {
      /// <summary>
      /// Builds the select list from the Col rows of fktGetTableDef, so a change there changes this
      /// text. Here it yields "Select tblWebFeldrCyribex.Perso_ID, tblWebFeldrCyribex.UIKat_ID,
      /// tblWebFeldrCyribex.Feld, tblWebFeldrCyribex.OrdinalNr, tblWebFeldrCyribex.Aktiv,
      /// tblWebFeldrCyribex.AufGw_ID from tblWebFeldrCyribex ".
      /// </summary>
      public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
      {
         string sqlQuery = "";
         DataSet eTableDefinition = fktGetTableDef();
         // The "*" is kept only when the definition has no Col table.
         List<string> listSelectColumns = new List<string> { "*" };

         if(eTableDefinition.Tables.Contains("Col"))
         {
            listSelectColumns = new List<string>();
            for(int i = 0; i < eTableDefinition.Tables["Col"].Rows.Count; i++)
            {
               string sSelCol = eTableDefinition.Tables["Col"].Rows[i]["ColumnName"].ToString();
               // A name already in the list is skipped, so each column appears once, at its first
               // position.
               if(!listSelectColumns.Contains(sSelCol)) listSelectColumns.Add(sSelCol);
            }
         }
         // The literal qualifies the first name and the Join separator qualifies every later one.
         // An empty Col table would leave just "Select tblWebFeldrCyribex.".
         sqlQuery = "Select tblWebFeldrCyribex." + string.Join(", tblWebFeldrCyribex.", listSelectColumns);

         sqlQuery = sqlQuery ?? "";
         // The leading space ends the column list, and the trailing space stays in the returned
         // text.
         sqlQuery = sqlQuery + " from tblWebFeldrCyribex ";


         sqlQuery = sqlQuery ?? "";

         return sqlQuery;
      }
      ///<summary>
      ///Verwendet zu Spaltenalternativname 
      /// </summary> 
      public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
      {
         // Repeats fktGetSqlQuery step for step and returns the same string. An edit to one of the
         // two must be copied to the other for them to stay equal.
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
         sqlQuery = "Select tblWebFeldrCyribex." + string.Join(", tblWebFeldrCyribex.", listSelectColumns);

         sqlQuery = sqlQuery ?? "";
         sqlQuery = sqlQuery + " from tblWebFeldrCyribex ";


         sqlQuery = sqlQuery ?? "";

         return sqlQuery;
      }
      public static DataSet fktGetTableDef()
      {
         DataSet elDsTableDefinition = new zClassDsEmptyTableDef();

         // The Tab row is added first, and every Col and Ref row then copies its ID_Tables value
         // into Tables_ID.
         DataRow elDrTable = elDsTableDefinition.Tables["Tab"].NewRow();
         elDrTable["TableName"] = "tblWebFeldrCyribex";
         elDsTableDefinition.Tables["Tab"].Rows.Add(elDrTable);

         DataRow elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Perso_ID";
         // Flags such as isPK and isNullable are written as the strings "True" and "False".
         elDrColumn["isPK"] = "True";
         elDrColumn["PKname"] = "PK_tblWebFeldrCyribex";
         elDrColumn["ColumnType"] = "INT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 10;
         elDrColumn["isNullable"] = "False";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "UIKat_ID";
         // Perso_ID, UIKat_ID, Feld and AufGw_ID share the key name PK_tblWebFeldrCyribex and so
         // form one composite key. OrdinalNr and Aktiv are outside it, so two rows cannot differ
         // in those alone.
         elDrColumn["isPK"] = "True";
         elDrColumn["PKname"] = "PK_tblWebFeldrCyribex";
         elDrColumn["ColumnType"] = "INT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 10;
         elDrColumn["isNullable"] = "False";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Feld";
         elDrColumn["isPK"] = "True";
         elDrColumn["PKname"] = "PK_tblWebFeldrCyribex";
         elDrColumn["ColumnType"] = "VARCHAR";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 50;
         elDrColumn["isNullable"] = "False";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "OrdinalNr";
         elDrColumn["ColumnType"] = "TINYINT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 0;
         // OrdinalNr is the only column of this table that may be null.
         elDrColumn["isNullable"] = "True";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Aktiv";
         elDrColumn["ColumnType"] = "BIT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 0;
         elDrColumn["isNullable"] = "False";
         // "((1))" is the default in SQL Server's expression form, so an insert that leaves Aktiv
         // out stores 1.
         elDrColumn["DefaultValue"] = "((1))";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "AufGw_ID";
         elDrColumn["isPK"] = "True";
         elDrColumn["PKname"] = "PK_tblWebFeldrCyribex";
         elDrColumn["ColumnType"] = "INT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 10;
         elDrColumn["isNullable"] = "False";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         // Each Ref row describes one foreign key from ColumnName to RefTableName.RefColumnName.
         // The three here match eeListReferenceTables in the same order.
         DataRow elDrReferenz = elDsTableDefinition.Tables["Ref"].NewRow();

         elDrReferenz["Tables_ID"] = elDrTable["ID_Tables"];
         elDrReferenz["ConstraintName"] = "FK_tblWebFeldrCyribex_tblWebUIKat";
         elDrReferenz["ColumnName"] = "UIKat_ID";
         elDrReferenz["RefTableName"] = "tblWebUIKat";
         elDrReferenz["RefColumnName"] = "ID_UIKat";
         elDsTableDefinition.Tables["Ref"].Rows.Add(elDrReferenz);
         elDrReferenz = elDsTableDefinition.Tables["Ref"].NewRow();

         elDrReferenz["Tables_ID"] = elDrTable["ID_Tables"];
         elDrReferenz["ConstraintName"] = "FK_tblWebFeldrCyribex_tblPerso";
         elDrReferenz["ColumnName"] = "Perso_ID";
         elDrReferenz["RefTableName"] = "tblPerso";
         elDrReferenz["RefColumnName"] = "ID_Perso";
         elDsTableDefinition.Tables["Ref"].Rows.Add(elDrReferenz);
         elDrReferenz = elDsTableDefinition.Tables["Ref"].NewRow();

         elDrReferenz["Tables_ID"] = elDrTable["ID_Tables"];
         elDrReferenz["ConstraintName"] = "FK_tblWebFeldrCyribex_tblAuftrGwerk";
         elDrReferenz["ColumnName"] = "AufGw_ID";
         elDrReferenz["RefTableName"] = "tblAuftrGwerk";
         elDrReferenz["RefColumnName"] = "ID_AufGw";
         elDsTableDefinition.Tables["Ref"].Rows.Add(elDrReferenz);

         return elDsTableDefinition;
      }
      /// <summary>
      /// This list is written by hand rather than read from the Ref rows, so the two lists change
      /// independently.
      /// </summary>
      public static List<string> eeListReferenceTables = new List<string>{
         "tblWebUIKat","tblPerso","tblAuftrGwerk"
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
