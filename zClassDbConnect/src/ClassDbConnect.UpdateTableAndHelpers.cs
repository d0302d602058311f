/*
 * Turns a schema description held in a DataSet, with tables "Tab", "Col" and "Ref", into CREATE
 * TABLE or ALTER TABLE statements for SQL Server or MySQL and runs them on a target connection.
 * After each table's DDL it adds that table's foreign keys and, on MySQL, an insert trigger that
 * fills GUID columns. fktUpdateTable recurses into referenced tables first and uses the BEARBEITET
 * column of "Tab" as shared per-pass state, so a marked table is skipped. The createLate column of
 * "Ref" holds back foreign keys that point back at the table whose build started the recursion.
 * The remaining members chain mask lookup, search-parameter building and stored-procedure calls,
 * convert small values, and dispose adapters and connections.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace zClassDbConnect
{
    public partial class ClassDbConnect : IDisposable
    {
        /// <summary>
        /// Builds and runs the DDL for one "Tab" row. An empty Bemerkung means the table exists and
        /// only its marked columns are altered; anything else means it is created with all its
        /// columns. BaseId is the ID of the table whose call led here, since the recursive call
        /// passes its own tID; that is how a reference back to that table is recognised. Nothing
        /// runs when fktCheckConnection on this instance reports an error, and errors from the main
        /// DDL propagate to the caller.
        /// </summary>
        public void fktUpdateTable(ref System.Data.DataSet ChangeTables, System.Data.DataRow tabRow, int BaseId, bool isMySql, ClassDbConnect targetConnection, bool allowOwnIntId)
        {
            string errorTxt = "";
            this.fktCheckConnection(ref errorTxt);
            if (errorTxt == "")
            {
                // Both marker columns are added on first use so the checks below and the recursive
                // calls can read them; new cells start as DBNull, whose ToString() is empty.
                if (!ChangeTables.Tables["Tab"].Columns.Contains("BEARBEITET")) ChangeTables.Tables["Tab"].Columns.Add("BEARBEITET");
                if (!ChangeTables.Tables["Ref"].Columns.Contains("createLate")) ChangeTables.Tables["Ref"].Columns.Add("createLate");
                int tID = (int)tabRow["ID_Tables"];
                string tName = tabRow["TableName"].ToString();
                string bemerkung = tabRow["Bemerkung"].ToString();
                // The SQL Server ALTER path below matches these rows by colmName and reads defName
                // to decide between adding a default constraint and replacing one.
                DataTable defaultConstraints = fktGetDefaultConstrains(tName);
                // Only this table's columns and references; the column loop emits items in the
                // order of tCols.
                DataRow[] tCols = ChangeTables.Tables["Col"].Select("Tables_ID = " + tID.ToString());
                DataRow[] tRefs = ChangeTables.Tables["Ref"].Select("Tables_ID = " + tID.ToString());
                // Referenced tables that are still to be created are built before this one, so the
                // foreign keys added after this table's DDL can find them.
                for (int i = 0; i < tRefs.Length; i++)
                {
                    string refTabName = tRefs[i]["RefTableName"].ToString();
                    DataRow refTab = null;
                    // Linear search by name, using the first "Tab" row with that TableName; a name
                    // missing from "Tab" leaves refTab null and nothing is pre-built.
                    for (int zr = 0; zr < ChangeTables.Tables["Tab"].Rows.Count; zr++)
                    {
                        if (ChangeTables.Tables["Tab"].Rows[zr]["TableName"].ToString() == refTabName)
                        {
                            refTab = ChangeTables.Tables["Tab"].Rows[zr];
                            break;
                        }
                    }
                    // A referenced table is handled here only if it is unprocessed (BEARBEITET
                    // still empty) and is to be created (non-empty Bemerkung).
                    if (refTab != null && refTab["BEARBEITET"].ToString() == "" && refTab["Bemerkung"].ToString() != "")
                    {
                        //u.U. vorher erzeugen
                        int refID = (int)refTab["ID_Tables"];

                        // Example: building table 5 with BaseId 0 finds a reference to table 9, so
                        // table 9 is built by a call with BaseId 5. If table 9 references table 5,
                        // that reference takes the else-if branch and is marked createLate instead
                        // of recursing back. A self-reference matches neither branch unless BaseId
                        // equals tID.
                        if (tID != refID && refID != BaseId)
                        {
                            //sofort erzeugen
                            fktUpdateTable(ref ChangeTables, refTab, tID, isMySql, targetConnection, allowOwnIntId);
                        }
                        else if (refID == BaseId)
                        {

                            // The foreign-key loop after this table's DDL skips references marked
                            // this way, because the referenced table is the one whose build is
                            // still waiting on this call.
                            tRefs[i]["createLate"] = "X";
                        }
                    }


                }

                // Checked a second time after the recursive builds; if it now reports an error,
                // this table stays unmarked and nothing is run for it.
                errorTxt = "";
                this.fktCheckConnection(ref errorTxt);
                if (errorTxt == "")
                {
                    // Skips a table already built in this pass, for example one reached earlier as
                    // the referenced table of another.
                    if (tabRow["BEARBEITET"] == null || tabRow["BEARBEITET"].ToString() != "X")
                    {
                        // Columns that get uuid() from the MySQL insert trigger after the DDL has
                        // run.
                        System.Collections.Generic.List<string> GuidCols = new System.Collections.Generic.List<string>();
                        // Primary-key column names in column order without duplicates; PkType
                        // keeps the type of the last key column added.
                        System.Collections.Generic.List<string> PKCols = new System.Collections.Generic.List<string>();
                        string PkType = "";

                        StringBuilder sbSql = new StringBuilder();
                        string sqlAlter = "";
                        bool isCreate = false;

                        // An empty Bemerkung selects the ALTER path. On MySQL the prefix goes into
                        // sbSql once and the clauses follow it, separated by commas; on SQL Server
                        // it is kept in sqlAlter and repeated before every item.
                        if (bemerkung == "")
                        {
                            if (isMySql)
                                sbSql.Append("ALTER TABLE  `" + tName + "` ");
                            else
                            {
                                sqlAlter = "ALTER TABLE  [" + tName + "] ";

                            }
                        }
                        else
                        {
                            // isCreate decides below whether a SQL Server default can be written
                            // inline or must become a separate constraint statement.
                            isCreate = true;
                            if (isMySql)
                                sbSql.Append("CREATE TABLE `" + tName + "` (");
                            else
                            {
                                sbSql.Append("CREATE TABLE [" + tName + "] (");
                            }
                        }
                        // Auto holds the identity or AUTO_INCREMENT text of the current column. It
                        // is reset for each column, so after the loop it holds only what the last
                        // column set.
                        string Auto = "";
                        string pkName = "";
                        string fix = "";
                        // Filled only on the SQL Server ALTER path for columns with a default: an
                        // item that adds or alters the column as NULL, and an UPDATE that writes
                        // the default into NULL rows. Both lists always grow together.
                        List<string> sqlForAlter = new List<string>();
                        List<string> resUpdateSql = new List<string>();
                        // Set after the first emitted item, so every later item is preceded by a
                        // comma.
                        bool hasFirstCol = false;
                        for (int colIdx = 0; colIdx < tCols.Length; colIdx++)
                        {
                            Auto = "";
                            string sqlForAlterItem = "";
                            string resUpdateSqlItem = "";
                            string colName = tCols[colIdx]["ColumnName"].ToString();
                            // Upper-cased so the type comparisons here and in fktGetDbTyp do not
                            // depend on the case of the input.
                            string CTyp = tCols[colIdx]["ColumnType"].ToString().ToUpper();
                            // isNullable, ColumnLength and isPK are unboxed directly, so a DBNull
                            // or differently typed cell throws InvalidCastException.
                            bool isNullable = (bool)tCols[colIdx]["isNullable"];
                            int CLen = (int)tCols[colIdx]["ColumnLength"];
                            string Def = tCols[colIdx]["DefaultValue"].ToString();
                            // An AutoIncStart that is empty or "guid" means no identity; AutoInc
                            // is the step and is used only on SQL Server.
                            string autIStart = tCols[colIdx]["AutoIncStart"].ToString();
                            string autIStep = tCols[colIdx]["AutoInc"].ToString();
                            bool isPk = (bool)tCols[colIdx]["isPK"];
                            // The first non-empty PKname found on a key column names the
                            // constraint.
                            if (isPk && pkName == "") pkName = tCols[colIdx]["PKname"].ToString();
                            string vDef = "";
                            // On an existing table the mark decides the action. "fehlt in DB" adds
                            // the column; "<name>:PK..." on a key column adds the primary key;
                            // "<name>:isGUID" only registers a GUID column; any other non-empty
                            // mark changes the column. On a created table every column is emitted.
                            string mark = tCols[colIdx]["Bemerkung"].ToString();

                            bool allowWith = true;
                            // allowWith is false for this one table and column; it is read only in
                            // the primary-key nullability branch.
                            if (colName == "ID_IppAk" && tName == "tblWfTplStFol")
                            {
                                allowWith = false;
                            }

                            // A column is emitted when the table is created, or when its mark asks
                            // for something other than GUID registration.
                            if (bemerkung != "" || (mark != "" && mark != colName + ":isGUID"))
                            {
                                if (hasFirstCol)
                                {
                                    sbSql.Append(",");
                                }
                                hasFirstCol = true;
                                // Strips one pair of outer parentheses from the stored default:
                                // "((0))" gives "(0)", "(getdate())" gives "getdate()", and an
                                // unparenthesised "0" gives "".
                                vDef = System.Text.RegularExpressions.Regex.Match(Def, "(?<=^\\().*(?=\\)$)").Value;
                                // An unparenthesised VARCHAR default is taken whole. Otherwise an
                                // INT-type column whose stripped value is still "(digits)" is
                                // stripped again: "((0))" becomes "(0)" and then "0".
                                if (vDef == "" && CTyp == "VARCHAR") vDef = Def;
                                else if (System.Text.RegularExpressions.Regex.IsMatch(vDef, @"\(\d{1,30}\)") && (CTyp.StartsWith("INT") || CTyp.EndsWith("INT")))
                                {
                                    vDef = System.Text.RegularExpressions.Regex.Match(vDef, "(?<=^\\().*(?=\\)$)").Value;
                                }
                                // A default without outer parentheses is kept verbatim; on MySQL
                                // it is the server's own (current_timestamp(), 3) of a changed column.
                                if (vDef == "" && Def != "")
                                {
                                    vDef = Def;
                                }

                                if (isMySql)
                                {
                                    // On MySQL, columns named rowguid or GUID lose their default
                                    // and are filled by the insert trigger instead. A CHAR column
                                    // of length 36 keeps its default but is also registered for
                                    // the trigger.
                                    if (colName == "rowguid" || colName == "GUID")
                                    {
                                        vDef = "";
                                        if (colName == "rowguid" || colName == "GUID") GuidCols.Add(colName);
                                    }
                                    else if (CTyp == "CHAR" && CLen == 36) GuidCols.Add(colName);
                                    // The SQL Server default getdate(), with or without its outer
                                    // parentheses, becomes CURRENT_TIMESTAMP for a MySQL DATETIME
                                    // column.
                                    if (CTyp.Contains("DATETIME"))
                                    {
                                        if (Def == "getdate()" || vDef == "getdate()") vDef = "CURRENT_TIMESTAMP";
                                    }
                                }
                                // Maps the type and length to the target platform; see
                                // fktGetDbTyp.
                                string CTypSql = fktGetDbTyp(CTyp, CLen, isMySql);
                                string sqlNullable = " NULL ";
                                if (!isNullable) sqlNullable = " NOT NULL ";

                                // This case is SQL Server, an existing table and a column with a
                                // default. The column is first added or altered as NULL and its
                                // NULL rows get the default. Only then does the main statement set
                                // its final nullability and constraint. Clearing mark sends the
                                // column to the ALTER COLUMN branch below, so a column marked
                                // "fehlt in DB" is not added twice.
                                if (bemerkung == "" && vDef != "" && !isMySql)
                                {
                                    //vorhandene Spalte soll nachtäglich einen Default erhalten
                                    //spätestens wenn alle eingefügt sind (tempCol update)
                                    string alterStatement = mark == "fehlt in DB" ? " ADD " : " ALTER  COLUMN";
                                    sqlForAlterItem = sqlAlter + alterStatement + " [" + colName + "] " + CTypSql + " NULL ";
                                    // The default is spliced in as SQL text, for example "update T
                                    // set C = 0 where C is null".
                                    resUpdateSqlItem = "update " + tName + " set " + colName + " = " + vDef + " where " + colName + " is null ";
                                    mark = ""; //nicht als   noch zu ändern behandeln
                                }

                                // BIT on MySQL always gets DEFAULT 0, replacing any stored
                                // default. Other defaults become inline DEFAULT clauses when
                                // creating or on MySQL. On a SQL Server ALTER they become separate
                                // statements after the column text, which is why they begin with a
                                // semicolon.
                                if (CTyp == "BIT" & isMySql) vDef = " DEFAULT 0";
                                else if (vDef != "")
                                {
                                    if (isCreate | isMySql) vDef = " DEFAULT " + vDef;
                                    else
                                    {

                                        //vorhandene Default sollen geändert werden müssten vorher raus!!
                                        DataRow[] oldDef = defaultConstraints.Select("colmName = '" + colName + "'");
                                        // With no existing constraint, a new one named
                                        // df_<table>_<column> is added. An existing one must be
                                        // dropped before a new default can be set, so it is
                                        // dropped and re-added under its old name.
                                        if (oldDef.Length == 0)
                                        {
                                            //noch nicht vorhanden
                                            if (isMySql) vDef = " SET DEFAULT " + vDef;
                                            else
                                                vDef = "; alter table [" + tName + "] ADD CONSTRAINT df_" + tName + "_" + colName + " DEFAULT " + vDef + " FOR [" + colName + "];";
                                        }
                                        else
                                        {
                                            //schon vorhanden
                                            string oldDefName = oldDef[0]["defName"].ToString();
                                            vDef = ";  alter table [" + tName + "] drop constraint " + oldDefName + ";"
                                                + "  alter table [" + tName + "] add constraint " + oldDefName + " default " + vDef + " for [" + colName + "]; "
                                                ;

                                        }
                                    }

                                }

                                // On SQL Server the column gets IDENTITY(start,step) and must be
                                // NOT NULL. On MySQL only the keyword AUTO_INCREMENT reaches the
                                // column text; the "= start" form is used only as a table option
                                // at the end of a CREATE. With allowOwnIntId set, primary-key
                                // columns get no identity.
                                if (autIStart != "" && autIStart != "guid")
                                {
                                    if (!isMySql)
                                    {
                                        if (!allowOwnIntId || (allowOwnIntId && !isPk))
                                        {
                                            // A step that is not 1 to 10 digits falls back to 1:
                                            // start "1" with step "" or "-1" gives IDENTITY(1,1),
                                            // and with step "5" it gives IDENTITY(1,5).
                                            if (!System.Text.RegularExpressions.Regex.IsMatch(autIStep, @"^\d{1,10}$")) autIStep = "1";
                                            Auto = " IDENTITY(" + autIStart + "," + autIStep + ") ";
                                            //automatische spalte muss NOT NULL sein
                                            sqlNullable = "NOT NULL";
                                        }
                                    }
                                    else
                                    {
                                        if (!allowOwnIntId || (allowOwnIntId && !isPk))
                                        {
                                            //ich kann nur 1:1 und nur bei Primärschlüssel einen StartWert angeben, ansonsten default
                                            //wenn automatik umgestellt wird, können die Zahlen nicht weitergezählt werden, da Foreignkeys fehlen
                                            //in die Auto Spalten können keine anderen Zahlen eingetragen werden
                                            Auto = " AUTO_INCREMENT = " + autIStart + " ";
                                        }
                                    }
                                }


                                // Each key column is collected once. On SQL Server every key
                                // column ends up NOT NULL through either branch, while on MySQL
                                // sqlNullable stays as set above.
                                if (isPk && !PKCols.Contains(colName))
                                {
                                    PKCols.Add(colName);
                                    PkType = CTyp;
                                    if ((!isMySql && Auto == "" && CTyp == "INT") & allowWith)
                                    {
                                        sqlNullable = " NOT NULL";
                                    }
                                    else if (!isMySql)
                                    {
                                        sqlNullable = " NOT NULL";
                                    }
                                }

                                // ALTER path: one clause per emitted column, chosen by the
                                // column's mark.
                                if (bemerkung == "")
                                {
                                    if (mark == "fehlt in DB")
                                    {
                                        if (isMySql) sbSql.Append("ADD COLUMN  `" + colName + "` " + CTypSql + sqlNullable + (Auto != "" ? " AUTO_INCREMENT" : "") + vDef);
                                        else sbSql.Append(sqlAlter + " ADD [" + colName + "] " + CTypSql + Auto + sqlNullable + vDef);
                                    }
                                    else if (mark.StartsWith(colName + ":PK") && isPk)
                                    {
                                        // The PK constraint is kept in fix and appended after the
                                        // loop. It is rebuilt at each column with such a mark, so
                                        // it lists the key columns collected up to the last of
                                        // them; an empty PKname falls back to PK_<table>.
                                        if (pkName == "") pkName = "PK_" + tName;

                                        fix = sqlAlter + " ADD CONSTRAINT " + pkName + " PRIMARY KEY ([" + string.Join("],[", PKCols) + "])";
                                    }
                                    else
                                    {
                                        // Any other mark changes the existing column in place;
                                        // MySQL CHANGE COLUMN repeats the name as both old and new
                                        // name.
                                        if (isMySql) sbSql.Append("CHANGE COLUMN  `" + colName + "` `" + colName + "` " + CTypSql + sqlNullable + (Auto != "" ? " AUTO_INCREMENT" : "") + vDef);
                                        else sbSql.Append(sqlAlter + "ALTER COLUMN [" + colName + "] " + CTypSql + Auto + sqlNullable + vDef);
                                    }

                                }
                                else
                                {
                                    // CREATE path: plain column definitions, with the primary key
                                    // appended after the loop.
                                    if (isMySql) sbSql.Append("`" + colName + "` " + CTypSql + sqlNullable + (Auto != "" ? " AUTO_INCREMENT" : "") + vDef);
                                    else sbSql.Append("[" + colName + "] " + CTypSql + Auto + sqlNullable + vDef);
                                }

                            }//if colCreate
                            else if (mark == colName + ":isGUID")
                            {
                                GuidCols.Add(colName);
                            }
                            //kann nur SQL Server
                            if (sqlForAlterItem != "") sqlForAlter.Add(sqlForAlterItem);
                            // SQL Server accepts NEWSEQUENTIALID() only inside a DEFAULT
                            // constraint, so a default using it is written into existing rows with
                            // NEWID() instead.
                            if (resUpdateSqlItem != "")
                            {
                                //notwenig da [] seit sqlServer2014 nicht mehr geht
                                if (System.Text.RegularExpressions.Regex.IsMatch(resUpdateSqlItem, "newsequentialid", System.Text.RegularExpressions.RegexOptions.IgnoreCase)) resUpdateSqlItem = System.Text.RegularExpressions.Regex.Replace(resUpdateSqlItem, "newsequentialid", "NEWID", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                                resUpdateSql.Add(resUpdateSqlItem);
                            }

                        }//for ColIdx = 0
                        // After the loop, a CREATE gets its primary key and an ALTER gets the
                        // stored fix. Without key columns the statement is only closed.
                        if (PKCols.Count > 0)
                        {
                            // If the last column left no AUTO_INCREMENT text and the key type is
                            // INT, MySQL gets the table option AUTO_INCREMENT = 1. Auto is used
                            // only in the MySQL CREATE text below.
                            if (Auto == "" && PkType == "INT")
                            {
                                if (isMySql) Auto = " AUTO_INCREMENT = 1 ";
                            }
                            if (bemerkung == "")
                            {
                                if (fix != "") sbSql.Append(fix);
                            }
                            else
                            {
                                // MySQL also adds a unique index named from the joined key names,
                                // so keys A and B give `A_B_UNIQUE`; Auto follows the closing
                                // parenthesis as a table option.
                                if (isMySql) sbSql.Append(", PRIMARY KEY (`" + string.Join("`,`", PKCols) + "`), UNIQUE INDEX `" + string.Join("_", PKCols) + "_UNIQUE` (`"
                                    + string.Join("`,`", PKCols) + "` ASC)) " + Auto + ";");
                                else
                                {
                                    // SQL Server gets a clustered primary key named PKname or
                                    // PK_<table>, placed on filegroup PRIMARY.
                                    if (pkName == "") pkName = "PK_" + tName;
                                    sbSql.Append(",  CONSTRAINT [" + pkName + "] PRIMARY KEY CLUSTERED ([" + string.Join("],[", PKCols) + "] ASC)  WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])ON [PRIMARY];");
                                }
                            }
                        }
                        else
                        {
                            if (bemerkung != "")
                            {
                                sbSql.Append(" );");
                            }
                            else
                            {
                                //nur alter column
                                sbSql.Append(" ;");
                            }
                        }
                        string complSql = sbSql.ToString();
                        // SQL Server alter items were joined by commas. Turning ",ALTER TABLE"
                        // into ";ALTER TABLE" makes each one a separate statement. For example,
                        // "...ADD [a] INT NULL ,ALTER TABLE  [T]..." becomes two statements.
                        if (!isMySql) complSql = complSql.Replace(",ALTER TABLE", ";ALTER TABLE");

                        // Set before anything runs, so a table whose statements fail stays
                        // marked and is not tried again in this pass; the failure goes on to the
                        // caller.
                        tabRow["BEARBEITET"] = "X";
                        try
                        {
                            // Only SQL Server fills these lists. The nullable add or alter items
                            // run first, then the UPDATEs that fill NULL rows, and only then
                            // complSql, so its NOT NULL does not meet rows that were NULL.
                            if (sqlForAlter.Count > 0 && resUpdateSql.Count > 0)
                            {
                                //nur sql Server
                                string sfa = string.Join(";", sqlForAlter);
                                string ruSql = string.Join(";", resUpdateSql);
                                targetConnection.zFktSetData(sfa, 60);
                                targetConnection.zFktSetData(ruSql, 60);
                            }

                            // If this statement throws, the table stays marked and its foreign
                            // keys and trigger are not attempted.
                            targetConnection.zFktSetData(complSql, 60);
                            // Foreign keys are added after the table's own DDL, skipping those
                            // marked createLate. MySQL first gets an index <constraint>_idx on the
                            // column; SQL Server gets only the constraint. A failing foreign-key
                            // statement is ignored and the loop goes on.
                            for (int partRefCount = 0; partRefCount < tRefs.Length; partRefCount++)
                            {
                                if (tRefs[partRefCount]["createLate"].ToString() != "X")
                                {
                                    string refTableName = tRefs[partRefCount]["RefTableName"].ToString();
                                    string refColumn = tRefs[partRefCount]["RefColumnName"].ToString();
                                    string column = tRefs[partRefCount]["ColumnName"].ToString();
                                    string consName = tRefs[partRefCount]["ConstraintName"].ToString();
                                    string is_index_sql = "ALTER TABLE " + tName + " ADD INDEX " + consName + "_idx" + " (" + column + " ASC); ";
                                    string add_fk_sql = "ALTER TABLE " + tName + " ADD CONSTRAINT " + consName
                                        + "  FOREIGN KEY (" + column + ")"
                                        + "  REFERENCES " + refTableName + " (" + refColumn + ")"
                                        + "  ON DELETE NO ACTION"
                                        + " ON UPDATE NO ACTION; ";
                                    string complSqlRef = is_index_sql + add_fk_sql;
                                    if (!isMySql) complSqlRef = add_fk_sql;
                                    try
                                    {
                                        targetConnection.zFktSetData(complSqlRef, 60);
                                    }
                                    catch { }
                                }//addLate
                            }//partRefCount


                            // On MySQL, the trigger <table>_BEFORE_INSERT is replaced by one that
                            // sets every registered GUID column to uuid(), overwriting any value
                            // supplied by the insert. Failures here are ignored.
                            if (GuidCols.Count > 0 && isMySql)
                            {
                                //set Guid to uuid
                                string complSqlGuid = " DROP TRIGGER IF EXISTS " + tName + "_BEFORE_INSERT; "
                                + Environment.NewLine + " CREATE DEFINER = CURRENT_USER "
                                + Environment.NewLine + " TRIGGER " + tName + "_BEFORE_INSERT BEFORE INSERT ON " + tName + " "
                                + Environment.NewLine + " FOR EACH ROW BEGIN "
                                + Environment.NewLine;
                                string complSqlGuidEnd = " END ";
                                List<string> sqlGuid = new List<string>();
                                // For GuidCols [rowguid] the body is " set new.rowguid=uuid(); ".
                                for (int zGTp = 0; zGTp < GuidCols.Count; zGTp++)
                                {
                                    string zGID = GuidCols[zGTp];
                                    string sqlGuidItem = " set new." + zGID + "=uuid(); "
                                        + Environment.NewLine;
                                    sqlGuid.Add(sqlGuidItem);
                                }
                                complSqlGuid += string.Join("\n", sqlGuid) + complSqlGuidEnd;

                                try
                                {
                                    targetConnection.zFktSetData(complSqlGuid, 60);
                                }
                                catch { }

                            }
                            
                        }
                        catch (Exception e) { throw e; }

                    }
                }

            }
        }
        /// <summary>
        /// Maps an upper-case source type and length to the target column type; unlisted types pass
        /// through unchanged. Because &amp; binds tighter than || and &amp;&amp;, VARCHAR, NVARCHAR
        /// and CHAR get their length on both platforms, but INT gets it only on MySQL. Examples:
        /// VARCHAR with length 0 gives TEXT on MySQL and VARCHAR(max) on SQL Server; NVARCHAR 50
        /// gives NVARCHAR(50); INT 11 gives INT(11) on MySQL; UNIQUEIDENTIFIER gives CHAR(36) on
        /// MySQL.
        /// </summary>
        private string fktGetDbTyp(string CTyp, int CLen, bool isMySql)
        {
            string CTypSql = CTyp;
            if ((CTypSql == "VARCHAR" || CTypSql == "NVARCHAR") && CLen < 1 & isMySql) CTypSql = "TEXT";
            else if (CTypSql == "VARCHAR" && CLen < 1 && !isMySql) CTypSql += @"(max)";
            else if (CTypSql == "NVARCHAR" && CLen < 1 && !isMySql) CTypSql += @"(max)";
            else if (CTypSql == "VARCHAR" || CTypSql == "NVARCHAR" || CTypSql == "CHAR" || CTypSql == "INT" & isMySql) CTypSql = CTypSql + "(" + CLen.ToString() + ")";
            else if (CTypSql == "BIT" & isMySql) CTypSql = "TINYINT(1)";
            else if (CTypSql == "smalldatetime".ToUpper() & isMySql) CTypSql = "DATETIME";
            else if (CTypSql == "uniqueidentifier".ToUpper() & isMySql) CTypSql = "CHAR(36)";
            else if (CTypSql == "XML" & isMySql) CTypSql = "TEXT";
            return CTypSql;

        }
        /// <summary>
        /// The three members carry explicit values 0 to 2.
        /// </summary>
        public enum ConnectType
        {
            MSSql = 0,
            MySql = 1,
            Null = 2
        }

        /// <summary>
        /// Values run from 0 to 24 without gaps and are set explicitly, so reordering the members
        /// does not change them.
        /// </summary>
        public enum terminData
        {
            all = 0,
            BauGr = 1,
            Cuben = 2,
            StkLs = 3,
            HauTe = 4,
            EinTe = 5,
            BimAu_HobStruct = 6,
            Hbaut = 7,
            HBaAb = 8,
            HEtag = 9,
            HNutz = 10,
            HRaum = 11,
            HFlch = 12,
            BimAuBauTeBimPos = 13,
            BimAuBauTe = 14,
            BimAu = 15,
            HInSt = 16,
            BGwrk = 17,
            Empty = 18,
            ProUp = 19,
            ProLi = 20,
            ProUpMng = 21,
            ProLiMng = 22,
            Perso = 23,
            Firma = 24
        }

        /// <summary>
        /// Returns value as a whole percentage of maxValue. maxValue 200 gives 2 per percent, so
        /// value 25 gives 12.5, which Math.Round's default round-to-even turns into 12; value 30
        /// gives 15. A maxValue of 0 or below returns 0, and a value above maxValue gives more than
        /// 100.
        /// </summary>
        private int fktGetPercentFrom(int value, int maxValue)
        {
            int ret = 0;
            double DotPerPerc = maxValue / (double)100;
            if (DotPerPerc > 0)
            {
                double a = value / DotPerPerc;
                ret = (int)Math.Round(a);
            }
            return ret;
        }
        /// <summary>
        /// Passes both arguments unchanged to renviNo.renviNo.fktGetBool.
        /// </summary>
        public bool fktGetBool(System.Object Bool, bool defaultReturn)
        {
            return renviNo.renviNo.fktGetBool(Bool, defaultReturn);
        }

        /// <summary>
        /// Accepts only an optional minus sign followed by 1 to 20 digits, so " 5", "+5", "5.0" and
        /// null return defaultEntry. A digit string outside the int range, such as "3000000000",
        /// passes the pattern and makes Convert.ToInt32 throw OverflowException.
        /// </summary>
        public int fktGetIntEntry(string zStrEntry, int defaultEntry = 0)
        {
            int ret = defaultEntry;
            if (zStrEntry != null)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(zStrEntry, @"^[-]?\d{1,20}$")) ret = Convert.ToInt32(zStrEntry);
            }
            return ret;
        }
        /// <summary>
        /// Runs prcNDvGetSearchRes for the mask "Zeichnung" with fixed values for the keys Auftrag,
        /// Gewerk and Kurzbezeichnung and returns its result. The field list comes from the read
        /// path of zFktGetKwFormLines, where prio is always false, so fields without a value become
        /// null parameters and raise no errors.
        /// </summary>
        public DataTable zFktGetSearchSpecificMask(System.Object persoid)
        {
            try
            {
                // Maske festlegen 
                string mask = "Zeichnung";

                // Parameter
                bool Read = true;
                bool ContView = false;
                bool Aktiv = true;

                // Suchmaske holen
                DataTable dt_search = zFktGetKwFormLines(mask, true, true, "O");

                // Suchschlüssel den Maskenfeldern zuordnen
                DataTable dt = new DataTable();
                dt.Columns.Add("key");
                dt.Columns.Add("data");

                DataRow dr = dt.NewRow();
                dr["key"] = "Auftrag";
                dr["data"] = "170522";
                dt.Rows.Add(dr);

                dr = dt.NewRow();
                dr["key"] = "Gewerk";
                dr["data"] = "32";
                dt.Rows.Add(dr);

                dr = dt.NewRow();
                dr["key"] = "Kurzbezeichnung";
                dr["data"] = "170522_03_213_3_1_068_0000_01";  
                dt.Rows.Add(dr);

                // Parameter Suchmaske ermitteln
                object[] searchPara = zFktGetSearchPara(dt, dt_search);

                // zFktGetSearchPara leaves slots 0 to 6 free and they are filled here: mask token,
                // region "O", person ID, null, then Aktiv, Read and ContView in that order.
                if (searchPara != null)
                {
                    // Maske und Typ
                    searchPara[0] = zFktGetMaskToken(mask);
                    searchPara[1] = "O";
                    
                    // PersoId
                    searchPara[2] = persoid;

                    // Spezielle Masken
                    searchPara[3] = null;

                    // Datenumfang
                    searchPara[4] = Aktiv;
                    searchPara[5] = Read;
                    searchPara[6] = ContView;

                    // Suche durchführen
                    DataTable dtRes = this.zFktGetDataFromProc("prcNDvGetSearchRes", searchPara);

                    return dtRes;

                }
                else
                    throw new Exception("Die übergebene Tabelle mit Suchschlüsseln genügt nicht den Anforderungen.");
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Returns the fields of a mask. Without Read it returns the result of prcNDvGetMaskLines.
        /// With Read it calls prcNDvGetDcLines and uses only the column names of the result: one
        /// row per column with that name as key and empty data. A null FieldRegion becomes "O".
        /// </summary>
        private DataTable zFktGetKwFormLines(string Mask, bool PrioFields = false, bool Read = false, string FieldRegion = "O")
        {
            if (FieldRegion == null)
                FieldRegion = "O";
            try
            {
                DataTable dt;
                if (!Read)
                {
                    object[] para = new object[3];
                    para[0] = Mask;
                    para[1] = PrioFields;
                    para[2] = FieldRegion;
                    dt = this.zFktGetDataFromProc("prcNDvGetMaskLines", para);
                }
                else // represent Read
                {
                    // d.h. alle Zeilen ohne Maskengebundung (siehe stored proc prcNDvGetDcLines)
                    DataTable dtRead = this.zFktGetDataFromProc("prcNDvGetDcLines", new object[] { System.Guid.Empty, FieldRegion, 0, zFktGetMaskToken(Mask) });
                    dt = new DataTable();
                    dt.Columns.Add("key");
                    dt.Columns.Add("data");

                    if (PrioFields)
                    {
                        // The default puts false into prio for every row added below.
                        // zFktGetSearchPara requires this column and casts it to bool, which would
                        // fail on DBNull.
                        DataColumn column = new DataColumn("prio", typeof(bool));
                        column.DefaultValue = false;
                        dt.Columns.Add(column);
                    }

                    // Keys abfüllen
                    foreach (DataColumn dc in dtRead.Columns)
                    {
                        DataRow dr = dt.NewRow();
                        dr["key"] = dc.ColumnName;
                        dt.Rows.Add(dr);
                    }


                    return dt;
                }
                return dt;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Returns the key of the first row in the prcNDvGetMasks list whose name matches, and
        /// throws when the list is empty or nothing matches. The name goes into a DataTable LIKE
        /// filter, so * or % act as wildcards and a single quote makes the filter throw.
        /// </summary>
        private string zFktGetMaskToken(string Mask)
        {
            System.Data.DataTable dt = this.zFktGetKwFormsList();
            Exception exception;
            if (dt.Rows.Count <= 0)
            {
                exception = new Exception(("Es existieren keine Masken im System."));
                throw exception;
            }
            try
            {
                string strFilter = "name like '" + Mask + "'";
                System.Data.DataRow[] rows = dt.Select(strFilter);
                if (rows.Length > 0)
                {
                    string key = rows[0]["key"].ToString();
                    return key;
                }
                else
                    throw new Exception(("Die Maske " + Mask + " existiert nicht im System."));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// zFktGetMaskToken filters this result by its name column and reads its key column.
        /// </summary>
        public DataTable zFktGetKwFormsList()
        {
            try
            {
                DataTable dt = this.zFktGetDataFromProc("prcNDvGetMasks");

                return dt;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds the parameter array for prcNDvGetSearchRes with length field count plus 7. Slots
        /// 0 to 6 are left to the caller, and slot 7 + i gets the value for field i of dt_basis.
        /// Returns null unless both tables exist with a key column and dt_basis has prio. Example:
        /// fields Auftrag, Gewerk and Kennziffer with search rows for the first two give 10 slots,
        /// with slot 9 null.
        /// </summary>
        private object[] zFktGetSearchPara(DataTable dt, DataTable dt_basis)
        {
            try
            {
                if (dt != null && dt_basis != null && dt.Columns.Contains("key") && dt_basis.Columns.Contains("key") && dt_basis.Columns.Contains("prio"))
                {

                    object[] searchPara = new object[dt_basis.Rows.Count + 7];

                    for (int row = 0; row < dt_basis.Rows.Count; row++)
                    {

                        DataRow dr = dt_basis.Rows[row];

                        // Only the first search row with the key is used; the key is quoted
                        // unescaped, so a key containing a single quote makes Select throw.
                        DataRow[] dtRow = dt.Select("key='" + dr["key"]?.ToString() + "'");
                        if (dtRow.Length > 0)
                        {
                            if ((bool)dr["prio"])
                            {

                                // A DBNull cell's ToString() is empty, so it counts as blank and
                                // throws for a prio field.
                                if (dtRow[0]["data"] != null && dtRow[0]["data"].ToString().Trim() != "")
                                {
                                    searchPara[row + 7] = dtRow[0]["data"];
                                }
                                else
                                    throw new Exception("Das Prioritätsfeld " + dr["key"]?.ToString() + " besitzt keinen gültigen Wert.");
                            }
                            else
                                searchPara[row + 7] = (dtRow[0]["data"].ToString().Trim().Equals("") ? null : dtRow[0]["data"]);

                        }
                        else
                        {
                            if ((bool)dr["prio"])
                                throw new Exception("Das Prioritätsfeld " + dr["key"]?.ToString() + " besitzt keinen gültigen Wert.");
                            searchPara[row + 7] = null;
                        }

                    }
                    return searchPara;
                }
                else
                    return null;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Builds a key/data table for the mask "Zeichnung" with one row per field from
        /// zFktGetKwFormLines. Auftrag, Gewerk, Kurzbezeichnung and Kennziffer are filled from
        /// fixed literals and every other field with an empty string. It then asks
        /// zFktGetObjectHistory for the history of the matching documents.
        /// </summary>
        public void getRevisionsHistoryFromDoc(System.Object persoID)
        {
            System.Data.DataTable dtRes = new System.Data.DataTable();

            try
            {
                String mask = "Zeichnung";
                int rows = 0;
                System.Data.DataTable maskFormat = new System.Data.DataTable();
                maskFormat.Columns.Add(new System.Data.DataColumn("key", typeof(string)));
                maskFormat.Columns.Add(new System.Data.DataColumn("data", typeof(string)));

                string auftr = "170522";
                string gewerk = "32";
                string kenn = "BE-Z-12";
                string kurz = "170522_03_213_3_1_068_0000_01";

                System.Data.DataTable dt = this.zFktGetKwFormLines(mask, true, true);
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    // rows is the index of the row just added, so maskFormat.Rows[rows] addresses
                    // it.
                    maskFormat.Rows.Add(maskFormat.NewRow());
                    maskFormat.Rows[rows]["key"] = dr["key"];

                    if (maskFormat.Rows[rows]["key"].ToString().Equals("Auftrag"))
                        maskFormat.Rows[rows]["data"] = auftr;
                    else
                      if (dr["key"].ToString().Equals("Gewerk"))
                        maskFormat.Rows[rows]["data"] = gewerk;
                    else
                        if (dr["key"].ToString().Equals("Kurzbezeichnung"))
                        maskFormat.Rows[rows]["data"] = kurz;
                    else
                       if (dr["key"].ToString().Equals("Kennziffer") && kenn != string.Empty)
                        maskFormat.Rows[rows]["data"] = kenn;
                    else
                        maskFormat.Rows[rows]["data"] = "";
                    rows++;
                }

                maskFormat.EndInit();

                System.Data.DataSet zeichnung = this.zFktGetObjectHistory(mask, maskFormat, true, false, persoID);
            }
            catch (Exception e)
            {
                string test = e.Message;
            }
        }

        /// <summary>
        /// Searches the mask with the given keys and returns one table per found document, filled
        /// by prcNDvGetDcHistory and named after its DokID. DataSet table names must be unique, so
        /// a DokID appearing twice in the result makes Tables.Add throw DuplicateNameException.
        /// </summary>
        private System.Data.DataSet zFktGetObjectHistory(string Mask, System.Data.DataTable SearchKeys, bool ContView, bool aktiv, System.Object persoid)
        {
            try
            {
                System.Data.DataSet dsRes = new System.Data.DataSet();

                System.Data.DataTable dt = zFktGetSearchObjectMask(Mask, SearchKeys, ContView, aktiv, true, persoid);

                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    System.Data.DataTable histDt = this.zFktGetDataFromProc("prcNDvGetDcHistory", new object[] { "O", dr["DokID"] });
                    histDt.TableName = dr["DokID"].ToString();
                    dsRes.Tables.Add(histDt);

                }
                return dsRes;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Same chain as zFktGetSearchSpecificMask, but with caller-supplied keys and flags in
        /// slots 4 to 6. A null array from zFktGetSearchPara, for example when SearchKeys has no
        /// key column, becomes an exception.
        /// </summary>
        private System.Data.DataTable zFktGetSearchObjectMask(string Mask, System.Data.DataTable SearchKeys, bool ContView, bool aktiv, bool CYRIBEXWebClientOptimized, System.Object persoid)
        {
            try
            {
                object[] searchPara = zFktGetSearchPara(SearchKeys, zFktGetKwFormLines(Mask, true, true, "O"));

                if (searchPara != null)
                {
                    searchPara[0] = zFktGetMaskToken(Mask);
                    searchPara[1] = "O";

                    searchPara[2] = persoid;
                    searchPara[3] = null;

                    searchPara[4] = CYRIBEXWebClientOptimized;
                    searchPara[5] = ContView; // Container - Ansicht
                    searchPara[6] = aktiv; // Aktive Favoriten

                    System.Data.DataTable dtRes = this.zFktGetDataFromProc("prcNDvGetSearchRes", searchPara);

                    return dtRes;

                }
                else
                    throw new Exception("Die übergebene Tabelle mit Suchschlüsseln genügt nicht den Anforderungen.");
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Copies every field of the given parameter object into a renviNo.sqlQueryParameter and
        /// passes it on to renviNo.renviNo.fktGetDateTimeBetweenSelect.
        /// </summary>
        public String fktGetDateTimeBetweenSelect(sqlQueryParameter param, string dateTimeColumn, string selectPrefix = "and")
        {
            return renviNo.renviNo.fktGetDateTimeBetweenSelect(new renviNo.sqlQueryParameter() { queryName = param.queryName, Perso_ID = param.Perso_ID, Firma_ID = param.Firma_ID, Table_ID = param.Table_ID, Data_ID = param.Data_ID, DataIdTyp = param.DataIdTyp, startDateTime = param.startDateTime, endDateTime = param.endDateTime, dataSwitch = param.dataSwitch }   , dateTimeColumn, selectPrefix);

        }

        /// <summary>
        /// Returns value as text, or defaultValue (which may be null) when value is null or empty.
        /// Longer text is cut so that text plus postfix is exactly maxLength: "abcdefghij" with 6
        /// and "..." gives "abc...". A postfix longer than maxLength makes Substring throw
        /// ArgumentOutOfRangeException, and a maxLength of 0 or below turns the limit off.
        /// </summary>
        public string fktGetText(object value, string defaultValue, int maxLength = 0, string partMaxLengthPostfix = "")
        {
            string ret = defaultValue;
            if (value != null && value.ToString() != "") ret = value.ToString();
            if (ret != null && maxLength > 0 && ret.Length > maxLength)
            {
                string postfix = partMaxLengthPostfix != null ? partMaxLengthPostfix : "";
                int x = postfix.Length;
                ret = (ret.Substring(0, (maxLength - x))) + postfix;
            }
            return ret;
        }



        #region IDisposable Support

        /// <summary>
        /// Runs once, guarded by disposedValue. Only when disposing is true are the adapters of
        /// every listTableAdapter entry, both connections and insMsSql and insMySql disposed.
        /// Adapters that are neither SqlDataAdapter nor MySqlDataAdapter are left alone. In both
        /// modes the references are then set to null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    foreach (var itemTabCon in listTableAdapter)
                    {
                        tableAdapter tabCon = itemTabCon.Value;
                        if (tabCon.dataSetAdapter is SqlDataAdapter) ((SqlDataAdapter)tabCon.dataSetAdapter).Dispose();
                        else if (tabCon.dataSetAdapter is MySqlDataAdapter) ((MySqlDataAdapter)tabCon.dataSetAdapter).Dispose();

                        if (tabCon.typicDataAdapter is SqlDataAdapter) ((SqlDataAdapter)tabCon.typicDataAdapter).Dispose();
                        else if (tabCon.typicDataAdapter is MySqlDataAdapter) ((MySqlDataAdapter)tabCon.typicDataAdapter).Dispose();
                    }

                    if (Connection != null)
                    {
                        Connection.Dispose();
                    }
                    if (MyConnection != null)
                    {
                        MyConnection.Dispose();
                    }
                    if (insMsSql != null)
                    {
                        insMsSql.Dispose();
                    }
                    if (insMySql != null)
                    {
                        insMySql.Dispose();
                    }

                }
                listTableAdapter = null;

                disposedValue = true;
                Connection = null;
                MyConnection = null;
                insMsSql = null;
                insMySql = null;

            }

        }
        /// <summary>
        /// Passes false, so no managed objects are disposed; only the references are cleared.
        /// </summary>
        ~ClassDbConnect()
        {
            Dispose(false);
        }
        /// <summary>
        /// After disposing, requests a blocking collection of this object's generation; with
        /// Optimized the runtime may decide not to collect.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.Collect(GC.GetGeneration(this), GCCollectionMode.Optimized, true);
        }
        #endregion
    }



}
