/*
 * Describes the tblMaske table, a VARCHAR key plus a Bezeichnung column, and builds an unfiltered
 * SELECT over it. Both query builders read column names from fktGetTableDef, so the select list
 * follows the definition. They then add Bezeichnung a second time under the alias Maske. Neither
 * builder reads addAufGwWhere or param, so every call to either returns the same text.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblMaske
    {
        /// <summary>
        /// Holds one entry, the empty string, while fktGetTableDef writes no Ref rows for this
        /// table.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(new string[] { "" });
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string _sqlReturn = "";

            DataSet ds = fktGetTableDef();

            List<string> lstAll = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                lstAll = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string _col = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstAll.Contains(_col))
                    {
                        lstAll.Add(_col);
                    }
                }
            }

            // Yields "Select tblMaske.ID_Maske, tblMaske.Bezeichnung ,Bezeichnung as Maske from
            // tblMaske ", so Bezeichnung is returned twice, once under its own name and once as
            // Maske.
            _sqlReturn = "Select tblMaske." + string.Join(", tblMaske." , lstAll) ;
            _sqlReturn += " ,Bezeichnung as Maske";
            _sqlReturn += " from tblMaske " ;


            // String concatenation never yields null, so this line keeps the built text unchanged.
            _sqlReturn = _sqlReturn ?? "";


            return _sqlReturn;
        }




        /// <summary>
        /// Same text as fktGetSqlQuery; the body is duplicated, so an edit to one builder does not
        /// reach the other.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string _sqlReturn = "";

            DataSet ds = fktGetTableDef();

            List<string> lstAll = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                lstAll = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string _col = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstAll.Contains(_col))
                    {
                        lstAll.Add(_col);
                    }
                }
            }

            _sqlReturn = "Select tblMaske." + string.Join(", tblMaske." , lstAll) ;
            _sqlReturn += " ,Bezeichnung as Maske";
            _sqlReturn += " from tblMaske " ;


            _sqlReturn = _sqlReturn ?? "";


            return _sqlReturn;
        }




        /// <summary>
        /// Builds a fresh DataSet per call with one Tab row, two Col rows and no Ref rows; ID_Maske
        /// gets no AutoIncStart or AutoInc values, unlike the INT keys of the other tables.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            //	Tabellen
            DataRow dr;
            dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblMaske";
            ds.Tables["Tab"].Rows.Add(dr);

            DataRow row;
            //	Spalten	PK	Außenschlüssel
            //	ID_Maske
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "ID_Maske";
            row["isPK"] = "True";
            row["PKname"] = "PK_tblMaske";
            // tblMaskeFeld2.Maske_ID, which references this key, is declared with the same type
            // and length, VARCHAR 5.
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 5;
            row["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(row);
            //	Bezeichnung
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "Bezeichnung";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 50;
            row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(row);

            return ds;
        }
    }
}
