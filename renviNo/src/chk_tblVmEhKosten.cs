/*
 * Describes the tblVmEhKosten table, whose rows hold a Kosten value, a start date and two flags
 * tied to a row of tblVmEinheit, and builds a select statement over it. fktGetTableDef assembles a
 * fresh DataSet with one Tab row, seven Col rows and one Ref row. Both query methods rebuild that
 * definition on each call and turn its Col rows into the select list. Unlike the tblVPKat and
 * tblVmEinheit queries, the text ends after the from clause and carries no @AufGwID placeholder,
 * since this table has no AufGw_ID column.
 */
using System;
using System.Data;
using System.Collections.Generic;

/// Struktur für Klasse tblVmEhKosten 
/// <summary>Reference Table List: tblVmEinheit</summary>
 
/// <summary>Diese Klasse gibt Kosten an, die im Zusammenhang mit einer Vermietungseinheit bestehen. </summary>
namespace renviNo {
 public static class chk_tblVmEhKosten {
      /// <summary>
      /// Matches the single Ref row in fktGetTableDef; the reference target here is tblVmEinheit,
      /// not tblAuftrGwerk.
      /// </summary>
      public static List<string> eeListReferenceTables = new List<string>() { "tblVmEinheit" };
      //  [csphBvStart(SQLS)]
      public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
         string cmdText = "";
         DataSet ds = fktGetTableDef();
         // Kept only when the definition lacks a Col table, and the statement then reads "Select
         // tblVmEhKosten.* from tblVmEhKosten ".
         List<string> colLst = new List<string>{ "*" };

         if (ds.Tables.Contains("Col")) {
            colLst = new List<string>();
            for (int j = 0; j < ds.Tables["Col"].Rows.Count; j++) {
               string cName = ds.Tables["Col"].Rows[j]["ColumnName"].ToString();
               // List.Contains compares names case-sensitively, so only exact repeats are dropped.
               if (!colLst.Contains(cName))
                  colLst.Add(cName);
            }
         }
     // With the seven Col rows this yields "Select tblVmEhKosten.ID_VmEhKosten,
     // tblVmEhKosten.VmEinheit_ID, ..., tblVmEhKosten.Beschreibung", in the order the rows were
     // added.
     cmdText = $@"Select tblVmEhKosten.{String.Join(", tblVmEhKosten.", colLst)}";
         cmdText = cmdText ?? "";
      // No where clause follows, and addAufGwWhere and param are not read, so every row of the
      // table is selected.
      cmdText += $@" from tblVmEhKosten ";
         cmdText = cmdText ?? "";
         return cmdText;
      }

      //  [cpmTemplatesStart("MssqlSql/chk_tblxx_Sqlquery.cpmMssqlSql",0)]

      public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
         // Produces the same text as fktGetSqlQuery.
         string cmdText = "";
         DataSet ds = fktGetTableDef();
         List<string> colLst = new List<string>{ "*" };

