/*
 * Builds the schema description of the tblPNEin table as an in-memory DataSet and derives SELECT
 * statements from it. fktGetTableDef fills the "Tab", "Col" and "Ref" tables of a
 * zClassDsEmptyTableDef with one table row, the column rows and the foreign-key rows. Both query
 * builders call fktGetTableDef on every call and read the "Col" rows to produce the explicit
 * column list, so adding, removing or reordering a column row changes the generated SQL. The
 * static fields hold the referenced table names and the parameter placeholder that the filtered
 * query embeds.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
  /// <summary>
  /// Static holder; the ee* fields are public and mutable, so a change made by any caller is seen
  /// by every later query built here.
  /// </summary>
  public static class chk_tblPNEin
  {
    /// <summary>
    /// Returns tblPNEin's defined columns plus the WebStatus label, optionally filtered by
    /// AufGw_ID. The SQL is built by string concatenation, and the AufGw value stays a named
    /// parameter for the caller to bind.
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sql = "";
      System.Data.DataSet ds = fktGetTableDef();

      // If the definition had no "Col" table, this single entry makes the statement select
      // tblPNEin.* instead of listing columns.
      List<string> columnList = new List<string> { "*" };
      if (ds.Tables.Contains("Col"))
      {
        columnList = new List<string>();
        for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
        {
          string c = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
          // A column name that appears twice is listed once, at its first position, so the SELECT
          // never repeats a column.
          if (!columnList.Contains(c)) columnList.Add(c);
        }
      }
      // Join puts the "tblPNEin." prefix before every name after the first, and the literal
      // supplies the first prefix. For example, ["ID_PNEin","Name"] gives "Select
      // tblPNEin.ID_PNEin, tblPNEin.Name".
      sql = "Select tblPNEin." + string.Join(", tblPNEin.", columnList);
      sql += " ,tblWebStatuKateg.Bezeichnung as WebStatus";
      sql += " from tblPNEin ";
      // These are left joins, so a row with no matching tblWebStatuKateg entry is still returned,
      // with WebStatus set to NULL. The tblPNStr join adds no selected column. Of the two FROM
      // clauses, only this one has it.
      sql += " left outer join tblWebStatuKateg on ID_WSKat = WSKat_ID left join tblPNStr on ID_PNStr = PNStr_ID ";

      // AufGw_ID is unqualified and is not among the column rows defined for tblPNEin. The
      // placeholder text comes from eeAufGwPlaceholder, so the caller's parameter name must match
      // that field.
      if (addAufGwWhere) sql += " where AufGw_ID = " + eeAufGwPlaceholder;

      return sql;
    }
    /// <summary>
    /// Same SELECT list as fktGetSqlQuery, but without the tblPNStr join and without a WHERE
    /// clause. addAufGwWhere has no effect on the result here.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sql = "";
      System.Data.DataSet ds = fktGetTableDef();

      List<string> columnList = new List<string> { "*" };
      if (ds.Tables.Contains("Col"))
      {
        columnList = new List<string>();
        for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
        {
          string c = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
          if (!columnList.Contains(c)) columnList.Add(c);
        }
      }
      sql = "Select tblPNEin." + string.Join(", tblPNEin.", columnList);
      sql += " ,tblWebStatuKateg.Bezeichnung as WebStatus ";
      sql += " from tblPNEin ";
      // Only WSKat_ID is joined, so every tblPNEin row comes back whatever AufGw it belongs to.
      sql += " left outer join tblWebStatuKateg on ID_WSKat = WSKat_ID ";

      return sql;
    }


    /// <summary>
    /// Creates a new DataSet on each call, with one "Tab" row, the column rows in SELECT order and
    /// four "Ref" rows. Callers can change the returned instance without affecting later calls.
    /// </summary>
    public static System.Data.DataSet fktGetTableDef()
    {
      System.Data.DataSet ds = new zClassDsEmptyTableDef();
      DataRow rtab;

      // The table row is added before its ID_Tables value is copied into each column and reference
      // row. Whatever value ID_Tables holds at that point, given by the schema of
      // zClassDsEmptyTableDef, becomes the link between these rows.
      rtab = ds.Tables["Tab"].NewRow();
      rtab["TableName"] = "tblPNEin";
      ds.Tables["Tab"].Rows.Add(rtab);

      DataRow rcol;
      // This is the only column flagged isPK in this table, under the key name PK_tblPNEin. The
      // first column row is also the first column in the generated SELECT.
      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "ID_PNEin";
      rcol["isPK"] = "True";
      rcol["PKname"] = "PK_tblPNEin";
      rcol["ColumnType"] = "INT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 10;
      rcol["isNullable"] = "False";
      // AutoIncStart and AutoInc are set only on this column, so it is the only one carrying
      // auto-increment settings.
      rcol["AutoIncStart"] = 105000000;
      rcol["AutoInc"] = 1;
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "PNStr_ID";
      rcol["ColumnType"] = "INT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 10;
      rcol["isNullable"] = "False";
      ds.Tables["Col"].Rows.Add(rcol);

      // This is the nullable column that the self-referencing foreign key below points back into
      // tblPNEin.
      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "PNEin_ID_parent";
      rcol["ColumnType"] = "INT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 10;
      rcol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "Name";
      rcol["ColumnType"] = "VARCHAR";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 100;
      rcol["isNullable"] = "False";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "Laenge";
      rcol["ColumnType"] = "INT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 10;
      rcol["isNullable"] = "False";
      // Default values are stored as SQL default-expression text in parentheses, for example "(1)"
      // or "((0))", not as typed values.
      rcol["DefaultValue"] = "(1)";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "Text";
      rcol["ColumnType"] = "VARCHAR";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 50;
      rcol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "Regex";
      rcol["ColumnType"] = "VARCHAR";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 200;
      rcol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      // BIT columns are recorded with ColumnLength 0. INT columns use 10, and VARCHAR columns use
      // their character length.
      rcol["ColumnName"] = "istTrenner";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "Trennzeichen";
      rcol["ColumnType"] = "VARCHAR";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 3;
      rcol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istAuftragNr";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istRevision";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istPostFix";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istBauGr";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istCube";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "teilCubeLaenge";
      rcol["ColumnType"] = "INT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 10;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "(0)";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istWebStatus";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "WSKat_ID";
      rcol["ColumnType"] = "INT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 10;
      rcol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istBimGwerk";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istHobBaute";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istHobBaAbs";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istHobEtage";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istHobNutzE";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istHobRaume";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istHobFlche";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istAufGw";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      // This is a one-character VARCHAR that is not nullable and has the default expression ('0'),
      // a quoted character rather than a numeric default.
      rcol["ColumnName"] = "leerZeichen";
      rcol["ColumnType"] = "VARCHAR";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 1;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "('0')";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "startPosition";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "WsKatTyp";
      rcol["ColumnType"] = "VARCHAR";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 50;
      rcol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istLfdNr";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istPosNr";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istDcArt";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istHiearchy";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istDCCA1";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istDCCA2";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istDCCA3";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istDCCN1";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "istDCCA4";
      rcol["ColumnType"] = "BIT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 0;
      rcol["isNullable"] = "False";
      rcol["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "PNHTy_ID";
      rcol["ColumnType"] = "INT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 10;
      // The flag strings are not consistent in case: most rows use "True"/"False", while this row
      // and the next use "TRUE"/"FALSE". Code reading these values would need to compare them
      // without regard to case.
      rcol["isNullable"] = "TRUE";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "PNHirLevel";
      rcol["ColumnType"] = "INT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 10;
      rcol["isNullable"] = "FALSE";
      rcol["DefaultValue"] = "(0)";
      ds.Tables["Col"].Rows.Add(rcol);

      DataRow rref;
      // Each reference row names the local column, the target table and column, and a constraint
      // name. Every referenced table also appears in eeListReferenceTables.
      rref = ds.Tables["Ref"].NewRow();
      rref["Tables_ID"] = rtab["ID_Tables"];
      rref["ConstraintName"] = "FK_tblPNEin_tblPNStr";
      rref["ColumnName"] = "PNStr_ID";
      rref["RefTableName"] = "tblPNStr";
      rref["RefColumnName"] = "ID_PNStr";
      ds.Tables["Ref"].Rows.Add(rref);

      rref = ds.Tables["Ref"].NewRow();
      rref["Tables_ID"] = rtab["ID_Tables"];
      rref["ConstraintName"] = "FK_tblPNEin_tblWebStatuKateg";
      rref["ColumnName"] = "WSKat_ID";
      rref["RefTableName"] = "tblWebStatuKateg";
      rref["RefColumnName"] = "ID_WSKat";
      ds.Tables["Ref"].Rows.Add(rref);

      rref = ds.Tables["Ref"].NewRow();
      rref["Tables_ID"] = rtab["ID_Tables"];
      // This is a self-reference, so a tblPNEin row can point to another tblPNEin row through
      // PNEin_ID_parent.
      rref["ConstraintName"] = "FK_tblPNEin_tblPNEin";
      rref["ColumnName"] = "PNEin_ID_parent";
      rref["RefTableName"] = "tblPNEin";
      rref["RefColumnName"] = "ID_PNEin";
      ds.Tables["Ref"].Rows.Add(rref);

      rref = ds.Tables["Ref"].NewRow();
      rref["Tables_ID"] = rtab["ID_Tables"];
      rref["ConstraintName"] = "FK_tblPNHTy_tblPNEin";
      rref["ColumnName"] = "PNHTy_ID";
      rref["RefTableName"] = "tblPNHTy";
      rref["RefColumnName"] = "ID_PNHTy";
      ds.Tables["Ref"].Rows.Add(rref);
      return ds;
    }

    /// <summary>
    /// Contains the same four table names as the RefTableName values in fktGetTableDef, including
    /// tblPNEin itself because of the parent reference.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>{ "tblPNStr","tblWebStatuKateg","tblPNEin","tblPNHTy" };
    /// <summary>
    /// Embedded as text in the WHERE clause, so this is the parameter name the caller must supply
    /// when executing the filtered query.
    /// </summary>
    public static string eeAufGwPlaceholder = "@AufGwID";
    /// <summary>
    /// Both fields stay null here, and nothing in this class assigns them.
    /// </summary>
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;
  }
}
