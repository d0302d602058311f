/*
 * Describes table tblPNStr and builds two SELECTs over it. The main query adds a company name, and
 * a project label reached through tblAuftrGwerk and three further tables. The alternate query adds
 * only the company name. Both take the tblPNStr column list from the Col rows of fktGetTableDef,
 * which is built anew on each call. The optional filter uses the shared @AufGwID placeholder bound
 * by the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblPNStr
    {
        /// <summary>
        /// Returns the six defined columns plus Firma and Projekt; param is not read.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            DataSet ts = fktGetTableDef();
            List<string> l = new List<string>() { "*" };
            if (ts.Tables.Contains("Col"))
            {
                l = new List<string>();
                for (int i = 0; i < ts.Tables["Col"].Rows.Count; i++)
                {
                    string column = ts.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!l.Contains(column)) l.Add(column);
                }
            }

            sqlQuery = "Select tblPNStr." + String.Join(", tblPNStr.", l);
            // Firma_ID is nullable and the join is outer, so Firma is NULL for rows with no
            // company.
            sqlQuery += " ,tblFirma.Name as Firma ";
            // Example: project Bezeichnung "Bau", Vorhaben "V1" and Beschreibung "Dach" give "Bau
            // (V1 - Dach)". Under SQL Server's default NULL handling, a NULL in any of the three
            // parts makes Projekt NULL.
            sqlQuery += " ,tblProje.Bezeichnung + ' ('+tblAuftr.Vorhaben+' - '+tblGwerk.Beschreibung+')' as Projekt ";

            sqlQuery += " from tblPNStr ";
            // tblPNStr joins tblAuftrGwerk on AufGw_ID, then the chain goes on to tblGwerk,
            // tblAuftr and tblProje through the ID pairs in each ON. All of these are left joins,
            // so a tblPNStr row stays in the result even when a link is missing.
            sqlQuery += " left outer join tblFirma on ID_Firma = Firma_ID left join tblAuftrGwerk on ID_AufGw = AufGw_ID ";
            sqlQuery += " left join tblGwerk on ID_Gwerk = Gwerk_ID ";
            sqlQuery += " left join tblAuftr on ID_Auftr = Auftr_ID ";
            sqlQuery += " left join tblProje on ID_Proje = Proje_ID ";

            // The filter column is qualified with tblPNStr so it names this table's AufGw_ID, even
            // with several tables joined in.
            if (addAufGwWhere) sqlQuery += " where tblPNStr.AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }
        /// <summary>
        /// The entries match the RefTableName values of the two Ref rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk", "tblFirma" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Gives the same tblPNStr columns and Firma as the main query, but has no Projekt and
        /// joins only tblFirma; the flag works the same way.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            DataSet ts = fktGetTableDef();
            List<string> l = new List<string>() { "*" };
            if (ts.Tables.Contains("Col"))
            {
                l = new List<string>();
                for (int i = 0; i < ts.Tables["Col"].Rows.Count; i++)
                {
                    string column = ts.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!l.Contains(column)) l.Add(column);
                }
            }

            sqlQuery = "Select tblPNStr." + String.Join(", tblPNStr.", l);
            sqlQuery += " ,tblFirma.Name as Firma ";

            sqlQuery += " from tblPNStr ";
            sqlQuery += " left outer join tblFirma on ID_Firma = Firma_ID  ";

            if (addAufGwWhere) sqlQuery += " where tblPNStr.AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }



        /// <summary>
        /// Column rows in SELECT order. ID_PNStr is the key; AufGw_ID and Bezeichnung are required;
        /// Firma_ID is the only nullable column. The two BIT flags default to 0.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow dr = tableDef.Tables["Tab"].NewRow();
            dr["TableName"] = "tblPNStr";
            tableDef.Tables["Tab"].Rows.Add(dr);
            DataRow drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "ID_PNStr";
            drc["isPK"] = "True";
            drc["PKname"] = "PK_tblPNStr";
            drc["ColumnType"] = "INT";
            // Tables_ID is copied from the Tab row after it was added, as for every column and Ref
            // row here.
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "False";
            // Identity values here begin at 104000000 and step by 1, so the first row gets
            // 104000000 and the next 104000001.
            drc["AutoIncStart"] = 104000000;
            drc["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "AufGw_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "istExtern";
            drc["ColumnType"] = "BIT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 0;
            drc["isNullable"] = "False";
            drc["DefaultValue"] = "((0))";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "Firma_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "Bezeichnung";
            drc["ColumnType"] = "VARCHAR";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 200;
            drc["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "istKenZiStr";
            drc["ColumnType"] = "BIT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 0;
            drc["isNullable"] = "False";
            drc["DefaultValue"] = "((0))";
            tableDef.Tables["Col"].Rows.Add(drc);
            // Foreign keys: AufGw_ID to tblAuftrGwerk.ID_AufGw, and the nullable Firma_ID to
            // tblFirma.ID_Firma. These are the same pairs the main query joins on.
            DataRow drr = tableDef.Tables["Ref"].NewRow();
            drr["Tables_ID"] = dr["ID_Tables"];
            drr["ConstraintName"] = "FK_tblPNStr_tblAuftrGwerk";
            drr["ColumnName"] = "AufGw_ID";
            drr["RefTableName"] = "tblAuftrGwerk";
            drr["RefColumnName"] = "ID_AufGw";
            tableDef.Tables["Ref"].Rows.Add(drr);
            drr = tableDef.Tables["Ref"].NewRow();
            drr["Tables_ID"] = dr["ID_Tables"];
            drr["ConstraintName"] = "FK_tblPNStr_tblFirma";
            drr["ColumnName"] = "Firma_ID";
            drr["RefTableName"] = "tblFirma";
            drr["RefColumnName"] = "ID_Firma";
            tableDef.Tables["Ref"].Rows.Add(drr);

            return tableDef;
        }
    }
   
}
