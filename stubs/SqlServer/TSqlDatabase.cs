// Stand-in for SQL Server, which can't be had here: runs the project's T-SQL on a SQLite database
// file (Mono.Data.Sqlite), rewriting only what SQLite lacks among the forms the project sends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServer
{
    /// <summary>
    /// The rows of one result, with values typed as SQL Server returns them (int, not long).
    /// </summary>
    public class TSqlResult
    {
        public List<string> Columns = new List<string>();
        public List<object[]> Rows = new List<object[]>();
        public int RecordsAffected = -1;
    }

    public class TSqlDatabase : IDisposable
    {
        private readonly SqliteConnection cn;

        const RegexOptions IC = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        static readonly Regex rxLiteral = new Regex("'(?:[^']|'')*'");
        /// <summary>
        /// Only a DECLARE whose SET gives a quoted string is taken, and the variable keeps that
        /// text as a string whatever type it is declared with; SQL Server accepts any expression
        /// there and converts the value to the declared type.
        /// </summary>
        static readonly Regex rxDeclare = new Regex(@"^\s*DECLARE\s+(@\w+)\s+\w+(?:\s*\(\s*\w+\s*\))?\s+SET\s+\1\s*=\s*'((?:[^']|'')*)'", IC);
        static readonly Regex rxIfExists = new Regex(@"^\s*IF\s+(NOT\s+)?EXISTS\s*\(", IC);
        static readonly Regex rxTableCheck = new Regex(@"SELECT\s+TOP\s+1\s+id\s+FROM\s+sysobjects\s+WHERE\s+id\s*=\s*object_id\s*\(\s*N'\[dbo\]\.\[(\w+)\]'\s*\)\s+AND\s+OBJECTPROPERTY\s*\(\s*id\s*,\s*N'IsUserTable'\s*\)\s*=\s*1", IC);
        static readonly Regex rxTop = new Regex(@"^\s*SELECT\s+TOP\s+(\d+)\s+", IC);

        public TSqlDatabase(string sPath)
        {
            cn = new SqliteConnection("Data Source=" + sPath);
            cn.Open();
        }

        /// <summary>
        /// Runs a SQLite script as it is, such as a schema file.
        /// </summary>
        public void RunScript(string sScript)
        {
            using (SqliteCommand cmd = new SqliteCommand(sScript, cn))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs one T-SQL batch: DECLARE/SET variables, then a statement or an IF [NOT] EXISTS ... ELSE ...
        /// </summary>
        public TSqlResult Execute(string sSql, IDictionary<string, object> parameters = null)
        {
            Dictionary<string, object> vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (parameters != null)
            {
                foreach (KeyValuePair<string, object> kvp in parameters)
                    vars[kvp.Key] = kvp.Value;
            }
            Match m;
            while ((m = rxDeclare.Match(sSql)).Success)
            {
                vars[m.Groups[1].Value] = m.Groups[2].Value.Replace("''", "'");
                sSql = sSql.Substring(m.Length);
            }
            return Run(sSql, vars);
        }

        private TSqlResult Run(string sSql, Dictionary<string, object> vars)
        {
            Match m = rxIfExists.Match(sSql);
            if (!m.Success)
                return Query(Rewrite(sSql), vars);

            int iClose = FindTopLevel(sSql, m.Length, ")");
            string sCheck = "SELECT EXISTS (" + Rewrite(sSql.Substring(m.Length, iClose - m.Length)) + ")";
            bool bExists = Convert.ToInt64(Query(sCheck, vars).Rows[0][0]) != 0;
            string sRest = sSql.Substring(iClose + 1);
            int iElse = FindTopLevel(sRest, 0, "ELSE");
            // Everything after the condition up to a top-level ELSE is run as the THEN branch,
            // where SQL Server ties only the next statement or BEGIN...END block to the IF.
            string sThen = iElse < 0 ? sRest : sRest.Substring(0, iElse);
            string sElse = iElse < 0 ? "" : sRest.Substring(iElse + 4);
            string sChosen = bExists != (m.Groups[1].Success) ? sThen : sElse;
            return sChosen.Trim() == "" ? new TSqlResult() : Run(sChosen, vars);
        }

        /// <summary>
        /// The position of a closing parenthesis or a keyword that stands outside string literals
        /// and parentheses, or -1.
        /// </summary>
        private static int FindTopLevel(string s, int iStart, string sWhat)
        {
            int iDepth = 0;
            bool bInString = false;
            for (int i = iStart; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\'')
                    bInString = !bInString;
                if (bInString)
                    continue;
                if (sWhat == ")" && c == ')' && iDepth == 0)
                    return i;
                if (c == '(')
                    iDepth++;
                else if (c == ')')
                    iDepth--;
                else if (iDepth == 0 && sWhat != ")" && string.Compare(s, i, sWhat, 0, sWhat.Length, StringComparison.OrdinalIgnoreCase) == 0
                    && (i == 0 || !char.IsLetterOrDigit(s[i - 1])) && (i + sWhat.Length == s.Length || !char.IsLetterOrDigit(s[i + sWhat.Length])))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Rewrites the T-SQL forms that SQLite lacks: the sysobjects table check, TOP n, ISNULL,
        /// GETDATE(), INT IDENTITY and N'...' literals. String literals are left as they are.
        /// </summary>
        public static string Rewrite(string sSql)
        {
            sSql = rxTableCheck.Replace(sSql, "SELECT name FROM sqlite_master WHERE type = 'table' AND name = '$1' COLLATE NOCASE");
            string sLimit = "";
            Match mTop = rxTop.Match(sSql);
            if (mTop.Success)
            {
                // Only a TOP at the very start of the statement becomes a LIMIT added at the end;
                // SQL Server also takes TOP inside subqueries and in the form TOP (n), which pass
                // through here unchanged.
                sLimit = " LIMIT " + mTop.Groups[1].Value;
                sSql = "SELECT " + sSql.Substring(mTop.Length);
            }
            StringBuilder sb = new StringBuilder();
            int iPos = 0;
            foreach (Match lit in rxLiteral.Matches(sSql))
            {
                string sCode = RewriteCode(sSql.Substring(iPos, lit.Index - iPos));
                if (Regex.IsMatch(sCode, @"(^|\W)N$"))
                    sCode = sCode.Substring(0, sCode.Length - 1);
                sb.Append(sCode).Append(lit.Value);
                iPos = lit.Index + lit.Length;
            }
            sb.Append(RewriteCode(sSql.Substring(iPos)));
            return sb.ToString().TrimEnd() + sLimit;
        }

        private static string RewriteCode(string s)
        {
            s = Regex.Replace(s, @"\bISNULL\s*\(", "IFNULL(", IC);
            s = Regex.Replace(s, @"\bGETDATE\s*\(\s*\)", "datetime('now', 'localtime')", IC);
            return Regex.Replace(s, @"\bINT\s+IDENTITY\b", "INTEGER PRIMARY KEY AUTOINCREMENT", IC);
        }

        private TSqlResult Query(string sSql, Dictionary<string, object> vars)
        {
            TSqlResult result = new TSqlResult();
            using (SqliteCommand cmd = new SqliteCommand(sSql, cn))
            {
                foreach (KeyValuePair<string, object> kvp in vars)
                {
                    if (Regex.IsMatch(sSql, Regex.Escape(kvp.Key) + @"\b", RegexOptions.IgnoreCase))
                        cmd.Parameters.AddWithValue(kvp.Key, kvp.Value ?? DBNull.Value);
                }
                using (SqliteDataReader rdr = cmd.ExecuteReader())
                {
                    for (int i = 0; i < rdr.FieldCount; i++)
                        result.Columns.Add(rdr.GetName(i));
                    while (rdr.Read())
                    {
                        object[] row = new object[rdr.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = ReadValue(rdr, i);
                        result.Rows.Add(row);
                    }
                    rdr.Close();
                    result.RecordsAffected = rdr.RecordsAffected;
                }
            }
            return result;
        }

        /// <summary>
        /// SQLite gives whole numbers as long and keeps dates as text: give int and DateTime, as
        /// SQL Server's int and datetime columns do.
        /// </summary>
        private static object ReadValue(SqliteDataReader rdr, int i)
        {
            if (rdr.IsDBNull(i))
                return DBNull.Value;
            if (rdr.GetDataTypeName(i).StartsWith("DATETIME", StringComparison.OrdinalIgnoreCase))
                return DateTime.Parse(rdr.GetString(i), CultureInfo.InvariantCulture);
            object value = rdr.GetValue(i);
            // Any whole number that fits in int comes back as int, even from a column that SQL
            // Server would type as bigint and return as long.
            if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
                return (int)(long)value;
            return value;
        }

        public void Dispose()
        {
            cn.Dispose();
        }
    }
}
