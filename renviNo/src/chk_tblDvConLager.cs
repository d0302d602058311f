/*
 * Describes the link table tblDvConLager and builds SELECT text for it. fktGetTableDef fills a
 * fresh DataSet with one Tab row, three Col rows and three Ref rows. Both query builders take the
 * column names from its Col table and prefix each with the table name. They then join tblDvCon and
 * tblPerso, keep only active tblDvCon rows, and may add an AufGw_ID filter through the @AufGwID
 * placeholder.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace renviNo
{
  public static class chk_tblDvConLager
  {
    /// <summary>
    /// Holds the same three table names, in the same order, as the RefTableName values that
    /// fktGetTableDef writes into its Ref rows.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>
    {        "tblDvCon"        , "tblLager"        , "tblDvLnkStatu" 
    };

    /// <summary>
    /// Read each time a query is built, so assigning another value changes the parameter name in
    /// every later query from this class.
    /// </summary>
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;

    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sqlSelectResult = "";
      System.Data.DataSet ds = fktGetTableDef();

      // The star default is kept only when the DataSet has no Col table; otherwise the list is
      // rebuilt from the column definitions in row order.
      var listCols = new List<string> { "*" };

      if (ds.Tables.Contains("Col"))
      {
        listCols = new List<string>();
        for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
        {
          var strColName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
          // Skips a repeated column name and keeps its first position, so the SELECT list never
          // names a column twice.
          if (!listCols.Contains(strColName))
            listCols.Add(strColName);
        }
      }

      // With the three defined columns this gives 'Select tblDvConLager.DvCon_ID,
      // tblDvConLager.Lager_ID, tblDvConLager.LnSta_ID'.
      sqlSelectResult = "Select tblDvConLager." + string.Join(", tblDvConLager.", listCols);

      // Einsteller is Name, a comma and a space, then Vorname. Under SQL Server's default null
      // handling it is NULL if either part is NULL or no tblPerso row matches.
      sqlSelectResult += " , co.Bezeichnung, co.Revision, co.RevText, co.Bemerkung, co.Datum, pe.Name + ', ' + pe.Vorname AS Einsteller ";

      sqlSelectResult = sqlSelectResult + " from tblDvConLager ";
      // The WHERE tests co.AktivCont = 1, so link rows with no matching tblDvCon row get NULL
      // there and are dropped, even though the join is an outer join.
      sqlSelectResult = sqlSelectResult + " LEFT OUTER JOIN tblDvCon AS co ON co.ID_DvCon = DvCon_ID " +
        " LEFT OUTER JOIN tblPerso AS pe ON pe.ID_Perso = co.Perso_ID " +
        " WHERE (co.AktivCont = 1) ";
      // The placeholder is added as text, not as a value, so the command that runs this query must
      // supply a parameter under that name.
      if (addAufGwWhere)
        sqlSelectResult += " and co.AufGw_ID = " + eeAufGwPlaceholder;

      return sqlSelectResult;
    }

    /// <summary>
    /// Yields the same statement as fktGetSqlQuery, apart from one space before the first JOIN.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sqlSelectResult = "";
      System.Data.DataSet ds = fktGetTableDef();

      var listCols = new List<string> { "*" };

      if (ds.Tables.Contains("Col"))
      {
        listCols = new List<string>();
        for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
        {
          var strColName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
          if (!listCols.Contains(strColName))
            listCols.Add(strColName);
        }
      }

      sqlSelectResult = "Select tblDvConLager." + string.Join(", tblDvConLager.", listCols);

      sqlSelectResult += " , co.Bezeichnung, co.Revision, co.RevText, co.Bemerkung, co.Datum, pe.Name + ', ' + pe.Vorname AS Einsteller ";

      sqlSelectResult = sqlSelectResult + " from tblDvConLager ";
      sqlSelectResult = sqlSelectResult + "LEFT OUTER JOIN tblDvCon AS co ON co.ID_DvCon = DvCon_ID " +
        " LEFT OUTER JOIN tblPerso AS pe ON pe.ID_Perso = co.Perso_ID " +
        " WHERE (co.AktivCont = 1) ";
      if (addAufGwWhere)
        sqlSelectResult += " and co.AufGw_ID = " + eeAufGwPlaceholder;

      return sqlSelectResult;
    }


    public static System.Data.DataSet fktGetTableDef()
    {
      System.Data.DataSet ds = new zClassDsEmptyTableDef();

      var rowTab = ds.Tables["Tab"].NewRow();
      rowTab["TableName"] = "tblDvConLager";
      ds.Tables["Tab"].Rows.Add(rowTab);

      // DvCon_ID and Lager_ID both carry isPK True with the same PKname, which describes a
      // composite key of the two columns.
      var rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "DvCon_ID";
      rowCol["isPK"] = "True";
      rowCol["PKname"] = "PK_tblDvConLager";
      rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 0;
      rowCol["isNullable"] = "False";
      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Lager_ID";
      rowCol["isPK"] = "True";
      rowCol["PKname"] = "PK_tblDvConLager";
      rowCol["ColumnType"] = "INT";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 10;
      rowCol["isNullable"] = "False";
      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "LnSta_ID";
      rowCol["ColumnType"] = "INT";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 10;
      rowCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(rowCol);

      var rowRef = ds.Tables["Ref"].NewRow();
      rowRef["Tables_ID"] = rowTab["ID_Tables"];
      rowRef["ConstraintName"] = "FK_tblDvConLager_tblDvCon";
      rowRef["ColumnName"] = "DvCon_ID";
      rowRef["RefTableName"] = "tblDvCon";
      rowRef["RefColumnName"] = "ID_DvCon";
      ds.Tables["Ref"].Rows.Add(rowRef);

      rowRef = ds.Tables["Ref"].NewRow();
      rowRef["Tables_ID"] = rowTab["ID_Tables"];
      rowRef["ConstraintName"] = "FK_tblDvConLager_tblLager";
      rowRef["ColumnName"] = "Lager_ID";
      rowRef["RefTableName"] = "tblLager";
      rowRef["RefColumnName"] = "ID_Lager";
      ds.Tables["Ref"].Rows.Add(rowRef);

      rowRef = ds.Tables["Ref"].NewRow();
      rowRef["Tables_ID"] = rowTab["ID_Tables"];
      rowRef["ConstraintName"] = "FK_tblDvConLager_tblDvLnkStatu";
      rowRef["ColumnName"] = "LnSta_ID";
      rowRef["RefTableName"] = "tblDvLnkStatu";
      rowRef["RefColumnName"] = "ID_LnSta";
      ds.Tables["Ref"].Rows.Add(rowRef);

      return ds;
    }
    
  }
}
