// Stand-in for SQL Server running on SQLite: T-SQL text split into tokens, the helpers that walk them
// (parenthesis matching, top-level search and split), and the parser that splits a batch into
// statements (on ';' or the keyword that starts the next one), IF/WHILE/BEGIN...END blocks, and the
// headers of stored procedures and scalar functions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess.SqlServer
{
    internal enum TokenKind { Word, QuotedName, Variable, Literal, Symbol }

    internal sealed class Token
    {
        public readonly TokenKind Kind;
        /// <summary>The text as handed to SQLite ([brackets] kept, N'' and 0x.. literals normalised).</summary>
        public readonly string Text;
        /// <summary>The identifier without brackets.</summary>
        public readonly string Name;

        public Token(TokenKind kind, string text, string name = null)
        {
            Kind = kind;
            Text = text;
            Name = name ?? text;
        }

        public bool IsName => Kind == TokenKind.Word || Kind == TokenKind.QuotedName;
        public bool Is(string keyword) => Kind == TokenKind.Word && string.Equals(Text, keyword, StringComparison.OrdinalIgnoreCase);
        public bool IsAny(params string[] keywords) => Kind == TokenKind.Word && keywords.Any(Is);
        public bool IsSym(string symbol) => Kind == TokenKind.Symbol && Text == symbol;
        public override string ToString() => Text;
    }

    internal static class TSql
    {
        private static readonly Regex Lexer = new Regex(
            @"\s+|--[^\n]*|/\*.*?(?:\*/|$)|[Nn]?(?<lit>'(?:[^']|'')*')|\[(?<name>[^\]]*)\]|""(?<name>[^""]*)""|(?<var>@[\w@#$]+)" +
            @"|(?<word>[\p{L}_#][\w@#$]*)|0[xX](?<hex>[0-9a-fA-F]*)|(?<lit>(?:\d+\.?\d*|\.\d+)(?:[eE][+-]?\d+)?)|(?<sym><=|>=|<>|!=|\|\||.)",
            RegexOptions.Singleline | RegexOptions.Compiled);

        public static List<Token> Tokenize(string sql)
        {
            var list = new List<Token>();
            foreach (Match m in Lexer.Matches(sql))
            {
                if (m.Groups["lit"].Success) list.Add(new Token(TokenKind.Literal, m.Groups["lit"].Value));
                else if (m.Groups["name"].Success) list.Add(new Token(TokenKind.QuotedName, "[" + m.Groups["name"].Value + "]", m.Groups["name"].Value));
                else if (m.Groups["var"].Success) list.Add(new Token(TokenKind.Variable, m.Value));
                else if (m.Groups["word"].Success) list.Add(new Token(TokenKind.Word, m.Value));
                else if (m.Groups["hex"].Success) list.Add(new Token(TokenKind.Literal, "x'" + (m.Groups["hex"].Length % 2 == 1 ? "0" : "") + m.Groups["hex"].Value + "'"));
                else if (m.Groups["sym"].Success) list.Add(new Token(TokenKind.Symbol, m.Value));
            }
            return list;
        }

        public static string Join(IEnumerable<Token> tokens) => string.Join(" ", tokens.Select(t => t.Text));
        public static List<Token> Range(List<Token> t, int from, int to) => t.GetRange(from, Math.Max(0, to - from));

        /// <summary>Index of the ')' that closes the '(' at <paramref name="open"/>.</summary>
        public static int Match(List<Token> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].IsSym("(")) depth++;
                else if (t[i].IsSym(")") && --depth == 0) return i;
            }
            throw new FormatException("Unbalanced parentheses in: " + Join(t));
        }

        /// <summary>First index in [from, to) holding one of the keywords outside parentheses, or -1.</summary>
        public static int FindTop(List<Token> t, int from, int to, params string[] keywords)
        {
            int depth = 0;
            for (int i = from; i < to; i++)
            {
                if (t[i].IsSym("(")) depth++;
                else if (t[i].IsSym(")")) depth--;
                else if (depth == 0 && t[i].IsAny(keywords)) return i;
            }
            return -1;
        }

        /// <summary>The tokens of [from, to) split on commas outside parentheses.</summary>
        public static List<List<Token>> Split(List<Token> t, int from, int to)
        {
            var items = new List<List<Token>>();
            int depth = 0, start = from;
            for (int i = from; i <= to; i++)
            {
                if (i == to || (depth == 0 && t[i].IsSym(",")))
                {
                    if (i > start) items.Add(Range(t, start, i));
                    start = i + 1;
                }
                else if (t[i].IsSym("(")) depth++;
                else if (t[i].IsSym(")")) depth--;
            }
            return items;
        }

        /// <summary>
        /// SQL Server binds a schema-qualified column, schema.T.col, only to a table T without an alias;
        /// SQLite also to a table aliased T. Such an alias is renamed, with the alias.col references
        /// within the parentheses around its FROM or JOIN.
        /// </summary>
        public static List<Token> RenameAliasesOfQualifiedNames(List<Token> t)
        {
            HashSet<string> qualified = null;
            for (int i = 0; i + 4 < t.Count; i++)
                if (t[i].IsName && t[i + 1].IsSym(".") && t[i + 2].IsName && t[i + 3].IsSym(".") && t[i + 4].IsName && (i == 0 || !t[i - 1].IsSym(".")))
                    (qualified ??= new HashSet<string>(StringComparer.OrdinalIgnoreCase)).Add(t[i + 2].Name);
            if (qualified == null) return t;
            t = new List<Token>(t);
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].IsAny("FROM", "JOIN")) continue;
                int a = SkipName(t, i + 1);
                if (a < t.Count && t[a].Is("AS")) a++;
                if (a >= t.Count || a == i + 1 || !t[a].IsName || !qualified.Contains(t[a].Name)) continue;
                int open = i, depth = 0;
                while (--open >= 0 && !(t[open].IsSym("(") && depth-- == 0)) if (t[open].IsSym(")")) depth++;
                var alias = t[a].Name;
                var renamed = new Token(TokenKind.QuotedName, "[__ss_" + alias + "]", "__ss_" + alias);
                for (int j = open + 1, end = open < 0 ? t.Count : Match(t, open); j < end; j++)
                    if (j == a || (t[j].IsName && t[j].Name.Equals(alias, StringComparison.OrdinalIgnoreCase) && j + 1 < end && t[j + 1].IsSym(".") && (j == 0 || !t[j - 1].IsSym("."))))
                        t[j] = renamed;
            }
            return t;
        }

        /// <summary>Index after a (possibly schema-qualified) name such as [dbo].[T], dbo.T, T or @t.</summary>
        public static int SkipName(List<Token> t, int p)
        {
            if (p < t.Count && t[p].Kind == TokenKind.Variable) return p + 1;
            while (p < t.Count && t[p].IsName)
            {
                p++;
                if (p + 1 < t.Count && t[p].IsSym(".") && t[p + 1].IsName) p++;
                else break;
            }
            return p;
        }

        /// <summary>Reads a T-SQL type such as int, varchar(50), decimal(18, 2) or nvarchar(max), lower case.</summary>
        public static string ReadType(List<Token> t, ref int p)
        {
            var type = t[p++].Name.ToLowerInvariant();
            if (p < t.Count && t[p].IsSym("("))
            {
                int end = Match(t, p);
                type += "(" + string.Join(",", Range(t, p + 1, end).Where(x => !x.IsSym(",")).Select(x => x.Text.ToLowerInvariant())) + ")";
                p = end + 1;
            }
            return type;
        }

        public static string BaseType(string type) => type.Split('(')[0].Trim().ToLowerInvariant();
    }

    /// <summary>
    /// A BEGIN...END block (Body), IF cond Then [ELSE Else] or WHILE cond Then (Loop), or any other
    /// statement (Tokens; its first token says what it is).
    /// </summary>
    internal sealed class Stmt
    {
        public List<Stmt> Body;
        public List<Token> Cond, Tokens;
        public Stmt Then, Else;
        public bool Loop;
    }

    internal sealed class RoutineParam
    {
        public string Name, Type;
        public List<Token> Default;
    }

    /// <summary>A stored procedure or scalar function of the schema, parsed from its CREATE text.</summary>
    internal sealed class Routine
    {
        public string Name, Returns;
        public readonly List<RoutineParam> Params = new List<RoutineParam>();
        public List<Stmt> Body;
    }

    internal static class TSqlParser
    {
        private static readonly HashSet<string> StatementStarts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "MERGE", "SET", "DECLARE", "IF", "WHILE", "BEGIN", "END", "ELSE",
            "RETURN", "EXEC", "EXECUTE", "PRINT", "COMMIT", "ROLLBACK", "RAISERROR", "THROW", "TRUNCATE", "CREATE", "DROP",
        };

        public static List<Stmt> ParseBatch(List<Token> t)
        {
            var list = new List<Stmt>();
            int p = 0;
            for (Stmt s; (s = Parse(t, ref p)) != null;) list.Add(s);
            if (p < t.Count) throw new FormatException("Unexpected '" + t[p] + "' in: " + TSql.Join(t));
            return list;
        }

        private static Stmt Parse(List<Token> t, ref int p)
        {
            while (p < t.Count && t[p].IsSym(";")) p++;
            if (p >= t.Count || t[p].Is("END") || t[p].Is("ELSE")) return null;
            var first = t[p];
            if (first.Is("BEGIN") && !(p + 1 < t.Count && t[p + 1].IsAny("TRAN", "TRANSACTION")))
            {
                var block = new Stmt { Body = new List<Stmt>() };
                p++;
                for (Stmt s; (s = Parse(t, ref p)) != null;) block.Body.Add(s);
                if (p >= t.Count || !t[p].Is("END")) throw new FormatException("BEGIN without END in: " + TSql.Join(t));
                p++;
                return block;
            }
            if (first.Is("IF") || first.Is("WHILE"))
            {
                p++;
                var s = new Stmt { Loop = first.Is("WHILE"), Cond = Read(t, ref p, "IF") };
                s.Then = Parse(t, ref p);
                int q = p;
                while (q < t.Count && t[q].IsSym(";")) q++;
                if (!s.Loop && q < t.Count && t[q].Is("ELSE"))
                {
                    p = q + 1;
                    s.Else = Parse(t, ref p);
                }
                return s;
            }
            return new Stmt { Tokens = Read(t, ref p, first.Text.ToUpperInvariant()) };
        }

        /// <summary>
        /// Reads one statement (or, for kind IF, a condition) up to ';' or the keyword that starts the
        /// next statement, outside parentheses and CASE. Keywords that continue the current statement
        /// (INSERT ... SELECT, UPDATE ... SET, UNION SELECT, anything inside MERGE) do not end it.
        /// </summary>
        private static List<Token> Read(List<Token> t, ref int p, string kind)
        {
            int start = p, depth = 0, cases = 0;
            bool seenSet = false, seenRows = false;
            if (kind != "IF") p++;
            for (; p < t.Count; p++)
            {
                var k = t[p];
                if (k.IsSym("(")) depth++;
                else if (k.IsSym(")")) depth--;
                if (depth != 0 || k.IsSym("(") || k.IsSym(")")) continue;
                if (k.IsSym(";")) break;
                if (k.Is("CASE")) { cases++; continue; }
                if (k.Is("END") && cases > 0) { cases--; continue; }
                if (k.Is("VALUES")) seenRows = true;
                if (k.Kind != TokenKind.Word || !StatementStarts.Contains(k.Text) || kind == "MERGE") continue;
                if (k.Is("ELSE") && cases > 0) continue;
                var prev = t[p - 1];
                if (k.Is("SELECT") && (prev.IsAny("UNION", "ALL", "EXCEPT", "INTERSECT") || ((kind == "INSERT" || kind == "WITH") && !seenRows)))
                {
                    seenRows = true;
                    continue;
                }
                if (k.Is("SET") && kind == "UPDATE" && !seenSet)
                {
                    seenSet = true;
                    continue;
                }
                if (kind == "WITH" && k.IsAny("INSERT", "UPDATE", "DELETE") && !seenRows)
                {
                    kind = k.Text.ToUpperInvariant();
                    continue;
                }
                break;
            }
            return TSql.Range(t, start, p);
        }

        /// <summary>Parses CREATE [OR ALTER] PROCEDURE|FUNCTION name [(]params[)] [RETURNS type] [WITH ...] AS body.</summary>
        public static Routine ParseRoutine(List<Token> t)
        {
            int p = 1;
            if (t[p].Is("OR")) p += 2;
            p = TSql.SkipName(t, p + 1);
            var r = new Routine { Name = t[p - 1].Name };
            bool paren = t[p].IsSym("(");
            if (paren) p++;
            while (p < t.Count && !t[p].IsAny("AS", "RETURNS", "WITH") && !t[p].IsSym(")"))
            {
                if (t[p].IsSym(",")) { p++; continue; }
                var param = new RoutineParam { Name = t[p++].Text };
                if (t[p].Is("AS")) p++;
                param.Type = TSql.ReadType(t, ref p);
                if (t[p].Is("VARYING")) p++;
                if (t[p].IsSym("="))
                {
                    int from = ++p;
                    while (p < t.Count && !t[p].IsSym(",") && !t[p].IsSym(")") && !t[p].IsAny("OUTPUT", "OUT", "READONLY", "AS", "WITH")) p++;
                    param.Default = TSql.Range(t, from, p);
                }
                while (p < t.Count && t[p].IsAny("OUTPUT", "OUT", "READONLY")) p++;
                r.Params.Add(param);
            }
            if (paren) p++;
            if (t[p].Is("RETURNS"))
            {
                p++;
                r.Returns = TSql.ReadType(t, ref p);
            }
            while (!t[p].Is("AS")) p++;
            r.Body = ParseBatch(TSql.Range(t, p + 1, t.Count));
            return r;
        }
    }
}
