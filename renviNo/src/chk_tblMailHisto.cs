/*
 * Describes the tblMailHisto table in memory and builds a select statement from that description.
 * fktGetTableDef fills a fresh zClassDsEmptyTableDef with one row in Tab for the table, ten rows
 * in Col for its columns and one foreign-key row in Ref. Both query builders call fktGetTableDef
 * on every call and read the Col rows back to form the column list, so a column added there also
 * appears in the selected columns.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Win32;

namespace renviNo {
  public static class chk_tblMailHisto {


    /// <summary>
    /// Builds the column list from the Col rows of a fresh definition, skipping duplicate names and
    /// falling back to "*" when no Col table exists. With the columns defined below the text begins
    /// "Select tblMailHisto.ID_MaHis, tblMailHisto.MaMsg_ID" and ends with " from tblMailHisto ",
    /// with no where or order by clause.
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere=true, sqlQueryParameter param=null) {
      string s = "";
      DataSet istDs = fktGetTableDef();
      List<string> listCols = new List<string>() {"*"};
      if (istDs.Tables.Contains("Col")) {
        listCols = new List<string>();
        for (int i = 0; i < istDs.Tables["Col"].Rows.Count; i++) {
          string colName = istDs.Tables["Col"].Rows[i]["ColumnName"].ToString();
          if (!listCols.Contains(colName)) listCols.Add(colName);
        }
      }
      // The first prefix is in the literal and Join repeats it between names, so every column
      // comes out qualified: [A, B] gives "Select tblMailHisto.A, tblMailHisto.B".
      s = "Select tblMailHisto." + string.Join(", tblMailHisto.", listCols);
      s = s + " from tblMailHisto ";
      return s;
    } // fktGetSqlQuery End


    /// <summary>
    /// Returns the same text as fktGetSqlQuery, built by the same steps.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere=true, sqlQueryParameter param=null) {
      string s = "";
      DataSet istDs = fktGetTableDef();
      List<string> listCols = new List<string>() {"*"};
      if (istDs.Tables.Contains("Col")) {
        listCols = new List<string>();
        for (int i = 0; i < istDs.Tables["Col"].Rows.Count; i++) {
          string colName = istDs.Tables["Col"].Rows[i]["ColumnName"].ToString();
          if (!listCols.Contains(colName)) listCols.Add(colName);
        }
      }
      s = "Select tblMailHisto." + string.Join(", tblMailHisto.", listCols);
      s = s + " from tblMailHisto ";
      return s;
    } // fktGetAlternateSqlQuery End


    /// <summary>
    /// Returns a new DataSet on each call, so a caller that changes it does not affect later calls.
    /// </summary>
    public static DataSet fktGetTableDef() {
      zClassDsEmptyTableDef tabDs = new zClassDsEmptyTableDef();

      DataRow tabr = tabDs.Tables["Tab"].NewRow();
      tabr["TableName"] = "tblMailHisto";
      tabDs.Tables["Tab"].Rows.Add(tabr);

      DataRow colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "ID_MaHis";
      colr["isPK"] = "True";
      colr["PKname"] = "PK_tblMailHisto";
      colr["ColumnType"] = "INT";
      // Each column row copies ID_Tables from the table row added above, which ties the column to
      // tblMailHisto within this DataSet.
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 10;
      colr["isNullable"] = "False";
      // Only the key column sets AutoIncStart and AutoInc; the other column rows leave both unset.
      colr["AutoIncStart"] = 1850000000;
      colr["AutoInc"] = 1;
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "MaMsg_ID";
      colr["ColumnType"] = "INT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 10;
      colr["isNullable"] = "False";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "Zeitwert";
      colr["ColumnType"] = "DATETIME";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "Gelesen";
      colr["ColumnType"] = "BIT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "True";
      // DefaultValue holds the default as SQL text, here zero for the bit column.
      colr["DefaultValue"] = "((0))";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "Antwort";
      colr["ColumnType"] = "BIT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "True";
      colr["DefaultValue"] = "((0))";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "Weitergeleitet";
      colr["ColumnType"] = "BIT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "True";
      colr["DefaultValue"] = "((0))";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "MaMsg_ID_Antwort";
      colr["ColumnType"] = "INT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 10;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "MaMsg_ID_Weitergeleitet";
      colr["ColumnType"] = "INT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 10;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "Extern";
      colr["ColumnType"] = "VARCHAR";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 500;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "Neu";
      colr["ColumnType"] = "BIT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "True";
      colr["DefaultValue"] = "((0))";
      tabDs.Tables["Col"].Rows.Add(colr);

      // The one foreign key, MaMsg_ID into tblMailMsges.ID_MaMsg, matches the single entry of
      // eeListReferenceTables below.
      DataRow refr = tabDs.Tables["Ref"].NewRow();
      refr["Tables_ID"] = tabr["ID_Tables"];
      refr["ConstraintName"] = "FK_tblMailHisto_tblMailMsges";
      refr["ColumnName"] = "MaMsg_ID";
      refr["RefTableName"] = "tblMailMsges";
      refr["RefColumnName"] = "ID_MaMsg";
      tabDs.Tables["Ref"].Rows.Add(refr);

      return tabDs;
    } // fktGetTableDef End

    public static List<string> eeListReferenceTables = new List<string> {"tblMailMsges"};

    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;
  } //class chk_tblMailHisto
} //namespace
