/*
 * Describes tblVmZahlung, a link table whose rows pair one tblVmEinheit row with one tblFnzKosten
 * row, and builds a select statement for it. fktGetTableDef fills a fresh DataSet with one Tab
 * row, three Col rows and two Ref rows. Both query methods call fktGetTableDef on each call and
 * turn its Col rows into a select list. The resulting statement has no where clause and no
 * @AufGwID placeholder.
 */
using System;
using System.Data;
using System.Collections.Generic;

/// Struktur für Klasse tblVmZahlung 
/// <summary>Reference Table List: tblFnzKosten, tblVmEinheit</summary>
 
/// <remarks>Diese Klasse verbindet einanmdner Vermietungseinheiten und VE-Nutzern (tabTblUsers) mit einem Finanz-Kosten Eintrag. Letzterer wird verwendet, um auszubescheibenden kontierten Posten zu setzen. Ein Datensatz bildet quasii die Arbeitsgrundlage über der eine Betriebskosten(Abrechnung erstellt wird.</remarks>
namespace renviNo {
 public static class chk_tblVmZahlung {
 
   /// <summary>
   /// Lists the same two tables as the Ref rows, in the same order.
   /// </summary>
   public static List<string> eeListReferenceTables = new List<string>() { "tblFnzKosten", "tblVmEinheit" };
      //  [csphBvStart(SQLS)]
      public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
         string cmdText = "";
         DataSet ds = fktGetTableDef();
         // Fallback if the definition has no Col table, in which case the statement becomes
         // "Select tblVmZahlung.*".
         List<string> colLst = new List<string>{ "*" };

         if (ds.Tables.Contains("Col")) {
            colLst = new List<string>();
            for (int j = 0; j < ds.Tables["Col"].Rows.Count; j++) {
               string cName = ds.Tables["Col"].Rows[j]["ColumnName"].ToString();
               if (!colLst.Contains(cName))
                  colLst.Add(cName);
            }
         }
     // With the three Col rows this reads "Select tblVmZahlung.ID_VmZahlung,
     // tblVmZahlung.VmEinheit_ID, tblVmZahlung.FnzKosten_ID".
     cmdText = $@"Select tblVmZahlung.{String.Join(", tblVmZahlung.", colLst)}";
         cmdText = cmdText ?? "";
      // Ends after the from clause, and addAufGwWhere and param are not read, so all rows are
      // returned.
      cmdText += $@" from tblVmZahlung ";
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
     cmdText = $@"Select tblVmZahlung.{String.Join(", tblVmZahlung.", colLst)}";
         cmdText = cmdText ?? "";
      cmdText += $@" from tblVmZahlung ";
         cmdText = cmdText ?? "";
         return cmdText;
      }

      //  [cpmTemplatesEnd]

      // [cpmTemplatesStart("MssqlSql/chk_tblxx_Table.cpmMssqlSql",0)]

      public static string eeAufGwPlaceholder = "@AufGwID";
      public static string eeTableNameUserDescription = null;
      public static string eeColumnDefinition = null;
      
      public static DataSet fktGetTableDef() {
         // A new DataSet is built on each call, so the query methods always read the current
         // definition and callers share no rows.
         DataSet dTab = new zClassDsEmptyTableDef();

         DataRow dRow = dTab.Tables["Tab"].NewRow();
         dRow["TableName"] = "tblVmZahlung";
         dTab.Tables["Tab"].Rows.Add(dRow);

         // All three columns are non-nullable UNIQUEIDENTIFIERs with ColumnLength -1, so a row can
         // only exist with both links filled.
         DataRow dRowCol = dTab.Tables["Col"].NewRow();
         dRowCol["ColumnName"] = "ID_VmZahlung";
         dRowCol["isPK"] = "TRUE";
         dRowCol["PKname"] = "PK_tblVmZahlung";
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
         dRowCol["ColumnName"] = "FnzKosten_ID";
         dRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = -1;
         dRowCol["isNullable"] = "FALSE";
         dTab.Tables["Col"].Rows.Add(dRowCol);


         // Two Ref rows, one per foreign key column, both tied to the Tab row through its
         // ID_Tables value.
         DataRow dRowRef = dTab.Tables["Ref"].NewRow();
         dRowRef["Tables_ID"] = dRow["ID_Tables"];
         dRowRef["ConstraintName"] = "FK_tblFnzKosten_tblVmZahlung";
         dRowRef["ColumnName"] = "FnzKosten_ID";
         dRowRef["RefTableName"] = "tblFnzKosten";
         dRowRef["RefColumnName"] = "ID_FnzKosten";
         dTab.Tables["Ref"].Rows.Add(dRowRef);

         // VmEinheit_ID points at ID_VmEinheit, the key defined in chk_tblVmEinheit, just as
         // VmEinheit_ID does in tblVmEhKosten.
         dRowRef = dTab.Tables["Ref"].NewRow();
         dRowRef["Tables_ID"] = dRow["ID_Tables"];
         dRowRef["ConstraintName"] = "FK_tblVmEinheit_tblVmZahlung";
         dRowRef["ColumnName"] = "VmEinheit_ID";
         dRowRef["RefTableName"] = "tblVmEinheit";
         dRowRef["RefColumnName"] = "ID_VmEinheit";
         dTab.Tables["Ref"].Rows.Add(dRowRef);

         return dTab;
      }
   //  [csphBvEnd]
   }
}
