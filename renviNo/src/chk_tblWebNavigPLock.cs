/*
 * Describes the tblWebNavigPLock table, which links a tblWebNavig row to a tblPerso row, and
 * builds a plain select of its two columns. fktGetTableDef supplies two column rows that together
 * form the key, plus one reference row per column. The two query methods read the column names
 * from it and return the same text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

// this class is designed to be instanceless, all public members are static
namespace renviNo
{
  public static class chk_tblWebNavigPLock
  {
    // class members which can be customized by the user (via non-generator source)
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sQry = "";

      // The definition is rebuilt on each call. With its two column rows the result is Select
      // tblWebNavigPLock.Navig_ID, tblWebNavigPLock.Perso_ID from tblWebNavigPLock.
      DataSet dsTabDef = fktGetTableDef();
      List<string> lCols = new List<string> { "*" };
      if (dsTabDef.Tables.Contains("Col"))
      {
        lCols = new List<string>();
        for (int i = 0; i < dsTabDef.Tables["Col"].Rows.Count; i++)
        {
          string sColName = dsTabDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
          // A repeated name is skipped, so each column appears once.
          if (!lCols.Contains(sColName)) { lCols.Add(sColName); }
        }
      }
      sQry = "Select tblWebNavigPLock." + string.Join(", tblWebNavigPLock.", lCols) + "";
      sQry += " from tblWebNavigPLock ";

      return sQry;
    }

    /// <summary>
    /// Returns the same text as fktGetSqlQuery, so a change meant for both must be made in both.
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
      sQry = "Select tblWebNavigPLock." + string.Join(", tblWebNavigPLock.", lCols) + "";
      sQry += " from tblWebNavigPLock ";

      return sQry;
    }

    // class members never to be altered by a user

    public static DataSet fktGetTableDef()
    {
      DataSet dsTab = new zClassDsEmptyTableDef();

      DataRow drTableDef = dsTab.Tables["Tab"].NewRow();
      drTableDef["TableName"] = "tblWebNavigPLock";
      dsTab.Tables["Tab"].Rows.Add(drTableDef);

      // Navig_ID and Perso_ID both carry isPK True under the same PKname, describing a key made of
      // the pair, and neither column sets AutoIncStart or AutoInc.
      DataRow drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "Navig_ID";
      drColDef["isPK"] = "True";
      drColDef["PKname"] = "PK_tblWebNavigPLock";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "False";
      dsTab.Tables["Col"].Rows.Add(drColDef);
      drColDef = dsTab.Tables["Col"].NewRow();
      drColDef["ColumnName"] = "Perso_ID";
      drColDef["isPK"] = "True";
      drColDef["PKname"] = "PK_tblWebNavigPLock";
      drColDef["ColumnType"] = "INT";
      drColDef["Tables_ID"] = drTableDef["ID_Tables"];
      drColDef["ColumnLength"] = 10;
      drColDef["isNullable"] = "False";
      dsTab.Tables["Col"].Rows.Add(drColDef);

      // Each key column is also a reference: Perso_ID to ID_Perso of tblPerso and Navig_ID to
      // ID_Navig of tblWebNavig, matching the two names in eeListReferenceTables.
      DataRow drRefDef = dsTab.Tables["Ref"].NewRow();
      drRefDef["Tables_ID"] = drTableDef["ID_Tables"];
      drRefDef["ConstraintName"] = "FK_tblWebNavigPLock_tblPerso";
      drRefDef["ColumnName"] = "Perso_ID";
      drRefDef["RefTableName"] = "tblPerso";
      drRefDef["RefColumnName"] = "ID_Perso";
      dsTab.Tables["Ref"].Rows.Add(drRefDef);
      drRefDef = dsTab.Tables["Ref"].NewRow();
      drRefDef["Tables_ID"] = drTableDef["ID_Tables"];
      drRefDef["ConstraintName"] = "FK_tblWebNavigPLock_tblWebNavig";
      drRefDef["ColumnName"] = "Navig_ID";
      drRefDef["RefTableName"] = "tblWebNavig";
      drRefDef["RefColumnName"] = "ID_Navig";
      dsTab.Tables["Ref"].Rows.Add(drRefDef);

      return dsTab;
    }

    // class member users may want to parametize
    public static List<string> eeListReferenceTables = new List<string> { "tblPerso", "tblWebNavig" };
    public static string eeAufGwPlaceholder = "@AufGwID";

    // class members for user information
    public static string eeTableNameUserDescription = null;
    /// <summary>
    /// Both description fields start as null and no method in this class assigns them.
    /// </summary>
    public static string eeColumnDefinition = null;
  }
}
