// Part of the SQL Server stand-in (see TdsServer.cs): turns the T-SQL that the project's jobs send into
// MariaDB's dialect. MariaDB's sql_mode MSSQL already takes [bracketed] and "quoted" names and N'...'
// literals; NO_BACKSLASH_ESCAPES keeps a backslash in a literal as it is, as on SQL Server. Only what the
// jobs use is rewritten; string literals, bracketed names and comments are never touched.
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
        /// from batch to batch; schemaOnly tells that this batch asks for column metadata only.
        /// </summary>
        public static string Rewrite(string sql, ref bool fmtOnly, out bool schemaOnly)
        {
            var kept = new List<string>();
            string code = Regex.Replace(sql, @"N?'(?:[^']|'')*'|\[[^\]]*\]|""[^""]*""|--[^\n]*|/\*.*?\*/", m =>
            {
                if (m.Value.StartsWith("--") || m.Value.StartsWith("/*")) return " ";
                kept.Add(m.Value);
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
            // SCOPE_IDENTITY() is the identity inserted by this batch, NULL when it inserted none: the batch
            // starts from LAST_INSERT_ID 0.
            bool scope = false;
            code = Regex.Replace(code, @"\bSCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY\b", m => { scope = true; return "CAST(NULLIF(LAST_INSERT_ID(), 0) AS DECIMAL(38))"; }, I);
            code = Regex.Replace(code, @"\bDECLARE\s+(@\w+)\s+(?:AS\s+)?\w+(?:\s*\([^)]*\))?", "SET $1 = NULL", I);
            // EXEC [@status =] name args  ->  CALL name(args); the status is @return_status (TdsSession.CallProcedure).
            code = Regex.Replace(code, @"\bEXEC(?:UTE)?\s+(?:(@\w+)\s*=\s*)?((?:\w+|\u0001\d+\u0002)(?:\.(?:\w+|\u0001\d+\u0002))*)([^;]*)", m =>
                "SET @return_status = 0; CALL `" + ProcedureName(Restore(m.Groups[2].Value, kept)) + "`(" + m.Groups[3].Value.Trim() + ")" +
                (m.Groups[1].Success ? "; SET " + m.Groups[1].Value + " = @return_status" : ""), I);
            // SQL Server's INFORMATION_SCHEMA shows the current database only, parameter names with their @.
            code = Regex.Replace(code, @"\bINFORMATION_SCHEMA\.PARAMETERS\b", "(SELECT SPECIFIC_NAME, ORDINAL_POSITION, PARAMETER_MODE, " +
                "CONCAT('@', PARAMETER_NAME) AS PARAMETER_NAME, DATA_TYPE FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE()) AS PARAMETERS", I);
            code = Regex.Replace(code, @"\bINFORMATION_SCHEMA\.(TABLES|COLUMNS)\b", "(SELECT * FROM INFORMATION_SCHEMA.$1 WHERE TABLE_SCHEMA = DATABASE()) AS $1", I);
            if (Regex.IsMatch(code, @"\b(CREATE|ALTER)\s+TABLE\b", I))
            {
                code = Regex.Replace(code, @"\bIDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "AUTO_INCREMENT", I);
                code = Regex.Replace(code, @"\bN?VARCHAR\s*\(\s*MAX\s*\)|\bN?TEXT\b", "LONGTEXT", I);
                code = Regex.Replace(code, @"\bVARBINARY\s*\(\s*MAX\s*\)|\bIMAGE\b", "LONGBLOB", I);
                code = Regex.Replace(code, @"\bUNIQUEIDENTIFIER\b", "CHAR(36)", I);
                code = Regex.Replace(code, @"\b(DATETIME2?|SMALLDATETIME)\b(?!\s*\()", "DATETIME(3)", I);
                code = Regex.Replace(code, @"\bTINYINT\b", "TINYINT UNSIGNED", I);
                code = Regex.Replace(code, @"\bXML\b", "LONGTEXT", I);
                code = Regex.Replace(code, @"\b(FLOAT|REAL)\b(?!\s*\()", m => m.Value.ToUpperInvariant() == "REAL" ? "FLOAT" : "DOUBLE", I);
            }
            // SELECT TOP n ... -> SELECT ... LIMIT n (the statement's own TOP only).
            code = string.Join(";", code.Split(';').Select(s =>
            {
                var top = Regex.Match(s, @"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*\(?\s*(\d+)\s*\)?", I);
                return top.Success ? top.Groups[1].Value + s.Substring(top.Length) + " LIMIT " + top.Groups[2].Value : s;
            }));

            code = Regex.Replace(code, @";[\s;]*;", ";").Trim();
            code = Regex.Replace(code, @"^;\s*", "");
            if (scope) code = "DO LAST_INSERT_ID(0); " + code;
            return Restore(code, kept);
        }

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
