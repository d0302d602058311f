/*
 * Describes the tblCnfigVario table in memory and builds SELECT text for it. fktGetTableDef fills
 * a fresh DataSet with one Tab row, eleven Col rows and five Ref rows. Both query builders call it
 * on every run and turn the Col rows, in insertion order, into a column list prefixed with
 * "tblCnfigVario.". fktGetSqlQuery can add a join to tblDvCon, a TableName filter taken from
 * param.DataIdTyp, and an AufGw_ID filter written as eeAufGwPlaceholder, which the caller must
 * bind. The static fields are shared, writable state that is read at call time.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblCnfigVario
    {

        /// <summary>
        /// Builds the query in a fixed order: select list, optional extra columns, from, optional
        /// join, then where clauses. The text is returned, not run, so the caller supplies a value
        /// for the placeholder.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
          // A null param gives a null location, which skips the extra columns, the join and the
          // TableName filter.
          string location_of_data = param?.DataIdTyp ?? null;

          string sSql = "";

          DataSet dsTableDef = fktGetTableDef();

          List<string> listSelectCols = new List<string> { "*" };

          // If the definition has no Col table, the list stays as the single "*" and the select
          // becomes "Select tblCnfigVario.*".
          if (dsTableDef.Tables.Contains("Col"))
          {
              listSelectCols = new List<string>();
              for (var cCount = 0; cCount < dsTableDef.Tables["Col"].Rows.Count; cCount++)
              {
                  string sColumnName = dsTableDef.Tables["Col"].Rows[cCount]["ColumnName"].ToString();

                  // A column name listed twice in the definition appears only once in the select
                  // list.
                  if (!listSelectCols.Contains(sColumnName))
                      listSelectCols.Add(sColumnName);
              }
          }

          // With the definition below, this yields "Select tblCnfigVario.ID_CfgVa,
          // tblCnfigVario.Perso_ID, ..." through tblCnfigVario.DvCon_ID, 11 columns in Col-row
          // order.
          sSql = "Select tblCnfigVario." + string.Join(", tblCnfigVario.", listSelectCols);

          // A location of only whitespace counts as no location. The same test is repeated before
          // the join and before the where clause, so all three parts agree.
          if (location_of_data != null && location_of_data.Trim() != "")
          {
              // An exact, case-sensitive match. Only "tblFirmaDvCon" gets the tblDvCon columns;
              // the matching join is added further down.
              if (location_of_data == "tblFirmaDvCon")
              {
                  // These aliased columns sit after the tblCnfigVario list and before " from ".
                  // The leading comma relies on that list holding at least one entry.
                  sSql += " , tblDvCon.Bezeichnung as Kurzbezeichnung , tblDvCon.Bemerkung as DokBemerkung ";
              } else
              {
                  // alle anderen Lokationen, kein extra-Join, keine extra columns
              }

          }
          sSql += " from tblCnfigVario ";

          if (location_of_data != null && location_of_data.Trim() != "")
          {
              if (location_of_data == "tblFirmaDvCon")
              {
                  // This join supplies the tblDvCon columns selected above. Changing one of the
                  // two tblFirmaDvCon branches without the other makes the select refer to a table
                  // that is not joined.
                  sSql += " join tblDvCon on ID_DvCon = DvCon_ID ";
              }
          }

          bool alreadyHaveWherePart = false;



          if (location_of_data != null && location_of_data.Trim() != "")
          {
              // Single quotes are doubled before the value is embedded. For example, a'b becomes
              // where TableName = 'a''b'. The location value itself is the filter, so
              // "tblFirmaDvCon" also filters TableName to that string.
              sSql += " where TableName = '" + location_of_data.Replace("'", "''") + "'";
              alreadyHaveWherePart = true;
          }



          // Chooses "and" or "where" depending on whether a TableName filter was already written.
          // For example, with no location it ends in " from tblCnfigVario  where
          // tblCnfigVario.AufGw_ID = @AufGwID".
          if (addAufGwWhere)
            if (alreadyHaveWherePart)
              sSql += " and tblCnfigVario.AufGw_ID = " + eeAufGwPlaceholder;
            else
              sSql += " where tblCnfigVario.AufGw_ID = " + eeAufGwPlaceholder;
            
          return sSql;
        }


        /// <summary>
        /// Builds only the select list and the from clause, with no join and no where clause. The
        /// column list comes from the same fktGetTableDef rows as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
          string sSql = "";

          DataSet dsTableDef = fktGetTableDef();

          List<string> listSelectCols = new List<string> { "*" };

          if (dsTableDef.Tables.Contains("Col"))
          {
              listSelectCols = new List<string>();
              for (var cCount = 0; cCount < dsTableDef.Tables["Col"].Rows.Count; cCount++)
              {
                  string sColumnName = dsTableDef.Tables["Col"].Rows[cCount]["ColumnName"].ToString();

                  if (!listSelectCols.Contains(sColumnName))
                      listSelectCols.Add(sColumnName);
              }
          }

          sSql = "Select tblCnfigVario." + string.Join(", tblCnfigVario.", listSelectCols);

          sSql = sSql ?? "";


          sSql += " from tblCnfigVario ";

          sSql = sSql ?? "";

          return sSql;

        
        }



        /// <summary>
        /// Holds the RefTableName values of the first four Ref rows in fktGetTableDef. tblDvCon,
        /// the fifth reference, is not in this list.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk", "tblFirma", "tblKenZi", "tblPerso"};

        /// <summary>
        /// Appended to the query text as-is, so the command that runs the query must bind a
        /// parameter with exactly this name. Reassigning it changes every query built afterwards.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    
        
        /// <summary>
        /// Returns a new DataSet on each call, so callers may change it without affecting later
        /// calls. The Col rows' order is the select-column order in both query builders.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
          // The code below expects this DataSet to provide the Tab, Col and Ref tables with the
          // columns it writes. It indexes those tables by name.
          DataSet dsReferenz = new zClassDsEmptyTableDef();
          DataRow drNewTabRow;
          DataRow drRelatedRow;

          // Tabelle "Table" mit Name, Kurzreferenz (je db eindeutig), wird als ID mitgespeichert, Beschreibung aka. Tabellenkommentar

          drNewTabRow = dsReferenz.Tables["Tab"].NewRow();
          // The single Tab row. Every Col and Ref row copies its ID_Tables into Tables_ID, which
          // is how they are tied to this table.
          drNewTabRow["TableName"] = "tblCnfigVario";
          dsReferenz.Tables["Tab"].Rows.Add(drNewTabRow);

          // diese Tabelle <Tabelle> hat spalten, 

          drRelatedRow = dsReferenz.Tables["Col"].NewRow();
          // The only primary-key column and the only one given AutoIncStart and AutoInc, both 1.
          // Flags such as isPK and isNullable are stored as the strings "True" and "False".
          drRelatedRow["ColumnName"] = "ID_CfgVa";
          drRelatedRow["isPK"] = "True";
          drRelatedRow["PKname"] = "PK_tblCnfigVario";
          drRelatedRow["ColumnType"] = "INT";
          drRelatedRow["Tables_ID"] = drNewTabRow["ID_Tables"];
          drRelatedRow["ColumnLength"] = 10;
          drRelatedRow["isNullable"] = "False";
          drRelatedRow["AutoIncStart"] = 1;
          drRelatedRow["AutoInc"] = 1;
          dsReferenz.Tables["Col"].Rows.Add(drRelatedRow);

          drRelatedRow = dsReferenz.Tables["Col"].NewRow();
          drRelatedRow["ColumnName"] = "Perso_ID";
          drRelatedRow["ColumnType"] = "INT";
          drRelatedRow["Tables_ID"] = drNewTabRow["ID_Tables"];
          drRelatedRow["ColumnLength"] = 10;
          drRelatedRow["isNullable"] = "True";
          dsReferenz.Tables["Col"].Rows.Add(drRelatedRow);

          drRelatedRow = dsReferenz.Tables["Col"].NewRow();
          drRelatedRow["ColumnName"] = "AufGw_ID";
          drRelatedRow["ColumnType"] = "INT";
          drRelatedRow["Tables_ID"] = drNewTabRow["ID_Tables"];
          drRelatedRow["ColumnLength"] = 10;
          drRelatedRow["isNullable"] = "True";
          dsReferenz.Tables["Col"].Rows.Add(drRelatedRow);

          drRelatedRow = dsReferenz.Tables["Col"].NewRow();
          drRelatedRow["ColumnName"] = "Firma_ID";
          drRelatedRow["ColumnType"] = "INT";
          drRelatedRow["Tables_ID"] = drNewTabRow["ID_Tables"];
          drRelatedRow["ColumnLength"] = 10;
          drRelatedRow["isNullable"] = "True";
          dsReferenz.Tables["Col"].Rows.Add(drRelatedRow);

          drRelatedRow = dsReferenz.Tables["Col"].NewRow();
          drRelatedRow["ColumnName"] = "WinFrGUID";
          drRelatedRow["ColumnType"] = "UNIQUEIDENTIFIER";
          drRelatedRow["Tables_ID"] = drNewTabRow["ID_Tables"];
          // A length of 0 is used for the UNIQUEIDENTIFIER columns and for Value. Only the VARCHAR
          // and INT columns carry a positive length here.
          drRelatedRow["ColumnLength"] = 0;
          drRelatedRow["isNullable"] = "True";
          dsReferenz.Tables["Col"].Rows.Add(drRelatedRow);

          drRelatedRow = dsReferenz.Tables["Col"].NewRow();
          drRelatedRow["ColumnName"] = "KenZi_ID";
          drRelatedRow["ColumnType"] = "VARCHAR";
          drRelatedRow["Tables_ID"] = drNewTabRow["ID_Tables"];
          drRelatedRow["ColumnLength"] = 10;
          drRelatedRow["isNullable"] = "True";
          dsReferenz.Tables["Col"].Rows.Add(drRelatedRow);

          drRelatedRow = dsReferenz.Tables["Col"].NewRow();
          drRelatedRow["ColumnName"] = "TableName";
          drRelatedRow["ColumnType"] = "VARCHAR";
          drRelatedRow["Tables_ID"] = drNewTabRow["ID_Tables"];
          drRelatedRow["ColumnLength"] = 50;
          drRelatedRow["isNullable"] = "True";
          dsReferenz.Tables["Col"].Rows.Add(drRelatedRow);

          drRelatedRow = dsReferenz.Tables["Col"].NewRow();
          drRelatedRow["ColumnName"] = "Table_ID";
          drRelatedRow["ColumnType"] = "VARCHAR";
          drRelatedRow["Tables_ID"] = drNewTabRow["ID_Tables"];
          drRelatedRow["ColumnLength"] = 50;
          drRelatedRow["isNullable"] = "True";
          dsReferenz.Tables["Col"].Rows.Add(drRelatedRow);

          drRelatedRow = dsReferenz.Tables["Col"].NewRow();
          drRelatedRow["ColumnName"] = "Kennung";
          drRelatedRow["ColumnType"] = "VARCHAR";
          drRelatedRow["Tables_ID"] = drNewTabRow["ID_Tables"];
          drRelatedRow["ColumnLength"] = 100;
          drRelatedRow["isNullable"] = "True";
          dsReferenz.Tables["Col"].Rows.Add(drRelatedRow);

          drRelatedRow = dsReferenz.Tables["Col"].NewRow();
          drRelatedRow["ColumnName"] = "Value";
          drRelatedRow["ColumnType"] = "VARCHAR";
          drRelatedRow["Tables_ID"] = drNewTabRow["ID_Tables"];
          drRelatedRow["ColumnLength"] = 0;
          drRelatedRow["isNullable"] = "True";
          dsReferenz.Tables["Col"].Rows.Add(drRelatedRow);

          drRelatedRow = dsReferenz.Tables["Col"].NewRow();
          drRelatedRow["ColumnName"] = "DvCon_ID";
          drRelatedRow["ColumnType"] = "UNIQUEIDENTIFIER";
          drRelatedRow["Tables_ID"] = drNewTabRow["ID_Tables"];
          drRelatedRow["ColumnLength"] = 0;
          drRelatedRow["isNullable"] = "True";
          dsReferenz.Tables["Col"].Rows.Add(drRelatedRow);


          // Referenz 1

          DataRow drNewRefRow = dsReferenz.Tables["Ref"].NewRow();
          // Each Ref row links a local column to a key column in another table. This one links
          // AufGw_ID to tblAuftrGwerk.ID_AufGw, the column filtered by the placeholder clause in
          // fktGetSqlQuery.
          drNewRefRow["Tables_ID"] = drNewTabRow["ID_Tables"];
          drNewRefRow["ConstraintName"] = "FK_tblCnfigVario_tblAuftrGwerk";
          drNewRefRow["ColumnName"] = "AufGw_ID";
          drNewRefRow["RefTableName"] = "tblAuftrGwerk";
          drNewRefRow["RefColumnName"] = "ID_AufGw";

          
          dsReferenz.Tables["Ref"].Rows.Add(drNewRefRow);

          // Ende Referenz 1

          // Referenz 2

          drNewRefRow = dsReferenz.Tables["Ref"].NewRow();
          drNewRefRow["Tables_ID"] = drNewTabRow["ID_Tables"];
          drNewRefRow["ConstraintName"] = "FK_tblCnfigVario_tblFirma";
          drNewRefRow["ColumnName"] = "Firma_ID";
          drNewRefRow["RefTableName"] = "tblFirma";
          drNewRefRow["RefColumnName"] = "ID_Firma";


          dsReferenz.Tables["Ref"].Rows.Add(drNewRefRow);

          // Ende Referenz 2

          // Referenz 3

          drNewRefRow = dsReferenz.Tables["Ref"].NewRow();
          drNewRefRow["Tables_ID"] = drNewTabRow["ID_Tables"];
          drNewRefRow["ConstraintName"] = "FK_tblCnfigVario_tblKenZi";
          drNewRefRow["ColumnName"] = "KenZi_ID";
          drNewRefRow["RefTableName"] = "tblKenZi";
          drNewRefRow["RefColumnName"] = "ID_KenZi";


          dsReferenz.Tables["Ref"].Rows.Add(drNewRefRow);

          // Ende Referenz 3

          // Referenz 4

          drNewRefRow = dsReferenz.Tables["Ref"].NewRow();
          drNewRefRow["Tables_ID"] = drNewTabRow["ID_Tables"];
          drNewRefRow["ConstraintName"] = "FK_tblCnfigVario_tblPerso";
          drNewRefRow["ColumnName"] = "Perso_ID";
          drNewRefRow["RefTableName"] = "tblPerso";
          drNewRefRow["RefColumnName"] = "ID_Perso";


          dsReferenz.Tables["Ref"].Rows.Add(drNewRefRow);

          // Ende Referenz 4


          // Referenz 5

          drNewRefRow = dsReferenz.Tables["Ref"].NewRow();
          drNewRefRow["Tables_ID"] = drNewTabRow["ID_Tables"];
          // Links DvCon_ID to tblDvCon.ID_DvCon, the same pair used in the join in fktGetSqlQuery.
          drNewRefRow["ConstraintName"] = "FK_tblCnfigVario_tblDvCon";
          drNewRefRow["ColumnName"] = "DvCon_ID";
          drNewRefRow["RefTableName"] = "tblDvCon";
          drNewRefRow["RefColumnName"] = "ID_DvCon";


          dsReferenz.Tables["Ref"].Rows.Add(drNewRefRow);

          // Ende Referenz 5


          return dsReferenz;



        }
    }
}
