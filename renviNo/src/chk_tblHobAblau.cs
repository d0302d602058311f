/*
 * Builds the SELECT text for tblHobAblau and describes that table's columns and foreign keys as
 * rows of a DataSet. fktGetTableDef fills a fresh definition set with one Tab row, eleven Col rows
 * and seven Ref rows. Both query methods call it on every use and read the Col rows in order to
 * get the column list. fktGetSqlQuery adds name and code columns from six lookup tables through
 * left outer joins, while fktGetAlternateSqlQuery returns only the table's own columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    /// <log> 
    /// 13.07.2020 Create
    /// 29.08.2020 Errfunc Changes
    /// 29.09.2020 FkCheck Changes
    /// 27.05.2021 Auto Queries
    /// </log> 
    public static class chk_tblHobAblau
    {
        /// <log> 
        /// auto generated function SQL query for the Delphi dataset queries
        /// this If MV table has an parent, the parent columns are not included. You have to add "tblHobAblau.*"
        /// this Added auto
        /// this Added usercode for flatTable
        /// this Edited auto
        /// 27.05.2021 Errorfunc changed parameter
        /// 07.06.2021 ID Exception Flat
        /// </log> 
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";

            // get Table Def dataset
            DataSet tableDef = fktGetTableDef();
            // "*" is the fallback column list and is kept only when the definition set has no Col
            // table, giving "Select tblHobAblau.*".
            List<string> tableCols = new List<string> { "*" };

            if (tableDef.Tables.Contains("Col"))
            {
                tableCols = new List<string> { };
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    string col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicates are dropped with a case-sensitive linear search, so a name listed
                    // twice in Col appears once in the SELECT and keeps its first position.
                    if (!tableCols.Contains(col)) tableCols.Add(col);
                }
            }

            // standard select and FROM
            sql = $"Select tblHobAblau.{string.Join(", tblHobAblau.", tableCols)}";
            // The fragment starts with a comma because it follows the last own column, for example
            // "... tblHobAblau.ProzErled ,tblHobRaume.Bez as RaumBezeichnung". The aliases keep
            // the several Bez and Codetext columns of the lookup tables apart in the result.
            sql += " ,tblHobRaume.Bez as RaumBezeichnung, tblHobRaume.Codetext as RaumCode, " +
                   " tblHobFlche.Bez as FlächenBezeichnung, tblHobFlche.Codetext as FlächenCode, " +
                   " tblHobEtage.Bez as EtagenBezeichnung, tblHobEtage.Codetext as Etagencode, " +

                   " tblHobInStu.Bez as Installationsstufe, " +
                   " tblBimGwerk.Bezeichnung as Gewerk, " +
                   " tblStatu.Bezeichnung as StatusName, tblStatu.Kürzel as StatusKürzel ";

            // first order the parent queries which are still more randomly
            sql += $" from tblHobAblau ";
            // Left outer joins keep Ablau rows whose lookup key is NULL, and every joined key is
            // nullable in the table definition, so those rows return NULL in the alias columns.
            // Unqualified join columns must exist in only one joined table for the server to
            // resolve them. HEtag_ID and BGwrk_ID are written with the tblHobAblau prefix.
            // HAbGr_ID has a Ref row but no join here.
            sql += " left outer join tblHobRaume on ID_HRaum = HRaum_ID " +
                   " left outer join tblHobFlche on ID_HFlch = HFlch_ID " +
                   " left outer join tblHobEtage on ID_HEtag = tblHobAblau.HEtag_ID " +
                   " left outer join tblHobInStu on ID_HInSt = HInSt_ID " +
                   " left outer join tblBimGwerk on ID_BGwrk = tblHobAblau.BGwrk_ID " +
                   " left outer join tblStatu on ID_Statu = Statu_ID ";

            // The result has no WHERE clause, so callers receive the column list, the aliases and
            // the joins only.
            return sql;
        }

        /// <log> 
        /// auto generated function SQL query for the no otp queries
        /// this SQL can not be used directly for fetching values 
        /// this as it contains the {eeAufGwPlaceholder}
        /// </log> 
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";

            // get Table Def dataset
            DataSet tableDef = fktGetTableDef();
            // This is the same column resolution as the main query, based on its own fresh copy of
            // the definition set.
            List<string> tableCols = new List<string> { "*" };

            if (tableDef.Tables.Contains("Col"))
            {
                tableCols = new List<string> { };
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    string col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!tableCols.Contains(col)) tableCols.Add(col);
                }
            }

            // standard select and FROM
            sql = $"Select tblHobAblau.{string.Join(", tblHobAblau.", tableCols)}";
            
            sql = sql ?? "";
            // first order the parent queries which are still more randomly
            sql += $" from tblHobAblau ";

            
            sql = sql ?? "";

            // Only the table's own columns are returned, with no joins and no filter. Code that
            // reads the alias columns such as RaumCode or StatusName must use the main query
            // instead.
            return sql;
        }


    	/// <log>
        /// auto generated function fktGetTableDef
        /// </log>
        public static DataSet fktGetTableDef()
        {
            // get empty def tables
            DataSet ds = new zClassDsEmptyTableDef();
                        
            // The Tab row is added before any Col or Ref row, and every later row copies its
            // ID_Tables value into Tables_ID. That link ties each column and reference to this
            // single table entry.
            DataRow tabRow;
            tabRow = ds.Tables["Tab"].NewRow();
            tabRow["TableName"] = "tblHobAblau";
            ds.Tables["Tab"].Rows.Add(tabRow);
            
            DataRow colRow;

            // Column rows are added in the order the SELECT lists them: ID_HAblau first, then
            // Rang, HRaum_ID, HEtag_ID, HInSt_ID, rowguid, BGwrk_ID, HFlch_ID, Statu_ID, HAbGr_ID
            // and ProzErled. Reordering these blocks reorders the query's columns.
            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "ID_HAblau";
            // Flags such as isPK and isNullable are stored as the strings "True" and "False", not
            // as booleans.
            colRow["isPK"] = "True";
            colRow["PKname"] = "PK_tblHobAblau";
            
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            // The key is marked as auto-increment with a start value and a step of 1, so the first
            // value implied is 122000000 and the next is 122000001.
            colRow["AutoIncStart"] = 122000000;
            colRow["AutoInc"] = 1;
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Rang";
            
            // ColumnLength is 10 for INT columns and 0 for SMALLINT, TINYINT and UNIQUEIDENTIFIER
            // columns in this definition.
            colRow["ColumnType"] = "SMALLINT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "HRaum_ID";
            
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "True";
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "HEtag_ID";
            
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "True";
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "HInSt_ID";
            
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "True";
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "rowguid";
            
            colRow["ColumnType"] = "UNIQUEIDENTIFIER";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            // Defaults are kept as SQL Server expression text, parentheses included, here the
            // server function newsequentialid.
            colRow["DefaultValue"] = "(newsequentialid())";
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "BGwrk_ID";
            
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "True";
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "HFlch_ID";
            
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "True";
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Statu_ID";
            
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "True";
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "HAbGr_ID";
            
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "True";
            
            ds.Tables["Col"].Rows.Add(colRow);

            colRow = ds.Tables["Col"].NewRow();
            colRow["ColumnName"] = "ProzErled";
            
            colRow["ColumnType"] = "TINYINT";
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "True";
            // ProzErled defaults to the expression "((100))", written in the same parenthesised
            // form as the rowguid default.
            colRow["DefaultValue"] = "((100))";
            
            ds.Tables["Col"].Rows.Add(colRow);

            // Each Ref row pairs a local key column with the ID column of the table it points to.
            // The seven rows follow the same order as eeListReferenceTables, so adding a foreign
            // key needs an entry in both places.
            DataRow refRow;
            
            refRow = ds.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tabRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblHobAblau_tblHobAblauGrupp";
            refRow["ColumnName"] = "HAbGr_ID";
            refRow["RefTableName"] = "tblHobAblauGrupp";
            refRow["RefColumnName"] = "ID_HAbGr";
            ds.Tables["Ref"].Rows.Add(refRow);
            
            refRow = ds.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tabRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblHobAblau_tblStatu";
            refRow["ColumnName"] = "Statu_ID";
            refRow["RefTableName"] = "tblStatu";
            refRow["RefColumnName"] = "ID_Statu";
            ds.Tables["Ref"].Rows.Add(refRow);
            
            refRow = ds.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tabRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblHobAblau_tblHobEtage";
            refRow["ColumnName"] = "HEtag_ID";
            refRow["RefTableName"] = "tblHobEtage";
            refRow["RefColumnName"] = "ID_HEtag";
            ds.Tables["Ref"].Rows.Add(refRow);
            
            refRow = ds.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tabRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblHobAblau_tblHobInStu";
            refRow["ColumnName"] = "HInSt_ID";
            refRow["RefTableName"] = "tblHobInStu";
            refRow["RefColumnName"] = "ID_HInSt";
            ds.Tables["Ref"].Rows.Add(refRow);
            
            refRow = ds.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tabRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblHobAblau_tblHobRaume";
            refRow["ColumnName"] = "HRaum_ID";
            refRow["RefTableName"] = "tblHobRaume";
            refRow["RefColumnName"] = "ID_HRaum";
            ds.Tables["Ref"].Rows.Add(refRow);
            
            refRow = ds.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tabRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblHobAblau_tblBimGwerk";
            refRow["ColumnName"] = "BGwrk_ID";
            refRow["RefTableName"] = "tblBimGwerk";
            refRow["RefColumnName"] = "ID_BGwrk";
            ds.Tables["Ref"].Rows.Add(refRow);
            
            refRow = ds.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tabRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblHobAblau_tblHobFlche";
            refRow["ColumnName"] = "HFlch_ID";
            refRow["RefTableName"] = "tblHobFlche";
            refRow["RefColumnName"] = "ID_HFlch";
            ds.Tables["Ref"].Rows.Add(refRow);
            
            // A new DataSet is built on every call, so a caller that edits the returned set does
            // not change what later calls or the query methods see.
            return ds;
        }


       	/// <log> 
        /// auto generated array of the reference tables
        /// </log> 
        public static List<string> eeListReferenceTables = new List<string> 
        {
            "tblHobAblauGrupp", 
            "tblStatu", 
            "tblHobEtage", 
            "tblHobInStu", 
            "tblHobRaume", 
            "tblBimGwerk", 
            "tblHobFlche", 
        };

        /// <log> 
        /// auto generated string part of the placeholder needed in the AufGW queries
        /// </log> 
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <log> 
        /// Is needed For the user decision table
        /// this userDescription(like anlagekennung)
        /// this preferred language German
        /// </log> 
        public static string eeTableNameUserDescription = null;
        /// <log> 
        /// Is needed For the user decision table
        /// this (columnName1=FK(like mainMastId);columnName2=userDescription;FK(child));(columnName10=userDescription;[PK])
        /// this use an Semicolon between columns, comma between Table PK/FK
        /// </log> 
        public static string eeColumnDefinition = null;    



    }
}
