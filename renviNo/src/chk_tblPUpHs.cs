/*
 * Describes the history table tblPUpHs as a DataSet of table, column and foreign-key rows, and
 * builds a select over it for display. Both query builders call fktGetTableDef afresh and turn its
 * Col rows into a qualified column list. They then add a Person column from tblPerso, join through
 * the sub-point, main point and protocol tables, optionally filter on the job id and sort newest
 * first. The filter uses the shared eeAufGwPlaceholder, so whoever runs the text must bind that
 * parameter. The two builders produce identical text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
    /// <summary>
    /// Holds the definition of tblPUpHs, the history entries of minute sub-points, and builds its
    /// select query.
    /// </summary>
    public static class chk_tblPUpHs
    {
        /// <summary>
        /// Builds the select text without reading param; with addAufGwWhere false the result covers
        /// the history entries of all jobs, still newest first.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true,
           sqlQueryParameter param = null)
        {
            string msMyReturn = "";
            // The definition is rebuilt on each call, so the select always matches the current
            // column rows.
            System.Data.DataSet ds_local = fktGetTableDef();
            // Ohne Tabellendefinition soll ein Select * zurückgegeben werden.
            List<string> ls_columns = new List<string>() { "*" };
            // fktGetTableDef writes its rows into a Col table, so for that definition this branch
            // is taken and the * fallback is not reached.
            if (ds_local.Tables.Contains("Col"))
            {
                ls_columns = new List<string>();
                // Columns appear in the order their rows were added: ID_PUpHs, ProUp_ID, Perso_ID,
                // Datum, Bezeichnung, Beschreibung, Kommentardatum.
                for (int i= 0; i < ds_local.Tables["Col"].Rows.Count; i++)
                {
                    string ls_ColumnName = ds_local.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Repeated names are skipped so the same column is not selected twice.
                    if (!ls_columns.Contains(ls_ColumnName))
                        ls_columns.Add(ls_ColumnName);
                }
            }

            // With the seven columns this yields "Select tblPUpHs.ID_PUpHs, tblPUpHs.ProUp_ID, …,
            // tblPUpHs.Kommentardatum"; in the fallback case it yields "Select tblPUpHs.*".
            msMyReturn = "Select tblPUpHs." + string.Join(", tblPUpHs.", ls_columns);
            // Person is built as "Name, Vorname": a Name of A and a Vorname of B give "A, B".
            // Under SQL Server's default settings, a NULL in either part makes Person NULL.
            msMyReturn += " ,tblPerso.Name + ', ' + tblPerso.Vorname as Person "
                 
                  ;
            // ProHp_ID and Proto_ID are not columns of tblPUpHs, so each later join resolves them
            // from the tables joined before it, leading from the sub-point to its protocol.
            msMyReturn += " from tblPUpHs ";
            // Inner joins drop any history entry whose person, sub-point, main point or protocol
            // cannot be found.
            msMyReturn += " join tblPerso on ID_Perso = Perso_ID "
                 +" join tblProUp on ID_ProUp = ProUp_ID "
                 +" join tblProHp on ID_ProHp = ProHp_ID "
                 +" join tblProto on ID_Proto = Proto_ID "
                  ;

            // The newest-first order is always added; the job filter only when addAufGwWhere
            // is set, and then the caller must supply @AufGwID.
            if (addAufGwWhere)
                msMyReturn += " where AufGw_ID = " + eeAufGwPlaceholder;
            // AufGw_ID is not among the tblPUpHs columns, so the unqualified name in the filter
            // has to resolve in one of the joined tables. The where clause ends without a space,
            // and the leading space here keeps it apart from the order by.
            msMyReturn += " order by Datum desc";

            return msMyReturn;

        }
        
        /// <summary>
        /// This builds the same text as fktGetSqlQuery, so both have to be changed together.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {
            // Follows the same steps as fktGetSqlQuery, so any difference between the two results
            // can only come from editing one of them.
            string msMyReturn = "";
            System.Data.DataSet ds_local = fktGetTableDef();
            // Ohne Tabellendefinition soll ein Select * zurückgegeben werden.
            List<string> ls_columns = new List<string>() { "*" };
            if (ds_local.Tables.Contains("Col"))
            {
                ls_columns = new List<string>();
                for (int i = 0; i < ds_local.Tables["Col"].Rows.Count; i++)
                {
                    string ls_ColumnName = ds_local.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!ls_columns.Contains(ls_ColumnName))
                        ls_columns.Add(ls_ColumnName);
                }
            }

            msMyReturn = "Select tblPUpHs." + string.Join(", tblPUpHs.", ls_columns);
            msMyReturn += " ,tblPerso.Name + ', ' + tblPerso.Vorname as Person "
                  ;
            msMyReturn += " from tblPUpHs ";
            msMyReturn += " join tblPerso on ID_Perso = Perso_ID "
                 + " join tblProUp on ID_ProUp = ProUp_ID "
                 + " join tblProHp on ID_ProHp = ProHp_ID "
                 + " join tblProto on ID_Proto = Proto_ID "
                  ;

            // Same job filter and order as the primary query; leaving out the filter still returns
            // every history entry, newest first.
            if (addAufGwWhere)
                msMyReturn += " where AufGw_ID = " + eeAufGwPlaceholder;
            msMyReturn += " order by Datum desc";

            return msMyReturn;

        }


        /// <summary>
        /// Returns a new DataSet on every call, describing the columns, primary key and foreign
        /// keys of tblPUpHs.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // The rows below go into this DataSet's Tab, Col and Ref tables; the query builders
            // read only the ColumnName values of Col.
            DataSet dsMytDef = new zClassDsEmptyTableDef();

            // tblPUpHs
            DataRow drMyTabDef = dsMytDef.Tables["Tab"].NewRow();
            drMyTabDef["TableName"] = "tblPUpHs";
            // The table row is added before any column or key row copies its ID_Tables value into
            // Tables_ID.
            dsMytDef.Tables["Tab"].Rows.Add(drMyTabDef);
            // tblPUpHs.ID_PUpHs
            DataRow drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "ID_PUpHs";
            // Only the primary-key row sets isPK and PKname; the other column rows leave them
            // unset.
            drMyColDef["isPK"] = "True";
            drMyColDef["PKname"] = "PK_tblPUpHs";
            drMyColDef["ColumnType"] = "INT";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "FALSE";
            // The identity settings start at 1 with a step of 1 and appear only on the key column.
            drMyColDef["AutoIncStart"] = 1;
            drMyColDef["AutoInc"] = 1;
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);
            // tblPUpHs.ProUp_ID
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "ProUp_ID";
            drMyColDef["ColumnType"] = "INT";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "FALSE";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);

            // tblPUpHs.Perso_ID
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "Perso_ID";
            drMyColDef["ColumnType"] = "INT";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "FALSE";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);
            // tblPUpHs.Datum
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "Datum";
            drMyColDef["ColumnType"] = "SMALLDATETIME";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            // The date types get a length of 0 here, while the INT columns carry 10.
            drMyColDef["ColumnLength"] = 0;
            drMyColDef["isNullable"] = "FALSE";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);
            // tblPUpHs.Bezeichnung
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "Bezeichnung";
            drMyColDef["ColumnType"] = "VARCHAR";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 200;
            // Bezeichnung and Beschreibung are the only nullable columns in this definition.
            drMyColDef["isNullable"] = "TRUE";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);
            // tblPUpHs.Beschreibung
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "Beschreibung";
            drMyColDef["ColumnType"] = "VARCHAR";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            // A length of -1 is used for Beschreibung, while Bezeichnung is limited to 200
            // characters.
            drMyColDef["ColumnLength"] = -1;
            drMyColDef["isNullable"] = "TRUE";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);
            // tblPUpHs.Kommentardatum
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "Kommentardatum";
            // Kommentardatum holds a date only and may not be NULL; Datum is a SMALLDATETIME and
            // drives the sort order.
            drMyColDef["ColumnType"] = "DATE";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 0;
            drMyColDef["isNullable"] = "FALSE";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);

            //Foreign-Keys
            DataRow drMyRefDef = dsMytDef.Tables["Ref"].NewRow();
            // Two foreign keys are defined, for ProUp_ID and Perso_ID; tblProHp and tblProto are
            // joined in the queries but get no Ref row.
            drMyRefDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyRefDef["ConstraintName"] = "FK_tblProUp_tblPUpHs";
            drMyRefDef["ColumnName"] = "ProUp_ID";
            drMyRefDef["RefTableName"] = "tblProUp";
            drMyRefDef["RefColumnName"] = "ID_ProUp";
            dsMytDef.Tables["Ref"].Rows.Add(drMyRefDef);

            drMyRefDef = dsMytDef.Tables["Ref"].NewRow();
            drMyRefDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyRefDef["ConstraintName"] = "FK_tblPUpHs_tblPerso";
            drMyRefDef["ColumnName"] = "Perso_ID";
            drMyRefDef["RefTableName"] = "tblPerso";
            drMyRefDef["RefColumnName"] = "ID_Perso";
            dsMytDef.Tables["Ref"].Rows.Add(drMyRefDef);

            return dsMytDef;
        }

        /// <summary>
        /// Names the same two tables as the Ref rows, in the same order, so both have to change
        /// together.
        /// </summary>
        public static List<string> eeListReferenceTables
            = new List<string>() {"tblProUp","tblPerso" };

        /// <summary>
        /// Both query builders append this name to their where clause; the caller has to bind a
        /// parameter with exactly this name.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Gives the table a readable name for users, while eeColumnDefinition stays null.
        /// </summary>
        public static string eeTableNameUserDescription = "Historie zu Protokollunterpunkten";
        public static string eeColumnDefinition = null;
    }
}
