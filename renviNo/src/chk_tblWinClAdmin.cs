/*
 * Describes table tblWinClAdmin as a DataSet of one Tab row, six Col rows and three Ref rows, and
 * builds a select statement from the Col rows. The key is made of the three INT columns WinFr_ID,
 * Proje_ID and Perso_ID, each also a foreign key, followed by the BIT flags Lesen, Write and Del,
 * each with default ((0)). Both query methods call fktGetTableDef, collect the column names in
 * insertion order without repeats and put the table name before each. eeListReferenceTables names
 * the same three referenced tables as a separate literal list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;



namespace renviNo
{
    /// <summary>
    /// Static description of table tblWinClAdmin: read, write and delete flags per window, project
    /// and person.
    /// </summary>
    public static class chk_tblWinClAdmin
    {

        /// <summary>
        /// Returns "Select tblWinClAdmin.WinFr_ID, ..., tblWinClAdmin.Del from tblWinClAdmin ".
        /// Names go in unquoted, so Write and Del appear without brackets.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string tmp = "";
            // Building the definition here keeps the select in step with fktGetTableDef: the names
            // come out as WinFr_ID, Proje_ID, Perso_ID, Lesen, Write, Del.
            DataSet dsxml = fktGetTableDef();

            List<string> listCols = new List<string>() { "*" };
            if (dsxml.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int i = 0; i < dsxml.Tables["Col"].Rows.Count; i++)
                {
                    string currCol = dsxml.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listCols.Contains(currCol))
                        listCols.Add(currCol);
                }
            }

            // The separator puts the table name before each of the six names, ending with '...,
            // tblWinClAdmin.Write, tblWinClAdmin.Del' before ' from tblWinClAdmin ' is appended.
            tmp = "Select tblWinClAdmin." + string.Join(", tblWinClAdmin.", listCols); ;
            tmp = tmp ?? "";
            tmp = tmp + " from tblWinClAdmin ";
            tmp = tmp ?? "";
            return tmp;
        }

        /// <summary>
        /// Same output as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string tmp = "";
            // Uses the same definition and the same joining as fktGetSqlQuery, so any change to
            // the columns in fktGetTableDef reaches both statements at once.
            DataSet dsxml = fktGetTableDef();

            List<string> listCols = new List<string>() { "*" };
            if (dsxml.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int i = 0; i < dsxml.Tables["Col"].Rows.Count; i++)
                {
                    string currCol = dsxml.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listCols.Contains(currCol))
                        listCols.Add(currCol);
                }
            }

            tmp = "Select tblWinClAdmin." + string.Join(", tblWinClAdmin.", listCols); ;
            tmp = tmp ?? "";
            tmp = tmp + " from tblWinClAdmin ";
            tmp = tmp ?? "";
            return tmp;
        }

        /// <summary>
        /// Ermittelt die Definition der Tabelle </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsEmptyStructur = new zClassDsEmptyTableDef();
            DataRow dr1;

            // The one Tab row names the table; its ID_Tables value is copied into every Col and
            // Ref row below as Tables_ID.
            dr1 = dsEmptyStructur.Tables["Tab"].NewRow();
            dr1["TableName"] = "tblWinClAdmin";
            dsEmptyStructur.Tables["Tab"].Rows.Add(dr1);

            DataRow dr;
            // The three columns marked isPK share the name PK_tblWinClAdmin and together form one
            // composite key, so each window, project and person combination occurs once.
            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "WinFr_ID";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblWinClAdmin";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            // No AutoIncStart is set, because key values come from the referenced tables.
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            // Proje_ID, the second key part, must match tblProje.ID_Proje named in the second Ref
            // row.
            dr["ColumnName"] = "Proje_ID";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblWinClAdmin";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            // Perso_ID completes the key; with all three parts required, a row for window 5,
            // project 7 and person 9 can exist once, while the same person on project 8 is a
            // separate row.
            dr["ColumnName"] = "Perso_ID";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblWinClAdmin";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            // With isNullable False and default ((0)), an insert that gives only the three key
            // values yields all three flags as 0 under that default.
            dr["ColumnName"] = "Lesen";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            // "((0))" is default text in SQL Server form; each flag is off unless set.
            dr["DefaultValue"] = "((0))";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "Write";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            // Del is the last Col row, so it is the last column in both select statements.
            dr["ColumnName"] = "Del";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);





            DataRow dr2;

            // Each key column also references its own table, so key values must exist in tblPerso,
            // tblProje and tblWinClFront.
            dr2 = dsEmptyStructur.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "FK_tblWinClAdmin_tblPerso";
            dr2["ColumnName"] = "Perso_ID";
            dr2["RefTableName"] = "tblPerso";
            dr2["RefColumnName"] = "ID_Perso";
            dsEmptyStructur.Tables["Ref"].Rows.Add(dr2);

            dr2 = dsEmptyStructur.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "FK_tblWinClAdmin_tblProje";
            dr2["ColumnName"] = "Proje_ID";
            dr2["RefTableName"] = "tblProje";
            dr2["RefColumnName"] = "ID_Proje";
            dsEmptyStructur.Tables["Ref"].Rows.Add(dr2);

            // WinFr_ID points to tblWinClFront.ID_WinFr; the referenced key name keeps the prefix
            // ID_ while the local column uses the suffix _ID.
            dr2 = dsEmptyStructur.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "FK_tblWinClAdmin_tblWinClFront";
            dr2["ColumnName"] = "WinFr_ID";
            dr2["RefTableName"] = "tblWinClFront";
            dr2["RefColumnName"] = "ID_WinFr";
            dsEmptyStructur.Tables["Ref"].Rows.Add(dr2);


            return dsEmptyStructur;
        }

        /// <summary>
        /// Same three tables as the Ref rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPerso", "tblProje", "tblWinClFront" };
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;



    }
}
