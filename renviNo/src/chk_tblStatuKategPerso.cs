/*
 * Describes tblStatuKategPerso, a table whose key is made up of two columns, and builds a SELECT
 * over it from that description. fktGetTableDef records three "Col" rows and two "Ref" rows that
 * point to tblPerso and tblStatuKateg. The query methods rebuild the definition each time and list
 * its column names. eeListReferenceTables names the same two referenced tables, in the same order
 * as the "Ref" rows.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
  public static class chk_tblStatuKategPerso
  {
    /// <summary>
    /// The three columns give "Select tblStatuKategPerso.StaKa_ID, tblStatuKategPerso.Perso_ID,
    /// tblStatuKategPerso.rowguid from tblStatuKategPerso ".
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string str = "";
      DataSet tableDef = chk_tblStatuKategPerso.fktGetTableDef();
      // Replaced by the real names whenever a "Col" table exists; "*" remains only if it does not.
      List<string> stringList = new List<string>() { "*" };
      if (tableDef.Tables.Contains("Col"))
      {
        stringList = new List<string>();
        for (int index = 0; index < tableDef.Tables["Col"].Rows.Count; ++index)
        {
          string str1 = tableDef.Tables["Col"].Rows[index]["ColumnName"].ToString();
          // Keeps the first occurrence of each name, so the select never lists a column twice.
          if (!stringList.Contains(str1))
            stringList.Add(str1);
        }
      }
      string str2 = str + "Select tblStatuKategPerso." + string.Join(", tblStatuKategPerso.", (IEnumerable<string>) stringList);
      string str3 = (str2 != null ? str2 : "") + " from tblStatuKategPerso ";
      return str3 != null ? str3 : "";
    }

    /// <summary>
    /// Produces the identical string to fktGetSqlQuery.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string str = "";
      DataSet tableDef = chk_tblStatuKategPerso.fktGetTableDef();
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
      string str2 = str + "Select tblStatuKategPerso." + string.Join(", tblStatuKategPerso.", (IEnumerable<string>) stringList);
      string str3 = (str2 != null ? str2 : "") + " from tblStatuKategPerso ";
      return str3 != null ? str3 : "";
    }

    public static DataSet fktGetTableDef()
    {
      DataSet emptyTableDef = (DataSet) new zClassDsEmptyTableDef();
      DataRow row1 = emptyTableDef.Tables["Tab"].NewRow();
      row1["TableName"] = (object) "tblStatuKategPerso";
      emptyTableDef.Tables["Tab"].Rows.Add(row1);
      DataRow row2 = emptyTableDef.Tables["Col"].NewRow();
      // StaKa_ID and Perso_ID are both flagged isPK with the same PKname, which forms one
      // two-column key. Neither column has AutoInc settings, so both values must be supplied.
      row2["ColumnName"] = (object) "StaKa_ID";
      row2["isPK"] = (object) "True";
      row2["PKname"] = (object) "PK_tblStatuKategPerso";
      row2["ColumnType"] = (object) "INT";
      // Links the column to its table row through ID_Tables.
      row2["Tables_ID"] = row1["ID_Tables"];
      row2["ColumnLength"] = (object) 10;
      row2["isNullable"] = (object) "False";
      emptyTableDef.Tables["Col"].Rows.Add(row2);
      DataRow row3 = emptyTableDef.Tables["Col"].NewRow();
      row3["ColumnName"] = (object) "Perso_ID";
      row3["isPK"] = (object) "True";
      row3["PKname"] = (object) "PK_tblStatuKategPerso";
      row3["ColumnType"] = (object) "INT";
      row3["Tables_ID"] = row1["ID_Tables"];
      row3["ColumnLength"] = (object) 10;
      row3["isNullable"] = (object) "False";
      emptyTableDef.Tables["Col"].Rows.Add(row3);
      DataRow row4 = emptyTableDef.Tables["Col"].NewRow();
      row4["ColumnName"] = (object) "rowguid";
      row4["ColumnType"] = (object) "UNIQUEIDENTIFIER";
      row4["Tables_ID"] = row1["ID_Tables"];
      row4["ColumnLength"] = (object) 0;
      row4["isNullable"] = (object) "False";
      row4["DefaultValue"] = (object) "(newsequentialid())";
      emptyTableDef.Tables["Col"].Rows.Add(row4);
      // A "Ref" row ties a column of this table (ColumnName) to a column of another table
      // (RefTableName and RefColumnName) under ConstraintName.
      DataRow row5 = emptyTableDef.Tables["Ref"].NewRow();
      row5["Tables_ID"] = row1["ID_Tables"];
      row5["ConstraintName"] = (object) "FK_tblStatuKategPerso_tblPerso";
      // Perso_ID is both part of the key and the column that references tblPerso.ID_Perso.
      row5["ColumnName"] = (object) "Perso_ID";
      row5["RefTableName"] = (object) "tblPerso";
      row5["RefColumnName"] = (object) "ID_Perso";
      emptyTableDef.Tables["Ref"].Rows.Add(row5);
      DataRow row6 = emptyTableDef.Tables["Ref"].NewRow();
      row6["Tables_ID"] = row1["ID_Tables"];
      row6["ConstraintName"] = (object) "FK_tblStatuKategPerso_tblStatuKateg";
      // StaKa_ID references tblStatuKateg.ID_StaKa, which is the key column defined in
      // chk_tblStatuKateg.
      row6["ColumnName"] = (object) "StaKa_ID";
      row6["RefTableName"] = (object) "tblStatuKateg";
      row6["RefColumnName"] = (object) "ID_StaKa";
      emptyTableDef.Tables["Ref"].Rows.Add(row6);
      return emptyTableDef;
    }

    /// <summary>
    /// The order follows the two "Ref" rows: tblPerso first, then tblStatuKateg.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>()
    {
      "tblPerso",
      "tblStatuKateg"
    };
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = (string) null;
    public static string eeColumnDefinition = (string) null;
  }
}
