// Stand-in for SQL Server running on SQLite: the T-SQL interpreter. Control flow, variables, table
// variables, OUTPUT, MERGE, AFTER triggers, stored procedures and scalar functions are run here; every plain statement
// is rewritten into SQLite syntax (Rw) and run with the T-SQL variables bound as parameters.
using System;
using System.Globalization;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;

namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess.SqlServer
{
    public sealed partial class SqlServerConnection
    {
        private static readonly ConcurrentDictionary<string, (Routine, bool)> Batches = new ConcurrentDictionary<string, (Routine, bool)>();
        private static readonly string[] WriteWords = { "INSERT", "UPDATE", "DELETE", "MERGE", "EXEC", "EXECUTE", "CREATE", "DROP", "TRUNCATE" };
        private static readonly string[] Hints = { "NOLOCK", "READUNCOMMITTED", "READCOMMITTED", "ROWLOCK", "PAGLOCK", "TABLOCK", "TABLOCKX", "UPDLOCK", "XLOCK", "HOLDLOCK", "READPAST", "NOWAIT", "SERIALIZABLE", "INDEX" };
        private static readonly string[] TextFunctions = { "REPLICATE", "LEFT", "RIGHT", "SUBSTRING", "LTRIM", "RTRIM", "UPPER", "LOWER", "REPLACE", "CHAR", "NCHAR", "SPACE", "STR", "CONCAT", "CAST TEXT" };
        private static readonly string[] ChainEnds = { "AND", "OR", "NOT", "WHEN", "THEN", "ELSE", "END", "AS", "FROM", "WHERE", "ON", "IS", "LIKE", "IN", "SELECT", "SET", "RETURN", "BETWEEN" };
        private static readonly Token Comma = new Token(TokenKind.Symbol, ",");
        private readonly Dictionary<string, Routine> _routines = new Dictionary<string, Routine>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _functions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<(string Name, string Type)>> _columns = new Dictionary<string, List<(string, string)>>(StringComparer.OrdinalIgnoreCase);
        private int _tempCount;
        private bool _inTrigger;

        /// <summary>The variables, table variables and results of one batch, procedure or function call.</summary>
        private sealed class Scope
        {
            public readonly Dictionary<string, object> Vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { ["@@ROWCOUNT"] = 0L };
            public readonly Dictionary<string, string> Types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public readonly Dictionary<string, string> Tables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public readonly List<string> Temps = new List<string>();
            public List<ResultSet> Results = new List<ResultSet>();
            public bool Returned;
            public object ReturnValue;
            public int Affected;
        }

        // ---- batches, procedures, functions --------------------------------------------------------

        /// <summary>Runs a batch or stored procedure; returns the rows affected and copies output parameters back.</summary>
        private int Execute(string text, CommandType type, IEnumerable<DbParameter> parameters, List<ResultSet> results = null)
        {
            var runner = Runner;
            if (runner != this) return runner.Execute(text, type, parameters, results);
            var ps = (parameters ?? Enumerable.Empty<DbParameter>()).Where(p => p != null).ToList();
            var args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (var p in ps.Where(p => p.Direction != ParameterDirection.ReturnValue)) args[VariableName(p.ParameterName)] = ToSqlite(p.Value);
            results = results ?? new List<ResultSet>();
            var batch = type == CommandType.StoredProcedure ? (GetRoutine(TSql.Tokenize(text).Last(x => x.IsName).Name), true) : Parse(text);
            // A batch whose tokens include any write keyword runs inside one transaction here, and
            // the whole batch is rolled back if any statement fails. SQL Server without an
            // explicit transaction commits each statement by itself, so earlier changes would
            // stay.
            bool own = _depth == 0 && batch.Item2;
            Scope sc;
            if (own) BeginTransaction();
            try
            {
                sc = Invoke(batch.Item1, args, new List<object>(), results);
                if (own) Commit();
            }
            catch
            {
                if (own) Rollback();
                throw;
            }
            foreach (var p in ps)
            {
                if (p.Direction == ParameterDirection.ReturnValue) p.Value = FromSqlite(sc.ReturnValue ?? 0, typeof(int));
                else if (p.Direction != ParameterDirection.Input && sc.Vars.TryGetValue(VariableName(p.ParameterName), out var v)) p.Value = FromSqlite(v, ClrType(p.DbType));
            }
            return sc.Affected;
        }

        /// <summary>A text batch as a routine without declared parameters, and whether it writes.</summary>
        private static (Routine, bool) Parse(string text)
        {
            if (Batches.TryGetValue(text, out var batch)) return batch;
            var t = TSql.Tokenize(text);
            batch = (new Routine { Body = TSqlParser.ParseBatch(t) }, t.Any(k => k.IsAny(WriteWords)));
            if (Batches.Count > 4096) Batches.Clear();
            return Batches[text] = batch;
        }

        /// <summary>Records a CREATE PROCEDURE/FUNCTION/VIEW/TRIGGER of the schema in the catalog table of the file.</summary>
        private void Define(List<Token> t, int k, string text)
        {
            var kind = t[k].IsAny("PROC", "PROCEDURE") ? "P" : t[k].Is("FUNCTION") ? "FN" : t[k].Is("VIEW") ? "V" : "TR";
            int p = TSql.SkipName(t, k + 1);
            string name = t[p - 1].Name, parent = null;
            if (kind == "TR") parent = t[TSql.SkipName(t, TSql.FindTop(t, p, t.Count, "ON") + 1) - 1].Name;
            Exec($"INSERT OR REPLACE INTO dbo.__ss_catalog VALUES ({Quote(name)}, '{kind}', {(parent == null ? "NULL" : Quote(parent))}, {Quote(text.Trim())})");
            _routines.Remove(name);
            if (kind == "V") Exec($"CREATE VIEW dbo.[{name}] AS " + Rw(TSql.Range(t, TSql.FindTop(t, p, t.Count, "AS") + 1, t.Count), new Scope()));
            if (kind == "FN") Load(t);
        }

        /// <summary>Makes a catalog function callable from SQLite statements.</summary>
        private void Load(List<Token> t)
        {
            var name = t[TSql.SkipName(t, (t[1].Is("OR") ? 3 : 1) + 1) - 1].Name;
            _functions.Add(name);
            _db.CreateFunction<object>(name, args => CallFunction(name, args), false);
        }

        private Routine GetRoutine(string name)
        {
            if (_routines.TryGetValue(name, out var r)) return r;
            var text = Query("SELECT definition FROM dbo.__ss_catalog WHERE kind IN ('P', 'FN') AND name = " + Quote(name), new Scope()).Rows.FirstOrDefault()?[0] as string;
            if (text == null) throw new InvalidOperationException($"Could not find stored procedure '{name}'.");
            return _routines[name] = TSqlParser.ParseRoutine(TSql.Tokenize(text));
        }

        /// <summary>
        /// Runs a routine's body in a new scope with its parameters bound (declared defaults for missing
        /// ones); a text batch (no declared parameters) gets all the caller's parameters.
        /// </summary>
        private Scope Invoke(Routine r, IDictionary<string, object> named, List<object> positional, List<ResultSet> results)
        {
            var sc = new Scope { Results = results };
            foreach (var a in r.Name == null ? named : new Dictionary<string, object>())
            {
                sc.Vars[a.Key] = a.Value;
                if (a.Value is string) sc.Types[a.Key] = "nvarchar";
            }
            for (int i = 0; i < r.Params.Count; i++)
            {
                var p = r.Params[i];
                var v = i < positional.Count ? positional[i] : named.TryGetValue(p.Name, out var n) ? n : p.Default != null ? Eval(p.Default, sc) : DBNull.Value;
                sc.Types[p.Name] = p.Type;
                sc.Vars[p.Name] = Coerce(v, p.Type);
            }
            try { Run(r.Body, sc); }
            finally { DropTemps(sc); }
            return sc;
        }

        private object CallFunction(string name, object[] args)
        {
            var r = GetRoutine(name);
            var sc = Invoke(r, new Dictionary<string, object>(), args.ToList(), new List<ResultSet>());
            var v = r.Returns == null ? sc.ReturnValue : Coerce(sc.ReturnValue, r.Returns);
            return v is DBNull ? null : v;
        }

        /// <summary>EXEC [@ret =] name [@param =] value [OUTPUT], ...</summary>
        private void Call(List<Token> t, Scope sc)
        {
            string ret = t[1].Kind == TokenKind.Variable && t[2].IsSym("=") ? t[1].Text : null;
            int p = TSql.SkipName(t, ret == null ? 1 : 3);
            var r = GetRoutine(t[p - 1].Name);
            var named = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            var outputs = new List<KeyValuePair<string, string>>();
            var args = TSql.Split(t, p, t.Count);
            for (int i = 0; i < args.Count; i++)
            {
                var a = args[i];
                bool output = a[a.Count - 1].IsAny("OUTPUT", "OUT");
                if (output) a = TSql.Range(a, 0, a.Count - 1);
                bool isNamed = a.Count > 2 && a[0].Kind == TokenKind.Variable && a[1].IsSym("=");
                var param = isNamed ? a[0].Text : r.Params[i].Name;
                var expr = isNamed ? TSql.Range(a, 2, a.Count) : a;
                named[param] = Eval(expr, sc);
                if (output) outputs.Add(new KeyValuePair<string, string>(param, expr[0].Text));
            }
            var inner = Invoke(r, named, new List<object>(), sc.Results);
            foreach (var o in outputs) Assign(sc, o.Value, inner.Vars[o.Key]);
            if (ret != null) Assign(sc, ret, inner.ReturnValue ?? 0L);
            sc.Affected += inner.Affected;
        }

        // ---- statements ------------------------------------------------------------------------------

        private void Run(IEnumerable<Stmt> body, Scope sc)
        {
            foreach (var s in body)
            {
                if (sc.Returned) return;
                if (s.Body != null) Run(s.Body, sc);
                else if (s.Tokens != null) Statement(s.Tokens, sc);
                else if (s.Loop) while (!sc.Returned && Condition(s.Cond, sc)) Run(new[] { s.Then }, sc);
                else if ((Condition(s.Cond, sc) ? s.Then : s.Else) is Stmt next) Run(new[] { next }, sc);
            }
        }

        private void Statement(List<Token> t, Scope sc)
        {
            switch (t[0].Text.ToUpperInvariant())
            {
                case "DECLARE": Declare(t, sc); return;
                case "SET":
                    if (t.Count > 2 && t[1].Kind == TokenKind.Variable && t[2].IsSym("=")) Assign(sc, t[1].Text, Eval(TSql.Range(t, 3, t.Count), sc));
                    return;
                case "RETURN":
                    sc.Returned = true;
                    if (t.Count > 1) sc.ReturnValue = Eval(TSql.Range(t, 1, t.Count), sc);
                    return;
                case "BEGIN": BeginTransaction(); return;
                case "COMMIT": Commit(); return;
                case "ROLLBACK": Rollback(); return;
                // PRINT output is dropped, whereas SQL Server returns it to the client as an
                // informational message.
                case "PRINT": return;
                // RAISERROR and THROW always throw InvalidOperationException carrying only the
                // evaluated message. SQL Server raises SqlException instead, treats RAISERROR of
                // severity 10 or less as a message only, and fills RAISERROR's %s and %d
                // placeholders from its extra arguments.
                case "RAISERROR":
                case "THROW":
                    var args = t[1].IsSym("(") ? TSql.Split(t, 2, TSql.Match(t, 1)) : TSql.Split(t, 1, t.Count);
                    throw new InvalidOperationException(Convert.ToString(Eval(args[t[0].Is("THROW") ? 1 : 0], sc), Inv));
                case "EXEC":
                case "EXECUTE": Call(t, sc); return;
                case "CREATE": Create(t); return;
                case "MERGE": Merge(t, sc); return;
                case "TRUNCATE": Dml(TSql.Tokenize("DELETE FROM").Concat(TSql.Range(t, 2, t.Count)).ToList(), sc); return;
                case "INSERT":
                case "UPDATE":
                case "DELETE": Dml(t, sc); return;
                case "SELECT":
                    int q = t[1].Is("TOP") ? (t[2].IsSym("(") ? TSql.Match(t, 2) + 1 : 3) : 1;
                    if (q + 1 < t.Count && t[q].Kind == TokenKind.Variable && t[q + 1].IsSym("="))
                    {
                        SelectAssign(t, q, sc);
                        return;
                    }
                    break;
            }
            var rs = Query(Rw(t, sc), sc);
            if (rs.Names.Length == 0) return;
            sc.Results.Add(rs);
            sc.Vars["@@ROWCOUNT"] = (long)rs.Rows.Count;
        }

        private void Declare(List<Token> t, Scope sc)
        {
            foreach (var d in TSql.Split(t, 1, t.Count))
            {
                var name = d[0].Text;
                int p = d[1].Is("AS") ? 2 : 1;
                if (d[p].Is("TABLE"))
                {
                    var temp = "__tv" + ++_tempCount;
                    // The table variable is a temp table here, so a ROLLBACK also undoes its rows.
                    // A SQL Server table variable keeps its rows through a rollback.
                    Exec($"CREATE TEMP TABLE {temp} {TableBody(d, p + 1, out _, out _)}");
                    sc.Tables[name] = temp;
                    sc.Temps.Add("temp." + temp);
                    continue;
                }
                sc.Types[name] = TSql.ReadType(d, ref p);
                sc.Vars[name] = DBNull.Value;
                if (p < d.Count && d[p].IsSym("=")) Assign(sc, name, Eval(TSql.Range(d, p + 1, d.Count), sc));
            }
        }

        private static void Assign(Scope sc, string name, object value)
        {
            if (!sc.Vars.ContainsKey(name)) throw new InvalidOperationException($"Must declare the scalar variable \"{name}\".");
            sc.Vars[name] = sc.Types.TryGetValue(name, out var type) ? Coerce(value, type) : value;
        }

        /// <summary>SELECT @a = expr, @b = expr [FROM ...]: the last row's values are assigned.</summary>
        private void SelectAssign(List<Token> t, int first, Scope sc)
        {
            int from = TSql.FindTop(t, first, t.Count, "FROM", "WHERE", "GROUP", "ORDER", "OPTION");
            if (from < 0) from = t.Count;
            var items = TSql.Split(t, first, from);
            var select = TSql.Range(t, 0, first);
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) select.Add(Comma);
                select.AddRange(TSql.Range(items[i], 2, items[i].Count));
            }
            select.AddRange(TSql.Range(t, from, t.Count));
            var rs = Query(Rw(select, sc), sc);
            if (rs.Rows.Count > 0)
                for (int i = 0; i < items.Count; i++) Assign(sc, items[i][0].Text, ToSqlite(rs.Rows[rs.Rows.Count - 1][i]));
            sc.Vars["@@ROWCOUNT"] = (long)rs.Rows.Count;
        }

        private object Eval(List<Token> expr, Scope sc)
        {
            var rs = Query("SELECT " + Rw(expr, sc), sc);
            return rs.Rows.Count > 0 ? ToSqlite(rs.Rows[0][0]) : DBNull.Value;
        }

        private bool Condition(List<Token> cond, Scope sc) =>
            Convert.ToInt64(Eval(TSql.Tokenize("CASE WHEN").Concat(cond).Concat(TSql.Tokenize("THEN 1 ELSE 0 END")).ToList(), sc)) == 1;

        private static void Count(Scope sc, int rows)
        {
            sc.Affected += rows;
            sc.Vars["@@ROWCOUNT"] = (long)rows;
        }

        // ---- INSERT / UPDATE / DELETE / MERGE with OUTPUT ----------------------------------------------

        /// <summary>
        /// INSERT, UPDATE and DELETE. With an OUTPUT clause the affected rows are copied before (Deleted)
        /// and after (Inserted) the change into temp tables, against which the OUTPUT list is evaluated.
        /// </summary>
        private void Dml(List<Token> t, Scope sc)
        {
            bool insert = t[0].Is("INSERT"), update = t[0].Is("UPDATE");
            int p = t[1].IsAny("INTO", "FROM") ? 2 : 1, n = TSql.SkipName(t, p);
            var target = TSql.Range(t, p, n);
            var output = CutOutput(ref t, n);
            if (insert && n < t.Count && t[n].IsSym("(")) t = Unqualify(t, n + 1, TSql.Match(t, n), false);
            int set = update ? TSql.FindTop(t, n, t.Count, "SET") : -1, end = update ? TSql.FindTop(t, set + 1, t.Count, "WHERE", "FROM", "OPTION") : -1;
            if (update) t = Unqualify(t, set + 1, end < 0 ? t.Count : end, true);
            var triggers = Triggers(target, t[0].Text);
            if (output == null && triggers.Count == 0) { Count(sc, Query(Rw(t, sc), sc).Affected); return; }
            var cols = Columns(target, sc, out var table);
            Capture(cols);
            int where = TSql.FindTop(t, n, t.Count, "WHERE");
            if (!insert) Query($"INSERT INTO temp.__ss_del SELECT rowid, * FROM {table} " + (where < 0 ? "" : Rw(TSql.Range(t, where, t.Count), sc)), sc);
            var rs = Query(Rw(t, sc) + (insert ? " RETURNING rowid" : ""), sc);
            var keys = insert ? string.Join(", ", rs.Rows.Select(r => r[0])) : "SELECT __k FROM temp.__ss_del";
            if (insert || update) Exec($"INSERT INTO temp.__ss_ins SELECT rowid, * FROM {table} WHERE rowid IN ({keys})");
            Count(sc, insert ? rs.Rows.Count : rs.Affected);
            if (output != null) Output(output.Value, cols, sc);
            Fire(triggers);
        }

        /// <summary>The schema's AFTER triggers of a table for the statement (MERGE: any event), parsed.</summary>
        private List<List<Stmt>> Triggers(List<Token> target, string statement)
        {
            var last = target[target.Count - 1];
            // No trigger fires while another trigger runs, whereas SQL Server by default lets a
            // trigger's statements fire the triggers of other tables.
            if (last.Kind == TokenKind.Variable || _inTrigger) return new List<List<Stmt>>();
            return Query("SELECT definition FROM dbo.__ss_catalog WHERE kind = 'TR' AND parent = " + Quote(last.Name), new Scope()).Rows
                .Select(r => TSql.Tokenize((string)r[0]))
                .Where(d => statement.Equals("MERGE", StringComparison.OrdinalIgnoreCase) || TSql.Range(d, 0, TSql.FindTop(d, 1, d.Count, "AS")).Any(k => k.Is(statement)))
                .Select(d => TSqlParser.ParseBatch(TSql.Range(d, TSql.FindTop(d, 1, d.Count, "AS") + 1, d.Count))).ToList();
        }

        /// <summary>Runs triggers on the captured rows as inserted and deleted; they do not fire themselves again.</summary>
        private void Fire(List<List<Stmt>> triggers)
        {
            if (triggers.Count == 0) return;
            Exec("DROP TABLE IF EXISTS temp.inserted; DROP TABLE IF EXISTS temp.deleted; " +
                 "CREATE TEMP TABLE inserted AS SELECT * FROM temp.__ss_ins; CREATE TEMP TABLE deleted AS SELECT * FROM temp.__ss_del");
            _inTrigger = true;
            try
            {
                foreach (var body in triggers) Run(body, new Scope());
            }
            finally { _inTrigger = false; }
        }

        /// <summary>
        /// MERGE target [AS alias] USING (SELECT ...) source ON cond WHEN [NOT] MATCHED [AND cond] THEN
        /// UPDATE SET ... | DELETE | INSERT (cols) VALUES (...) [OUTPUT ...]: row by row over the source.
        /// </summary>
        private void Merge(List<Token> t, Scope sc)
        {
            int p = t[1].Is("INTO") ? 2 : 1, n = TSql.SkipName(t, p);
            var target = TSql.Range(t, p, n);
            var output = CutOutput(ref t, n);
            p = t[n].Is("AS") ? n + 1 : n;
            var alias = t[p].Is("USING") ? null : t[p++].Text;
            bool query = t[++p].IsSym("(");
            int close = query ? TSql.Match(t, p) : TSql.SkipName(t, p);
            var source = query ? TSql.Range(t, p + 1, close) : TSql.Tokenize("SELECT * FROM").Concat(TSql.Range(t, p, close)).ToList();
            p = query ? close + 1 : close;
            if (t[p].Is("AS")) p++;
            var src = t[p++].Text;
            int when = TSql.FindTop(t, p, t.Count, "WHEN");
            var on = TSql.Range(t, p + 1, when);
            var clauses = new List<(bool Matched, List<Token> Cond, List<Token> Action)>();
            for (p = when; p >= 0;)
            {
                int then = TSql.FindTop(t, p, t.Count, "THEN"), and = TSql.FindTop(t, p, then, "AND"), next = TSql.FindTop(t, then + 1, t.Count, "WHEN", "OPTION");
                int by = TSql.FindTop(t, p, then, "BY");
                // SQL Server accepts WHEN NOT MATCHED BY SOURCE, but this stub refuses it.
                if (by >= 0 && t[by + 1].Is("SOURCE")) throw new NotSupportedException("MERGE ... WHEN NOT MATCHED BY SOURCE");
                clauses.Add((!t[p + 1].Is("NOT"), and < 0 ? null : TSql.Range(t, and + 1, then), TSql.Range(t, then + 1, next < 0 ? t.Count : next)));
                p = next >= 0 && t[next].Is("WHEN") ? next : -1;
            }

            var cols = Columns(target, sc, out var table);
            Capture(cols);
            string tref = alias ?? table, tdecl = table + (alias == null ? "" : " AS " + alias), sdecl = "temp.__ss_src AS " + src;
            Exec("DROP TABLE IF EXISTS temp.__ss_src");
            Query("CREATE TEMP TABLE __ss_src AS " + Rw(source, sc), sc);
            var rows = Query("SELECT rowid FROM temp.__ss_src", sc).Rows.Select(r => r[0]).ToList();
            var onSql = Rw(on, sc);
            int k = 0, affected = 0;
            foreach (var r in rows)
            {
                k++;
                string pick = $"{src}.rowid = {r}";
                // Each source row takes only the first target row that meets ON, and a target row
                // matched by several source rows is changed once for each of them. SQL Server
                // instead fails such a MERGE with an error.
                var m = Query($"SELECT {tref}.rowid FROM {tdecl}, {sdecl} WHERE {pick} AND ({onSql})", sc).Rows.FirstOrDefault()?[0];
                string from = m == null ? sdecl : $"{tdecl}, {sdecl}", where = m == null ? pick : $"{tref}.rowid = {m} AND {pick}";
                var c = clauses.FirstOrDefault(x => x.Matched == (m != null)
                    && (x.Cond == null || Query($"SELECT 1 FROM {from} WHERE {where} AND ({Rw(x.Cond, sc)})", sc).Rows.Count > 0));
                if (c.Action == null) continue;
                var a = c.Action;
                if (m != null) Exec($"INSERT INTO temp.__ss_del SELECT {k}, * FROM {table} WHERE rowid = {m}");
                if (a[0].Is("UPDATE")) Query($"UPDATE {tdecl} SET {Rw(Unqualify(a, 2, a.Count, true).Skip(2).ToList(), sc)} FROM {sdecl} WHERE {where}", sc);
                else if (a[0].Is("DELETE")) Exec($"DELETE FROM {table} WHERE rowid = {m}");
                else
                {
                    int v = TSql.FindTop(a, 1, a.Count, "VALUES");
                    var names = v > 1 ? Rw(Unqualify(TSql.Range(a, 1, v), 1, v - 2, false), sc) : "";
                    var insert = v < 0 ? $"INSERT INTO {table} DEFAULT VALUES"
                        : $"INSERT INTO {table} {names} SELECT {Rw(TSql.Range(a, v + 2, TSql.Match(a, v + 1)), sc)} FROM {sdecl} WHERE {pick}";
                    m = Query(insert + " RETURNING rowid", sc).Rows[0][0];
                }
                if (!a[0].Is("DELETE")) Exec($"INSERT INTO temp.__ss_ins SELECT {k}, * FROM {table} WHERE rowid = {m}");
                affected++;
            }
            Count(sc, affected);
            if (output != null) Output(output.Value, cols, sc);
            // A MERGE runs every trigger of the table whatever events it names, while SQL Server
            // fires only the triggers for the actions the MERGE carried out.
            Fire(Triggers(target, "MERGE"));
        }

        /// <summary>Removes OUTPUT exprs [INTO target [(cols)]] from the statement and returns it.</summary>
        private static (List<Token> Exprs, List<Token> Into)? CutOutput(ref List<Token> t, int from)
        {
            int o = TSql.FindTop(t, from, t.Count, "OUTPUT");
            if (o < 0) return null;
            int e = TSql.FindTop(t, o + 1, t.Count, "INTO", "VALUES", "SELECT", "FROM", "WHERE", "DEFAULT", "OPTION");
            if (e < 0) e = t.Count;
            int end = e < t.Count && t[e].Is("INTO") ? TSql.SkipName(t, e + 1) : e;
            if (end > e && end < t.Count && t[end].IsSym("(")) end = TSql.Match(t, end) + 1;
            var clause = (TSql.Range(t, o + 1, e), end > e ? TSql.Range(t, e + 1, end) : null);
            t = TSql.Range(t, 0, o).Concat(TSql.Range(t, end, t.Count)).ToList();
            return clause;
        }

        /// <summary>Empties the Inserted/Deleted capture tables, shaped like the target plus a row key __k.</summary>
        private void Capture(List<(string Name, string Type)> cols)
        {
            var defs = string.Join(", ", cols.Select(c => $"[{c.Name}] {c.Type}"));
            Exec("DROP TABLE IF EXISTS temp.__ss_ins; DROP TABLE IF EXISTS temp.__ss_del; " +
                 $"CREATE TEMP TABLE __ss_ins (__k INTEGER, {defs}); CREATE TEMP TABLE __ss_del (__k INTEGER, {defs})");
        }

        /// <summary>Evaluates the OUTPUT list per captured row, into the target table or as a result set.</summary>
        private void Output((List<Token> Exprs, List<Token> Into) clause, List<(string Name, string Type)> cols, Scope sc)
        {
            var e = clause.Exprs;
            var exprs = new List<Token>();
            for (int i = 0; i < e.Count; i++)
            {
                bool star = i + 2 < e.Count && e[i].IsAny("INSERTED", "DELETED") && e[i + 1].IsSym(".") && e[i + 2].IsSym("*");
                if (star) exprs.AddRange(TSql.Tokenize(string.Join(", ", cols.Select(c => e[i].Text + ".[" + c.Name + "]"))));
                else exprs.Add(e[i]);
                if (star) i += 2;
            }
            var select = "SELECT " + Rw(exprs, sc) + " FROM (SELECT __k FROM temp.__ss_ins UNION SELECT __k FROM temp.__ss_del) AS __ss_k " +
                         "LEFT JOIN temp.__ss_ins AS Inserted ON Inserted.__k = __ss_k.__k LEFT JOIN temp.__ss_del AS Deleted ON Deleted.__k = __ss_k.__k ORDER BY __ss_k.__k";
            if (clause.Into != null) Query("INSERT INTO " + Rw(clause.Into, sc) + " " + select, sc);
            else sc.Results.Add(Query(select, sc));
        }

        /// <summary>Reduces [dbo].[T].[c] to [c] for each comma item in [from, to) (before '=' for SET lists).</summary>
        private static List<Token> Unqualify(List<Token> t, int from, int to, bool assignments)
        {
            var o = TSql.Range(t, 0, from);
            var items = TSql.Split(t, from, to);
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) o.Add(Comma);
                var item = items[i];
                int n = TSql.SkipName(item, 0);
                if (n > 1 && (!assignments || (n < item.Count && item[n].IsSym("=")))) o.AddRange(TSql.Range(item, n - 1, item.Count));
                else o.AddRange(item);
            }
            o.AddRange(TSql.Range(t, to, t.Count));
            return o;
        }

        /// <summary>The columns (name, declared type) of a table or table variable, and its SQL name.</summary>
        private List<(string Name, string Type)> Columns(List<Token> target, Scope sc, out string table)
        {
            var last = target[target.Count - 1];
            table = Rw(target, sc);
            string schema = last.Kind == TokenKind.Variable ? "temp" : "dbo";
            string name = last.Kind == TokenKind.Variable ? sc.Tables[last.Text] : last.Name;
            if (_columns.TryGetValue(schema + "." + name, out var cols)) return cols;
            cols = Query($"SELECT name, type FROM pragma_table_info({Quote(name)}, {Quote(schema)})", sc).Rows
                .Select(r => ((string)r[0], (string)r[1])).ToList();
            if (cols.Count == 0) throw new InvalidOperationException($"Invalid object name '{name}'.");
            if (schema == "dbo") _columns[schema + "." + name] = cols;
            return cols;
        }

        // ---- schema ------------------------------------------------------------------------------------

        /// <summary>CREATE TABLE; CREATE INDEX is ignored (SQLite finds rows well enough without).</summary>
        private void Create(List<Token> t)
        {
            // Because CREATE INDEX is ignored, a UNIQUE index is not enforced here, while SQL
            // Server would reject duplicate keys.
            if (TSql.FindTop(t, 1, t.Count, "INDEX") > 0) return;
            if (!t[1].Is("TABLE")) throw new NotSupportedException(TSql.Join(t));
            int p = TSql.SkipName(t, 2);
            CreateTable(t[p - 1].Name, t, p);
        }

        /// <summary>
        /// A table in the file; identity columns and row version columns get their values from triggers
        /// and a counter table (__ss_seq), as SQL Server assigns them on insert and update.
        /// </summary>
        private void CreateTable(string name, List<Token> t, int open)
        {
            var body = TableBody(t, open, out var identity, out var version);
            string q = $"[{name}]", seq = Quote(name);
            Exec($"CREATE TABLE dbo.{q} {body}");
            if (identity is var (column, seed, step))
            {
                Exec($"INSERT OR REPLACE INTO dbo.__ss_seq VALUES ({seq}, {seed - step})");
                // A value given for the identity column is kept without any IDENTITY_INSERT
                // setting, whereas SQL Server rejects an explicit identity value unless
                // IDENTITY_INSERT is ON for the table.
                Exec($"CREATE TRIGGER dbo.[__ss_id_{name}] AFTER INSERT ON {q} WHEN NEW.[{column}] IS NULL BEGIN " +
                     $"UPDATE __ss_seq SET n = max(n, IFNULL((SELECT max([{column}]) FROM {q}), n)) + {step} WHERE name = {seq}; " +
                     $"UPDATE {q} SET [{column}] = (SELECT n FROM __ss_seq WHERE name = {seq}) WHERE rowid = NEW.rowid; END");
            }
            if (version != null)
            {
                var stamp = "UPDATE __ss_seq SET n = n + 1 WHERE name = '@@DBTS'; " +
                            $"UPDATE {q} SET [{version}] = unhex(printf('%016X', (SELECT n FROM __ss_seq WHERE name = '@@DBTS'))) WHERE rowid = NEW.rowid;";
                Exec($"CREATE TRIGGER dbo.[__ss_rvi_{name}] AFTER INSERT ON {q} BEGIN {stamp} END");
                Exec($"CREATE TRIGGER dbo.[__ss_rvu_{name}] AFTER UPDATE ON {q} WHEN NEW.[{version}] IS OLD.[{version}] BEGIN {stamp} END");
            }
            _columns.Remove("dbo." + name);
        }

        /// <summary>Translates the parenthesised column and constraint list of a T-SQL CREATE TABLE or table variable.</summary>
        private string TableBody(List<Token> t, int open, out (string Column, long Seed, long Step)? identity, out string version)
        {
            identity = null;
            version = null;
            var defs = new List<string>();
            foreach (var item in TSql.Split(t, open + 1, TSql.Match(t, open)))
            {
                int p = item[0].Is("CONSTRAINT") ? 2 : 0;
                if (item[p].IsAny("PRIMARY", "UNIQUE"))
                {
                    int o = item.FindIndex(x => x.IsSym("("));
                    var keys = TSql.Split(item, o + 1, TSql.Match(item, o)).Select(c => $"[{c[0].Name}]");
                    defs.Add((item[p].Is("PRIMARY") ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", keys) + ")");
                    continue;
                }
                // FOREIGN KEY, CHECK and INDEX items are dropped, so those constraints are not
                // enforced as SQL Server would enforce them.
                if (item[p].IsAny("FOREIGN", "CHECK", "INDEX")) continue;
                var column = item[p++].Name;
                var type = DeclType(TSql.ReadType(item, ref p));
                var def = new StringBuilder($"[{column}] {type}");
                bool notNull = false, isIdentity = false;
                while (p < item.Count)
                {
                    var k = item[p++];
                    if (k.Is("IDENTITY"))
                    {
                        isIdentity = true;
                        var args = new List<long> { 1, 1 };
                        if (p < item.Count && item[p].IsSym("("))
                        {
                            int end = TSql.Match(item, p);
                            args = TSql.Split(item, p + 1, end).Select(a => long.Parse(string.Concat(a.Select(x => x.Text)), Inv)).Concat(args).ToList();
                            p = end + 1;
                        }
                        identity = (column, args[0], args[1]);
                    }
                    else if (k.Is("NOT") && p < item.Count && item[p].Is("NULL")) { notNull = true; p++; }
                    else if (k.Is("DEFAULT"))
                    {
                        int s = p;
                        if (item[p].IsSym("-") || item[p].IsSym("+")) p++;
                        p = item[p].IsSym("(") ? TSql.Match(item, p) + 1 : p + 1;
                        if (p < item.Count && item[p].IsSym("(")) p = TSql.Match(item, p) + 1;
                        var value = Rw(TSql.Range(item, s, p), new Scope());
                        // A number as a datetime default is that many days after 1900-01-01, as SQL Server converts it.
                        if (ClrType(TSql.BaseType(type)) == typeof(DateTime) && double.TryParse(value.Trim('(', ')', ' '), NumberStyles.Float, Inv, out var days))
                            value = Quote(new DateTime(1900, 1, 1).AddDays(days).ToString(DateFormat, Inv));
                        def.Append(" DEFAULT (" + value + ")");
                    }
                    else if (k.Is("PRIMARY")) { def.Append(" PRIMARY KEY"); p++; }
                    else if (k.Is("UNIQUE")) def.Append(" UNIQUE");
                    else if (k.IsAny("CONSTRAINT", "COLLATE")) p++;
                    else if (k.Is("CHECK")) p = TSql.Match(item, p) + 1;
                    else if (k.Is("REFERENCES") && (p = TSql.SkipName(item, p)) < item.Count && item[p].IsSym("(")) p = TSql.Match(item, p) + 1;
                }
                var b = TSql.BaseType(type);
                if (b == "rowversion") def.Append(" NOT NULL DEFAULT (x'0000000000000000')");
                else if (notNull && !isIdentity) def.Append(" NOT NULL");
                if (b == "rowversion") version = column;
                // SQLite's NOCASE folds only ASCII letters, so two non-ASCII letters that differ
                // only in case still compare unequal, unlike under SQL Server's case-insensitive
                // collations.
                if (ClrType(b) == typeof(string) || b == "uniqueidentifier") def.Append(" COLLATE NOCASE");
                defs.Add(def.ToString());
            }
            return "(" + string.Join(", ", defs) + ")";
        }

        // ---- SQLite --------------------------------------------------------------------------------------

        /// <summary>
        /// Rewrites T-SQL-only syntax into SQLite: variables become parameters (table variables their temp
        /// tables), table hints and OPTION go, TOP n becomes LIMIT n, COUNT_BIG/ISNULL are renamed, sys.X
        /// maps to the catalog views, dbo.F( to the registered function, date parts become text, CAST types
        /// map to SQLite types; an alias that would take a schema-qualified column from its table is renamed.
        /// </summary>
        private string Rw(List<Token> t, Scope sc)
        {
            t = TSql.RenameAliasesOfQualifiedNames(t);
            var o = new List<string>();
            var limits = new Stack<KeyValuePair<int, string>>();
            var openers = new Stack<string>();
            var chains = new Stack<bool>();
            bool concat = false;
            string closed = "";
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                var next = i + 1 < t.Count ? t[i + 1] : null;
                if (k.IsSym(",") || k.IsAny(ChainEnds) || (k.Kind == TokenKind.Symbol && "=<>!".Contains(k.Text[0]))) concat = false;
                if (k.IsSym("+") && i > 0)
                {
                    concat |= IsText(t[i - 1], sc) || (t[i - 1].IsSym(")") && TextFunctions.Contains(closed))
                        || (next != null && (IsText(next, sc) || (next.IsAny(TextFunctions) && i + 2 < t.Count && t[i + 2].IsSym("("))));
                    o.Add(concat ? "||" : "+");
                }
                else if (k.Is("CONVERT") && next != null && next.IsSym("("))
                {
                    int end = TSql.Match(t, i + 1), p = 0;
                    var args = TSql.Split(t, i + 2, end);
                    var type = TSql.ReadType(args[0], ref p);
                    o.Add(Cast(Rw(args[1], sc), type));
                    closed = "CAST " + CastType(type);
                    i = end;
                }
                else if (k.Is("CAST") && next != null && next.IsSym("(") && BinaryOrGuid(t, i + 1, out var asAt, out var castType))
                {
                    o.Add(Cast(Rw(TSql.Range(t, i + 2, asAt), sc), castType));
                    closed = "CAST " + CastType(castType);
                    i = TSql.Match(t, i + 1);
                }
                else if (k.Kind == TokenKind.Variable) o.Add(sc.Tables.TryGetValue(k.Text, out var temp) ? "temp." + temp : ParamName(k.Text));
                else if (k.Is("WITH") && next != null && next.IsSym("(") && i + 2 < t.Count && t[i + 2].IsAny(Hints)) i = TSql.Match(t, i + 1);
                else if (k.IsSym("(") && next != null && next.Is("NOLOCK") && i > 0 && t[i - 1].IsName) i = TSql.Match(t, i);
                else if (k.Is("OPTION") && next != null && next.IsSym("(")) i = TSql.Match(t, i + 1);
                else if (k.Is("TOP") && i > 0 && t[i - 1].IsAny("SELECT", "DISTINCT", "ALL") && next != null)
                {
                    int end = next.IsSym("(") ? TSql.Match(t, i + 1) : i + 1;
                    limits.Push(new KeyValuePair<int, string>(openers.Count, Rw(TSql.Range(t, i + 1, end + 1), sc)));
                    i = end;
                }
                else if (k.Is("COUNT_BIG")) o.Add("COUNT");
                else if (k.Is("ISNULL")) o.Add("IFNULL");
                else if (k.IsAny("DATEADD", "DATEDIFF", "DATEPART") && next != null && next.IsSym("(") && i + 2 < t.Count && t[i + 2].IsName)
                {
                    o.Add(k.Text + " ( " + Quote(t[i + 2].Name));
                    openers.Push(k.Text.ToUpperInvariant());
                    i += 2;
                }
                else if (k.IsName && i + 2 < t.Count && next.IsSym(".") && (k.Is("sys") || (k.Name.Equals("dbo", StringComparison.OrdinalIgnoreCase)
                         && i + 3 < t.Count && t[i + 3].IsSym("(") && _functions.Contains(t[i + 2].Name))))
                {
                    o.Add((k.Is("sys") ? "temp.sys_" : "") + t[i + 2].Name);
                    i += 2;
                }
                else if (k.Is("AS") && openers.Count > 0 && openers.Peek() == "CAST" && next != null)
                {
                    int p = i + 1;
                    var type = CastType(TSql.ReadType(t, ref p));
                    o.Add("AS " + type);
                    openers.Pop();
                    openers.Push("CAST " + type);
                    i = p - 1;
                }
                else if (k.IsSym("("))
                {
                    chains.Push(concat);
                    concat = false;
                    openers.Push(i > 0 && t[i - 1].Kind == TokenKind.Word ? t[i - 1].Text.ToUpperInvariant() : "");
                    o.Add("(");
                }
                else if (k.IsSym(")"))
                {
                    if (limits.Count > 0 && limits.Peek().Key == openers.Count) o.Add("LIMIT " + limits.Pop().Value);
                    closed = openers.Count > 0 ? openers.Pop() : "";
                    concat = chains.Count > 0 && chains.Pop();
                    o.Add(")");
                }
                else o.Add(k.Text);
            }
            while (limits.Count > 0) o.Add("LIMIT " + limits.Pop().Value);
            return string.Join(" ", o);
        }

        /// <summary>A string literal or a variable of a character type: '+' next to it concatenates.</summary>
        private static bool IsText(Token k, Scope sc) =>
            (k.Kind == TokenKind.Literal && k.Text.StartsWith("'")) ||
            (k.Kind == TokenKind.Variable && sc.Types.TryGetValue(k.Text, out var type) && ClrType(DeclType(type)) == typeof(string));

        /// <summary>Whether CAST( at open converts to a binary type or uniqueidentifier, which SQLite's CAST cannot.</summary>
        private static bool BinaryOrGuid(List<Token> t, int open, out int asAt, out string type)
        {
            int p = (asAt = TSql.FindTop(t, open + 1, TSql.Match(t, open), "AS")) + 1;
            type = asAt < 0 ? null : TSql.ReadType(t, ref p);
            return type != null && TSql.BaseType(type) is "binary" or "varbinary" or "uniqueidentifier";
        }

        /// <summary>A conversion in SQLite: binary and uniqueidentifier through the functions that do SQL Server's byte layout.</summary>
        private static string Cast(string expr, string type)
        {
            var b = TSql.BaseType(type);
            if (b == "uniqueidentifier") return "__ss_guid ( " + expr + " )";
            if (b != "binary" && b != "varbinary") return "CAST ( " + expr + " AS " + CastType(type) + " )";
            var length = type.Contains("(") && !type.Contains("max") ? type.Split('(', ')')[1] : b == "binary" ? "30" : "0";
            return "__ss_binary ( " + expr + " , " + length + " , " + (b == "binary" ? 1 : 0) + " )";
        }

        private static string CastType(string type)
        {
            var clr = ClrType(DeclType(type));
            if (clr == typeof(int) || clr == typeof(short) || clr == typeof(byte) || clr == typeof(long) || clr == typeof(bool)) return "INTEGER";
            if (clr == typeof(decimal) || clr == typeof(double) || clr == typeof(float)) return "REAL";
            return clr == typeof(byte[]) ? "BLOB" : "TEXT";
        }

        private static string ParamName(string variable) =>
            variable.StartsWith("@@") ? "@__" + variable.Substring(2).ToLowerInvariant() : variable.ToLowerInvariant();

        private static string Quote(string s) => "'" + s.Replace("'", "''") + "'";

        /// <summary>Runs one SQLite statement with all variables of the scope bound (SQLite ignores the unused ones).</summary>
        private ResultSet Query(string sql, Scope sc)
        {
            using (var cmd = _db.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("@__trancount", (long)_depth);
                foreach (var v in sc.Vars) cmd.Parameters.AddWithValue(ParamName(v.Key), v.Value ?? DBNull.Value);
                try
                {
                    using (var r = cmd.ExecuteReader()) return ResultSet.Read(r);
                }
                catch (SqliteException e)
                {
                    // Failures reach the caller as SqliteException with the SQL appended, not as
                    // the SqlException that a SQL Server client raises.
                    throw new SqliteException(e.Message + " SQL: " + sql, e.SqliteErrorCode, e.SqliteExtendedErrorCode);
                }
            }
        }

        private void Exec(string sql)
        {
            using (var cmd = _db.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        private void DropTemps(Scope sc)
        {
            foreach (var name in sc.Temps) Exec("DROP TABLE IF EXISTS " + name);
            sc.Temps.Clear();
        }
    }
}
