/*
 * Describes the link table tblLstVzRLPNm, whose rows each pair a tblLstVzRLPos entry with a
 * tblNormList entry, and builds its SELECT text. fktGetTableDef supplies the column rows that both
 * query builders turn into the prefixed select list. The two builders return identical text, with
 * the tblNormList and tblNorm details joined in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using renviNo;

namespace renviNo {
  public static class chk_tblLstVzRLPNm {
    /// <summary>
    /// Neither argument is read, so there is no keyed filter and no AufGw filter. The query returns
    /// every link row that finds both its norm list entry and its norm.
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
      string strSql = "";
      DataSet ds = fktGetTableDef();
      List<string> colNames = new List<string> { "*" };
      if( ds.Tables.Contains("Col")) {
        colNames = new List<string>();
        for( int i=0; i<ds.Tables["Col"].Rows.Count; i++ ) {
          string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
          if( !colNames.Contains( colName )) colNames.Add( colName );
        }
      }
      strSql = "Select tblLstVzRLPNm." + string.Join( ", tblLstVzRLPNm.", colNames );
      // Both tblNorm and tblNormList have a Nummer column, so the joined columns are renamed (Norm
      // and the Eintrag names) to keep the result column names distinct.
      strSql += " , tblNorm.Nummer As Norm, tblNormList.Nummer as EintragNummer,  tblNormList.Bezeichnung as EintragBezeichnung, tblNormList.Kürzel as EintragKürzel, tblNormList.Beschreibung as EintragBeschreibung ";
      strSql += " from tblLstVzRLPNm "; 
      // Inner joins drop a link row when NrmLi_ID has no tblNormList match, or when that entry has
      // no tblNorm match. Norm_ID is not one of this table's defined columns, so it resolves from
      // the joined tables.
      strSql += " join tblNormList on ID_NrmLi = NrmLi_ID  join tblNorm on ID_Norm = Norm_ID";
      return strSql;
    }
    
    /// <summary>
    /// Produces the same text as fktGetSqlQuery and likewise ignores both arguments.
    /// </summary>
    public static string fktGetAlternateSqlQuery( bool addAufGwWhere = true, sqlQueryParameter param = null) {
      string strSql = "";
      DataSet ds = fktGetTableDef();
      List<string> colNames = new List<string> { "*" };
      if( ds.Tables.Contains("Col")) {
        colNames = new List<string>();
        for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++) {
          string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
          if( !colNames.Contains( colName )) colNames.Add( colName );
        }
      }
      strSql = "Select tblLstVzRLPNm." + string.Join(", tblLstVzRLPNm." , colNames);
      strSql += " , tblNorm.Nummer As Norm, tblNormList.Nummer as EintragNummer,  tblNormList.Bezeichnung as EintragBezeichnung, tblNormList.Kürzel as EintragKürzel, tblNormList.Beschreibung as EintragBeschreibung ";
      strSql += " from tblLstVzRLPNm ";
      strSql += " join tblNormList on ID_NrmLi = NrmLi_ID  join tblNorm on ID_Norm = Norm_ID";
      return strSql;
    }
    // function to provide DataSet with table definition - uses zClassDsEmptyTableDef (tblTables, tblColumns, tblReferences)
    // CREATE TABLE tblLstVzRLPNm (ID_LvRPN INT   IDENTITY (1989000000,1) NOT NULL, NrmLi_ID INT   NOT NULL, LvRPo_ID INT   NOT NULL);
    public static DataSet fktGetTableDef() {
      DataSet ret = new zClassDsEmptyTableDef(); //table definition: tblTables, tblColumns, tblReferences
      DataRow drTab = ret.Tables["Tab"].NewRow();
      drTab["TableName"] = "tblLstVzRLPNm"; ret.Tables["Tab"].Rows.Add(drTab); // add row with TableName
      DataRow drCol = ret.Tables["Col"].NewRow(); //add first Column: ID_LvRPN: INT IDENTITY (1989000000,1) NOT NULL
      drCol["ColumnName"] = "ID_LvRPN"; drCol["isPK"] = "TRUE"; drCol["PKname"] = "PK_tblLstVzRLPNm"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"];
      // These are the seed and step of the IDENTITY key from the CREATE TABLE line. Both other
      // columns are NOT NULL, so every link row names both sides.
      drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; drCol["AutoIncStart"] = 1989000000; drCol["AutoInc"] = 1; ret.Tables["Col"].Rows.Add(drCol);
      drCol = ret.Tables["Col"].NewRow(); //add further Columns
      drCol["ColumnName"] = "NrmLi_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; ret.Tables["Col"].Rows.Add(drCol);
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "LvRPo_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; ret.Tables["Col"].Rows.Add(drCol);
      // There is one reference row per foreign key column. tblNorm gets no reference row, because
      // it is reached only through tblNormList.
      DataRow drRef = ret.Tables["Ref"].NewRow(); //add References
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblLstVzRLPos_tblLstVzRLPNm"; drRef["ColumnName"] = "LvRPo_ID"; drRef["RefTableName"] = "tblLstVzRLPos"; drRef["RefColumnName"] = "ID_LvRPo"; ret.Tables["Ref"].Rows.Add(drRef);
      drRef = ret.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblNormList_tblLstVzRLPNm"; drRef["ColumnName"] = "NrmLi_ID"; drRef["RefTableName"] = "tblNormList"; drRef["RefColumnName"] = "ID_NrmLi"; ret.Tables["Ref"].Rows.Add(drRef);
      return ret;
    }

    /// <summary>
    /// Declared dependencies name the tables of the foreign keys, tblLstVzRLPos and tblNormList,
    /// and tblNorm, which is reached through tblNormList in the query.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string> { "tblLstVzRLPos", "tblNorm", "tblNormList" };


    /// <summary>
    /// Neither query in this class appends this placeholder, so it has no effect on their text.
    /// </summary>
    public static string eeAufGwPlaceholder = "@AufGwID";  
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;
  }
}
