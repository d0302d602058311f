/*
 * Describes the table tblStatuFolge as rows in a table-definition DataSet and builds a SELECT
 * statement from that description. fktGetTableDef fills a new zClassDsEmptyTableDef with one "Tab"
 * row and five "Col" rows. Both query methods call it on every use and read the "ColumnName"
 * values back, so the column list of the query comes only from the definition. The static ee
 * fields hold further per-table settings.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
  public static class chk_tblStatuFolge
  {
    /// <summary>
    /// With the five columns defined below, the result is "Select tblStatuFolge.ID_StaFo,
    /// tblStatuFolge.Bezeichnung, tblStatuFolge.IndexIntern, tblStatuFolge.rowguid,
    /// tblStatuFolge.Aktion from tblStatuFolge ", including the trailing space.
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string str = "";
      DataSet tableDef = chk_tblStatuFolge.fktGetTableDef();
      List<string> stringList = new List<string>() { "*" };
      // If there is no "Col" table, the list keeps its single "*" and the query becomes "Select
      // tblStatuFolge.* from tblStatuFolge ".
      if (tableDef.Tables.Contains("Col"))
      {
        stringList = new List<string>();
        for (int index = 0; index < tableDef.Tables["Col"].Rows.Count; ++index)
        {
          string str1 = tableDef.Tables["Col"].Rows[index]["ColumnName"].ToString();
          // A name that was already collected is skipped, so a column defined twice is selected
          // once, in the position of its first row.
          if (!stringList.Contains(str1))
            stringList.Add(str1);
        }
      }
      // Join places the table prefix between names and the literal places it before the first
      // name, so every column comes out qualified.
      string str2 = str + "Select tblStatuFolge." + string.Join(", tblStatuFolge.", (IEnumerable<string>) stringList);
      string str3 = (str2 != null ? str2 : "") + " from tblStatuFolge ";
      return str3 != null ? str3 : "";
    }

    /// <summary>
    /// Builds the same string as fktGetSqlQuery, step for step; an edit to one method does not
    /// reach the other.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string str = "";
      DataSet tableDef = chk_tblStatuFolge.fktGetTableDef();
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
      string str2 = str + "Select tblStatuFolge." + string.Join(", tblStatuFolge.", (IEnumerable<string>) stringList);
      string str3 = (str2 != null ? str2 : "") + " from tblStatuFolge ";
      return str3 != null ? str3 : "";
    }

    public static DataSet fktGetTableDef()
    {
      DataSet emptyTableDef = (DataSet) new zClassDsEmptyTableDef();
      DataRow row1 = emptyTableDef.Tables["Tab"].NewRow();
      row1["TableName"] = (object) "tblStatuFolge";
      emptyTableDef.Tables["Tab"].Rows.Add(row1);
      DataRow row2 = emptyTableDef.Tables["Col"].NewRow();
      row2["ColumnName"] = (object) "ID_StaFo";
      // The key and nullability flags are written as the text "True" or "False".
      row2["isPK"] = (object) "True";
      row2["PKname"] = (object) "PK_tblStatuFolge";
      row2["ColumnType"] = (object) "INT";
      // Each column row copies the Tab row's ID_Tables value, which ties the column to this table.
      row2["Tables_ID"] = row1["ID_Tables"];
      row2["ColumnLength"] = (object) 10;
      row2["isNullable"] = (object) "False";
      // The key column gets AutoIncStart 250000000 with AutoInc 1.
      row2["AutoIncStart"] = (object) 250000000;
      row2["AutoInc"] = (object) 1;
      emptyTableDef.Tables["Col"].Rows.Add(row2);
      DataRow row3 = emptyTableDef.Tables["Col"].NewRow();
      row3["ColumnName"] = (object) "Bezeichnung";
      row3["ColumnType"] = (object) "VARCHAR";
      row3["Tables_ID"] = row1["ID_Tables"];
      row3["ColumnLength"] = (object) 50;
      row3["isNullable"] = (object) "False";
      emptyTableDef.Tables["Col"].Rows.Add(row3);
      DataRow row4 = emptyTableDef.Tables["Col"].NewRow();
      row4["ColumnName"] = (object) "IndexIntern";
      row4["ColumnType"] = (object) "INT";
      row4["Tables_ID"] = row1["ID_Tables"];
      row4["ColumnLength"] = (object) 10;
      row4["isNullable"] = (object) "False";
      emptyTableDef.Tables["Col"].Rows.Add(row4);
      DataRow row5 = emptyTableDef.Tables["Col"].NewRow();
      row5["ColumnName"] = (object) "rowguid";
      row5["ColumnType"] = (object) "UNIQUEIDENTIFIER";
      row5["Tables_ID"] = row1["ID_Tables"];
      row5["ColumnLength"] = (object) 0;
      row5["isNullable"] = (object) "False";
      row5["DefaultValue"] = (object) "(newsequentialid())";
      emptyTableDef.Tables["Col"].Rows.Add(row5);
      DataRow row6 = emptyTableDef.Tables["Col"].NewRow();
      row6["ColumnName"] = (object) "Aktion";
      row6["ColumnType"] = (object) "BIT";
      row6["Tables_ID"] = row1["ID_Tables"];
      row6["ColumnLength"] = (object) 0;
      row6["isNullable"] = (object) "False";
      row6["DefaultValue"] = (object) "((0))";
      emptyTableDef.Tables["Col"].Rows.Add(row6);
      return emptyTableDef;
    }

    /// <summary>
    /// Holds a single empty entry, not an empty list, which matches this definition having no "Ref"
    /// rows.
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
