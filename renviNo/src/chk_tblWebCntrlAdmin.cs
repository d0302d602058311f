/*
 * Describes tblWebCntrlAdmin in memory and builds a select over it that can be limited to one
 * AufGw_ID. fktGetTableDef returns a new DataSet with four columns, three of which form the key,
 * and three foreign keys to tblWebCntrl, tblPerso and tblAuftrGwerk. The query methods rebuild
 * that definition on each call and select its ColumnName values from this table alone, without
 * joins. When the filter is on, the caller must bind the parameter named in eeAufGwPlaceholder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblWebCntrlAdmin
    {
        /// <summary>
        /// Read each time a query is built, so a new value changes the parameter name in all later
        /// query text.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";


        /// <summary>
        /// Lists the same three tables, in the same order, as the Ref rows of fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblWebCntrl", "tblPerso", "tblAuftrGwerk" };


        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;


        /// <summary>
        /// Builds a plain select over the described columns. addAufGwWhere adds the contract filter
        /// on the AufGw_ID column.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            DataSet dddThisTableDataDescription = fktGetTableDef();
            // Stays tblWebCntrlAdmin.* only if the definition has no Col table. Otherwise it holds
            // WCtrl_ID, Perso_ID, Aktiv and AufGw_ID in row order, each once.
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
            
            // Names go in unbracketed, so each described name has to be a valid bare identifier
            // for SQL Server.
            sql = $"Select tblWebCntrlAdmin." + string.Join(", tblWebCntrlAdmin.", columns);
            sql = $"{sql}";

            sql = $"{sql} from tblWebCntrlAdmin ";
            // With the defaults, the text ends in from tblWebCntrlAdmin where
            // tblWebCntrlAdmin.AufGw_ID = @AufGwID. Since AufGw_ID is a non-nullable key column
            // here, every row has a value to compare. With addAufGwWhere false, all rows are
            // selected.
            if (addAufGwWhere) sql = $"{sql} where tblWebCntrlAdmin.AufGw_ID = {eeAufGwPlaceholder}";
            sql = $"{sql}";
            return sql;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery for the same arguments.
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
            

            sql = $"Select tblWebCntrlAdmin." + string.Join(", tblWebCntrlAdmin.", columns);
            sql = $"{sql}";

            sql = $"{sql} from tblWebCntrlAdmin ";
            if (addAufGwWhere) sql = $"{sql} where tblWebCntrlAdmin.AufGw_ID = {eeAufGwPlaceholder}";
            sql = $"{sql}";
            return sql;
        }
        /// <summary>
        /// Builds a new DataSet per call. Its Col and Ref rows copy ID_Tables from the Tab row to
        /// stay tied to tblWebCntrlAdmin.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTabDesc = new zClassDsEmptyTableDef();

            DataRow drTa = dsTabDesc.Tables["Tab"].NewRow();
            drTa["TableName"] = "tblWebCntrlAdmin";
            dsTabDesc.Tables["Tab"].Rows.Add(drTa);

            DataRow drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "WCtrl_ID";
            // WCtrl_ID, Perso_ID and AufGw_ID share this PKname, so the key spans all three
            // columns and each combination of the three IDs can occur once.
            drCo["isPK"]       = "True";
            drCo["PKname"]     = "PK_tblWebCntrlAdmin";
            drCo["ColumnType"] = "INT";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 10;
            drCo["isNullable"] = "False";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "Perso_ID";
            drCo["isPK"]       = "True";
            drCo["PKname"]     = "PK_tblWebCntrlAdmin";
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
            // Aktiv defaults to 0 here, whereas chk_tblWebAdminUiKat gives its Aktiv a default of
            // 1.
            drCo["DefaultValue"] = "((0))";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "AufGw_ID";
            drCo["isPK"]       = "True";
            drCo["PKname"]     = "PK_tblWebCntrlAdmin";
            drCo["ColumnType"] = "INT";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 10;
            drCo["isNullable"] = "False";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            //Referenzen
            DataRow drRe = dsTabDesc.Tables["Ref"].NewRow();
            // Each key column also references another table: WCtrl_ID points to
            // tblWebCntrl.ID_WCtrl, Perso_ID to tblPerso.ID_Perso and AufGw_ID to
            // tblAuftrGwerk.ID_AufGw.
            drRe["Tables_ID"]        = drTa["ID_Tables"];
            drRe["ConstraintName"]   = "FK_tblWebCntrlAdmin_tblWebCntrl";
            drRe["ColumnName"]       = "WCtrl_ID";
            drRe["RefTableName"]     = "tblWebCntrl";
            drRe["RefColumnName"]    = "ID_WCtrl";
            dsTabDesc.Tables["Ref"].Rows.Add(drRe);

            drRe = dsTabDesc.Tables["Ref"].NewRow();
            drRe["Tables_ID"]        = drTa["ID_Tables"];
            drRe["ConstraintName"]   = "FK_tblWebCntrlAdmin_tblPerso";
            drRe["ColumnName"]       = "Perso_ID";
            drRe["RefTableName"]     = "tblPerso";
            drRe["RefColumnName"]    = "ID_Perso";
            dsTabDesc.Tables["Ref"].Rows.Add(drRe);

            drRe = dsTabDesc.Tables["Ref"].NewRow();
            drRe["Tables_ID"]        = drTa["ID_Tables"];
            drRe["ConstraintName"]   = "FK_tblWebCntrlAdmin_tblAuftrGwerk";
            drRe["ColumnName"]       = "AufGw_ID";
            drRe["RefTableName"]     = "tblAuftrGwerk";
            drRe["RefColumnName"]    = "ID_AufGw";
            dsTabDesc.Tables["Ref"].Rows.Add(drRe);
            return dsTabDesc;
        }
    }

}
