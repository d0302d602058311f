/*
 * Describes tblDvConLvPPo, which pairs a tblDvCon row with a tblLstVzPLPos row, and builds queries
 * that list those pairings with document, person, company and file details. fktGetTableDef
 * supplies the column list, which both builders prefix with the table name. Both builders then add
 * the same chain of joins and keep only active tblDvCon rows. fktGetSqlQuery also reads Data_ID
 * and DataIdTyp from an optional sqlQueryParameter, and uses them to choose between a filter on
 * LvPLv_ID and the AufGw_ID filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace renviNo
{
  public static class chk_tblDvConLvPPo
  {
    public static List<string> eeListReferenceTables = new List<string>
    {        "tblDvCon"        , "tblLstVzPLPos" 
    };

    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;

    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      object Data_ID = null;
      string DataIdTyp = null;
      if (param != null)
      {
        Data_ID = param.Data_ID;
        DataIdTyp = param.DataIdTyp;
      }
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

      sqlSelectResult = "Select tblDvConLvPPo." + string.Join(", tblDvConLvPPo.", listCols);

      // Einsteller takes the form 'Name, Vorname (FirmaKuerzel)' and is NULL, under default SQL
      // Server null handling, when any part or an outer-joined row is missing. Datei joins
      // Dateiname and tblDcTyp.Typ with a dot, so 'plan' and 'pdf' give 'plan.pdf'.
      sqlSelectResult += " ,tblDvCon.Bezeichnung ,tblDvCon.Revision, tblDvCon.RevText, tblDvCon.AktivCont,tblDvCon.Bemerkung, tblDvCon.Datum, tblDvCon.KenZi_ID, " +
        " tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma, tblKenZi.Bezeichnung as Dokumentart " +
        ", tblDvConLvPPo.DvCon_ID ImageID, " + 
        " tblPerso.Name + ', ' + tblPerso.Vorname + ' ('+tblFirma.FirmaKuerzel+')' as Einsteller, " + 
        " Dateiname+'.'+tblDcTyp.Typ as Datei ";

      // The inner joins drop pairings that lack a list position, project list, tblDvCon, tblDvDok
      // or tblDcTyp row. A tblDvCon with several tblDvDok rows appears once per tblDvDok row.
      // tblPerso, tblFirma and tblKenZi are optional.
      sqlSelectResult = sqlSelectResult + " from tblDvConLvPPo " +
        " join tblLstVzPLPos on ID_LvPPo = LvPPo_ID " +
        " join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID " +
        " join tblDvCon on ID_DvCon = DvCon_ID " +
        " join tblDvDok on ID_DvCon = tblDvDok.DvCon_ID " +
        " join tblDcTyp on ID_DcTyp = DcTyp_ID " +
        " left outer join tblPerso on ID_Perso = tblDvCon.Perso_ID " +
        " left outer join tblFirma on ID_Firma = tblPerso.Firma_ID " +
        " left outer join tblKenZi on ID_KenZi = KenZi_ID ";

      sqlSelectResult += " where tblDvCon.AktivCont = 1 ";
      // 'is object' holds for any non-null Data_ID. When Data_ID is null, the last branch writes
      // @AufGwID literally, so changing eeAufGwPlaceholder affects only the middle branch.
      if (Data_ID is object)
      {
        // When DataIdTyp is "LVSTR", the AufGw_ID filter is left out even if addAufGwWhere is
        // true.
        if (DataIdTyp == "LVSTR")
        {
          // The value is quoted as text with each apostrophe doubled. Data_ID 42 gives " and
          // tblLstVzPLPos.LvPLv_ID = '42' ", and a'b becomes 'a''b'.
          sqlSelectResult = sqlSelectResult + " and tblLstVzPLPos.LvPLv_ID = '" + (Data_ID != null ? Data_ID.ToString().Replace("'", "''") : null) + "' ";
        }
        else if (addAufGwWhere) 
          sqlSelectResult = sqlSelectResult + " and tblLstVzPrjLv.AufGw_ID = " + eeAufGwPlaceholder;
      }
      else if (addAufGwWhere)
        sqlSelectResult += " and tblLstVzPrjLv.AufGw_ID = @AufGwID ";

      return sqlSelectResult;
    }

    /// <summary>
    /// Uses the same select, joins and active filter as fktGetSqlQuery but leaves out Einsteller
    /// and Datei. It adds the AufGw_ID filter whenever addAufGwWhere is true, whatever param holds.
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

      sqlSelectResult = "Select tblDvConLvPPo." + string.Join(", tblDvConLvPPo.", listCols);

      sqlSelectResult += " ,tblDvCon.Bezeichnung ,tblDvCon.Revision, tblDvCon.RevText, tblDvCon.AktivCont,tblDvCon.Bemerkung, tblDvCon.Datum, tblDvCon.KenZi_ID, " +
        " tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma, tblKenZi.Bezeichnung as Dokumentart, tblDvConLvPPo.DvCon_ID ImageID ";

      sqlSelectResult = sqlSelectResult + " from tblDvConLvPPo " +
        " join tblLstVzPLPos on ID_LvPPo = LvPPo_ID " +
        " join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID " +
        " join tblDvCon on ID_DvCon = DvCon_ID " +
        " join tblDvDok on ID_DvCon = tblDvDok.DvCon_ID " +
        " join tblDcTyp on ID_DcTyp = DcTyp_ID " +
        " left outer join tblPerso on ID_Perso = tblDvCon.Perso_ID " +
        " left outer join tblFirma on ID_Firma = tblPerso.Firma_ID " +
        " left outer join tblKenZi on ID_KenZi = KenZi_ID ";

      sqlSelectResult += " where tblDvCon.AktivCont = 1 ";
      if (addAufGwWhere)
        sqlSelectResult += " and tblLstVzPrjLv.AufGw_ID = " + eeAufGwPlaceholder;

      return sqlSelectResult;
    }


    /// <summary>
    /// Defines a composite key of DvCon_ID and LvPPo_ID under one PKname, plus two non-key columns
    /// that have defaults.
    /// </summary>
    public static System.Data.DataSet fktGetTableDef()
    {
      System.Data.DataSet ds = new zClassDsEmptyTableDef();

      var rowTab = ds.Tables["Tab"].NewRow();
      rowTab["TableName"] = "tblDvConLvPPo";

      ds.Tables["Tab"].Rows.Add(rowTab);

      var rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "DvCon_ID";
      rowCol["isPK"] = "True";
      rowCol["PKname"] = "PK_tblDvConLvPPo";
      rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 0;
      rowCol["isNullable"] = "False";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "LvPPo_ID";
      rowCol["isPK"] = "True";
      rowCol["PKname"] = "PK_tblDvConLvPPo";
      rowCol["ColumnType"] = "INT";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 10;
      rowCol["isNullable"] = "False";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "inFormular";
      rowCol["ColumnType"] = "BIT";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 0;
      rowCol["isNullable"] = "False";
      // DefaultValue stores SQL default expressions as text, parentheses included.
      rowCol["DefaultValue"] = "((1))";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "rowguid";
      rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = 0;
      rowCol["isNullable"] = "False";
      // rowguid defaults to newsequentialid(), a SQL Server function that generates GUIDs.
      rowCol["DefaultValue"] = "(newsequentialid())";

      ds.Tables["Col"].Rows.Add(rowCol);

      // The two Ref rows match eeListReferenceTables and the join columns used by both queries:
      // DvCon_ID to tblDvCon.ID_DvCon and LvPPo_ID to tblLstVzPLPos.ID_LvPPo.
      var rowRef = ds.Tables["Ref"].NewRow();
      rowRef["Tables_ID"] = rowTab["ID_Tables"];
      rowRef["ConstraintName"] = "FK_tblDvConLvPPo_tblDvCon";
      rowRef["ColumnName"] = "DvCon_ID";
      rowRef["RefTableName"] = "tblDvCon";
      rowRef["RefColumnName"] = "ID_DvCon";

      ds.Tables["Ref"].Rows.Add(rowRef);

      rowRef = ds.Tables["Ref"].NewRow();
      rowRef["Tables_ID"] = rowTab["ID_Tables"];
      rowRef["ConstraintName"] = "FK_tblDvConLvPPo_tblLstVzPLPos";
      rowRef["ColumnName"] = "LvPPo_ID";
      rowRef["RefTableName"] = "tblLstVzPLPos";
      rowRef["RefColumnName"] = "ID_LvPPo";

      ds.Tables["Ref"].Rows.Add(rowRef);

      return ds;
    }
    
  }
}
