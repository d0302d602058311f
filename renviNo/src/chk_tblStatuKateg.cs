/*
 * Describes the table tblStatuKateg as a table-definition DataSet and derives a SELECT over its
 * columns from that definition. fktGetTableDef adds one "Tab" row and four "Col" rows to a new
 * zClassDsEmptyTableDef. fktGetSqlQuery and fktGetAlternateSqlQuery each rebuild this definition
 * on every call and join its column names, prefixed with the table name, into the query text.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
  public static class chk_tblStatuKateg
  {
    /// <summary>
    /// The four columns below yield "Select tblStatuKateg.ID_StaKa, tblStatuKateg.Bezeichnung,
    /// tblStatuKateg.ID, tblStatuKateg.rowguid from tblStatuKateg ".
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string str = "";
      DataSet tableDef = chk_tblStatuKateg.fktGetTableDef();
      List<string> stringList = new List<string>() { "*" };
      // The "*" entry is used only when the definition lacks a "Col" table.
      if (tableDef.Tables.Contains("Col"))
      {
        stringList = new List<string>();
        for (int index = 0; index < tableDef.Tables["Col"].Rows.Count; ++index)
        {
          string str1 = tableDef.Tables["Col"].Rows[index]["ColumnName"].ToString();
          // Duplicate column names are dropped, so the first occurrence fixes the order.
          if (!stringList.Contains(str1))
            stringList.Add(str1);
        }
      }
      string str2 = str + "Select tblStatuKateg." + string.Join(", tblStatuKateg.", (IEnumerable<string>) stringList);
      string str3 = (str2 != null ? str2 : "") + " from tblStatuKateg ";
      return str3 != null ? str3 : "";
    }

    /// <summary>
    /// Returns the same text as fktGetSqlQuery.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string str = "";
      DataSet tableDef = chk_tblStatuKateg.fktGetTableDef();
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
      string str2 = str + "Select tblStatuKateg." + string.Join(", tblStatuKateg.", (IEnumerable<string>) stringList);
      string str3 = (str2 != null ? str2 : "") + " from tblStatuKateg ";
      return str3 != null ? str3 : "";
    }

    public static DataSet fktGetTableDef()
    {
      DataSet emptyTableDef = (DataSet) new zClassDsEmptyTableDef();
      DataRow row1 = emptyTableDef.Tables["Tab"].NewRow();
      row1["TableName"] = (object) "tblStatuKateg";
      emptyTableDef.Tables["Tab"].Rows.Add(row1);
      DataRow row2 = emptyTableDef.Tables["Col"].NewRow();
      row2["ColumnName"] = (object) "ID_StaKa";
      row2["isPK"] = (object) "True";
      row2["PKname"] = (object) "PK_tblStatuKateg";
      row2["ColumnType"] = (object) "INT";
      // Tables_ID comes from the Tab row, so every column row points to the single table row.
      row2["Tables_ID"] = row1["ID_Tables"];
      row2["ColumnLength"] = (object) 10;
      row2["isNullable"] = (object) "False";
      // The key uses AutoIncStart 70000000 and AutoInc 1.
      row2["AutoIncStart"] = (object) 70000000;
      row2["AutoInc"] = (object) 1;
      emptyTableDef.Tables["Col"].Rows.Add(row2);
      DataRow row3 = emptyTableDef.Tables["Col"].NewRow();
      row3["ColumnName"] = (object) "Bezeichnung";
      row3["ColumnType"] = (object) "VARCHAR";
      row3["Tables_ID"] = row1["ID_Tables"];
      row3["ColumnLength"] = (object) 50;
      // Here Bezeichnung is nullable ("True"), and so is the following ID column.
      row3["isNullable"] = (object) "True";
      emptyTableDef.Tables["Col"].Rows.Add(row3);
      DataRow row4 = emptyTableDef.Tables["Col"].NewRow();
      row4["ColumnName"] = (object) "ID";
      row4["ColumnType"] = (object) "INT";
      row4["Tables_ID"] = row1["ID_Tables"];
      row4["ColumnLength"] = (object) 10;
      row4["isNullable"] = (object) "True";
      // ID is a separate nullable INT that is not marked as part of the key.
      emptyTableDef.Tables["Col"].Rows.Add(row4);
      DataRow row5 = emptyTableDef.Tables["Col"].NewRow();
      row5["ColumnName"] = (object) "rowguid";
      row5["ColumnType"] = (object) "UNIQUEIDENTIFIER";
      row5["Tables_ID"] = row1["ID_Tables"];
      row5["ColumnLength"] = (object) 0;
      row5["isNullable"] = (object) "False";
      // The rowguid default is stored as SQL text, not as a value.
      row5["DefaultValue"] = (object) "(newsequentialid())";
      emptyTableDef.Tables["Col"].Rows.Add(row5);
      return emptyTableDef;
    }

    /// <summary>
    /// A single empty entry, which matches the absence of "Ref" rows below.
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
