/*
 * Describes tblWebCntrl in memory and builds a plain select over it. fktGetTableDef returns a new
 * DataSet with the table name, four columns and one foreign key, from KenZi_ID to
 * tblKenZi.ID_KenZi. Both query methods rebuild that definition on each call and list its
 * ColumnName values, each prefixed with the table name. The resulting query has no joins and no
 * where clause.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblWebCntrl
    {
        public static string eeAufGwPlaceholder = "@AufGwID";


        /// <summary>
        /// Holds the one table that the single Ref row of fktGetTableDef points to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblKenZi" };


        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;


        /// <summary>
        /// With the described columns, the result is Select tblWebCntrl.ID_WCtrl,
        /// tblWebCntrl.Beschreibung, tblWebCntrl.IdIntern, tblWebCntrl.KenZi_ID from tblWebCntrl.
        /// The text is the same for every argument value.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            DataSet dddThisTableDataDescription = fktGetTableDef();
            // Falls back to tblWebCntrl.* only when the definition lacks a Col table. Otherwise
            // the names are taken in row order, and a repeated name is kept once.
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
            
            // The prefix is written before the first name and inserted by string.Join between the
            // rest, so every column is qualified with tblWebCntrl.
            sql = $"Select tblWebCntrl." + string.Join(", tblWebCntrl.", columns);
            sql = $"{sql}";

            sql = $"{sql} from tblWebCntrl ";
            sql = $"{sql}";
            return sql;
        }

        /// <summary>
        /// Produces exactly the same text as fktGetSqlQuery.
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
            

            sql = $"Select tblWebCntrl." + string.Join(", tblWebCntrl.", columns);
            sql = $"{sql}";

            sql = $"{sql} from tblWebCntrl ";
            sql = $"{sql}";
            return sql;
        }
        /// <summary>
        /// Returns a new DataSet on each call, so callers never share rows. Each Col and Ref row
        /// copies ID_Tables from the Tab row, which keeps it linked to tblWebCntrl.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTabDesc = new zClassDsEmptyTableDef();

            DataRow drTa = dsTabDesc.Tables["Tab"].NewRow();
            drTa["TableName"] = "tblWebCntrl";
            dsTabDesc.Tables["Tab"].Rows.Add(drTa);

            DataRow drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "ID_WCtrl";
            drCo["isPK"]       = "True";
            drCo["PKname"]     = "PK_tblWebCntrl";
            drCo["ColumnType"] = "INT";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 10;
            drCo["isNullable"] = "False";
            // The key ID_WCtrl is the only column here given AutoIncStart and AutoInc.
            drCo["AutoIncStart"] = 540000000;
            drCo["AutoInc"]    = 1;
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "Beschreibung";
            drCo["ColumnType"] = "VARCHAR";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 50;
            drCo["isNullable"] = "False";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "IdIntern";
            drCo["ColumnType"] = "VARCHAR";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 50;
            drCo["isNullable"] = "False";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            // KenZi_ID is a nullable VARCHAR of length 10, so a row may exist without a tblKenZi
            // reference. The Ref row below ties any value it does hold to tblKenZi.ID_KenZi.
            drCo["ColumnName"] = "KenZi_ID";
            drCo["ColumnType"] = "VARCHAR";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 10;
            drCo["isNullable"] = "True";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            //Referenzen
            DataRow drRe = dsTabDesc.Tables["Ref"].NewRow();
            drRe["Tables_ID"]        = drTa["ID_Tables"];
            drRe["ConstraintName"]   = "FK_tblWebCntrl_tblKenZi";
            drRe["ColumnName"]       = "KenZi_ID";
            drRe["RefTableName"]     = "tblKenZi";
            drRe["RefColumnName"]    = "ID_KenZi";
            dsTabDesc.Tables["Ref"].Rows.Add(drRe);
            return dsTabDesc;
        }
    }

}
