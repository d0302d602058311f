/*
 * Describes the tblDynFoTempl table and builds two selects from that description. fktGetTableDef
 * creates one Tab row, seven Col rows and three Ref rows. fktGetSqlQuery prefixes the table's
 * columns and adds a readable Auftrag label and template and firm names. It reaches these through
 * joins on tblAuftrGwerk, tblAuftr, tblGwerk, tblDvDok, tblDvCon and tblFirma, and by default
 * restricts rows to one AufGw_ID through eeAufGwPlaceholder. fktGetAlternateSqlQuery returns only
 * the plain column list.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;                     // fﾃｼr Erweiterungen von Strings
using System.Data.SqlClient;

namespace renviNo {
    public static class chk_tblDynFoTempl {
        /// <summary>
        /// basic query
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string ret = "";
            // Table and Columndefinition //
            DataSet tableDef = fktGetTableDef();
            // Columnlist //
            List<string> cols = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col")) {
                cols = new List<string>();
                for (int r = 0; r < tableDef.Tables["Col"].Rows.Count; r++) {
                    string colName = tableDef.Tables["Col"].Rows[r]["ColumnName"].ToString();
                    if (!cols.Contains(colName)) cols.Add(colName);
                } // end of for() 
            } // end of if()
            ret = "Select tblDynFoTempl." + string.Join(", tblDynFoTempl.", cols);
            // Auftrag is built as AuftragNr-Vorhaben [GewerkeNr], e.g. values A1, Bau and G2 give
            // A1-Bau [G2]. ID_DvCon and KenZi_ID are unqualified, so each of those names has to
            // occur in only one joined table or SQL Server reports an ambiguous column.
            ret += " , tblAuftr.AuftragNr + '-' + tblAuftr.Vorhaben + ' [' + tblGwerk.GewerkeNr + ']' as Auftrag "
                        + " , tblDvCon.Bezeichnung as TemplBez, tblDvDok.Dateiname as TemplDateiname "
                        + " , tblFirma.Name as Firma, ID_DvCon, KenZi_ID";
            ret += " from tblDynFoTempl ";
            // tblAuftrGwerk links AufGw_ID to tblAuftr and tblGwerk. Every join except the one to
            // tblFirma is inner, so a template missing any of those rows or its document row is
            // left out of the result.
            ret += " join tblAuftrGwerk on ID_AufGw = AufGw_ID "
                        + " join tblAuftr on ID_Auftr = Auftr_ID "
                        + " join tblGwerk on ID_Gwerk = Gwerk_ID "
                        + " join tblDvDok on ID_DvDok = DvDok_ID "
                        + " join tblDvCon on ID_DvCon = DvCon_ID "
                        + " left join tblFirma on ID_Firma = tblDynFoTempl.Firma_ID";
            // The placeholder text is inserted literally, so the executing command needs a
            // parameter named @AufGwID. With addAufGwWhere false, all templates are returned.
            if (addAufGwWhere) ret += " where tblDynFoTempl.AufGw_ID = " + eeAufGwPlaceholder;
            return ret;
        } // end of fktGetSqlQuery()
        /// <summary>
        /// basic query
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string ret = "";
            // Table and Columndefinition //
            DataSet tableDef = fktGetTableDef();
            // Columnlist //
            List<string> cols = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col")) {
                cols = new List<string>();
                for (int r = 0; r < tableDef.Tables["Col"].Rows.Count; r++) {
                    string colName = tableDef.Tables["Col"].Rows[r]["ColumnName"].ToString();
                    if (!cols.Contains(colName)) cols.Add(colName);
                } // end of for() 
            } // end of if()
            ret = "Select tblDynFoTempl." + string.Join(", tblDynFoTempl.", cols);
            ret += " from tblDynFoTempl ";
            return ret;
        } // end of fktGetAlternateSqlQuery()
        /// <summary>
        /// table and column definition
        /// </summary>
        public static DataSet fktGetTableDef() {
            // Each Col and Ref row below copies ID_Tables from this Tab row, which is added to its
            // table before they are built.
            DataSet ret = new zClassDsEmptyTableDef();
            DataRow rr;
            DataRow C = ret.Tables["Tab"].NewRow();
            C["TableName"] = "tblDynFoTempl";
            ret.Tables["Tab"].Rows.Add(C);

            // column definitions //
            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "ID_DyFoT";
            rr["isPK"] = "TRUE";
            rr["PKname"] = "PK_tblDynFoTempl";
            rr["ColumnType"] = "UNIQUEIDENTIFIER";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 0;
            rr["isNullable"] = "FALSE";
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "Firma_ID";
            rr["ColumnType"] = "INT";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 10;
            // Firma_ID is nullable and fktGetSqlQuery reaches tblFirma by left join, so templates
            // without a firm still appear, with Firma null.
            rr["isNullable"] = "TRUE";
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "AufGw_ID";
            rr["ColumnType"] = "INT";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 10;
            // AufGw_ID is required, so every template row carries an AufGw value that the filter
            // in fktGetSqlQuery can match.
            rr["isNullable"] = "FALSE";
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "DvDok_ID";
            rr["ColumnType"] = "UNIQUEIDENTIFIER";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 0;
            rr["isNullable"] = "FALSE";
            ret.Tables["Col"].Rows.Add(rr);

            // the template used by default (012's Bauleiter query, 003's template choice)
            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "Standard";
            rr["ColumnType"] = "BIT";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 0;
            rr["isNullable"] = "FALSE";
            // DefaultValue is held as SQL Server expression text, so a column created from this
            // row defaults Standard to 0.
            rr["DefaultValue"] = "((0))";
            ret.Tables["Col"].Rows.Add(rr);

            // name and form type of the template (003's InsertNewTemplate, UpdateDynFoFieldItems)
            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "Name";
            rr["ColumnType"] = "VARCHAR";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 100;
            rr["isNullable"] = "TRUE";
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "DyFoTyp_ID";
            rr["ColumnType"] = "UNIQUEIDENTIFIER";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 0;
            rr["isNullable"] = "TRUE";
            ret.Tables["Col"].Rows.Add(rr);

            // foreignkeys
            rr = ret.Tables["Ref"].NewRow();
            // Three Ref rows follow, for DvDok_ID, Firma_ID and AufGw_ID, in the order their
            // tables are listed in eeListReferenceTables.
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ConstraintName"] = "FK_tblDvDok_tblDynFoTempl";
            rr["ColumnName"] = "DvDok_ID";
            rr["RefTableName"] = "tblDvDok";
            rr["RefColumnName"] = "ID_DvDok";
            ret.Tables["Ref"].Rows.Add(rr);

            rr = ret.Tables["Ref"].NewRow();
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ConstraintName"] = "FK_tblDynFoTempl_tblFirma";
            rr["ColumnName"] = "Firma_ID";
            rr["RefTableName"] = "tblFirma";
            rr["RefColumnName"] = "ID_Firma";
            ret.Tables["Ref"].Rows.Add(rr);

            rr = ret.Tables["Ref"].NewRow();
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ConstraintName"] = "FK_tblDynFoTempl_tblAuftrGwerk";
            rr["ColumnName"] = "AufGw_ID";
            rr["RefTableName"] = "tblAuftrGwerk";
            rr["RefColumnName"] = "ID_AufGw";
            ret.Tables["Ref"].Rows.Add(rr);
            return ret;
        }
        public static List<string> eeListReferenceTables = new List<string> { "tblDvDok", "tblFirma", "tblAuftrGwerk" };
        /// <summary>
        /// This is the parameter name that fktGetSqlQuery appends to its where clause.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

    }
}
