/*
 * Describes the table tblStatuPlanDetail as a table-definition DataSet and builds a SELECT over
 * its columns. fktGetTableDef fills a new zClassDsEmptyTableDef with one "Tab" row, thirteen "Col"
 * rows and three "Ref" rows, which link StaPl_ID, Firma_ID and Statu_ID to tblStatuPlan, tblFirma
 * and tblStatu. Both query methods rebuild this definition on every call and join the thirteen
 * column names, in definition order, into one select list. eeListReferenceTables repeats the three
 * referenced table names in the same order as the "Ref" rows.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
  public static class chk_tblStatuPlanDetail
  {
    /// <summary>
    /// The select starts "Select tblStatuPlanDetail.ID_StaDe, tblStatuPlanDetail.StaPl_ID, …" and
    /// ends "tblStatuPlanDetail.rowguid from tblStatuPlanDetail ". It always lists thirteen
    /// qualified columns, because no name repeats.
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string str = "";
      DataSet tableDef = chk_tblStatuPlanDetail.fktGetTableDef();
      // "*" is kept only when the definition has no "Col" table.
      List<string> stringList = new List<string>() { "*" };
      if (tableDef.Tables.Contains("Col"))
      {
        stringList = new List<string>();
        for (int index = 0; index < tableDef.Tables["Col"].Rows.Count; ++index)
        {
          string str1 = tableDef.Tables["Col"].Rows[index]["ColumnName"].ToString();
          // Duplicates are filtered out by name, so the first row with a given ColumnName decides
          // its position in the select.
          if (!stringList.Contains(str1))
            stringList.Add(str1);
        }
      }
      // Names are joined without brackets or quotes, so each one, including Vorgänger, reaches the
      // SQL text exactly as written in the definition.
      string str2 = str + "Select tblStatuPlanDetail." + string.Join(", tblStatuPlanDetail.", (IEnumerable<string>) stringList);
      string str3 = (str2 != null ? str2 : "") + " from tblStatuPlanDetail ";
      return str3 != null ? str3 : "";
    }

    /// <summary>
    /// Returns exactly what fktGetSqlQuery returns.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string str = "";
      DataSet tableDef = chk_tblStatuPlanDetail.fktGetTableDef();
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
      string str2 = str + "Select tblStatuPlanDetail." + string.Join(", tblStatuPlanDetail.", (IEnumerable<string>) stringList);
      string str3 = (str2 != null ? str2 : "") + " from tblStatuPlanDetail ";
      return str3 != null ? str3 : "";
    }

    public static DataSet fktGetTableDef()
    {
      DataSet emptyTableDef = (DataSet) new zClassDsEmptyTableDef();
      DataRow row1 = emptyTableDef.Tables["Tab"].NewRow();
      row1["TableName"] = (object) "tblStatuPlanDetail";
      emptyTableDef.Tables["Tab"].Rows.Add(row1);
      DataRow row2 = emptyTableDef.Tables["Col"].NewRow();
      row2["ColumnName"] = (object) "ID_StaDe";
      row2["isPK"] = (object) "True";
      row2["PKname"] = (object) "PK_tblStatuPlanDetail";
      row2["ColumnType"] = (object) "INT";
      // Every column and reference row takes ID_Tables from this table's Tab row as its Tables_ID.
      row2["Tables_ID"] = row1["ID_Tables"];
      row2["ColumnLength"] = (object) 10;
      row2["isNullable"] = (object) "False";
      // The single key column uses AutoIncStart 210000000 and AutoInc 1.
      row2["AutoIncStart"] = (object) 210000000;
      row2["AutoInc"] = (object) 1;
      emptyTableDef.Tables["Col"].Rows.Add(row2);
      DataRow row3 = emptyTableDef.Tables["Col"].NewRow();
      // StaPl_ID is required ("False") and is linked to tblStatuPlan.ID_StaPl by the first "Ref"
      // row below.
      row3["ColumnName"] = (object) "StaPl_ID";
      row3["ColumnType"] = (object) "INT";
      row3["Tables_ID"] = row1["ID_Tables"];
      row3["ColumnLength"] = (object) 10;
      row3["isNullable"] = (object) "False";
      emptyTableDef.Tables["Col"].Rows.Add(row3);
      DataRow row4 = emptyTableDef.Tables["Col"].NewRow();
      // Statu_ID is required as well; the third "Ref" row links it to tblStatu.ID_Statu.
      row4["ColumnName"] = (object) "Statu_ID";
      row4["ColumnType"] = (object) "INT";
      row4["Tables_ID"] = row1["ID_Tables"];
      row4["ColumnLength"] = (object) 10;
      row4["isNullable"] = (object) "False";
      emptyTableDef.Tables["Col"].Rows.Add(row4);
      DataRow row5 = emptyTableDef.Tables["Col"].NewRow();
      // Firma_ID is nullable ("True") even though the second "Ref" row links it to
      // tblFirma.ID_Firma, so a detail row may leave the company reference empty.
      row5["ColumnName"] = (object) "Firma_ID";
      row5["ColumnType"] = (object) "INT";
      row5["Tables_ID"] = row1["ID_Tables"];
      row5["ColumnLength"] = (object) 10;
      row5["isNullable"] = (object) "True";
      emptyTableDef.Tables["Col"].Rows.Add(row5);
      DataRow row6 = emptyTableDef.Tables["Col"].NewRow();
      // Vorgänger is a nullable INT, and no "Ref" row is defined for it.
      row6["ColumnName"] = (object) "Vorgänger";
      row6["ColumnType"] = (object) "INT";
      row6["Tables_ID"] = row1["ID_Tables"];
      row6["ColumnLength"] = (object) 10;
      row6["isNullable"] = (object) "True";
      emptyTableDef.Tables["Col"].Rows.Add(row6);
      DataRow row7 = emptyTableDef.Tables["Col"].NewRow();
      // The BIT columns carry their defaults as SQL text: "((0))" for Optional and
      // ZusTeScanAllowed, and "((1))" for the four other scan flags.
      row7["ColumnName"] = (object) "Optional";
      row7["ColumnType"] = (object) "BIT";
      row7["Tables_ID"] = row1["ID_Tables"];
      row7["ColumnLength"] = (object) 0;
      row7["isNullable"] = (object) "False";
      row7["DefaultValue"] = (object) "((0))";
      emptyTableDef.Tables["Col"].Rows.Add(row7);
      DataRow row8 = emptyTableDef.Tables["Col"].NewRow();
      row8["ColumnName"] = (object) "BtScanAllowed";
      row8["ColumnType"] = (object) "BIT";
      row8["Tables_ID"] = row1["ID_Tables"];
      row8["ColumnLength"] = (object) 0;
      row8["isNullable"] = (object) "False";
      row8["DefaultValue"] = (object) "((1))";
      emptyTableDef.Tables["Col"].Rows.Add(row8);
      DataRow row9 = emptyTableDef.Tables["Col"].NewRow();
      row9["ColumnName"] = (object) "KolliScanAllowed";
      row9["ColumnType"] = (object) "BIT";
      row9["Tables_ID"] = row1["ID_Tables"];
      row9["ColumnLength"] = (object) 0;
      row9["isNullable"] = (object) "False";
      row9["DefaultValue"] = (object) "((1))";
      emptyTableDef.Tables["Col"].Rows.Add(row9);
      DataRow row10 = emptyTableDef.Tables["Col"].NewRow();
      row10["ColumnName"] = (object) "VsLsScanAllowed";
      row10["ColumnType"] = (object) "BIT";
      row10["Tables_ID"] = row1["ID_Tables"];
      row10["ColumnLength"] = (object) 0;
      row10["isNullable"] = (object) "False";
      row10["DefaultValue"] = (object) "((1))";
      emptyTableDef.Tables["Col"].Rows.Add(row10);
      DataRow row11 = emptyTableDef.Tables["Col"].NewRow();
      row11["ColumnName"] = (object) "LaPlScanAllowed";
      row11["ColumnType"] = (object) "BIT";
      row11["Tables_ID"] = row1["ID_Tables"];
      row11["ColumnLength"] = (object) 0;
      row11["isNullable"] = (object) "False";
      row11["DefaultValue"] = (object) "((1))";
      emptyTableDef.Tables["Col"].Rows.Add(row11);
      DataRow row12 = emptyTableDef.Tables["Col"].NewRow();
      // AnzahlMaxVerLs is a non-nullable TINYINT with default "((0))". Like the BIT columns, it
      // has ColumnLength 0.
      row12["ColumnName"] = (object) "AnzahlMaxVerLs";
      row12["ColumnType"] = (object) "TINYINT";
      row12["Tables_ID"] = row1["ID_Tables"];
      row12["ColumnLength"] = (object) 0;
      row12["isNullable"] = (object) "False";
      row12["DefaultValue"] = (object) "((0))";
      emptyTableDef.Tables["Col"].Rows.Add(row12);
      DataRow row13 = emptyTableDef.Tables["Col"].NewRow();
      row13["ColumnName"] = (object) "ZusTeScanAllowed";
      row13["ColumnType"] = (object) "BIT";
      row13["Tables_ID"] = row1["ID_Tables"];
      row13["ColumnLength"] = (object) 0;
      row13["isNullable"] = (object) "False";
      row13["DefaultValue"] = (object) "((0))";
      emptyTableDef.Tables["Col"].Rows.Add(row13);
      DataRow row14 = emptyTableDef.Tables["Col"].NewRow();
      row14["ColumnName"] = (object) "rowguid";
      row14["ColumnType"] = (object) "UNIQUEIDENTIFIER";
      row14["Tables_ID"] = row1["ID_Tables"];
      row14["ColumnLength"] = (object) 0;
      row14["isNullable"] = (object) "False";
      row14["DefaultValue"] = (object) "(newsequentialid())";
      emptyTableDef.Tables["Col"].Rows.Add(row14);
      // The three "Ref" rows follow one pattern: ConstraintName, the local ColumnName, and the
      // RefTableName and RefColumnName it points to.
      DataRow row15 = emptyTableDef.Tables["Ref"].NewRow();
      row15["Tables_ID"] = row1["ID_Tables"];
      row15["ConstraintName"] = (object) "FK_tblStatuPlanDetail_tblStatuPlan";
      row15["ColumnName"] = (object) "StaPl_ID";
      row15["RefTableName"] = (object) "tblStatuPlan";
      row15["RefColumnName"] = (object) "ID_StaPl";
      emptyTableDef.Tables["Ref"].Rows.Add(row15);
      // This is the only reference whose local column is nullable.
      DataRow row16 = emptyTableDef.Tables["Ref"].NewRow();
      row16["Tables_ID"] = row1["ID_Tables"];
      row16["ConstraintName"] = (object) "FK_tblStatuPlanDetail_tblFirma";
      row16["ColumnName"] = (object) "Firma_ID";
      row16["RefTableName"] = (object) "tblFirma";
      row16["RefColumnName"] = (object) "ID_Firma";
      emptyTableDef.Tables["Ref"].Rows.Add(row16);
      DataRow row17 = emptyTableDef.Tables["Ref"].NewRow();
      row17["Tables_ID"] = row1["ID_Tables"];
      row17["ConstraintName"] = (object) "FK_tblStatuPlanDetail_tblStatu";
      row17["ColumnName"] = (object) "Statu_ID";
      row17["RefTableName"] = (object) "tblStatu";
      row17["RefColumnName"] = (object) "ID_Statu";
      emptyTableDef.Tables["Ref"].Rows.Add(row17);
      return emptyTableDef;
    }

    /// <summary>
    /// The order matches the "Ref" rows: tblStatuPlan, tblFirma, tblStatu.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>()
    {
      "tblStatuPlan",
      "tblFirma",
      "tblStatu"
    };
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = (string) null;
    public static string eeColumnDefinition = (string) null;
  }
}
