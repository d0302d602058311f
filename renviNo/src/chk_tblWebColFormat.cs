/*
 * Describes tblWebColFormat in memory and builds a plain select over it. fktGetTableDef returns a
 * new DataSet holding the table name and eight columns, with an auto-increment key and no foreign
 * keys. Both query methods rebuild that definition on each call and turn its ColumnName values
 * into a select list qualified with the table name. The query has no joins and no filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblWebColFormat
    {
        public static string eeAufGwPlaceholder = "@AufGwID";


        public static List<string> eeListReferenceTables = new List<string> { "" };


        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;


        /// <summary>
        /// With the described columns, the result is Select tblWebColFormat.ID_WCFor,
        /// tblWebColFormat.Ctrlname, ... tblWebColFormat.Einheit from tblWebColFormat, whatever
        /// arguments are passed.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            DataSet dddThisTableDataDescription = fktGetTableDef();
            // The described names replace this whenever the definition has a Col table. A repeated
            // name is kept once, but the case-sensitive Contains check would keep two names that
            // differ only in letter case.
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
            
            // The prefix is written once before the first name and by string.Join between the
            // others, so every column gets the same table prefix.
            sql = $"Select tblWebColFormat." + string.Join(", tblWebColFormat.", columns);
            sql = $"{sql}";

            sql = $"{sql} from tblWebColFormat ";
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
            

            sql = $"Select tblWebColFormat." + string.Join(", tblWebColFormat.", columns);
            sql = $"{sql}";

            sql = $"{sql} from tblWebColFormat ";
            sql = $"{sql}";
            return sql;
        }
        /// <summary>
        /// Builds a new DataSet on each call. The Col rows take ID_Tables from the Tab row, and the
        /// Ref table gets no rows because no foreign key is described.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTabDesc = new zClassDsEmptyTableDef();

            DataRow drTa = dsTabDesc.Tables["Tab"].NewRow();
            drTa["TableName"] = "tblWebColFormat";
            dsTabDesc.Tables["Tab"].Rows.Add(drTa);

            DataRow drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "ID_WCFor";
            drCo["isPK"]       = "True";
            drCo["PKname"]     = "PK_tblWebColFormat";
            drCo["ColumnType"] = "INT";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 10;
            drCo["isNullable"] = "False";
            // ID_WCFor is the only column given AutoIncStart and AutoInc, both set to 1.
            drCo["AutoIncStart"] = 1;
            drCo["AutoInc"]    = 1;
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "Ctrlname";
            drCo["ColumnType"] = "VARCHAR";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 50;
            drCo["isNullable"] = "True";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            // Besides the key, Spaltenname and CalcSum are the only columns that may not be NULL.
            // CalcSum has a default of 0 to fill it when no value is given.
            drCo["ColumnName"] = "Spaltenname";
            drCo["ColumnType"] = "VARCHAR";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 50;
            drCo["isNullable"] = "False";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "Typ";
            drCo["ColumnType"] = "VARCHAR";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 50;
            drCo["isNullable"] = "True";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "FormatString";
            drCo["ColumnType"] = "VARCHAR";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 50;
            drCo["isNullable"] = "True";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "CalcSum";
            drCo["ColumnType"] = "BIT";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 0;
            drCo["isNullable"] = "False";
            drCo["DefaultValue"] = "((0))";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "AnzahlNachkomma";
            // A SQL Server TINYINT holds 0 to 255. ColumnLength stays 0 for it, as for the BIT
            // column.
            drCo["ColumnType"] = "TINYINT";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            drCo["ColumnLength"] = 0;
            drCo["isNullable"] = "True";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);

            drCo = dsTabDesc.Tables["Col"].NewRow();
            drCo["ColumnName"] = "Einheit";
            drCo["ColumnType"] = "VARCHAR";
            drCo["Tables_ID"]  = drTa["ID_Tables"];
            // Einheit is the one VARCHAR here limited to 10 characters; the others allow 50.
            drCo["ColumnLength"] = 10;
            drCo["isNullable"] = "True";
            dsTabDesc.Tables["Col"].Rows.Add(drCo);
            return dsTabDesc;
        }
    }

}
