// SQL Server stand-in: splits a T-SQL batch into statements and control-of-flow blocks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServerStub
{
    /// <summary>
    /// Finds statement boundaries by keyword rather than by the T-SQL grammar. A simple statement
    /// runs until a word from Starters, at parenthesis and CASE depth zero, that the rules in
    /// ParseSimple do not let it continue. IF and WHILE conditions end at the first such word. Text
    /// that SQL Server rejects with a syntax error, such as a statement missing a clause, can
    /// therefore pass here and be split in this parser's own way.
    /// </summary>
    public abstract class Stmt { }
    public class SimpleStmt : Stmt { public List<Tok> T; }
    public class BlockStmt : Stmt { public List<Stmt> Body = new List<Stmt>(); }
    public class IfStmt : Stmt { public List<Tok> Cond; public Stmt Then, Else; }
    public class WhileStmt : Stmt { public List<Tok> Cond; public Stmt Body; }
    public class TryStmt : Stmt { public BlockStmt Try, Catch; }
    /// <summary>CREATE/ALTER PROCEDURE (FUNCTION, TRIGGER): the header tokens and the body text after AS.</summary>
    public class ProcStmt : Stmt { public List<Tok> Head; public string Body; }

    public class Parser
    {
        private readonly List<Tok> _t;
        private readonly string _src;
        private int _p;

        public Parser(string src) { _src = src; _t = Lexer.Tokenize(src); }

        private static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT","INSERT","UPDATE","DELETE","MERGE","IF","ELSE","WHILE","BEGIN","END","DECLARE","SET","EXEC","EXECUTE",
            "CREATE","ALTER","DROP","USE","RETURN","RAISERROR","THROW","PRINT","TRUNCATE","COMMIT","ROLLBACK","SAVE",
            "GRANT","REVOKE","DENY","BREAK","CONTINUE","WAITFOR","WITH","RECONFIGURE","BACKUP","RESTORE","DBCC","DISABLE","ENABLE","OPEN","FETCH","CLOSE","DEALLOCATE",
        };

        public List<Stmt> ParseBatch()
        {
            var list = new List<Stmt>();
            while (true)
            {
                SkipSemicolons();
                if (_p >= _t.Count) return list;
                if (At("END") || At("ELSE")) throw new TsqlException(156, 15, "Incorrect syntax near the keyword '" + _t[_p].Text + "'.");
                list.Add(ParseStatement());
            }
        }

        private bool At(string word, int offset = 0) => _p + offset < _t.Count && _t[_p + offset].Is(word);
        private void SkipSemicolons() { while (_p < _t.Count && _t[_p].Kind == TokKind.Semicolon) _p++; }

        private void Expect(string word)
        {
            if (!At(word)) throw new TsqlException(102, 15, "Incorrect syntax near '" + (_p < _t.Count ? _t[_p].Text : "end of batch") + "', expected " + word + ".");
            _p++;
        }

        private Stmt ParseStatement()
        {
            SkipSemicolons();
            if (_p >= _t.Count) throw new TsqlException(102, 15, "Incorrect syntax near the end of the batch.");
            if (At("IF") || At("WHILE"))
            {
                bool isIf = At("IF");
                _p++;
                var cond = new List<Tok>();
                int depth = 0;
                while (_p < _t.Count)
                {
                    var x = _t[_p];
                    if (x.IsOp("(")) depth++;
                    else if (x.IsOp(")")) depth--;
                    else if (depth == 0 && x.Kind == TokKind.Word && Starters.Contains(x.Text) && !x.Is("WITH")) break;
                    cond.Add(x); _p++;
                }
                var body = ParseStatement();
                if (!isIf) return new WhileStmt { Cond = cond, Body = body };
                var st = new IfStmt { Cond = cond, Then = body };
                SkipSemicolons();
                if (At("ELSE")) { _p++; st.Else = ParseStatement(); }
                return st;
            }
            if (At("BEGIN") && At("TRY", 1))
            {
                _p += 2;
                var st = new TryStmt { Try = ParseBlockUntilEnd() };
                Expect("TRY");
                SkipSemicolons();
                Expect("BEGIN"); Expect("CATCH");
                st.Catch = ParseBlockUntilEnd();
                Expect("CATCH");
                return st;
            }
            if (At("BEGIN") && !(At("TRAN", 1) || At("TRANSACTION", 1) || At("DISTRIBUTED", 1)))
            {
                _p++;
                var block = ParseBlockUntilEnd();
                return block;
            }
            // A CREATE or ALTER of a procedure, function or trigger is accepted after other
            // statements of the batch, and it takes the rest of the batch as its body. SQL Server
            // instead raises error 111 when such a CREATE or ALTER is not the first statement of
            // its batch.
            if ((At("CREATE") || At("ALTER")) && IsProcedureHeader())
            {
                int start = _p;
                int depth = 0;
                int i = _p;
                for (; i < _t.Count; i++)
                {
                    var x = _t[i];
                    if (x.IsOp("(")) depth++;
                    else if (x.IsOp(")")) depth--;
                    else if (depth == 0 && x.Is("EXECUTE") && i + 1 < _t.Count && _t[i + 1].Is("AS")) i += 2;
                    else if (depth == 0 && x.Is("AS")) break;
                }
                if (i >= _t.Count) throw new TsqlException(102, 15, "Incorrect syntax: AS is missing in the procedure header.");
                var head = _t.GetRange(start, i - start);
                string body = i + 1 < _t.Count ? _src.Substring(_t[i + 1].Start) : "";
                _p = _t.Count;
                return new ProcStmt { Head = head, Body = body };
            }
            return ParseSimple();
        }

        private bool IsProcedureHeader()
        {
            int i = _p + 1;
            if (i + 1 < _t.Count && _t[i].Is("OR") && _t[i + 1].Is("ALTER")) i += 2;
            return i < _t.Count && (_t[i].Is("PROC") || _t[i].Is("PROCEDURE") || _t[i].Is("FUNCTION") || _t[i].Is("TRIGGER"));
        }

        private BlockStmt ParseBlockUntilEnd()
        {
            var block = new BlockStmt();
            while (true)
            {
                SkipSemicolons();
                if (_p >= _t.Count) throw new TsqlException(102, 15, "Incorrect syntax: END is missing.");
                if (At("END")) { _p++; return block; }
                block.Body.Add(ParseStatement());
            }
        }

        private SimpleStmt ParseSimple()
        {
            var cur = new List<Tok> { _t[_p++] };
            string first = cur[0].Text.ToUpperInvariant();
            bool grant = first == "GRANT" || first == "REVOKE" || first == "DENY";
            bool seenBody = false; // INSERT/WITH: the SELECT or DML that belongs to this statement
            int depth = 0, caseDepth = 0;
            while (_p < _t.Count)
            {
                var x = _t[_p];
                var prev = cur[cur.Count - 1];
                if (x.Kind == TokKind.Semicolon && depth == 0) { _p++; break; }
                if (x.IsOp("(")) depth++;
                else if (x.IsOp(")")) depth--;
                else if (x.Is("CASE")) caseDepth++;
                else if (x.Is("END") && caseDepth > 0) { caseDepth--; cur.Add(x); _p++; continue; }
                if (depth == 0 && caseDepth == 0 && x.Kind == TokKind.Word && Starters.Contains(x.Text))
                {
                    string up = x.Text.ToUpperInvariant();
                    bool continues = false;
                    switch (up)
                    {
                        case "SELECT":
                            continues = prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || prev.IsOp("(")
                                || ((first == "INSERT" || first == "WITH") && !seenBody) || grant || (first == "CREATE" && prev.Is("AS")) || (first == "DECLARE" && prev.Is("FOR"));
                            if (first == "INSERT" || first == "WITH") seenBody = true;
                            break;
                        case "INSERT": case "UPDATE": case "DELETE":
                            continues = prev.Is("ON") && first != "SET" || grant || (first == "WITH" && !seenBody) || prev.IsOp(",");
                            if (first == "WITH") seenBody = true;
                            break;
                        case "SET": continues = first == "UPDATE" || first == "ALTER" || prev.Is("DELETE") || prev.Is("UPDATE") || (first == "WITH" && seenBody); break;
                        case "ROLLBACK": continues = prev.Is("WITH"); break;
                        case "FETCH": continues = prev.Is("ROWS") || prev.Is("ROW"); break; // OFFSET n ROWS FETCH NEXT m ROWS ONLY
                        case "DROP": case "ALTER": case "DISABLE": case "ENABLE": continues = first == "ALTER"; break;
                        case "EXEC": case "EXECUTE": case "CREATE": continues = grant; break;
                        case "WITH":
                            continues = !(_p + 2 < _t.Count && _t[_p + 1].IsName && (_t[_p + 2].Is("AS") || _t[_p + 2].IsOp("(")))
                                || first == "ALTER" || first == "CREATE";
                            break;
                    }
                    if (!continues) break;
                }
                if (first == "INSERT" && x.Is("VALUES") && depth == 0) seenBody = true;
                cur.Add(x); _p++;
            }
            return new SimpleStmt { T = cur };
        }
    }
}
