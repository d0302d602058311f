/*
 * Describes the tblWebFeldrSecur table and builds a SELECT statement from that description.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, seven Col rows and four Ref
 * rows. Both query methods call it and use only the column names. The key is the single generated
 * column ID_WSecu, so nothing in this definition stops the same person, UI category, Spalte,
 * company and AufGw from appearing in several rows. Perso_ID, Firma_ID and AufGw_ID may be null,
 * while UIKat_ID and Spalte must be set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
   public static class chk_tblWebFeldrSecur
   {
      /// <summary>
      /// The column list follows the Col rows in order. It gives "Select tblWebFeldrSecur.ID_WSecu,
      /// tblWebFeldrSecur.Perso_ID, tblWebFeldrSecur.UIKat_ID, tblWebFeldrSecur.Spalte,
      /// tblWebFeldrSecur.Changeable, tblWebFeldrSecur.Firma_ID, tblWebFeldrSecur.AufGw_ID from
      /// tblWebFeldrSecur ".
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
               // List Contains compares names case-sensitively, so "Spalte" and "spalte" would
               // both be selected.
               if(!listSelectColumns.Contains(sSelCol)) listSelectColumns.Add(sSelCol);
            }
         }
         // The literal prefixes the first name and the Join separator prefixes every later one, so
         // each column is qualified with the table name.
         sqlQuery = "Select tblWebFeldrSecur." + string.Join(", tblWebFeldrSecur.", listSelectColumns);

         sqlQuery = sqlQuery ?? "";
         sqlQuery = sqlQuery + " from tblWebFeldrSecur ";


         sqlQuery = sqlQuery ?? "";

         return sqlQuery;
      }
      ///<summary>
      ///Verwendet zu Spaltenalternativname 
      /// </summary> 
      public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
      {
         // Builds the same text as fktGetSqlQuery; the two bodies are identical line for line.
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
         sqlQuery = "Select tblWebFeldrSecur." + string.Join(", tblWebFeldrSecur.", listSelectColumns);

         sqlQuery = sqlQuery ?? "";
         sqlQuery = sqlQuery + " from tblWebFeldrSecur ";


         sqlQuery = sqlQuery ?? "";

         return sqlQuery;
      }
      public static DataSet fktGetTableDef()
      {
         DataSet elDsTableDefinition = new zClassDsEmptyTableDef();

         // Col and Ref rows copy ID_Tables from this Tab row, which is already added to the Tab
         // table when they read it.
         DataRow elDrTable = elDsTableDefinition.Tables["Tab"].NewRow();
         elDrTable["TableName"] = "tblWebFeldrSecur";
         elDsTableDefinition.Tables["Tab"].Rows.Add(elDrTable);

         DataRow elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "ID_WSecu";
         elDrColumn["isPK"] = "True";
         elDrColumn["PKname"] = "PK_tblWebFeldrSecur";
         elDrColumn["ColumnType"] = "INT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 10;
         elDrColumn["isNullable"] = "False";
         // The database generates ID_WSecu starting at 450000000 with a step of 1, so the first
         // rows receive 450000000, 450000001 and so on.
         elDrColumn["AutoIncStart"] = 450000000;
         elDrColumn["AutoInc"] = 1;
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Perso_ID";
         elDrColumn["ColumnType"] = "INT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 10;
         // A null Perso_ID leaves the row without a person; SQL Server checks the foreign key to
         // tblPerso only when a value is present.
         elDrColumn["isNullable"] = "True";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "UIKat_ID";
         elDrColumn["ColumnType"] = "INT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 10;
         elDrColumn["isNullable"] = "False";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Spalte";
         elDrColumn["ColumnType"] = "VARCHAR";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 50;
         elDrColumn["isNullable"] = "False";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Changeable";
         elDrColumn["ColumnType"] = "BIT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 0;
         elDrColumn["isNullable"] = "False";
         // Changeable defaults to 0 when an insert leaves it out, the opposite of the Aktiv
         // default in the Cyribex and Vorse tables.
         elDrColumn["DefaultValue"] = "((0))";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "Firma_ID";
         elDrColumn["ColumnType"] = "INT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 10;
         elDrColumn["isNullable"] = "True";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         elDrColumn = elDsTableDefinition.Tables["Col"].NewRow();
         elDrColumn["ColumnName"] = "AufGw_ID";
         elDrColumn["ColumnType"] = "INT";
         elDrColumn["Tables_ID"] = elDrTable["ID_Tables"];
         elDrColumn["ColumnLength"] = 10;
         elDrColumn["isNullable"] = "True";
         elDsTableDefinition.Tables["Col"].Rows.Add(elDrColumn);

         // Four Ref rows follow, one per foreign key, in the same order as the names in
         // eeListReferenceTables: tblFirma, tblWebUIKat, tblPerso, tblAuftrGwerk.
         DataRow elDrReferenz = elDsTableDefinition.Tables["Ref"].NewRow();

         elDrReferenz["Tables_ID"] = elDrTable["ID_Tables"];
         elDrReferenz["ConstraintName"] = "FK_tblWebFeldrSecur_tblFirma";
         elDrReferenz["ColumnName"] = "Firma_ID";
         elDrReferenz["RefTableName"] = "tblFirma";
         elDrReferenz["RefColumnName"] = "ID_Firma";
         elDsTableDefinition.Tables["Ref"].Rows.Add(elDrReferenz);
         // NewRow only creates a detached row. Each reference is therefore set on its own new row
         // and added before the next one is started.
         elDrReferenz = elDsTableDefinition.Tables["Ref"].NewRow();

         elDrReferenz["Tables_ID"] = elDrTable["ID_Tables"];
         elDrReferenz["ConstraintName"] = "FK_tblWebFeldrSecur_tblWebUIKat";
         elDrReferenz["ColumnName"] = "UIKat_ID";
         elDrReferenz["RefTableName"] = "tblWebUIKat";
         elDrReferenz["RefColumnName"] = "ID_UIKat";
         elDsTableDefinition.Tables["Ref"].Rows.Add(elDrReferenz);
         elDrReferenz = elDsTableDefinition.Tables["Ref"].NewRow();

         elDrReferenz["Tables_ID"] = elDrTable["ID_Tables"];
         elDrReferenz["ConstraintName"] = "FK_tblWebFeldrSecur_tblPerso";
         elDrReferenz["ColumnName"] = "Perso_ID";
         elDrReferenz["RefTableName"] = "tblPerso";
         elDrReferenz["RefColumnName"] = "ID_Perso";
         elDsTableDefinition.Tables["Ref"].Rows.Add(elDrReferenz);
         elDrReferenz = elDsTableDefinition.Tables["Ref"].NewRow();

         elDrReferenz["Tables_ID"] = elDrTable["ID_Tables"];
         elDrReferenz["ConstraintName"] = "FK_tblWebFeldrSecur_tblAuftrGwerk";
         elDrReferenz["ColumnName"] = "AufGw_ID";
         elDrReferenz["RefTableName"] = "tblAuftrGwerk";
         elDrReferenz["RefColumnName"] = "ID_AufGw";
         elDsTableDefinition.Tables["Ref"].Rows.Add(elDrReferenz);

         return elDsTableDefinition;
      }
      /// <summary>
      /// Each entry matches the RefTableName of one Ref row above; the list is written by hand and
      /// not derived from those rows.
      /// </summary>
      public static List<string> eeListReferenceTables = new List<string>{
         "tblFirma","tblWebUIKat","tblPerso","tblAuftrGwerk"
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
