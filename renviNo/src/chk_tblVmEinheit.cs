/*
 * Describes the tblVmEinheit table and builds the select statement that reads it, optionally
 * limited to one AufGw_ID. fktGetTableDef assembles a fresh DataSet with one Tab row, seven Col
 * rows and three Ref rows, which link AufGw_ID, Firma_ID and HNutz_ID to tblAuftrGwerk, tblFirma
 * and tblHobNutzE. Both query methods rebuild that definition on each call and derive the select
 * list from its Col rows. ID_VmEinheit is the column that VmEinheit_ID in tblVmEhKosten and in
 * tblVmZahlung points to.
 */
using System;
using System.Data;
using System.Collections.Generic;

/// Struktur für Klasse tblVmEinheit 
/// <summary>Reference Table List: tblFirma, tblAuftrGwerk, tblHobNutzE</summary>
 
/// <remarks>Diese Tabelle gibt die Vermietungseinheiten eines Gewerkes an. Mögliche Vermietungseinheiten sind: Wohnung, Autoparkplatz, Büroeinheit, Regaleinheit.
/// HausGemeinschaft, Nutzer bzw. Lx-Bereich
///  usw.</remarks>
namespace renviNo {
 public static class chk_tblVmEinheit {
      /// <summary>
      /// Holds the same three tables as the Ref rows, in the same order: tblFirma, tblAuftrGwerk,
      /// tblHobNutzE.
      /// </summary>
      public static List<string> eeListReferenceTables = new List<string>() { "tblFirma", "tblAuftrGwerk", "tblHobNutzE" };
      //  [csphBvStart(SQLS)]
      public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
         string cmdText = "";
         DataSet ds = fktGetTableDef();
         // Kept only if the definition has no Col table, giving "Select tblVmEinheit.*".
         List<string> colLst = new List<string>{ "*" }; 

         if (ds.Tables.Contains("Col")) {
            colLst = new List<string>();
            // Walks the Col rows in the order fktGetTableDef added them, so the key comes first
            // and HNutz_ID last.
            for (int j = 0; j < ds.Tables["Col"].Rows.Count; j++) {
               string cName = ds.Tables["Col"].Rows[j]["ColumnName"].ToString();
               if (!colLst.Contains(cName))
                  colLst.Add(cName);
            }
         }
     // Example result: "Select tblVmEinheit.ID_VmEinheit, tblVmEinheit.AufGw_ID, ... from
     // tblVmEinheit ", and the where clause on AufGw_ID when addAufGwWhere is set.
     cmdText = $@"Select tblVmEinheit.{String.Join(", tblVmEinheit.", colLst)}";
         cmdText = cmdText ?? "";
      cmdText += $@" from tblVmEinheit ";
      // Unlike the tblVPKat query, this one honours addAufGwWhere. With false, the statement ends
      // after the from clause and needs no parameter; with true, the caller must bind @AufGwID.
      // The column is qualified with the table name here, whereas the tblVPKat query uses a bare
      // AufGw_ID.
      if (addAufGwWhere) cmdText += $@" where tblVmEinheit.AufGw_ID = {eeAufGwPlaceholder}";
         cmdText = cmdText ?? "";
         return cmdText;
      }

      //  [cpmTemplatesStart("MssqlSql/chk_tblxx_Sqlquery.cpmMssqlSql",0)]

      public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
         // Produces the same text as fktGetSqlQuery, including the addAufGwWhere branch.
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
     cmdText = $@"Select tblVmEinheit.{String.Join(", tblVmEinheit.", colLst)}";
         cmdText = cmdText ?? "";
      cmdText += $@" from tblVmEinheit ";
      if (addAufGwWhere) cmdText += $@" where tblVmEinheit.AufGw_ID = {eeAufGwPlaceholder}";
         cmdText = cmdText ?? "";

