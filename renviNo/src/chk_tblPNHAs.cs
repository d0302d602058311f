/*
 * Describes the tblPNHAs table, which pairs two hierarchy entries with two hierarchy types, and
 * builds the SELECT that shows them with readable labels. The two query methods produce identical
 * SQL from the same column list that fktGetTableDef supplies. That column list is the key pair
 * PNHir1_ID/PNHir2_ID followed by PNHTy1_ID and PNHTy2_ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
  public static class chk_tblPNHAs
  {
    /// <summary>
    /// tblPNHir is joined twice (hi1, hi2) and tblPNHTy twice (ty1, ty2), one alias for each of the
    /// paired columns. This lets each side of a pair get its own label.
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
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
      sql = "Select tblPNHAs." + string.Join(", tblPNHAs.", columnList);
      // This builds labels such as "[12] - Roof" from Nummer "12" and Bezeichnung "Roof". Under
      // SQL Server's usual NULL concatenation rules, an unmatched left join makes the whole label
      // NULL. AufGw_ID is taken from the first type only.
      sql += " ,'[' + hi1.Nummer + '] - ' + hi1.Bezeichnung as Hierarchie1, ty1.Name as Typ1 " +
             " ,'[' + hi2.Nummer + '] - ' + hi2.Bezeichnung as Hierarchie2, ty2.Name as Typ2 " +
             " ,ty1.AufGw_ID ";
      sql += " from tblPNHAs ";
      sql += " left outer join tblPNHir hi1 on hi1.ID_PNHir = PNHir1_ID "+
             " left outer join tblPNHir hi2 on hi2.ID_PNHir = PNHir2_ID "+
             " left outer join tblPNHTy ty1 on ty1.ID_PNHTy = PNHTy1_ID "+
             " left outer join tblPNHTy ty2 on ty2.ID_PNHTy = PNHTy2_ID ";

      // The filter compares ty1.AufGw_ID, so rows without a matching first type fail the
      // comparison and drop out. In effect this makes the ty1 join behave like an inner join.
      if (addAufGwWhere) sql += " where ty1.AufGw_ID = " + eeAufGwPlaceholder;

      return sql;
    }
    /// <summary>
    /// This returns exactly the same text as fktGetSqlQuery for the same addAufGwWhere value.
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
      sql = "Select tblPNHAs." + string.Join(", tblPNHAs.", columnList);
      sql += " ,'[' + hi1.Nummer + '] - ' + hi1.Bezeichnung as Hierarchie1, ty1.Name as Typ1 " +
             " ,'[' + hi2.Nummer + '] - ' + hi2.Bezeichnung as Hierarchie2, ty2.Name as Typ2 " +
             " ,ty1.AufGw_ID ";
      sql += " from tblPNHAs ";
      sql += " left outer join tblPNHir hi1 on hi1.ID_PNHir = PNHir1_ID " +
             " left outer join tblPNHir hi2 on hi2.ID_PNHir = PNHir2_ID " +
             " left outer join tblPNHTy ty1 on ty1.ID_PNHTy = PNHTy1_ID " +
             " left outer join tblPNHTy ty2 on ty2.ID_PNHTy = PNHTy2_ID ";

      if (addAufGwWhere) sql += " where ty1.AufGw_ID = " + eeAufGwPlaceholder;

      return sql;
    }


    public static System.Data.DataSet fktGetTableDef()
    {
      System.Data.DataSet ds = new zClassDsEmptyTableDef();
      DataRow rtab;

      rtab = ds.Tables["Tab"].NewRow();
      rtab["TableName"] = "tblPNHAs";
      ds.Tables["Tab"].Rows.Add(rtab);

      DataRow rcol;
      // Both hierarchy columns carry isPK with the same PKname, which forms one composite key. A
      // given pair of hierarchy entries can therefore occur only once.
      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "PNHir1_ID";
      rcol["isPK"] = "TRUE";
      rcol["PKname"] = "PK_tblPNHAs";
      rcol["ColumnType"] = "INT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 10;
      rcol["isNullable"] = "FALSE";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "PNHir2_ID";
      rcol["isPK"] = "TRUE";
      rcol["PKname"] = "PK_tblPNHAs";
      rcol["ColumnType"] = "INT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 10;
      rcol["isNullable"] = "FALSE";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "PNHTy1_ID";
      rcol["ColumnType"] = "INT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 10;
      rcol["isNullable"] = "FALSE";
      ds.Tables["Col"].Rows.Add(rcol);

      rcol = ds.Tables["Col"].NewRow();
      rcol["ColumnName"] = "PNHTy2_ID";
      rcol["ColumnType"] = "INT";
      rcol["Tables_ID"] = rtab["ID_Tables"];
      rcol["ColumnLength"] = 10;
      rcol["isNullable"] = "FALSE";
      ds.Tables["Col"].Rows.Add(rcol);

      DataRow rref;
      // There are two foreign keys each to tblPNHTy and tblPNHir, one for each column of a pair.
      // The constraint names differ only by the trailing "1".
      rref = ds.Tables["Ref"].NewRow();
      rref["Tables_ID"] = rtab["ID_Tables"];
      rref["ConstraintName"] = "FK_tblPNHTy_tblPNHAs1";
      rref["ColumnName"] = "PNHTy2_ID";
      rref["RefTableName"] = "tblPNHTy";
      rref["RefColumnName"] = "ID_PNHTy";
      ds.Tables["Ref"].Rows.Add(rref);

      rref = ds.Tables["Ref"].NewRow();
      rref["Tables_ID"] = rtab["ID_Tables"];
      rref["ConstraintName"] = "FK_tblPNHTy_tblPNHAs";
      rref["ColumnName"] = "PNHTy1_ID";
      rref["RefTableName"] = "tblPNHTy";
      rref["RefColumnName"] = "ID_PNHTy";
      ds.Tables["Ref"].Rows.Add(rref);

      rref = ds.Tables["Ref"].NewRow();
      rref["Tables_ID"] = rtab["ID_Tables"];
      rref["ConstraintName"] = "FK_tblPNHir_tblPNHAs1";
      rref["ColumnName"] = "PNHir2_ID";
      rref["RefTableName"] = "tblPNHir";
      rref["RefColumnName"] = "ID_PNHir";
      ds.Tables["Ref"].Rows.Add(rref);

      rref = ds.Tables["Ref"].NewRow();
      rref["Tables_ID"] = rtab["ID_Tables"];
      rref["ConstraintName"] = "FK_tblPNHir_tblPNHAs";
      rref["ColumnName"] = "PNHir1_ID";
      rref["RefTableName"] = "tblPNHir";
      rref["RefColumnName"] = "ID_PNHir";
      ds.Tables["Ref"].Rows.Add(rref);

      return ds;
    }

    /// <summary>
    /// Lists the two distinct tables that the four reference rows point to.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string> { "tblPNHTy","tblPNHir" };
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;
  }
}
