/*
 * Describes tblWebCompMark in memory and builds a plain select over it. fktGetTableDef returns a
 * new DataSet with four columns, two of which form the key. Both key columns point to
 * tblWebUIKat.ID_UIKat, so each row links one tblWebUIKat row to another. Both query methods
 * rebuild that definition on each call and select its ColumnName values, without joins or a
 * filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblWebCompMark
    {
        public static string eeAufGwPlaceholder = "@AufGwID";


        /// <summary>
        /// One entry covers both Ref rows, since both point to tblWebUIKat.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblWebUIKat" };


        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;


        /// <summary>
        /// With the described columns, the result is Select tblWebCompMark.UIKat_ID_von,
        /// tblWebCompMark.UiKat_ID_nach, tblWebCompMark.ProcBez, tblWebCompMark.IDsNeeded from
        /// tblWebCompMark, for any arguments.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            DataSet dddThisTableDataDescription = fktGetTableDef();
            // Used only when the definition has no Col table. Otherwise the names are added in row
            // order, each once.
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
            
            sql = $"Select tblWebCompMark." + string.Join(", tblWebCompMark.", columns);
            sql = $"{sql}";

            sql = $"{sql} from tblWebCompMark ";
            sql = $"{sql}";
            return sql;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery.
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
            

            sql = $"Select tblWebCompMark." + string.Join(", tblWebCompMark.", columns);
            sql = $"{sql}";

            sql = $"{sql} from tblWebCompMark ";
            sql = $"{sql}";
            return sql;
        }
        /// <summary>
        /// Builds a new DataSet per call. Each Col and Ref row copies ID_Tables from the Tab row.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTabDesc = new zClassDsEmptyTableDef();

            DataRow drTa = dsTabDesc.Tables["Tab"].NewRow();
            drTa["TableName"] = "tblWebCompMark";
            dsTabDesc.Tables["Tab"].Rows.Add(drTa);

            DataRow drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "UIKat_ID_von";
            // The two INT key columns share PKname, so a given pair of tblWebUIKat IDs can occur
            // once. The reversed pair is a different key.
            drCo["isPK"]       = "True";
            drCo["PKname"]     = "PK_tblWebCompMark";
            drCo["ColumnType"] = "INT";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 10;
            drCo["isNullable"] = "False";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "UiKat_ID_nach";
            drCo["isPK"]       = "True";
            drCo["PKname"]     = "PK_tblWebCompMark";
            drCo["ColumnType"] = "INT";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 10;
            drCo["isNullable"] = "False";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "ProcBez";
            drCo["ColumnType"] = "VARCHAR";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 50;
            drCo["isNullable"] = "False";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            // IDsNeeded is the only nullable column and, at 100 characters, the longest VARCHAR
            // here.
            drCo["ColumnName"] = "IDsNeeded";
            drCo["ColumnType"] = "VARCHAR";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 100;
            drCo["isNullable"] = "True";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            //Referenzen
            DataRow drRe = dsTabDesc.Tables["Ref"].NewRow();
            drRe["Tables_ID"]        = drTa["ID_Tables"];
            drRe["ConstraintName"]   = "FK_tblWebCompMark_tblWebUIKat";
            drRe["ColumnName"]       = "UIKat_ID_von";
            drRe["RefTableName"]     = "tblWebUIKat";
            drRe["RefColumnName"]    = "ID_UIKat";
            dsTabDesc.Tables["Ref"].Rows.Add(drRe);

            drRe = dsTabDesc.Tables["Ref"].NewRow();
            drRe["Tables_ID"]        = drTa["ID_Tables"];
            // Both foreign keys target the same table and column, so their constraint names must
            // differ; the second one carries a trailing 1.
            drRe["ConstraintName"]   = "FK_tblWebCompMark_tblWebUIKat1";
            drRe["ColumnName"]       = "UiKat_ID_nach";
            drRe["RefTableName"]     = "tblWebUIKat";
            drRe["RefColumnName"]    = "ID_UIKat";
            dsTabDesc.Tables["Ref"].Rows.Add(drRe);
            return dsTabDesc;
        }
    }

}
