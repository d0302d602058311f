// Part of the SQL Server stand-in (see TdsServer.cs): turns the T-SQL that the project's jobs send into
// MariaDB's dialect. MariaDB's sql_mode MSSQL already takes [bracketed] and "quoted" names and N'...'
// literals; NO_BACKSLASH_ESCAPES keeps a backslash in a literal as it is, as on SQL Server. Only what the
// jobs use is rewritten; string literals (but German dates), bracketed names and comments are never touched.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class TSql
    {
        private const RegexOptions I = RegexOptions.IgnoreCase;

        /// <summary>
        /// The MariaDB text for a T-SQL batch. fmtOnly carries SET FMTONLY (sent by SqlClient for FillSchema)
        /// from batch to batch; schemaOnly tells that this batch asks for column metadata only; tables are the
        /// database's tables, which T-SQL names in any case and MariaDB on Linux in their own only.
        /// </summary>
        public static string Rewrite(string sql, ref bool fmtOnly, out bool schemaOnly, string[] tables)
        {
            var kept = new List<string>();
            string code = Regex.Replace(sql, @"N?'(?:[^']|'')*'|\[[^\]]*\]|""[^""]*""|--[^\n]*|/\*.*?\*/", m =>
            {
                if (m.Value.StartsWith("--") || m.Value.StartsWith("/*")) return " ";
                // '13.12.2026 08:00:00', as SQL Server reads it in a German session  ->  '2026-12-13 08:00:00'.
                kept.Add(Regex.Replace(m.Value, @"^'(\d\d)\.(\d\d)\.(\d{4})( \d\d:\d\d(?::\d\d)?)?'$", "'$3-$2-$1$4'"));
                return "\u0001" + (kept.Count - 1) + "\u0002";
            }, RegexOptions.Singleline);

            schemaOnly = fmtOnly;
            foreach (Match m in Regex.Matches(code, @"\bSET\s+FMTONLY\s+(ON|OFF)\b", I))
            {
                fmtOnly = m.Groups[1].Value.Equals("ON", StringComparison.OrdinalIgnoreCase);
                schemaOnly |= fmtOnly;
            }
            code = Regex.Replace(code, @"\bSET\s+(FMTONLY|NO_BROWSETABLE|NOCOUNT)\s+(ON|OFF)\b", ";", I);

            code = Regex.Replace(code, @"\bGETDATE\s*\(\s*\)", "NOW(3)", I);
            code = Regex.Replace(code, @"\bGETUTCDATE\s*\(\s*\)", "UTC_TIMESTAMP(3)", I);
            code = Regex.Replace(code, @"\bISNULL\s*\(", "IFNULL(", I);
            code = Regex.Replace(code, @"\bNEWID\s*\(\s*\)", "UUID()", I);
            // dbo.fkt(...) -> fkt(...): a function in the current database; the server's and the database's name.
            code = Regex.Replace(code, @"\bdbo\.(\w+\s*\()", "$1", I);
            code = Regex.Replace(code, @"@@SERVERNAME\b", "@@hostname", I);
            code = Regex.Replace(code, @"\bDB_NAME\s*\(\s*\)", "DATABASE()", I);
            // SCOPE_IDENTITY() is the identity inserted by this batch, NULL when it inserted none: the batch
            // starts from LAST_INSERT_ID 0.
            bool scope = false;
            code = Regex.Replace(code, @"\bSCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY\b", m => { scope = true; return "CAST(NULLIF(LAST_INSERT_ID(), 0) AS DECIMAL(38))"; }, I);
            code = Regex.Replace(code, @"\bDECLARE\s+(@\w+)\s+(?:AS\s+)?\w+(?:\s*\([^)]*\))?", "SET $1 = NULL", I);
            // EXEC [@status =] name args  ->  CALL name(args); the status is @return_status (TdsSession.CallProcedure).
            code = Regex.Replace(code, @"\bEXEC(?:UTE)?\s+(?:(@\w+)\s*=\s*)?((?:\w+|\u0001\d+\u0002)(?:\.(?:\w+|\u0001\d+\u0002))*)([^;]*)", m =>
                "SET @return_status = 0; CALL `" + ProcedureName(Restore(m.Groups[2].Value, kept)) + "`(" + m.Groups[3].Value.Trim() + ")" +
                (m.Groups[1].Success ? "; SET " + m.Groups[1].Value + " = @return_status" : ""), I);
            // Catalog views (Views), keeping the alias the query gives them. An object's id is its name.
            code = Regex.Replace(code, @"\b(INFORMATION_SCHEMA|sys)\.(\w+)\b(\s+(?:AS\s+)?(?!(?:WHERE|JOIN|INNER|LEFT|ON|ORDER|GROUP)\b)\w+)?", m =>
                Views.TryGetValue(m.Groups[1].Value + "." + m.Groups[2].Value, out string view) ? "(" + view + ")" + (m.Groups[3].Success ? m.Groups[3].Value : " AS " + m.Groups[2].Value) : m.Value, I);
            code = Regex.Replace(code, @"\bOBJECT_ID\s*\(([^(),]*)\)", "$1", I);
            code = Regex.Replace(code, @"\bOBJECTPROPERTY\s*\(([^(),]*),\s*\u0001(\d+)\u0002\s*\)", m => kept[int.Parse(m.Groups[2].Value)] != "'TableHasIdentity'" ? m.Value :
                "(" + m.Groups[1].Value + " IN (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND EXTRA LIKE '%auto_increment%'))", I);
            // An identity column (AUTO_INCREMENT) counts from MariaDB's offset by its increment.
            code = Regex.Replace(code, @"\bIDENT_SEED\s*\([^()]*\)", "@@auto_increment_offset", I);
            code = Regex.Replace(code, @"\bIDENT_INCR\s*\([^()]*\)", "@@auto_increment_increment", I);
            if (Regex.IsMatch(code, @"\b(CREATE|ALTER)\s+TABLE\b", I))
            {
                // Index options and filegroup: [NON]CLUSTERED, WITH (PAD_INDEX = OFF, ...), ON [PRIMARY].
                code = Regex.Replace(code, @"\b(NON)?CLUSTERED\b|\bWITH\s*\((\s*\w+\s*=\s*\w+\s*,?)+\)", "", I);
                code = Regex.Replace(code, @"\bON\s+\u0001(\d+)\u0002", m => kept[int.Parse(m.Groups[1].Value)].ToUpperInvariant() == "[PRIMARY]" ? "" : m.Value, I);
                // ALTER COLUMN c type  ->  MODIFY COLUMN c type; a default constraint (named df_<table>_<column>,
                // see Views) is the column's DEFAULT: ADD CONSTRAINT n DEFAULT v FOR c, DROP CONSTRAINT n.
                code = Regex.Replace(code, @"\bALTER\s+COLUMN\b", "MODIFY COLUMN", I);
                code = Regex.Replace(code, @"\bADD\s+CONSTRAINT\s+\S+\s+DEFAULT\s+(.+?)\s+FOR\s+(\S+?)\s*(?=;|$)", "ALTER COLUMN $2 SET DEFAULT ($1)", I);
                code = Regex.Replace(code, @"\b(ALTER\s+TABLE\s+(\S+)\s+)DROP\s+CONSTRAINT\s+(\w+)", m =>
                {
                    string prefix = "df_" + Restore(m.Groups[2].Value, kept).Trim('[', ']', '`') + "_";
                    return m.Groups[3].Value.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? m.Groups[1].Value + "ALTER COLUMN " + m.Groups[3].Value.Substring(prefix.Length) + " DROP DEFAULT" : m.Value;
                }, I);
                // IDENTITY(s, i) -> AUTO_INCREMENT; a CREATE TABLE starts it at the seed (table option AUTO_INCREMENT = s).
                code = string.Join(";", code.Split(';').Select(s =>
                {
                    Match seed = Regex.Match(s, @"\bCREATE\s+TABLE\b.*\bIDENTITY\s*\(\s*(\d+)", I | RegexOptions.Singleline);
                    return Regex.Replace(s, @"\bIDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "AUTO_INCREMENT", I) + (seed.Success ? " AUTO_INCREMENT = " + seed.Groups[1].Value : "");
                }));
                code = Regex.Replace(code, @"\bN?VARCHAR\s*\(\s*MAX\s*\)|\bN?TEXT\b", "LONGTEXT", I);
                code = Regex.Replace(code, @"\bVARBINARY\s*\(\s*MAX\s*\)|\bIMAGE\b", "LONGBLOB", I);
                code = Regex.Replace(code, @"\bUNIQUEIDENTIFIER\b", "CHAR(36)", I);
                code = Regex.Replace(code, @"\b(DATETIME2?|SMALLDATETIME)\b(?!\s*\()", "DATETIME(3)", I);
                code = Regex.Replace(code, @"\bTINYINT\b", "TINYINT UNSIGNED", I);
                code = Regex.Replace(code, @"\bXML\b", "LONGTEXT", I);
                code = Regex.Replace(code, @"\b(FLOAT|REAL)\b(?!\s*\()", m => m.Value.ToUpperInvariant() == "REAL" ? "FLOAT" : "DOUBLE", I);
            }
            // a + ', ' + b (a string literal among the operands)  ->  CONCAT(a, ', ', b), NULL if one is NULL.
            const string operand = @"(?<![@\w.])(?:\w+|\u0001\d+\u0002)(?:\.(?:\w+|\u0001\d+\u0002))*";
            code = Regex.Replace(code, operand + @"(?:\s*\+\s*" + operand + ")+", m => Regex.Matches(m.Value, "\u0001(\\d+)\u0002")
                .Any(l => Regex.IsMatch(kept[int.Parse(l.Groups[1].Value)], "^N?'")) ? "CONCAT(" + string.Join(", ", m.Value.Split('+').Select(o => o.Trim())) + ")" : m.Value);
            // SELECT TOP n ... -> SELECT ... LIMIT n (the statement's own TOP only).
            code = string.Join(";", code.Split(';').Select(s =>
            {
                var top = Regex.Match(s, @"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*\(?\s*(\d+)\s*\)?", I);
                return top.Success ? top.Groups[1].Value + s.Substring(top.Length) + " LIMIT " + top.Groups[2].Value : s;
            }));

            // Table names in any case, as SQL Server takes them: tblfirma -> tblFirma.
            code = Regex.Replace(code, @"\w+", m => tables.FirstOrDefault(t => t.Equals(m.Value, StringComparison.OrdinalIgnoreCase)) ?? m.Value);
            code = Regex.Replace(code, @";[\s;]*;", ";").Trim();
            code = Regex.Replace(code, @"^;\s*", "");
            if (scope) code = "DO LAST_INSERT_ID(0); " + code;
            return Restore(code, kept);
        }

        /// <summary>
        /// SQL Server's catalog views as MariaDB's information_schema answers them: the current database only;
        /// parameter names with their @; the types that CREATE TABLE rewrites read back as T-SQL's (LONGTEXT as
        /// varchar, length -1), defaults as SQL Server gives them (NOW() as (getdate()), none as NULL); primary
        /// keys, all named PRIMARY in MariaDB, as PK_&lt;table&gt;; the default of a column as the constraint
        /// df_&lt;table&gt;_&lt;column&gt;. Only the columns the jobs read.
        /// </summary>
        private static readonly Dictionary<string, string> Views = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["INFORMATION_SCHEMA.PARAMETERS"] = "SELECT SPECIFIC_NAME, ORDINAL_POSITION, PARAMETER_MODE, CONCAT('@', PARAMETER_NAME) AS PARAMETER_NAME, DATA_TYPE FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE()",
            ["INFORMATION_SCHEMA.TABLES"] = "SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = DATABASE()",
            ["INFORMATION_SCHEMA.COLUMNS"] = "SELECT TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION, IS_NULLABLE, NUMERIC_PRECISION, " +
                "CASE DATA_TYPE WHEN 'longtext' THEN 'varchar' WHEN 'longblob' THEN 'varbinary' ELSE DATA_TYPE END AS DATA_TYPE, " +
                "IF(DATA_TYPE IN ('longtext', 'longblob'), -1, CHARACTER_MAXIMUM_LENGTH) AS CHARACTER_MAXIMUM_LENGTH, " +
                "IF(COLUMN_DEFAULT LIKE 'current_timestamp%', '(getdate())', NULLIF(COLUMN_DEFAULT, 'NULL')) AS COLUMN_DEFAULT FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = DATABASE()",
            ["INFORMATION_SCHEMA.TABLE_CONSTRAINTS"] = "SELECT IF(CONSTRAINT_NAME = 'PRIMARY', CONCAT('PK_', TABLE_NAME), CONSTRAINT_NAME) AS CONSTRAINT_NAME, TABLE_SCHEMA, TABLE_NAME, CONSTRAINT_TYPE " +
                "FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE TABLE_SCHEMA = DATABASE()",
            ["INFORMATION_SCHEMA.KEY_COLUMN_USAGE"] = "SELECT IF(CONSTRAINT_NAME = 'PRIMARY', CONCAT('PK_', TABLE_NAME), CONSTRAINT_NAME) AS CONSTRAINT_NAME, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION " +
                "FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE TABLE_SCHEMA = DATABASE()",
            ["INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS"] = "SELECT CONSTRAINT_NAME, IF(UNIQUE_CONSTRAINT_NAME = 'PRIMARY', CONCAT('PK_', REFERENCED_TABLE_NAME), UNIQUE_CONSTRAINT_NAME) AS UNIQUE_CONSTRAINT_NAME " +
                "FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS WHERE CONSTRAINT_SCHEMA = DATABASE()",
            ["sys.columns"] = "SELECT COLUMN_NAME AS name, TABLE_NAME AS object_id, ORDINAL_POSITION AS column_id FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = DATABASE()",
            ["sys.default_constraints"] = "SELECT CONCAT('df_', TABLE_NAME, '_', COLUMN_NAME) AS name, TABLE_NAME AS parent_object_id, ORDINAL_POSITION AS parent_column_id " +
                "FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND IFNULL(COLUMN_DEFAULT, 'NULL') <> 'NULL'",
        };

        /// <summary>A procedure's name as MariaDB knows it: without brackets and without the schema dbo.</summary>
        public static string ProcedureName(string name)
        {
            string[] parts = name.Split('.').Select(p => p.Trim().Trim('[', ']')).ToArray();
            return parts[parts.Length - 1];
        }

        private static string Restore(string code, List<string> kept) =>
            Regex.Replace(code, "\u0001(\\d+)\u0002", m => kept[int.Parse(m.Groups[1].Value)]);
    }
}
