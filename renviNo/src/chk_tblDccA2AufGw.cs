/*
 * Describes tblDccA2AufGw, a link table that pairs a tblDccA2 code with a tblAuftrGwerk row, and
 * builds a SELECT over its columns. fktGetTableDef defines a generated key, the two link columns
 * and a foreign key for each. Both query builders take their columns from that definition and
 * return every row.
 */
using System.Collections.Generic;
using System.Data;
using System;

namespace renviNo
{
  public static class chk_tblDccA2AufGw
  {
    /// <summary>
    /// Matches the RefTableName values of the two "Ref" rows below; update both places together.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>{"tblAuftrGwerk", "tblDccA2"};
    public static string eeAufGwPlaceholder = @"@AufGwID";
    public static string eeTableNameUserDescription=null; // used for being able to use another systematic name in SQL Queries error Descriptions
    public static string eeColumnDefinition=null;


    /// <summary>
    /// Prefixes each distinct defined column with "tblDccA2AufGw.", using "*" if there is no "Col"
    /// table. No where clause is built.
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sqlQuery = "";
   
      DataSet dsDef = fktGetTableDef();
      List<string> _Columns = new List<string> {@"*"};
      if (dsDef.Tables.Contains("Col"))
      { _Columns = new List<string>();
        for (int iZ = 0; iZ < dsDef.Tables["Col"].Rows.Count; iZ++)
        { string _Col = dsDef.Tables["Col"].Rows[iZ]["ColumnName"].ToString();
          if (!_Columns.Contains(_Col))  _Columns.Add(_Col);
        }
      }

      sqlQuery =  @"Select tblDccA2AufGw." + string.Join(", tblDccA2AufGw.", _Columns) + 
                  @" from tblDccA2AufGw ";

      return sqlQuery;
    }

    /// <summary>
    /// Builds the same text as fktGetSqlQuery.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sqlQuery = "";
   
      DataSet dsDef = fktGetTableDef();
      List<string> _Columns = new List<string> {@"*"};
      if (dsDef.Tables.Contains("Col"))
      { _Columns = new List<string>();
        for (int iZ = 0; iZ < dsDef.Tables["Col"].Rows.Count; iZ++)
        { string _Col = dsDef.Tables["Col"].Rows[iZ]["ColumnName"].ToString();
          if (!_Columns.Contains(_Col))  _Columns.Add(_Col);
        }
      }

      sqlQuery =  @"Select tblDccA2AufGw." + string.Join(", tblDccA2AufGw.", _Columns) + 
                  @" from tblDccA2AufGw ";

      return sqlQuery;
    }


    /// <summary>
    /// Creates a fresh definition; column and reference rows point back to the "Tab" row via
    /// Tables_ID.
    /// </summary>
    public static DataSet fktGetTableDef()  // table with Terziary DccA2AufGw
    {
      DataSet ds = new zClassDsEmptyTableDef();
      string szTab = "tblDccA2AufGw";

      DataRow drT = ds.Tables["Tab"].NewRow();
      drT["TableName"] = szTab;
      ds.Tables["Tab"].Rows.Add(drT);

      DataRow drF = ds.Tables["Col"].NewRow();
      // An INT surrogate key auto-incremented from 1 by steps of 1.
      drF["ColumnName"] = "ID_DA2Ag";   drF["isPK"] = "TRUE"; drF["PKname"] = "PK_" + szTab;
      drF["ColumnType"] = "INT";        drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = 10;         drF["isNullable"] = "FALSE";  
      drF["AutoIncStart"] = 1;          drF["AutoInc"] = 1;
      ds.Tables["Col"].Rows.Add(drF);

      drF = ds.Tables["Col"].NewRow();
      // VARCHAR(2) and not nullable, matching the referenced key tblDccA2.ID_DccA2.
      drF["ColumnName"] = "DccA2_ID";  
      drF["ColumnType"] = "VARCHAR";    drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = 2;          drF["isNullable"] = "False";
      ds.Tables["Col"].Rows.Add(drF);

      drF = ds.Tables["Col"].NewRow();
      drF["ColumnName"] = "AufGw_ID";  
      drF["ColumnType"] = "INT";        drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = 10;         drF["isNullable"] = "False";    
      ds.Tables["Col"].Rows.Add(drF);

      // Foreign key from AufGw_ID, a non-nullable INT, to tblAuftrGwerk.ID_AufGw.
      DataRow drcr = ds.Tables["Ref"].NewRow();
      drcr["Tables_ID"] = drT["ID_Tables"];
      drcr["ConstraintName"] = @"FK_tblAuftrGwerk_tblDccA2AufGw";
      drcr["ColumnName"] = "AufGw_ID";
      drcr["RefTableName"] = "tblAuftrGwerk";
      drcr["RefColumnName"] = "ID_AufGw";
      ds.Tables["Ref"].Rows.Add(drcr);

      // Foreign key from DccA2_ID to tblDccA2.ID_DccA2.
      drcr = ds.Tables["Ref"].NewRow();
      drcr["Tables_ID"] = drT["ID_Tables"];
      drcr["ConstraintName"] = @"FK_tblDccA2_tblDccA2AufGw";
      drcr["ColumnName"] = "DccA2_ID";
      drcr["RefTableName"] = "tblDccA2";
      drcr["RefColumnName"] = "ID_DccA2";
      ds.Tables["Ref"].Rows.Add(drcr);


      return ds;
    }
  }
}
