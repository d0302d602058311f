/*
 * Describes the tblWebMskFeldrElo table as rows in a DataSet and turns that description into a
 * select statement. fktGetTableDef fills a new zClassDsEmptyTableDef with one table row, eight
 * column rows and three reference rows. Each query method calls it again and reads back only the
 * ColumnName values of the Col table. Both query methods produce the same text, so the order in
 * which fktGetTableDef adds columns is the column order of the query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

// this class is designed to be instanceless, all public members are static
namespace renviNo
{
  public static class chk_tblWebMskFeldrElo
  {
    // class members which can be customized by the user (via non-generator source)
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sQry = "";

      // A fresh definition is built on each call, so no DataSet is shared between calls and the
      // query follows whatever column rows fktGetTableDef adds.
      DataSet dsTabDef = fktGetTableDef();
      // If the DataSet has no Col table, this single "*" stays and the query becomes Select
      // tblWebMskFeldrElo.* from tblWebMskFeldrElo.
      List<string> lCols = new List<string> { "*" };
      if (dsTabDef.Tables.Contains("Col"))
      {
        lCols = new List<string>();
        for (int i = 0; i < dsTabDef.Tables["Col"].Rows.Count; i++)
        {
          string sColName = dsTabDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
          // Names keep the order of the Col rows, and a name already in the list is skipped, so
          // the select list holds each column once.
          if (!lCols.Contains(sColName)) { lCols.Add(sColName); }
        }
      }
      // The prefix is written once before the join and again inside each separator, so every name
      // is qualified: ID_WMskF and Perso_ID give Select tblWebMskFeldrElo.ID_WMskF,
      // tblWebMskFeldrElo.Perso_ID.
      sQry = "Select tblWebMskFeldrElo." + string.Join(", tblWebMskFeldrElo.", lCols) + "";
      sQry += " from tblWebMskFeldrElo ";

      return sQry;
    }

    /// <summary>
    /// Repeats fktGetSqlQuery step for step and returns identical text, so a change meant for both
    /// must be made in both.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sQry = "";

      DataSet dsTabDef = fktGetTableDef();
      List<string> lCols = new List<string> { "*" };
      if (dsTabDef.Tables.Contains("Col"))
      {
        lCols = new List<string>();
        for (int i = 0; i < dsTabDef.Tables["Col"].Rows.Count; i++)
        {
          string sColName = dsTabDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
          if (!lCols.Contains(sColName)) { lCols.Add(sColName); }
        }
      }
      sQry = "Select tblWebMskFeldrElo." + string.Join(", tblWebMskFeldrElo.", lCols) + "";
      sQry += " from tblWebMskFeldrElo ";

      return sQry;
    }

    // class members never to be altered by a user

    public static DataSet fktGetTableDef()
    {
      // Each column and reference row copies ID_Tables from the single Tab row, which is what ties
      // it to this table in the returned DataSet.
      DataSet dsTab = new zClassDsEmptyTableDef();

      DataRow drTableDef = dsTab.Tables["Tab"].NewRow();
      drTableDef["TableName"] = "tblWebMskFeldrElo";
      dsTab.Tables["Tab"].Rows.Add(drTableDef);

      // Flags are stored as the strings True and False. Only this key column sets isPK, PKname,
      // AutoIncStart and AutoInc; the other column rows leave them unset.
      DataRow drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "ID_WMskF";
      drColDef["isPK"] = "True";
      drColDef["PKname"] = "PK_tblWebMskFeldrElo";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "False";
      drColDef["AutoIncStart"] = 440000000;
      drColDef["AutoInc"] = 1;
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "Perso_ID";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "False";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "UIKat_ID";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "False";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "Maske";
      drColDef["ColumnType"] = "VARCHAR";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 50;
      drColDef["isNullable"] = "False";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "Feld";
      drColDef["ColumnType"] = "VARCHAR";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 50;
      drColDef["isNullable"] = "False";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "OrdinalNr";
      drColDef["ColumnType"] = "TINYINT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 0;
      drColDef["isNullable"] = "True";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      // Aktiv is the only column here with a DefaultValue, and it and OrdinalNr are written with
      // ColumnLength 0.
      drColDef["ColumnName"] = "Aktiv";
      drColDef["ColumnType"] = "BIT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 0;
      drColDef["isNullable"] = "False";
      drColDef["DefaultValue"] = "((1))";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "AufGw_ID";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "True";
      dsTab.Tables["Col"].Rows.Add(drColDef);

      // Three reference rows map Perso_ID, UIKat_ID and AufGw_ID to the key columns of tblPerso,
      // tblWebUIKat and tblAuftrGwerk, the same names eeListReferenceTables holds.
      DataRow drRefDef = dsTab.Tables["Ref"].NewRow();
      drRefDef["Tables_ID"] = drTableDef["ID_Tables"];
      drRefDef["ConstraintName"] = "FK_tblElMskFeldrCnfig_tblPerso";
      drRefDef["ColumnName"] = "Perso_ID";
      drRefDef["RefTableName"] = "tblPerso";
      drRefDef["RefColumnName"] = "ID_Perso";
      dsTab.Tables["Ref"].Rows.Add(drRefDef);
      drRefDef = dsTab.Tables["Ref"].NewRow();
      drRefDef["Tables_ID"] = drTableDef["ID_Tables"];
      drRefDef["ConstraintName"] = "FK_tblElMskFeldrCnfig_tblWebUIKat";
      drRefDef["ColumnName"] = "UIKat_ID";
      drRefDef["RefTableName"] = "tblWebUIKat";
      drRefDef["RefColumnName"] = "ID_UIKat";
      dsTab.Tables["Ref"].Rows.Add(drRefDef);
      drRefDef = dsTab.Tables["Ref"].NewRow();
      drRefDef["Tables_ID"] = drTableDef["ID_Tables"];
      drRefDef["ConstraintName"] = "FK_tblWebMskFeldrElo_tblAuftrGwerk";
      drRefDef["ColumnName"] = "AufGw_ID";
      drRefDef["RefTableName"] = "tblAuftrGwerk";
      drRefDef["RefColumnName"] = "ID_AufGw";
      dsTab.Tables["Ref"].Rows.Add(drRefDef);

      return dsTab;
    }

    // class member users may want to parametize
    public static List<string> eeListReferenceTables = new List<string> { "tblPerso", "tblWebUIKat", "tblAuftrGwerk" };
    public static string eeAufGwPlaceholder = "@AufGwID";

    // class members for user information
    public static string eeTableNameUserDescription = null;
    /// <summary>
    /// Both description fields start as null and no method in this class assigns them.
    /// </summary>
    public static string eeColumnDefinition = null;
  }
}
