/*
 * Describes the table tblStatuPlan as a table-definition DataSet and builds a SELECT over its
 * columns. fktGetTableDef puts one "Tab" row and three "Col" rows into a new
 * zClassDsEmptyTableDef. The query methods call it on every use and turn the column names into a
 * qualified select list.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
  public static class chk_tblStatuPlan
  {
    /// <summary>
    /// This yields "Select tblStatuPlan.ID_StaPl, tblStatuPlan.Name, tblStatuPlan.rowguid from
    /// tblStatuPlan ".
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string str = "";
      DataSet tableDef = chk_tblStatuPlan.fktGetTableDef();
      List<string> stringList = new List<string>() { "*" };
      // If no "Col" table is present, the query falls back to "Select tblStatuPlan.* from
      // tblStatuPlan ".
      if (tableDef.Tables.Contains("Col"))
      {
        stringList = new List<string>();
        for (int index = 0; index < tableDef.Tables["Col"].Rows.Count; ++index)
        {
          string str1 = tableDef.Tables["Col"].Rows[index]["ColumnName"].ToString();
          // Names already in the list are ignored, so repeated column rows do not repeat in the
          // select.
          if (!stringList.Contains(str1))
            stringList.Add(str1);
        }
      }
      // Each name after the first gets ", tblStatuPlan." before it, and the first gets it from the
      // literal.
      string str2 = str + "Select tblStatuPlan." + string.Join(", tblStatuPlan.", (IEnumerable<string>) stringList);
      string str3 = (str2 != null ? str2 : "") + " from tblStatuPlan ";
      return str3 != null ? str3 : "";
    }

    /// <summary>
    /// Gives the same result as fktGetSqlQuery.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string str = "";
      DataSet tableDef = chk_tblStatuPlan.fktGetTableDef();
      List<string> stringList = new List<string>() { "*" };
      if (tableDef.Tables.Contains("Col"))
      {
        stringList = new List<string>();
        for (int index = 0; index < tableDef.Tables["Col"].Rows.Count; ++index)
        {
          string str1 = tableDef.Tables["Col"].Rows[index]["ColumnName"].ToString();
          if (!stringList.Contains(str1))
            stringList.Add(str1);
        }
      }
      string str2 = str + "Select tblStatuPlan." + string.Join(", tblStatuPlan.", (IEnumerable<string>) stringList);
      string str3 = (str2 != null ? str2 : "") + " from tblStatuPlan ";
      return str3 != null ? str3 : "";
    }

    public static DataSet fktGetTableDef()
    {
      DataSet emptyTableDef = (DataSet) new zClassDsEmptyTableDef();
      DataRow row1 = emptyTableDef.Tables["Tab"].NewRow();
      row1["TableName"] = (object) "tblStatuPlan";
      emptyTableDef.Tables["Tab"].Rows.Add(row1);
      DataRow row2 = emptyTableDef.Tables["Col"].NewRow();
      row2["ColumnName"] = (object) "ID_StaPl";
      row2["isPK"] = (object) "True";
      row2["PKname"] = (object) "PK_tblStatuPlan";
      row2["ColumnType"] = (object) "INT";
      // ID_Tables of the Tab row becomes each column's Tables_ID.
      row2["Tables_ID"] = row1["ID_Tables"];
      row2["ColumnLength"] = (object) 10;
      row2["isNullable"] = (object) "False";
      // The key uses AutoIncStart 100000000 and AutoInc 1. ID_StaPl is the column that
      // tblStatuPlanDetail.StaPl_ID refers to.
      row2["AutoIncStart"] = (object) 100000000;
      row2["AutoInc"] = (object) 1;
      emptyTableDef.Tables["Col"].Rows.Add(row2);
      DataRow row3 = emptyTableDef.Tables["Col"].NewRow();
      row3["ColumnName"] = (object) "Name";
      row3["ColumnType"] = (object) "VARCHAR";
      row3["Tables_ID"] = row1["ID_Tables"];
      // ColumnLength holds the VARCHAR size, here 50; fixed-size types below use 0.
      row3["ColumnLength"] = (object) 50;
      row3["isNullable"] = (object) "False";
      emptyTableDef.Tables["Col"].Rows.Add(row3);
      DataRow row4 = emptyTableDef.Tables["Col"].NewRow();
      row4["ColumnName"] = (object) "rowguid";
      row4["ColumnType"] = (object) "UNIQUEIDENTIFIER";
      row4["Tables_ID"] = row1["ID_Tables"];
      row4["ColumnLength"] = (object) 0;
      row4["isNullable"] = (object) "False";
      // The default is SQL text that is kept as written.
      row4["DefaultValue"] = (object) "(newsequentialid())";
      emptyTableDef.Tables["Col"].Rows.Add(row4);
      return emptyTableDef;
    }

    /// <summary>
    /// Only an empty entry, which matches this definition having no "Ref" rows.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>()
    {
      ""
    };
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = (string) null;
    public static string eeColumnDefinition = (string) null;
  }
}
