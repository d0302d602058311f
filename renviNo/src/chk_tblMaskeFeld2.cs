/*
 * Describes the tblMaskeFeld2 table, whose Maske_ID references tblMaske.ID_Maske, and builds a
 * plain SELECT of its declared columns with no joins and no WHERE clause. Both builders take the
 * select list from the Col rows of fktGetTableDef. Neither reads addAufGwWhere or param, so both
 * return identical text. eeListReferenceTables names tblMaske, the only table in the definition's
 * Ref rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblMaskeFeld2
    {
        public static List<string> eeListReferenceTables = new List<string>(new string[] { "tblMaske" });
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

            // Yields "Select tblMaskeFeld2.ID_MFldr, tblMaskeFeld2.Maske_ID, tblMaskeFeld2.Feld,
            // tblMaskeFeld2.Sortierung, tblMaskeFeld2.Priorität, tblMaskeFeld2.ContainerFeld,
            // tblMaskeFeld2.DokumentFeld, tblMaskeFeld2.ContSpecFeld" before the FROM clause.
            _sqlReturn = "Select tblMaskeFeld2." + string.Join(", tblMaskeFeld2." , lstAll) ;


            // Concatenation never yields null, so this and the later coalescing keep the text as
            // built.
            _sqlReturn = _sqlReturn ?? "";
            // No WHERE clause follows, so every row of the table is selected regardless of the
            // arguments.
            _sqlReturn += " from tblMaskeFeld2 " ;


            _sqlReturn = _sqlReturn ?? "";


            return _sqlReturn;
        }




        /// <summary>
        /// Returns the same text as fktGetSqlQuery; the body is duplicated, so an edit to one
        /// builder does not reach the other.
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

            _sqlReturn = "Select tblMaskeFeld2." + string.Join(", tblMaskeFeld2." , lstAll) ;


            _sqlReturn = _sqlReturn ?? "";
            _sqlReturn += " from tblMaskeFeld2 " ;


            _sqlReturn = _sqlReturn ?? "";


            return _sqlReturn;
        }




        /// <summary>
        /// Builds a fresh DataSet per call with one Tab row, eight Col rows in the order they
        /// appear in the select list, and one Ref row.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            //	Tabellen
            DataRow dr;
            dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblMaskeFeld2";
            ds.Tables["Tab"].Rows.Add(dr);

            DataRow row;
            //	Spalten	PK	Außenschlüssel
            //	ID_MFldr
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "ID_MFldr";
            row["isPK"] = "True";
            row["PKname"] = "PK_tblMaskeFeld2";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            // Only the key column carries AutoIncStart and AutoInc values in this definition.
            row["AutoIncStart"] = 15000000;
            row["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(row);
            //	Maske_ID
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "Maske_ID";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 5;
            row["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(row);
            //	Feld
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "Feld";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 50;
            row["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(row);
            //	Sortierung
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "Sortierung";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(row);
            //	Priorität
            row = ds.Tables["Col"].NewRow();
            // Goes into the generated SQL unbracketed, so the database's identifier rules must
            // accept the non-ASCII letter in this name.
            row["ColumnName"] = "Priorität";
            row["ColumnType"] = "BIT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "False";
            // The only column here with a DefaultValue; the text "((0))" is a SQL Server default
            // expression stored verbatim, and the column is also declared not nullable.
            row["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(row);
            //	ContainerFeld
            row = ds.Tables["Col"].NewRow();
            // This flag and the next two are nullable BIT columns with no default, unlike
            // Priorität.
            row["ColumnName"] = "ContainerFeld";
            row["ColumnType"] = "BIT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(row);
            //	DokumentFeld
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "DokumentFeld";
            row["ColumnType"] = "BIT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(row);
            //	ContSpecFeld
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "ContSpecFeld";
            row["ColumnType"] = "BIT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(row);
            //	Foreign Keys
            DataRow Ref;
            //	FK_tblMaskeFeld2_tblMaske
            Ref = ds.Tables["Ref"].NewRow();
            // Ties Maske_ID to tblMaske.ID_Maske; the query selects Maske_ID but does not join
            // tblMaske.
            Ref["Tables_ID"] = dr["ID_Tables"];
            Ref["ConstraintName"] = "FK_tblMaskeFeld2_tblMaske";
            Ref["ColumnName"] = "Maske_ID";
            Ref["RefTableName"] = "tblMaske";
            Ref["RefColumnName"] = "ID_Maske";
            ds.Tables["Ref"].Rows.Add(Ref);

            return ds;
        }
    }
}
