/*
 * Describes the tblVPKat table in memory and builds the select statement for it. fktGetTableDef
 * fills a fresh DataSet with one Tab row, four Col rows and one Ref row that points AufGw_ID at
 * tblAuftrGwerk.ID_AufGw. Both query methods call fktGetTableDef on every call and read its Col
 * rows, so the selected columns follow whatever the definition lists. The returned text contains
 * the @AufGwID placeholder, so the caller has to bind that parameter before running it.
 */
using System;
using System.Data;
using System.Collections.Generic;

/// Struktur für Klasse tblVPKat 
 
/// <remarks>Diese Klasse speichert Kategorien für VE-Punkte, welche dann in der Tabelle tblVPunkt eingetragen werden können. </remarks>
namespace renviNo {
 public static class chk_tblVPKat {
   /// <summary>
   /// Names the same table that the Ref row in fktGetTableDef points to; keep the two in step when
   /// references change.
   /// </summary>
   public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk" };
      //  [csphBvStart(SQLS)]
      public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
         string cmdText = "";
         DataSet ds = fktGetTableDef();
         // Fallback when the definition has no Col table, in which case the statement becomes
         // "Select tblVPKat.*".
         List<string> colLst = new List<string>{ "*" };

         if (ds.Tables.Contains("Col")) {
            colLst = new List<string>();
            for (int j = 0; j < ds.Tables["Col"].Rows.Count; j++) {
               string cName = ds.Tables["Col"].Rows[j]["ColumnName"].ToString();
               // Skips a column name already taken, so a duplicate Col row does not produce a
               // duplicate select item.
               if (!colLst.Contains(cName))
                  colLst.Add(cName);
            }
         }
     // The join separator supplies the table prefix for every name after the first, and the
     // literal before the brace supplies it for the first. With the four defined columns this
     // gives "Select tblVPKat.ID_VPKat, tblVPKat.AufGw_ID, tblVPKat.Kategorie,
     // tblVPKat.Bemerkung".
     cmdText = $@"Select tblVPKat.{String.Join(", tblVPKat.", colLst)}";
         cmdText = cmdText ?? "";
      cmdText += $@" from tblVPKat ";
      // Appended on every call, whatever addAufGwWhere holds, so the statement always needs the
      // @AufGwID parameter.
      cmdText += $@" where AufGw_ID = {eeAufGwPlaceholder}";
         return cmdText;
      }

      //  [cpmTemplatesStart("MssqlSql/chk_tblxx_Sqlquery.cpmMssqlSql",0)]

      public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
         // Builds the same text as fktGetSqlQuery, step for step.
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
     cmdText = $@"Select tblVPKat.{String.Join(", tblVPKat.", colLst)}";
         cmdText = cmdText ?? "";
      cmdText += $@" from tblVPKat ";
      cmdText += $@" where AufGw_ID = {eeAufGwPlaceholder}";

         return cmdText;
      }

      //  [cpmTemplatesEnd]

      // [cpmTemplatesStart("MssqlSql/chk_tblxx_Table.cpmMssqlSql",0)]

      public static string eeAufGwPlaceholder = "@AufGwID";
      public static string eeTableNameUserDescription = "VE-Punkt-Kategorie";
      public static string eeColumnDefinition = null;
      
      /// <summary>
      /// Returns a new DataSet on every call, so a caller may change it without affecting the next
      /// result.
      /// </summary>
      public static DataSet fktGetTableDef() {
         DataSet dTab = new zClassDsEmptyTableDef();

         DataRow dRow = dTab.Tables["Tab"].NewRow();
         dRow["TableName"] = "tblVPKat";
         dTab.Tables["Tab"].Rows.Add(dRow);

         DataRow dRowCol = dTab.Tables["Col"].NewRow();
         dRowCol["ColumnName"] = "ID_VPKat";
         dRowCol["isPK"] = "True";
         dRowCol["PKname"] = "PK_tblVPKat";
         dRowCol["ColumnType"] = "INT";
         // Copies the Tab row's ID_Tables value into each column row, tying the Col rows to that
         // table row.
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = 10;
         dRowCol["isNullable"] = "FALSE";
         // Only this key column gets AutoIncStart and AutoInc entries; the other columns leave
         // them unset.
         dRowCol["AutoIncStart"] = 119000000;
         dRowCol["AutoInc"] = 1;
         dTab.Tables["Col"].Rows.Add(dRowCol);

         dRowCol = dTab.Tables["Col"].NewRow();
         dRowCol["ColumnName"] = "AufGw_ID";
         dRowCol["ColumnType"] = "INT";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = 10;
         dRowCol["isNullable"] = "False";
         dTab.Tables["Col"].Rows.Add(dRowCol);

         dRowCol = dTab.Tables["Col"].NewRow();
         dRowCol["ColumnName"] = "Kategorie";
         dRowCol["ColumnType"] = "VARCHAR";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = 200;
         dRowCol["isNullable"] = "TRUE";
         dTab.Tables["Col"].Rows.Add(dRowCol);

         dRowCol = dTab.Tables["Col"].NewRow();
         dRowCol["ColumnName"] = "Bemerkung";
         dRowCol["ColumnType"] = "VARCHAR";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = -1;
         dRowCol["isNullable"] = "TRUE";
         dTab.Tables["Col"].Rows.Add(dRowCol);


         // The only foreign key, on AufGw_ID, which is also the column the query filters on.
         DataRow dRowRef = dTab.Tables["Ref"].NewRow();
         dRowRef["Tables_ID"] = dRow["ID_Tables"];
         dRowRef["ConstraintName"] = "FK_tblVPKat_tblAuftrGwerk";
         dRowRef["ColumnName"] = "AufGw_ID";
         dRowRef["RefTableName"] = "tblAuftrGwerk";
         dRowRef["RefColumnName"] = "ID_AufGw";
         dTab.Tables["Ref"].Rows.Add(dRowRef);

         return dTab;
      }
   //  [csphBvEnd]
   }
}