         if (ds.Tables.Contains("Col")) {
            colLst = new List<string>();
            for (int j = 0; j < ds.Tables["Col"].Rows.Count; j++) {
               string cName = ds.Tables["Col"].Rows[j]["ColumnName"].ToString();
               if (!colLst.Contains(cName))
                  colLst.Add(cName);
            }
         }
     cmdText = $@"Select tblVmEhKosten.{String.Join(", tblVmEhKosten.", colLst)}";
         cmdText = cmdText ?? "";
      cmdText += $@" from tblVmEhKosten ";
         cmdText = cmdText ?? "";
         return cmdText;
      }

      //  [cpmTemplatesEnd]

      // [cpmTemplatesStart("MssqlSql/chk_tblxx_Table.cpmMssqlSql",0)]

      public static string eeAufGwPlaceholder = "@AufGwID";
      /// <summary>
      /// Left null here, while tblVPKat and tblVmEinheit set a display text.
      /// </summary>
      public static string eeTableNameUserDescription = null;
      public static string eeColumnDefinition = null;
      
      /// <summary>
      /// Each call creates a new zClassDsEmptyTableDef and fills its Tab, Col and Ref tables, so no
      /// two results share rows.
      /// </summary>
      public static DataSet fktGetTableDef() {
         DataSet dTab = new zClassDsEmptyTableDef();

         DataRow dRow = dTab.Tables["Tab"].NewRow();
         dRow["TableName"] = "tblVmEhKosten";
         dTab.Tables["Tab"].Rows.Add(dRow);

         DataRow dRowCol = dTab.Tables["Col"].NewRow();
         dRowCol["ColumnName"] = "ID_VmEhKosten";
         // The key is a UNIQUEIDENTIFIER with no AutoIncStart or AutoInc entries, unlike the INT
         // key of tblVPKat.
         dRowCol["isPK"] = "TRUE";
         dRowCol["PKname"] = "PK_tblVmEhKosten";
         dRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = -1;
         dRowCol["isNullable"] = "FALSE";
         dTab.Tables["Col"].Rows.Add(dRowCol);

         dRowCol = dTab.Tables["Col"].NewRow();
         dRowCol["ColumnName"] = "VmEinheit_ID";
         dRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = -1;
         dRowCol["isNullable"] = "FALSE";
         dTab.Tables["Col"].Rows.Add(dRowCol);

         dRowCol = dTab.Tables["Col"].NewRow();
         dRowCol["ColumnName"] = "Kosten";
         dRowCol["ColumnType"] = "FLOAT";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = 0;
         dRowCol["isNullable"] = "FALSE";
         // DefaultValue is kept as SQL expression text in parentheses; Kosten uses "(0)", while
         // the two BIT columns use "((0))".
         dRowCol["DefaultValue"] = "(0)";
         dTab.Tables["Col"].Rows.Add(dRowCol);

         dRowCol = dTab.Tables["Col"].NewRow();
         dRowCol["ColumnName"] = "StartDatum";
         dRowCol["ColumnType"] = "SMALLDATETIME";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = 0;
         dRowCol["isNullable"] = "FALSE";
         dTab.Tables["Col"].Rows.Add(dRowCol);

         dRowCol = dTab.Tables["Col"].NewRow();
         dRowCol["ColumnName"] = "istGrundMiete";
         dRowCol["ColumnType"] = "BIT";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = 0;
         dRowCol["isNullable"] = "TRUE";
         dRowCol["DefaultValue"] = "((0))";
         dTab.Tables["Col"].Rows.Add(dRowCol);

         dRowCol = dTab.Tables["Col"].NewRow();
         dRowCol["ColumnName"] = "istNebenKosten";
         dRowCol["ColumnType"] = "BIT";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = 0;
         dRowCol["isNullable"] = "TRUE";
         dRowCol["DefaultValue"] = "((0))";
         dTab.Tables["Col"].Rows.Add(dRowCol);

         dRowCol = dTab.Tables["Col"].NewRow();
         dRowCol["ColumnName"] = "Beschreibung";
         dRowCol["ColumnType"] = "VARCHAR";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = -1;
         dRowCol["isNullable"] = "TRUE";
         dTab.Tables["Col"].Rows.Add(dRowCol);


         DataRow dRowRef = dTab.Tables["Ref"].NewRow();
         dRowRef["Tables_ID"] = dRow["ID_Tables"];
         // The constraint name puts the referenced table first, the reverse of the order in
         // FK_tblVPKat_tblAuftrGwerk.
         dRowRef["ConstraintName"] = "FK_tblVmEinheit_tblVmEhKosten";
         dRowRef["ColumnName"] = "VmEinheit_ID";
         dRowRef["RefTableName"] = "tblVmEinheit";
         dRowRef["RefColumnName"] = "ID_VmEinheit";
         dTab.Tables["Ref"].Rows.Add(dRowRef);

         return dTab;
      }
   //  [csphBvEnd]
   }
}