         return cmdText;
      }

      //  [cpmTemplatesEnd]

      // [cpmTemplatesStart("MssqlSql/chk_tblxx_Table.cpmMssqlSql",0)]

      public static string eeAufGwPlaceholder = "@AufGwID";
      /// <summary>
      /// Display text for the table; tblVPKat also sets one, while tblVmEhKosten and tblVmZahlung
      /// leave it null.
      /// </summary>
      public static string eeTableNameUserDescription = "Vermietungseinheit";
      public static string eeColumnDefinition = null;
      
      public static DataSet fktGetTableDef() {
         // Each call fills a new zClassDsEmptyTableDef, and the query methods depend on its Col
         // table for the select list.
         DataSet dTab = new zClassDsEmptyTableDef();

         DataRow dRow = dTab.Tables["Tab"].NewRow();
         dRow["TableName"] = "tblVmEinheit";
         dTab.Tables["Tab"].Rows.Add(dRow);

         DataRow dRowCol = dTab.Tables["Col"].NewRow();
         dRowCol["ColumnName"] = "ID_VmEinheit";
         dRowCol["isPK"] = "TRUE";
         dRowCol["PKname"] = "PK_tblVmEinheit";
         dRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = -1;
         dRowCol["isNullable"] = "FALSE";
         dTab.Tables["Col"].Rows.Add(dRowCol);

         dRowCol = dTab.Tables["Col"].NewRow();
         // Not nullable, so every unit belongs to one tblAuftrGwerk row; this is the column the
         // optional where clause filters on.
         dRowCol["ColumnName"] = "AufGw_ID";
         dRowCol["ColumnType"] = "INT";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = 10;
         dRowCol["isNullable"] = "FALSE";
         dTab.Tables["Col"].Rows.Add(dRowCol);

         dRowCol = dTab.Tables["Col"].NewRow();
         dRowCol["ColumnName"] = "StartDatum";
         dRowCol["ColumnType"] = "SMALLDATETIME";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = 0;
         dRowCol["isNullable"] = "FALSE";
         dTab.Tables["Col"].Rows.Add(dRowCol);

         dRowCol = dTab.Tables["Col"].NewRow();
         // EndDatum may be null while StartDatum may not, and the definition sets no rule relating
         // the two dates.
         dRowCol["ColumnName"] = "EndDatum";
         dRowCol["ColumnType"] = "SMALLDATETIME";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = 0;
         dRowCol["isNullable"] = "TRUE";
         dTab.Tables["Col"].Rows.Add(dRowCol);

         dRowCol = dTab.Tables["Col"].NewRow();
         dRowCol["ColumnName"] = "Flaeche";
         dRowCol["ColumnType"] = "FLOAT";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = 0;
         dRowCol["isNullable"] = "TRUE";
         dTab.Tables["Col"].Rows.Add(dRowCol);

         dRowCol = dTab.Tables["Col"].NewRow();
         // Firma_ID and HNutz_ID are both nullable, so their Ref rows describe optional links.
         dRowCol["ColumnName"] = "Firma_ID";
         dRowCol["ColumnType"] = "INT";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = 10;
         dRowCol["isNullable"] = "TRUE";
         dTab.Tables["Col"].Rows.Add(dRowCol);

         dRowCol = dTab.Tables["Col"].NewRow();
         dRowCol["ColumnName"] = "HNutz_ID";
         dRowCol["ColumnType"] = "INT";
         dRowCol["Tables_ID"] = dRow["ID_Tables"];
         dRowCol["ColumnLength"] = 10;
         dRowCol["isNullable"] = "TRUE";
         dTab.Tables["Col"].Rows.Add(dRowCol);


         // All three Ref rows share the Tab row's ID_Tables value, and each constraint is named
         // FK_ followed by the referenced table and then tblVmEinheit.
         DataRow dRowRef = dTab.Tables["Ref"].NewRow();
         dRowRef["Tables_ID"] = dRow["ID_Tables"];
         dRowRef["ConstraintName"] = "FK_tblFirma_tblVmEinheit";
         dRowRef["ColumnName"] = "Firma_ID";
         dRowRef["RefTableName"] = "tblFirma";
         dRowRef["RefColumnName"] = "ID_Firma";
         dTab.Tables["Ref"].Rows.Add(dRowRef);

         dRowRef = dTab.Tables["Ref"].NewRow();
         dRowRef["Tables_ID"] = dRow["ID_Tables"];
         dRowRef["ConstraintName"] = "FK_tblAuftrGwerk_tblVmEinheit";
         dRowRef["ColumnName"] = "AufGw_ID";
         dRowRef["RefTableName"] = "tblAuftrGwerk";
         dRowRef["RefColumnName"] = "ID_AufGw";
         dTab.Tables["Ref"].Rows.Add(dRowRef);

         dRowRef = dTab.Tables["Ref"].NewRow();
         dRowRef["Tables_ID"] = dRow["ID_Tables"];
         dRowRef["ConstraintName"] = "FK_tblHobNutzE_tblVmEinheit";
         dRowRef["ColumnName"] = "HNutz_ID";
         dRowRef["RefTableName"] = "tblHobNutzE";
         dRowRef["RefColumnName"] = "ID_HNutz";
         dTab.Tables["Ref"].Rows.Add(dRowRef);

         return dTab;
      }
   //  [csphBvEnd]
   }
}
