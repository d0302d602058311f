/*
 * Describes the tblWebNaLng table as DataSet rows and builds a select over it that also carries a
 * Foldr_ID from a joined table. fktGetTableDef supplies six column rows and two reference rows.
 * Both query methods read the column names from it and write a union of two selects: one reaches
 * tblWebUIKat through UIKat_ID and the other reaches tblWebNavig through Navig_ID. The alternate
 * query differs only in restricting the second join to tblWebNavig rows with Root set to 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

// this class is designed to be instanceless, all public members are static
namespace renviNo
{
  public static class chk_tblWebNaLng
  {
    // class members which can be customized by the user (via non-generator source)
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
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
          // Each name is added once, in the order of the Col rows, and both halves of the union
          // reuse this one list so their column counts and order match.
          if (!lCols.Contains(sColName)) { lCols.Add(sColName); }
        }
      }
      sQry = "Select tblWebNaLng." + string.Join(", tblWebNaLng.", lCols) + "";
      // Foldr_ID has no table prefix and is not a column of tblWebNaLng, so it comes from the
      // joined table; it follows the defined columns in both halves.
      sQry += " , Foldr_ID ";
      sQry += " from tblWebNaLng ";
      // This is an inner join, so a row whose UIKat_ID is null or matches no tblWebUIKat row is
      // missing from this half.
      sQry += " join tblWebUIKat on ID_UIKat = tblWebNaLng.UIKat_ID ";
      // Union rather than union all merges identical rows. A row linked through both UIKat_ID and
      // Navig_ID appears once when both joins yield the same Foldr_ID, and twice when they differ.
      sQry += " union ";
      sQry += " Select tblWebNaLng." + string.Join(", tblWebNaLng.", lCols) + "";
      sQry += " , Foldr_ID ";
      sQry += " from tblWebNaLng ";
      // A row found in neither join, for example one with both UIKat_ID and Navig_ID null, is
      // absent from the whole result.
      sQry += " join tblWebNavig on ID_Navig = tblWebNaLng.Navig_ID ";

      return sQry;
    }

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
      sQry = "Select tblWebNaLng." + string.Join(", tblWebNaLng.", lCols) + "";
      sQry += " , Foldr_ID ";
      sQry += " from tblWebNaLng ";
      sQry += " join tblWebUIKat on ID_UIKat = tblWebNaLng.UIKat_ID ";
      sQry += " union ";
      sQry += " Select tblWebNaLng." + string.Join(", tblWebNaLng.", lCols) + "";
      sQry += " , Foldr_ID ";
      sQry += " from tblWebNaLng ";
      // The extra [Root] = 1 keeps only rows whose linked tblWebNavig row has Root set. A row
      // linked only to a non-root navigation entry drops out here, while the tblWebUIKat half is
      // unchanged.
      sQry += " join tblWebNavig on ID_Navig = tblWebNaLng.Navig_ID and [Root] = 1";

      return sQry;
    }

    // class members never to be altered by a user

    public static DataSet fktGetTableDef()
    {
      DataSet dsTab = new zClassDsEmptyTableDef();

      DataRow drTableDef = dsTab.Tables["Tab"].NewRow();
      drTableDef["TableName"] = "tblWebNaLng";
      dsTab.Tables["Tab"].Rows.Add(drTableDef);

      // ID_NaLng alone is the key. The three ID columns after it are nullable, and only UIKat_ID
      // and Navig_ID receive reference rows below.
      DataRow drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "ID_NaLng";
      drColDef["isPK"] = "True";
      drColDef["PKname"] = "PK_tblWebNaLng";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "False";
      drColDef["AutoIncStart"] = 240000000;
      drColDef["AutoInc"] = 1;
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "NaKat_ID";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "True";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "Navig_ID";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "True";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "UIKat_ID";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "True";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "Sprache";
      drColDef["ColumnType"] = "VARCHAR";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 50;
      drColDef["isNullable"] = "False";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "Uebersetzung";
      drColDef["ColumnType"] = "VARCHAR";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 100;
      drColDef["isNullable"] = "True";
      dsTab.Tables["Col"].Rows.Add(drColDef);

      // These two references match the join conditions in the query methods and the two names in
      // eeListReferenceTables.
      DataRow drRefDef = dsTab.Tables["Ref"].NewRow();
      drRefDef["Tables_ID"] = drTableDef["ID_Tables"];
      drRefDef["ConstraintName"] = "FK_tblWebNaLng_tblWebUIKat";
      drRefDef["ColumnName"] = "UIKat_ID";
      drRefDef["RefTableName"] = "tblWebUIKat";
      drRefDef["RefColumnName"] = "ID_UIKat";
      dsTab.Tables["Ref"].Rows.Add(drRefDef);
      drRefDef = dsTab.Tables["Ref"].NewRow();
      drRefDef["Tables_ID"] = drTableDef["ID_Tables"];
      drRefDef["ConstraintName"] = "FK_tblWebNaLng_tblWebNavig";
      drRefDef["ColumnName"] = "Navig_ID";
      drRefDef["RefTableName"] = "tblWebNavig";
      drRefDef["RefColumnName"] = "ID_Navig";
      dsTab.Tables["Ref"].Rows.Add(drRefDef);

      return dsTab;
    }

    // class member users may want to parametize
    public static List<string> eeListReferenceTables = new List<string> { "tblWebUIKat", "tblWebNavig" };
    public static string eeAufGwPlaceholder = "@AufGwID";

    // class members for user information
    public static string eeTableNameUserDescription = null;
    /// <summary>
    /// Both description fields start as null and no method in this class assigns them.
    /// </summary>
    public static string eeColumnDefinition = null;
  }
}
