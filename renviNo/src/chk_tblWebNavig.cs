/*
 * Describes the tblWebNavig table as DataSet rows and builds a select over it that, by default, is
 * limited to one AufGw_ID value. fktGetTableDef supplies thirteen column rows and seven reference
 * rows, including one back to tblWebNavig itself; the query methods read only the column names
 * from it. eeAufGwPlaceholder is read on every call, so the parameter name in the where clause
 * follows the current value of that field. A caller running the query must supply a value under
 * that name. Both query methods produce the same text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

// this class is designed to be instanceless, all public members are static
namespace renviNo
{
  public static class chk_tblWebNavig
  {
    // class members which can be customized by the user (via non-generator source)
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sQry = "";

      // The definition is rebuilt on each call, so the select list follows the column rows added
      // in fktGetTableDef, in the same order.
      DataSet dsTabDef = fktGetTableDef();
      List<string> lCols = new List<string> { "*" };
      if (dsTabDef.Tables.Contains("Col"))
      {
        lCols = new List<string>();
        for (int i = 0; i < dsTabDef.Tables["Col"].Rows.Count; i++)
        {
          string sColName = dsTabDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
          // A repeated name is skipped, so each column is listed once.
          if (!lCols.Contains(sColName)) { lCols.Add(sColName); }
        }
      }
      // Every name is qualified with tblWebNavig: ID_Navig and Navig_ID give Select
      // tblWebNavig.ID_Navig, tblWebNavig.Navig_ID, and so on through Owner_ID.
      sQry = "Select tblWebNavig." + string.Join(", tblWebNavig.", lCols) + "";
      sQry += " from tblWebNavig ";
      // With the default true the text ends in where AufGw_ID = @AufGwID. With false it ends after
      // from tblWebNavig and returns rows for all AufGw_ID values, including null.
      if (addAufGwWhere) { sQry += " where AufGw_ID = " + eeAufGwPlaceholder + ""; }

      return sQry;
    }

    /// <summary>
    /// Returns the same text as fktGetSqlQuery, including the optional where clause, so a change
    /// meant for both must be made in both.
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
      sQry = "Select tblWebNavig." + string.Join(", tblWebNavig.", lCols) + "";
      sQry += " from tblWebNavig ";
      if (addAufGwWhere) { sQry += " where AufGw_ID = " + eeAufGwPlaceholder + ""; }

      return sQry;
    }

    // class members never to be altered by a user

    public static DataSet fktGetTableDef()
    {
      // Every column and reference row copies ID_Tables from the single Tab row, tying it to
      // tblWebNavig in the returned DataSet.
      DataSet dsTab = new zClassDsEmptyTableDef();

      DataRow drTableDef = dsTab.Tables["Tab"].NewRow();
      drTableDef["TableName"] = "tblWebNavig";
      dsTab.Tables["Tab"].Rows.Add(drTableDef);

      // ID_Navig is the only key column and the only one with AutoIncStart and AutoInc set; flags
      // are stored as the strings True and False.
      DataRow drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "ID_Navig";
      drColDef["isPK"] = "True";
      drColDef["PKname"] = "PK_tblWebNavig";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "False";
      drColDef["AutoIncStart"] = 170000000;
      drColDef["AutoInc"] = 1;
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      // Navig_ID points back to ID_Navig of this same table through the FK_tblWebNavig_tblWebNavig
      // row below, so one tblWebNavig row can refer to another.
      drColDef["ColumnName"] = "Navig_ID";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "True";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "NaKat_ID";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "True";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "Perso_ID";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "True";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "Firma_ID";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "True";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "Maske";
      drColDef["ColumnType"] = "VARCHAR";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 50;
      drColDef["isNullable"] = "True";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      // Ordner and Root are non-nullable BIT columns with DefaultValue ((0)). The alternate query
      // of chk_tblWebNaLng filters on Root = 1.
      drColDef["ColumnName"] = "Ordner";
      drColDef["ColumnType"] = "BIT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 0;
      drColDef["isNullable"] = "False";
      drColDef["DefaultValue"] = "((0))";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "Root";
      drColDef["ColumnType"] = "BIT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 0;
      drColDef["isNullable"] = "False";
      drColDef["DefaultValue"] = "((0))";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      // Filter is non-nullable with no DefaultValue and ColumnLength 5000, the largest length in
      // this definition.
      drColDef["ColumnName"] = "Filter";
      drColDef["ColumnType"] = "VARCHAR";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 5000;
      drColDef["isNullable"] = "False";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "UIKat_ID";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "True";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "AufGw_ID";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "True";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      // Foldr_ID is the column that chk_tblWebNaLng selects unqualified when it joins this table
      // on ID_Navig.
      drColDef["ColumnName"] = "Foldr_ID";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "True";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "Owner_ID";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "True";
      dsTab.Tables["Col"].Rows.Add(drColDef);

      // Seven reference rows cover Firma_ID, Navig_ID, Perso_ID, UIKat_ID, AufGw_ID, Foldr_ID and
      // Owner_ID, while NaKat_ID gets none. tblPerso is referenced twice but appears once in
      // eeListReferenceTables.
      DataRow drRefDef = dsTab.Tables["Ref"].NewRow();
      drRefDef["Tables_ID"] = drTableDef["ID_Tables"];
      drRefDef["ConstraintName"] = "FK_tblWebNavig_tblFirma";
      drRefDef["ColumnName"] = "Firma_ID";
      drRefDef["RefTableName"] = "tblFirma";
      drRefDef["RefColumnName"] = "ID_Firma";
      dsTab.Tables["Ref"].Rows.Add(drRefDef);
      drRefDef = dsTab.Tables["Ref"].NewRow();
      drRefDef["Tables_ID"] = drTableDef["ID_Tables"];
      drRefDef["ConstraintName"] = "FK_tblWebNavig_tblWebNavig";
      drRefDef["ColumnName"] = "Navig_ID";
      drRefDef["RefTableName"] = "tblWebNavig";
      drRefDef["RefColumnName"] = "ID_Navig";
      dsTab.Tables["Ref"].Rows.Add(drRefDef);
      drRefDef = dsTab.Tables["Ref"].NewRow();
      drRefDef["Tables_ID"] = drTableDef["ID_Tables"];
      drRefDef["ConstraintName"] = "FK_tblWebNavig_tblPerso";
      drRefDef["ColumnName"] = "Perso_ID";
      drRefDef["RefTableName"] = "tblPerso";
      drRefDef["RefColumnName"] = "ID_Perso";
      dsTab.Tables["Ref"].Rows.Add(drRefDef);
      drRefDef = dsTab.Tables["Ref"].NewRow();
      drRefDef["Tables_ID"] = drTableDef["ID_Tables"];
      drRefDef["ConstraintName"] = "FK_tblWebNavig_tblWebUIKat";
      drRefDef["ColumnName"] = "UIKat_ID";
      drRefDef["RefTableName"] = "tblWebUIKat";
      drRefDef["RefColumnName"] = "ID_UIKat";
      dsTab.Tables["Ref"].Rows.Add(drRefDef);
      drRefDef = dsTab.Tables["Ref"].NewRow();
      drRefDef["Tables_ID"] = drTableDef["ID_Tables"];
      drRefDef["ConstraintName"] = "FK_tblWebNavig_tblAuftrGwerk";
      drRefDef["ColumnName"] = "AufGw_ID";
      drRefDef["RefTableName"] = "tblAuftrGwerk";
      drRefDef["RefColumnName"] = "ID_AufGw";
      dsTab.Tables["Ref"].Rows.Add(drRefDef);
      drRefDef = dsTab.Tables["Ref"].NewRow();
      drRefDef["Tables_ID"] = drTableDef["ID_Tables"];
      drRefDef["ConstraintName"] = "FK_tblWebNavig_tblFoldr";
      drRefDef["ColumnName"] = "Foldr_ID";
      drRefDef["RefTableName"] = "tblFoldr";
      drRefDef["RefColumnName"] = "ID_Foldr";
      dsTab.Tables["Ref"].Rows.Add(drRefDef);
      // Owner_ID is a second reference to ID_Perso of tblPerso, next to Perso_ID, under its own
      // constraint name.
      drRefDef = dsTab.Tables["Ref"].NewRow();
      drRefDef["Tables_ID"] = drTableDef["ID_Tables"];
      drRefDef["ConstraintName"] = "FK_tblWebNavig_tblPerso2";
      drRefDef["ColumnName"] = "Owner_ID";
      drRefDef["RefTableName"] = "tblPerso";
      drRefDef["RefColumnName"] = "ID_Perso";
      dsTab.Tables["Ref"].Rows.Add(drRefDef);

      return dsTab;
    }

    // class member users may want to parametize
    public static List<string> eeListReferenceTables = new List<string> { "tblFirma", "tblWebNavig", "tblPerso", "tblWebUIKat", "tblAuftrGwerk", "tblFoldr" };
    /// <summary>
    /// This value is appended as-is into the where clause of both query methods, so it must be a
    /// valid parameter name for the command that runs the query. Changing it changes the name the
    /// caller binds.
    /// </summary>
    public static string eeAufGwPlaceholder = "@AufGwID";

    // class members for user information
    public static string eeTableNameUserDescription = null;
    /// <summary>
    /// Both description fields start as null and no method in this class assigns them.
    /// </summary>
    public static string eeColumnDefinition = null;
  }
}
