/*
 * Describes the table tblWebAdminUiKat in memory and builds SQL to read it with display names from
 * related tables. fktGetTableDef returns a new DataSet whose Tab, Col and Ref tables hold the
 * table name, three columns and two foreign keys. Both query methods call it on every use and take
 * their select list from the ColumnName values of its Col rows. They then add a name from
 * tblFirma, a person name from tblPerso and a group text from tblGroup through left outer joins
 * that start at tblWebAdmin. By default the query is filtered on tblWebAdmin.AufGw_ID through the
 * parameter named in eeAufGwPlaceholder, which the caller must bind before running it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblWebAdminUiKat
    {
        /// <summary>
        /// Read each time a query is built, so assigning a new value changes the parameter name in
        /// every later query text; the executing command must bind a parameter of that same name.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";


        /// <summary>
        /// Names the same two tables that the Ref rows of fktGetTableDef point to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblWebUIKat", "tblWebAdmin" };


        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;


        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            DataSet dddThisTableDataDescription = fktGetTableDef();
            // The "*" stays only when the definition has no Col table. Otherwise the described
            // names replace it in row order, each kept once.
            List<string> columns = new List<string> { "*" };
            if(dddThisTableDataDescription.Tables.Contains("Col"))
            { 
                columns = new List<string>();
                foreach(DataRow drOneDescriptionRow in dddThisTableDataDescription.Tables["Col"].Rows)
                {
                    string aktColumn = drOneDescriptionRow["ColumnName"].ToString();
                    if (!columns.Contains(aktColumn))
                        columns.Add(aktColumn);
                }
            }
            
            sql = $"Select tblWebAdminUiKat." + string.Join(", tblWebAdminUiKat.", columns);
            sql = $"{sql}";
            sql = $"{sql},tblFirma.Name as Firma ";
              // Under SQL Server's default null handling, Person is NULL when either Name or
              // Vorname is NULL, and also when no tblPerso row matched.
              sql = $"{sql} ,tblPerso.Name + ', ' + tblPerso.Vorname as Person ";
              // ' - ' + Beschreibung is NULL when Beschreibung is NULL, and ISNULL turns that into
              // ''. So Gruppe 'A' with Beschreibung 'B' gives 'A - B', and with no Beschreibung
              // gives 'A'.
              sql = $"{sql} ,(tblGroup.Gruppe + ISNULL(' - ' +tblGroup.Beschreibung, '')) as Gruppe ";
      sql = $"{sql}";
            sql = $"{sql} ,tblWebAdmin.AufGw_ID";

            sql = $"{sql} from tblWebAdminUiKat ";
            sql = $"{sql}";
            // Firma_ID, Perso_ID and Group_ID are not among the described columns of
            // tblWebAdminUiKat, so SQL Server must resolve these unqualified names in another
            // joined table. A same-named column in a second joined table would make them
            // ambiguous.
            sql = $"{sql} left outer join tblWebAdmin on ID_WebAd = WebAd_ID ";
sql = $"{sql}left outer join tblFirma on ID_Firma = Firma_ID ";
sql = $"{sql} left outer join tblPerso on ID_Perso = Perso_ID ";
// The filter tests a column of the left-joined tblWebAdmin. A tblWebAdminUiKat row with no
// matching tblWebAdmin row has NULL there and never passes. With addAufGwWhere false, every row is
// returned.
sql = $"{sql} left outer join tblGroup on ID_Group = Group_ID ";    if(addAufGwWhere)    sql += $" where tblWebAdmin.AufGw_ID = {eeAufGwPlaceholder}";
            return sql;
        }

        /// <summary>
        /// Gives the same text as fktGetSqlQuery for the same arguments, apart from the space
        /// before tblWebAdmin.AufGw_ID.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            DataSet dddThisTableDataDescription = fktGetTableDef();
            List<string> columns = new List<string> { "*" };
            if(dddThisTableDataDescription.Tables.Contains("Col"))
            { 
                columns = new List<string>();
                foreach(DataRow drOneDescriptionRow in dddThisTableDataDescription.Tables["Col"].Rows)
                {
                    string aktColumn = drOneDescriptionRow["ColumnName"].ToString();
                    if (!columns.Contains(aktColumn))
                        columns.Add(aktColumn);
                }
            }
            

            sql = $"Select tblWebAdminUiKat." + string.Join(", tblWebAdminUiKat.", columns);
            sql = $"{sql}";
              sql = $"{sql},tblFirma.Name as Firma ";
              sql = $"{sql} ,tblPerso.Name + ', ' + tblPerso.Vorname as Person ";
              sql = $"{sql} ,(tblGroup.Gruppe + ISNULL(' - ' +tblGroup.Beschreibung, '')) as Gruppe ";
            sql = $"{sql}";
            sql = $"{sql} , tblWebAdmin.AufGw_ID";

            sql = $"{sql} from tblWebAdminUiKat ";
            sql = $"{sql}";
            sql = $"{sql} left outer join tblWebAdmin on ID_WebAd = WebAd_ID ";
sql = $"{sql}left outer join tblFirma on ID_Firma = Firma_ID ";
sql = $"{sql} left outer join tblPerso on ID_Perso = Perso_ID ";
sql = $"{sql} left outer join tblGroup on ID_Group = Group_ID ";    if(addAufGwWhere)    sql += $" where tblWebAdmin.AufGw_ID = {eeAufGwPlaceholder}";
            return sql;
        }

        /// <summary>
        /// Every call starts from a new zClassDsEmptyTableDef, so each caller gets its own rows.
        /// The Col and Ref rows copy ID_Tables from the Tab row, which ties them to this table.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTabDesc = new zClassDsEmptyTableDef();

            DataRow drTa = dsTabDesc.Tables["Tab"].NewRow();
            drTa["TableName"] = "tblWebAdminUiKat";
            dsTabDesc.Tables["Tab"].Rows.Add(drTa);

            DataRow drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "WebAd_ID";
            // WebAd_ID and UIKat_ID carry the same PKname, so the key spans both columns and each
            // pair of IDs can occur once.
            drCo["isPK"]       = "True";
            drCo["PKname"]     = "PK_tblWebAdminUiKat";
            drCo["ColumnType"] = "INT";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 10;
            drCo["isNullable"] = "False";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "UIKat_ID";
            drCo["isPK"]       = "True";
            drCo["PKname"]     = "PK_tblWebAdminUiKat";
            drCo["ColumnType"] = "INT";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 10;
            drCo["isNullable"] = "False";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "Aktiv";
            drCo["ColumnType"] = "BIT";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 0;
            drCo["isNullable"] = "False";
            drCo["DefaultValue"] = "((1))";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            //Referenzen
            DataRow drRe = dsTabDesc.Tables["Ref"].NewRow();
            drRe["Tables_ID"]        = drTa["ID_Tables"];
            drRe["ConstraintName"]   = "FK_tblWebAdminUiKat_tblWebUIKat";
            drRe["ColumnName"]       = "UIKat_ID";
            drRe["RefTableName"]     = "tblWebUIKat";
            drRe["RefColumnName"]    = "ID_UIKat";
            dsTabDesc.Tables["Ref"].Rows.Add(drRe);

            drRe = dsTabDesc.Tables["Ref"].NewRow();
            drRe["Tables_ID"]        = drTa["ID_Tables"];
            drRe["ConstraintName"]   = "FK_tblWebAdminUiKat_tblWebAdmin";
            drRe["ColumnName"]       = "WebAd_ID";
            drRe["RefTableName"]     = "tblWebAdmin";
            drRe["RefColumnName"]    = "ID_WebAd";
            dsTabDesc.Tables["Ref"].Rows.Add(drRe);


            return dsTabDesc;
        }
    }

}
