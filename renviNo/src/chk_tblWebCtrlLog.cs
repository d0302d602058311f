/*
 * Describes tblWebCtrlLog in memory and builds a select over it that can be limited to one
 * AufGw_ID. fktGetTableDef returns a new DataSet with seven columns, an auto-increment key and two
 * nullable foreign keys, to tblAuftrGwerk and tblProje. The query methods rebuild that definition
 * on each call and write every ColumnName value bracketed and prefixed with the table name. When
 * the filter is on, the caller must bind the parameter named in eeAufGwPlaceholder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblWebCtrlLog
    {
        /// <summary>
        /// Read at each query build, so changing it changes the parameter name in the query text.
        /// The bound parameter must use the same name.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";


        /// <summary>
        /// Lists the same tables, in the same order, as the two Ref rows of fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk", "tblProje" };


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
            // The described names replace this when the definition has a Col table. Each name is
            // kept once, in row order.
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
            
            // Every column is prefixed with the table name and bracketed, so "index", a reserved
            // word in SQL Server, appears as tblWebCtrlLog.[index].
            sql = $"Select tblWebCtrlLog.[" + string.Join("], tblWebCtrlLog.[", columns) + "]";
            sql = $"{sql}";

            sql = $"{sql} from tblWebCtrlLog ";
            // AufGw_ID is nullable, and a NULL never equals the parameter, so such log rows are
            // left out of the filtered result and appear only with addAufGwWhere false. With the
            // defaults, the text reads Select tblWebCtrlLog.[ID_CntrLog], ...
            // tblWebCtrlLog.[index] from tblWebCtrlLog where tblWebCtrlLog.AufGw_ID = @AufGwID.
            if (addAufGwWhere) sql = $"{sql} where tblWebCtrlLog.AufGw_ID = {eeAufGwPlaceholder}";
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
            

            sql = $"Select tblWebCtrlLog.[" + string.Join("], tblWebCtrlLog.[", columns) + "]";
            sql = $"{sql}";

            sql = $"{sql} from tblWebCtrlLog ";
            if (addAufGwWhere) sql = $"{sql} where tblWebCtrlLog.AufGw_ID = {eeAufGwPlaceholder}";
            sql = $"{sql}";
            return sql;
        }
        /// <summary>
        /// Builds a new DataSet on each call. Each Col and Ref row copies ID_Tables from the Tab
        /// row, which ties it to tblWebCtrlLog.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTabDesc = new zClassDsEmptyTableDef();

            DataRow drTa = dsTabDesc.Tables["Tab"].NewRow();
            drTa["TableName"] = "tblWebCtrlLog";
            dsTabDesc.Tables["Tab"].Rows.Add(drTa);

            DataRow drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "ID_CntrLog";
            drCo["isPK"]       = "True";
            drCo["PKname"]     = "PK_tblWebCtrlLog";
            drCo["ColumnType"] = "INT";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 10;
            drCo["isNullable"] = "False";
            // ID_CntrLog is the only column given AutoIncStart and AutoInc, both set to 1.
            drCo["AutoIncStart"] = 1;
            drCo["AutoInc"]    = 1;
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            // Apart from the key, Datum is the one column that may not be NULL. No DefaultValue is
            // described for it, so an insert has to supply a value.
            drCo["ColumnName"] = "Datum";
            drCo["ColumnType"] = "DATETIME";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 0;
            drCo["isNullable"] = "False";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "Proje_ID";
            drCo["ColumnType"] = "INT";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 10;
            drCo["isNullable"] = "True";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "AufGw_ID";
            drCo["ColumnType"] = "INT";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 10;
            drCo["isNullable"] = "True";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            // control, subcontrol and index are nullable VARCHAR columns of up to 250 characters
            // each.
            drCo["ColumnName"] = "control";
            drCo["ColumnType"] = "VARCHAR";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 250;
            drCo["isNullable"] = "True";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "subcontrol";
            drCo["ColumnType"] = "VARCHAR";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 250;
            drCo["isNullable"] = "True";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "index";
            drCo["ColumnType"] = "VARCHAR";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 250;
            drCo["isNullable"] = "True";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            //Referenzen
            DataRow drRe = dsTabDesc.Tables["Ref"].NewRow();
            // Proje_ID and AufGw_ID are both nullable, so a log row may reference a tblProje row,
            // a tblAuftrGwerk row, both or neither.
            drRe["Tables_ID"]        = drTa["ID_Tables"];
            drRe["ConstraintName"]   = "FK_tblWebCtrlLog_tblAuftrGwerk";
            drRe["ColumnName"]       = "AufGw_ID";
            drRe["RefTableName"]     = "tblAuftrGwerk";
            drRe["RefColumnName"]    = "ID_AufGw";
            dsTabDesc.Tables["Ref"].Rows.Add(drRe);

            drRe = dsTabDesc.Tables["Ref"].NewRow();
            drRe["Tables_ID"]        = drTa["ID_Tables"];
            drRe["ConstraintName"]   = "FK_tblWebCtrlLog_tblProje";
            drRe["ColumnName"]       = "Proje_ID";
            drRe["RefTableName"]     = "tblProje";
            drRe["RefColumnName"]    = "ID_Proje";
            dsTabDesc.Tables["Ref"].Rows.Add(drRe);
            return dsTabDesc;
        }
    }

}
