/*
 * Describes the table tblPImIt as an in-memory definition and builds a SELECT over it.
 * fktGetTableDef fills a fresh DataSet with one table row, fifteen column rows and four
 * foreign-key rows. Both query builders call it on every use, read the column names back in
 * insertion order, and prefix each with tblPImIt. They then add joined lookup columns and,
 * optionally, a WHERE filter that uses the parameter name held in eeAufGwPlaceholder. The caller
 * must bind that parameter before running the query.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{ 
public static class chk_tblPImIt
  {
//Tables: tblPImIt
//References: tblPAnot, tblPImLi, tblWebStatu, tblPImSt


  public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string qry = "";

      DataSet ds = fktGetTableDef();
      // If the definition has no Col table, the list stays as the single entry "*", so the query
      // starts with "Select tblPImIt.*".
      List<string> cols = new List<string>() { "*" };

      if (ds.Tables.Contains("Col"))
        {
          cols = new List<string>();
          for (int ii = 0; ii < ds.Tables["Col"].Rows.Count; ii++)
          {
            string xi = ds.Tables["Col"].Rows[ii]["ColumnName"].ToString();
            // Duplicate names are skipped, keeping the first occurrence, so no column appears
            // twice in the select list.
            if (!cols.Contains(xi))
            {
              cols.Add(xi);
            }
          }
        }

        // Join puts the prefix between names only, so the first needs it written here. For
        // example, ["ID_PImIt","PImLi_ID"] gives "Select tblPImIt.ID_PImIt, tblPImIt.PImLi_ID".
        qry = "Select tblPImIt." + String.Join(", tblPImIt.", cols);

        // Every join is a left outer join, so items without a list, annotation, person, file or
        // status still appear, with nulls in those columns. ErstellerListe uses the list's own
        // Ersteller and, when that is null, falls back to the joined person's "Name, Vorname". The
        // status column is a constant the query adds, not one read from a table.
        qry = qry + " ,tblPImLi.Bezeichnung as BezListe,  case when (tblPImLi.Ersteller is null) then Perst.Name + ', ' +Perst.Vorname else tblPImLi.Ersteller end as ErstellerListe,  tblPImLi.DatumListe, '' as status, tblPImSt.Nr as statusNr, tblPImSt.Name as statusName,  tblPdfFl.FileName, tblPAnot.oldPage  from tblPImIt  left outer join tblPAnot on ID_PAnot = PAnot_ID left outer join tblPImLi on ID_PImLi = PImLi_ID  left outer join tblPerso Perst on Perst.ID_Perso = Perso_ID_Ersteller  left outer join tblPdfFl on ID_PdfFl = tblPImLi.PdfFl_ID  left outer join tblPdfFo on ID_PdfFo = PdfFo_ID  left outer join tblPImSt on ID_PImSt = PImSt_ID ";

      // The placeholder is appended as text, so the caller must supply a parameter with exactly
      // this name. The test is on tblPdfFo, reached through two left joins. Items with no folder
      // get a null AufGw_ID, fail the equality, and drop out of the result.
      if (addAufGwWhere) qry = qry + " where tblPdfFo.AufGw_ID = " + eeAufGwPlaceholder;


      return qry;
    }

    /// <summary>
    /// Produces the same text as fktGetSqlQuery by the same steps: column list from fktGetTableDef,
    /// identical joins and the same optional filter.
    /// </summary>
    public static String fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
        string x = "";

        DataSet ds = fktGetTableDef();
        List<string> cols = new List<string>() { "*" };

        if (ds.Tables.Contains("Col"))
        {
            cols = new List<string>();
            for (int ii = 0; ii < ds.Tables["Col"].Rows.Count; ii++)
            {
                string xi = ds.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                if (!cols.Contains(xi))
                {
                    cols.Add(xi);
                }
            }
        }

        x = "Select tblPImIt." + String.Join(", tblPImIt.", cols);

        x = x + " ,tblPImLi.Bezeichnung as BezListe,  case when (tblPImLi.Ersteller is null) then Perst.Name + ', ' +Perst.Vorname else tblPImLi.Ersteller end as ErstellerListe,  tblPImLi.DatumListe, '' as status, tblPImSt.Nr as statusNr, tblPImSt.Name as statusName,  tblPdfFl.FileName, tblPAnot.oldPage  from tblPImIt  left outer join tblPAnot on ID_PAnot = PAnot_ID left outer join tblPImLi on ID_PImLi = PImLi_ID  left outer join tblPerso Perst on Perst.ID_Perso = Perso_ID_Ersteller  left outer join tblPdfFl on ID_PdfFl = tblPImLi.PdfFl_ID  left outer join tblPdfFo on ID_PdfFo = PdfFo_ID  left outer join tblPImSt on ID_PImSt = PImSt_ID ";

        if (addAufGwWhere) x = x + " where tblPdfFo.AufGw_ID = " + eeAufGwPlaceholder;


        return x;
    }



    /// <summary>
    /// Tables that the query text joins to by key.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>() { "tblPAnot", "tblPImLi", "tblPImSt", "tblPerso" }; 

    /// <summary>
    /// Parameter name inserted into the WHERE clause of both builders; renaming it changes the name
    /// callers must bind.
    /// </summary>
    public static string eeAufGwPlaceholder = "@AufGwId"; 

    public static string eeTableNameUserDescription = null; 

    public static string eeColumnDefinition = null; 


  /// <summary>
  /// Builds a new DataSet on each call, so callers may change the result freely without affecting
  /// later calls. The order in which Col rows are added is the column order of the generated
  /// SELECT.
  /// </summary>
  public static DataSet fktGetTableDef()
    {

      // The Tab, Col and Ref tables are indexed by name below, so this DataSet type must provide
      // all three.
      DataSet ds = new zClassDsEmptyTableDef();

      //<TableName>
      DataRow drTab = ds.Tables["Tab"].NewRow();
      drTab["TableName"] = "tblPImIt";


      // Every Col and Ref row copies this row's ID_Tables value, which is what ties them to the
      // table.
      ds.Tables["Tab"].Rows.Add(drTab);




      //Create columns
      DataRow dr;
      //<Col>

      //<ColName>ID_PImIt</ColName>
      dr = ds.Tables["Col"].NewRow();
      dr["ColumnName"] = "ID_PImIt";
      // Flags are stored as the strings "True" and "False", not as booleans.
      dr["isPK"] = "True";
      dr["PKname"] = "PK_tblPImIt";
      dr["ColumnType"] = "INT";
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ColumnLength"] = 10;
      dr["isNullable"] = "False";
      // Key values start at AutoIncStart and grow by AutoInc per new row.
      dr["AutoIncStart"] = 971000000;
      dr["AutoInc"] = 1;
      ds.Tables["Col"].Rows.Add(dr);


      //<ColName>PImLi_ID</ColName>
      dr = ds.Tables["Col"].NewRow();
      dr["ColumnName"] = "PImLi_ID";
      dr["ColumnType"] = "INT";
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ColumnLength"] = 10;
      dr["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(dr);


      //<ColName>PAnot_ID</ColName>
      dr = ds.Tables["Col"].NewRow();
      dr["ColumnName"] = "PAnot_ID";
      dr["ColumnType"] = "INT";
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ColumnLength"] = 10;
      dr["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(dr);


      //<ColName>Ersteller</ColName>
      dr = ds.Tables["Col"].NewRow();
      dr["ColumnName"] = "Ersteller";
      dr["ColumnType"] = "VARCHAR";
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ColumnLength"] = 200;
      dr["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(dr);


      //<ColName>Datum</ColName>
      dr = ds.Tables["Col"].NewRow();
      dr["ColumnName"] = "Datum";
      dr["ColumnType"] = "DATETIME";
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ColumnLength"] = 0;
      dr["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(dr);


      //<ColName>WeSta_ID</ColName>
      dr = ds.Tables["Col"].NewRow();
      dr["ColumnName"] = "WeSta_ID";
      dr["ColumnType"] = "INT";
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ColumnLength"] = 10;
      dr["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(dr);


      //<ColName>Zuständig</ColName>
      dr = ds.Tables["Col"].NewRow();
      dr["ColumnName"] = "Zuständig";
      dr["ColumnType"] = "VARCHAR";
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ColumnLength"] = 200;
      dr["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(dr);


      //<ColName>Anmerkung</ColName>
      dr = ds.Tables["Col"].NewRow();
      dr["ColumnName"] = "Anmerkung";
      dr["ColumnType"] = "VARCHAR";
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ColumnLength"] = 0;
      dr["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(dr);


      //<ColName>HeaderText</ColName>
      dr = ds.Tables["Col"].NewRow();
      dr["ColumnName"] = "HeaderText";
      dr["ColumnType"] = "VARCHAR";
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ColumnLength"] = 100;
      dr["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(dr);


      //<ColName>HeaderId</ColName>
      dr = ds.Tables["Col"].NewRow();
      dr["ColumnName"] = "HeaderId";
      dr["ColumnType"] = "VARCHAR";
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ColumnLength"] = 100;
      dr["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(dr);


      //<ColName>AnotSubject</ColName>
      dr = ds.Tables["Col"].NewRow();
      dr["ColumnName"] = "AnotSubject";
      dr["ColumnType"] = "VARCHAR";
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ColumnLength"] = 50;
      dr["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(dr);


      //<ColName>Bemerkung</ColName>
      dr = ds.Tables["Col"].NewRow();
      dr["ColumnName"] = "Bemerkung";
      dr["ColumnType"] = "VARCHAR";
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ColumnLength"] = 0;
      dr["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(dr);


      //<ColName>Page</ColName>
      dr = ds.Tables["Col"].NewRow();
      dr["ColumnName"] = "Page";
      dr["ColumnType"] = "INT";
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ColumnLength"] = 10;
      dr["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(dr);


      //<ColName>übernommen</ColName>
      dr = ds.Tables["Col"].NewRow();
      // Besides the key, this is the only column marked not nullable.
      dr["ColumnName"] = "übernommen";
      dr["ColumnType"] = "BIT";
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ColumnLength"] = 0;
      dr["isNullable"] = "False";
      ds.Tables["Col"].Rows.Add(dr);


      //<ColName>PImSt_ID</ColName>
      dr = ds.Tables["Col"].NewRow();
      dr["ColumnName"] = "PImSt_ID";
      dr["ColumnType"] = "INT";
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ColumnLength"] = 10;
      dr["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(dr);



      //</Col>


      //<Ref>

      //<FK_tblPAnot_tblPImIt>
      dr = ds.Tables["Ref"].NewRow();
      // Each Ref row maps a local column (ColumnName) to RefTableName.RefColumnName, and
      // ConstraintName names that link.
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ConstraintName"] = "FK_tblPAnot_tblPImIt";
      dr["ColumnName"] = "PAnot_ID";
      dr["RefTableName"] = "tblPAnot";
      dr["RefColumnName"] = "ID_PAnot";
      ds.Tables["Ref"].Rows.Add(dr);
      //</FK_tblPAnot_tblPImIt>


      //<FK_tblPImLi_tblPImIt>
      dr = ds.Tables["Ref"].NewRow();
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ConstraintName"] = "FK_tblPImLi_tblPImIt";
      dr["ColumnName"] = "PImLi_ID";
      dr["RefTableName"] = "tblPImLi";
      dr["RefColumnName"] = "ID_PImLi";
      ds.Tables["Ref"].Rows.Add(dr);
      //</FK_tblPImLi_tblPImIt>


      //<FK_tblWebStatu_tblPImIt>
      dr = ds.Tables["Ref"].NewRow();
      // This is the only reference whose table the query builders do not join, so WeSta_ID is
      // returned only as the raw key.
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ConstraintName"] = "FK_tblWebStatu_tblPImIt";
      dr["ColumnName"] = "WeSta_ID";
      dr["RefTableName"] = "tblWebStatu";
      dr["RefColumnName"] = "ID_WeSta";
      ds.Tables["Ref"].Rows.Add(dr);
      //</FK_tblWebStatu_tblPImIt>


      //<FK_tblPImSt_tblPImIt>
      dr = ds.Tables["Ref"].NewRow();
      dr["Tables_ID"] = drTab["ID_Tables"];
      dr["ConstraintName"] = "FK_tblPImSt_tblPImIt";
      dr["ColumnName"] = "PImSt_ID";
      dr["RefTableName"] = "tblPImSt";
      dr["RefColumnName"] = "ID_PImSt";
      ds.Tables["Ref"].Rows.Add(dr);
      //</FK_tblPImSt_tblPImIt>



      //</Ref>



      //</TableName>

      return ds;
    }

  }

}
