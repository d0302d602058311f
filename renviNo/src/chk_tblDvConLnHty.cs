/*
 * Describes the history table tblDvConLnHty and builds a plain SELECT of its columns.
 * fktGetTableDef returns a fresh DataSet with one Tab row, ten Col rows and three Ref rows. Both
 * query builders read the Col names back from that DataSet. Neither query joins the referenced
 * tables or adds a WHERE clause, so each returns all rows of tblDvConLnHty.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace renviNo
{
  public static class chk_tblDvConLnHty
  {
    /// <summary>
    /// Same names, in the same order, as the RefTableName values in the Ref rows that
    /// fktGetTableDef adds.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>
    {        "tblDvLnkStatu"        , "tblPerso"        , "tblScanr" 
    };

    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;

    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sqlSelectResult = "";
      System.Data.DataSet ds = fktGetTableDef();

      var listCols = new List<string> { "*" };

      // Contains is true for the DataSet that fktGetTableDef returns, because that method has
      // already added rows to Col, so the star default is replaced.
      if (ds.Tables.Contains("Col"))
      {
        listCols = new List<string>();
        // Column names come back in the order the Col rows were added, so the SELECT list starts
        // with ID_LnHty and ends with LnSta_ID.
        for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
        {
          var strColName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
          // A duplicate name would be kept once, at its first position.
          if (!listCols.Contains(strColName))
            listCols.Add(strColName);
        }
      }

      // The list yields 'Select tblDvConLnHty.ID_LnHty, tblDvConLnHty.Tabelle, …,
      // tblDvConLnHty.LnSta_ID', and the next line appends ' from tblDvConLnHty '.
      sqlSelectResult = "Select tblDvConLnHty." + string.Join(", tblDvConLnHty.", listCols);

      sqlSelectResult = (sqlSelectResult ?? "") + " from tblDvConLnHty ";

      return sqlSelectResult;
    }

    /// <summary>
    /// Builds exactly the same text as fktGetSqlQuery.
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

      sqlSelectResult = "Select tblDvConLnHty." + string.Join(", tblDvConLnHty.", listCols);

      sqlSelectResult = (sqlSelectResult ?? "") + " from tblDvConLnHty ";

      return sqlSelectResult;
    }


    /// <summary>
    /// Each call creates a new zClassDsEmptyTableDef, so the rows added here never build up across
    /// calls.
    /// </summary>
    public static System.Data.DataSet fktGetTableDef()
    {
      System.Data.DataSet ds = new zClassDsEmptyTableDef();

      var rowTab = ds.Tables["Tab"].NewRow();
      rowTab["TableName"] = "tblDvConLnHty";

      // The Tab row is added before any column reads rowTab["ID_Tables"], so Tables_ID receives
      // whatever value that row holds once it is in the table.
      ds.Tables["Tab"].Rows.Add(rowTab);

      var rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "ID_LnHty";
      // ID_LnHty is the only key column. It is also the only column in these definitions with
      // AutoIncStart and AutoInc set, both to 1.
      rowCol["isPK"] = "True";
      rowCol["PKname"] = "PK_tblDvConLnHty";
      rowCol["ColumnType"] = "INT";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 10;
      rowCol["isNullable"] = "False";
      rowCol["AutoIncStart"] = 1;
      rowCol["AutoInc"] = 1;

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      // The five VARCHAR columns share length 50 and none of them is nullable.
      rowCol["ColumnName"] = "Tabelle";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 50;
      rowCol["isNullable"] = "False";
      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "SpalteBez1";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 50;
      rowCol["isNullable"] = "False";
      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "SpalteBez2";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 50;
      rowCol["isNullable"] = "False";
      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "WertSpalte1";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 50;
      rowCol["isNullable"] = "False";
      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "WertSpalte2";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 50;
      rowCol["isNullable"] = "False";
      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      // ColumnLength is 0 for SMALLDATETIME, as it is for UNIQUEIDENTIFIER and BIT elsewhere,
      // while INT columns carry 10.
      rowCol["ColumnName"] = "Datum";
      rowCol["ColumnType"] = "SMALLDATETIME";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 0;
      rowCol["isNullable"] = "False";
      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      // Perso_ID, Scanr_ID and LnSta_ID are nullable INT columns, and each one is backed by one of
      // the three Ref rows below.
      rowCol["ColumnName"] = "Perso_ID";
      rowCol["ColumnType"] = "INT";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 10;
      rowCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Scanr_ID";
      rowCol["ColumnType"] = "INT";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 10;
      rowCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "LnSta_ID";
      rowCol["ColumnType"] = "INT";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 10;
      rowCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(rowCol);

      // The Ref rows link LnSta_ID, Perso_ID and Scanr_ID to the ID_ column of their tables. Each
      // constraint name is FK_tblDvConLnHty_ followed by the referenced table.
      var rowRef = ds.Tables["Ref"].NewRow();
      rowRef["Tables_ID"] = rowTab["ID_Tables"];
      rowRef["ConstraintName"] = "FK_tblDvConLnHty_tblDvLnkStatu";
      rowRef["ColumnName"] = "LnSta_ID";
      rowRef["RefTableName"] = "tblDvLnkStatu";
      rowRef["RefColumnName"] = "ID_LnSta";

      ds.Tables["Ref"].Rows.Add(rowRef);

      rowRef = ds.Tables["Ref"].NewRow();
      rowRef["Tables_ID"] = rowTab["ID_Tables"];
      rowRef["ConstraintName"] = "FK_tblDvConLnHty_tblPerso";
      rowRef["ColumnName"] = "Perso_ID";
      rowRef["RefTableName"] = "tblPerso";
      rowRef["RefColumnName"] = "ID_Perso";

      ds.Tables["Ref"].Rows.Add(rowRef);

      rowRef = ds.Tables["Ref"].NewRow();
      rowRef["Tables_ID"] = rowTab["ID_Tables"];
      rowRef["ConstraintName"] = "FK_tblDvConLnHty_tblScanr";
      rowRef["ColumnName"] = "Scanr_ID";
      rowRef["RefTableName"] = "tblScanr";
      rowRef["RefColumnName"] = "ID_Scanr";

      ds.Tables["Ref"].Rows.Add(rowRef);

      return ds;
    }
    
  }
}
