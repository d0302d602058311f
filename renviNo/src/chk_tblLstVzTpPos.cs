/*
 * Describes the tblLstVzTpPos table in memory and builds SELECT text for it from that description.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, one Col row per column and
 * one Ref row per foreign key. Both query builders call it first and take their column list from
 * its Col rows, so a column added there appears in both selects. fktGetSqlQuery also joins the
 * trade and norm tables to build readable Gewerk and Norm columns, while fktGetAlternateSqlQuery
 * joins only the template table. When addAufGwWhere is set, both leave the eeAufGwPlaceholder text
 * in the SQL, and it must be bound before the query runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblLstVzTpPos
    {

        /// <summary>
        /// Returns a select over every column in the table definition, plus the computed Gewerk and
        /// Norm text columns.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            DataSet ds = fktGetTableDef();
            // The default of * keeps the select valid if the definition has no Col table; the list
            // is replaced as soon as Col is found.
            List<string> columns = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {//falls die Columns in der Tabellendefinition vorhanden sind lade alle Columns  
                columns = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string col = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Repeated names are skipped, so a column listed twice in the definition is
                    // selected only once.
                    if (!columns.Contains(col)) columns.Add(col);
                }
            }
            // Each name is prefixed with the table so it cannot clash with same-named columns of
            // the joined tables; the ten definition columns give "Select tblLstVzTpPos.ID_LvTPo,
            // tblLstVzTpPos.LvTpl_ID, ... tblLstVzTpPos.NrmLi_ID".
            sqlQuery = "Select tblLstVzTpPos." + String.Join(", tblLstVzTpPos.", columns);
            // The ID is left-padded with zeros to three digits: ID_BGwrk 7, Kürzel "RB" and
            // Bezeichnung "Rohbau" give '0007', then RIGHT(...,3) gives '007', and the result is
            // '007-RB (Rohbau)'.
            sqlQuery += " ,(RIGHT(REPLICATE('0',3) + CAST(tblBimGwerk.ID_BGwrk AS VARCHAR(3)),3) + '-' + tblBimGwerk.Kürzel + ' (' + tblBimGwerk.Bezeichnung +')') as Gewerk " +
                " ,tblNormList.Nummer + ' - ' + tblNormList.Bezeichnung as Norm";
            sqlQuery += " from tblLstVzTpPos ";
            // The template join is an inner join, so a position without a matching template is
            // dropped. The trade and norm joins are left joins, so positions without BGwrk_ID or
            // NrmLi_ID are kept; under SQL Server's default null concatenation, their Gewerk or
            // Norm value is null.
            sqlQuery += " join tblLstVzTempl on ID_LvTpl = LvTpl_ID " +
                " left join tblBimGwerk on ID_BGwrk = BGwrk_ID " +
                " left join tblNormList on ID_NrmLi = NrmLi_ID " +
                "";
            // Returns positions whose template belongs to the bound AufGw_ID, and also positions
            // whose template has no AufGw_ID at all.
            if (addAufGwWhere) sqlQuery += " where tblLstVzTempl.AufGw_ID = " + eeAufGwPlaceholder + " or tblLstVzTempl.AufGw_ID is null ";

            return sqlQuery;
        }

        /// <summary>
        /// Uses the same column list and template join as fktGetSqlQuery, but has no Gewerk or Norm
        /// columns and no joins for them. AufGw_ID is left unqualified here; the position
        /// definition lists no column of that name.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            DataSet ds = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {//falls die Columns in der Tabellendefinition vorhanden sind lade alle Columns  
                columns = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string col = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(col)) columns.Add(col);
                }
            }
            sqlQuery = "Select tblLstVzTpPos." + String.Join(", tblLstVzTpPos.", columns);
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblLstVzTpPos ";
            sqlQuery += " join tblLstVzTempl on ID_LvTpl = LvTpl_ID ";
            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder + " or AufGw_ID is null ";

            return sqlQuery;
        }

        /// <summary>
        /// Each call builds a new DataSet. Column facts and flags are stored as row values, and
        /// flags such as isNullable are strings rather than booleans.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow newRow;
            DataRow newColRow;

            newRow = ds.Tables["Tab"].NewRow();
            newRow["TableName"] = "tblLstVzTpPos";
            ds.Tables["Tab"].Rows.Add(newRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "ID_LvTPo";
            newColRow["isPK"] = "TRUE"; //muessen all boolean Varibalen Col string vs String ;-)
            newColRow["PKname"] = "PK_tblLstVzTpPos";
            newColRow["ColumnType"] = "INT";
            // The Tab row's ID_Tables value is read after that row was added and copied into each
            // Col and Ref row, which ties them to the table row.
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 10;
            newColRow["isNullable"] = "FALSE";
            // Only the key column sets isPK, PKname, AutoIncStart and AutoInc; the other column
            // rows leave these fields unset.
            newColRow["AutoIncStart"] = 1994000000;
            newColRow["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "LvTpl_ID";
            newColRow["ColumnType"] = "INT";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 10;
            newColRow["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "LvTPo_par_ID";
            newColRow["ColumnType"] = "INT";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 10;
            newColRow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "BGwrk_ID";
            newColRow["ColumnType"] = "INT";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 10;
            newColRow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "Typ";
            newColRow["ColumnType"] = "VARCHAR";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 50;
            newColRow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "Kurzbezeichnung";
            newColRow["ColumnType"] = "VARCHAR";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 200;
            newColRow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "Beschreibung";
            newColRow["ColumnType"] = "VARCHAR";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 0;
            newColRow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "Sort";
            newColRow["ColumnType"] = "INT";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 10;
            newColRow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "PosNr";
            newColRow["ColumnType"] = "VARCHAR";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 150;
            newColRow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "NrmLi_ID";
            newColRow["ColumnType"] = "INT";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 10;
            newColRow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newColRow);

            DataRow newRefRow;

            // Each Ref row ties a column of this table to a key column of another table, under a
            // constraint name.
            newRefRow = ds.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = newRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblBimGwerk_tblLstVzTpPos";
            newRefRow["ColumnName"] = "BGwrk_ID";
            newRefRow["RefTableName"] = "tblBimGwerk";
            newRefRow["RefColumnName"] = "ID_BGwrk";
            ds.Tables["Ref"].Rows.Add(newRefRow);

            newRefRow = ds.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = newRow["ID_Tables"];
            // This reference points back to this table, so LvTPo_par_ID links a position to
            // another row of tblLstVzTpPos.
            newRefRow["ConstraintName"] = "FK_tblLstVzTpPos_tblLstVzTpPos";
            newRefRow["ColumnName"] = "LvTPo_par_ID";
            newRefRow["RefTableName"] = "tblLstVzTpPos";
            newRefRow["RefColumnName"] = "ID_LvTPo";
            ds.Tables["Ref"].Rows.Add(newRefRow);

            newRefRow = ds.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = newRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblLstVzTempl_tblLstVzTpPos";
            newRefRow["ColumnName"] = "LvTpl_ID";
            newRefRow["RefTableName"] = "tblLstVzTempl";
            newRefRow["RefColumnName"] = "ID_LvTpl";
            ds.Tables["Ref"].Rows.Add(newRefRow);

            newRefRow = ds.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = newRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblNormList_tblLstVzTpPos";
            newRefRow["ColumnName"] = "NrmLi_ID";
            newRefRow["RefTableName"] = "tblNormList";
            newRefRow["RefColumnName"] = "ID_NrmLi";
            ds.Tables["Ref"].Rows.Add(newRefRow);

            return ds;
        }

        /// <summary>
        /// Holds the names of the tables the Ref rows point to, including this table itself because
        /// of its self-reference.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblBimGwerk", "tblLstVzTpPos", "tblLstVzTempl", "tblNormList" };
        /// <summary>
        /// This parameter name is written verbatim into the where clause whenever addAufGwWhere is
        /// true.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }


}
