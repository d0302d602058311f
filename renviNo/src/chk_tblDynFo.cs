/*
 * Describes the tblDynFo table as an in-memory DataSet and builds two selects from it.
 * fktGetTableDef creates one Tab row, six Col rows and four Ref rows, and each query builder calls
 * it and prefixes every ColumnName with tblDynFo. fktGetSqlQuery then adds joined creator and
 * template columns. Unless told otherwise, it also adds a where clause on the template's AufGw_ID
 * using eeAufGwPlaceholder, so the executing command has to supply that parameter.
 * fktGetAlternateSqlQuery returns only the plain column list.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;                     // fﾃｼr Erweiterungen von Strings
using System.Data.SqlClient;

namespace renviNo {
    public static class chk_tblDynFo {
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
            ret = "Select tblDynFo." + string.Join(", tblDynFo.", cols);
            // Adds the creator as Name, Vorname (e.g. A and B give A, B), the firm name, and the
            // template's AufGw_ID and DvDok_ID. Dok is 1 when DvCon_ID holds a value and 0 when it
            // is null. Under SQL Server's default null handling, a null name part makes Ersteller
            // null.
            ret += " , tblPerso.Name + ', ' + tblPerso.Vorname as Ersteller, tblFirma.Name as Erstellfirma, tblDynFoTempl.AufGw_ID , case when (DvCon_ID is null) then 0 else 1 end as Dok, tblDynFoTempl.DvDok_ID ";
            ret += " from tblDynFo ";
            // All three joins are inner, so a form row is returned only when its template, person
            // and firm rows all match. The joined key columns are declared not nullable, with
            // foreign keys, in fktGetTableDef.
            ret += " join tblDynFoTempl on ID_DyFoT = DyFoT_ID "
                        + " join tblPerso on ID_Perso = Perso_ID_Ersteller "
                        + " join tblFirma on ID_Firma = Firma_ID_Ersteller";
            // The filter uses the template's AufGw_ID, as the Col rows of tblDynFo include no such
            // column. With addAufGwWhere false, forms of every AufGw are returned.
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
            ret = "Select tblDynFo." + string.Join(", tblDynFo.", cols);
            ret += " from tblDynFo ";
            return ret;
        } // end of fktGetAlternateSqlQuery()
        /// <summary>
        /// table and column definition
        /// </summary>
        public static DataSet fktGetTableDef() {
            DataSet ret = new zClassDsEmptyTableDef();
            DataRow rr;
            DataRow C = ret.Tables["Tab"].NewRow();
            C["TableName"] = "tblDynFo";
            ret.Tables["Tab"].Rows.Add(C);

            // column definitions //
            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "ID_DynFo";
            rr["isPK"] = "TRUE";
            rr["PKname"] = "PK_tblDynFo";
            rr["ColumnType"] = "UNIQUEIDENTIFIER";
            rr["Tables_ID"] = C["ID_Tables"];
            // Fixed-size types such as UNIQUEIDENTIFIER and SMALLDATETIME are recorded with length
            // 0, while INT columns carry 10.
            rr["ColumnLength"] = 0;
            rr["isNullable"] = "FALSE";
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "Firma_ID_Ersteller";
            rr["ColumnType"] = "INT";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 10;
            rr["isNullable"] = "FALSE";
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "Perso_ID_Ersteller";
            rr["ColumnType"] = "INT";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 10;
            rr["isNullable"] = "FALSE";
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "Zeitwert";
            rr["ColumnType"] = "SMALLDATETIME";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 0;
            rr["isNullable"] = "FALSE";
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "DyFoT_ID";
            rr["ColumnType"] = "UNIQUEIDENTIFIER";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 0;
            rr["isNullable"] = "FALSE";
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "DvCon_ID";
            rr["ColumnType"] = "UNIQUEIDENTIFIER";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 0;
            // This is the only nullable column here; the Dok flag in fktGetSqlQuery is derived
            // from whether it is set.
            rr["isNullable"] = "TRUE";
            ret.Tables["Col"].Rows.Add(rr);

            // foreignkeys
            rr = ret.Tables["Ref"].NewRow();
            // The four Ref rows cover every ID column except the primary key. Their RefTableName
            // values appear in eeListReferenceTables in the same order.
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ConstraintName"] = "FK_tblDvCon_tblDynFo";
            rr["ColumnName"] = "DvCon_ID";
            rr["RefTableName"] = "tblDvCon";
            rr["RefColumnName"] = "ID_DvCon";
            ret.Tables["Ref"].Rows.Add(rr);

            rr = ret.Tables["Ref"].NewRow();
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ConstraintName"] = "FK_tblDynFo_tblDynFoTempl";
            rr["ColumnName"] = "DyFoT_ID";
            rr["RefTableName"] = "tblDynFoTempl";
            rr["RefColumnName"] = "ID_DyFoT";
            ret.Tables["Ref"].Rows.Add(rr);

            rr = ret.Tables["Ref"].NewRow();
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ConstraintName"] = "FK_tblDynFo_tblPerso";
            rr["ColumnName"] = "Perso_ID_Ersteller";
            rr["RefTableName"] = "tblPerso";
            rr["RefColumnName"] = "ID_Perso";
            ret.Tables["Ref"].Rows.Add(rr);

            rr = ret.Tables["Ref"].NewRow();
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ConstraintName"] = "FK_tblDynFo_tblFirma";
            rr["ColumnName"] = "Firma_ID_Ersteller";
            rr["RefTableName"] = "tblFirma";
            rr["RefColumnName"] = "ID_Firma";
            ret.Tables["Ref"].Rows.Add(rr);
            return ret;
        }
        public static List<string> eeListReferenceTables = new List<string> { "tblDvCon", "tblDynFoTempl", "tblPerso", "tblFirma" };
        /// <summary>
        /// Inserted verbatim after the = in the where clause of fktGetSqlQuery, so the executing
        /// command needs a parameter of exactly this name.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

    }
}
