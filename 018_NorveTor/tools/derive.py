#!/usr/bin/env python3
"""Derives the company tables and columns from the code of the parts that use the company database:
the SQL text in string literals (FROM/JOIN/INTO/UPDATE tables; the columns a single-table statement
selects, inserts, sets or compares; table.column anywhere), and the MiddleMan's table and field
arguments (GetField, IsUpdated*, AddNew*Record with their RecordDataInfo fields). Also how the code
uses each column (compared with text or numbers, summed, multiplied, written as digits), which
records get their recnum from the table, and the payroll snapshot tables. Prints JSON."""
import re, os, sys, json, collections
ROOT = sys.argv[1]
PARTS = ['012','014','017','018','019','021','026','028','033','034','035','038','041','063','079']
KW = set('''select from where and or not in is null like between join inner left right outer full cross on as
order by group having distinct top insert into values update set delete exists case when then else end cast convert
isnull coalesce sum count min max avg union all with nolock asc desc declare begin commit rollback tran transaction
if while return exec execute go int bigint decimal numeric nvarchar varchar char nchar bit date datetime money float
real smallint tinyint text ntext uniqueidentifier getdate dateadd datediff year month day len ltrim rtrim upper lower
substring left right replace charindex abs round floor ceiling identity primary key index table create drop alter
default constraint inserted deleted merge using matched target over partition row_number rank dense_rank
convert try_convert format iif newid scope_identity rowcount object_id db_name schema dbo sys exists nullif
cross apply pivot unpivot for xml path type raw stuff concat str space datepart datename escape collate
offset fetch next rows only percent ties first last noexpand readuncommitted holdlock updlock rowlock
'''.split())
STOP = set('''the this that these those there their them then than they what which when where while with within without
from into here each every other another before after about above below again against also any both either
neither some such only same very just more most less least much many few been being have has had having
field fields table tables column columns record records value values index view list lists grid grids
period periods ledger budget option options account accounts amount amounts row rows line lines date dates
file files text item items code codes data form forms report reports query queries order orders
'''.split())
lit_re = re.compile(r'@"((?:[^"]|"")*)"|\$?"((?:[^"\\\n]|\\.)*)"', re.S)

assign_re = re.compile(r'\b([A-Za-z_]\w*)\s*\+?=\s*(?:\1\s*\+\s*)?(@"(?:[^"]|"")*"|"(?:[^"\\\n]|\\.)*")')
def literals(src):
    """String literals, with literals joined by + (and what stands between them) merged into one;
    a plain string variable between them stands for the value last assigned to it before that point."""
    assigns = collections.defaultdict(list)  # name -> [(position, text, appends)]
    for m in assign_re.finditer(src):
        appends = re.match(r'\w+\s*(\+=|=\s*\w+\s*\+)', m.group(0)) is not None
        assigns[m.group(1)].append((m.start(), m.group(2)[2:-1] if m.group(2).startswith('@') else m.group(2)[1:-1], appends))
    def value(name, at):
        text = ''
        for pos, t, appends in assigns.get(name, []):
            if pos >= at: break
            text = text + t if appends else t
        return text
    out = []; cur = None; last_end = -1
    for m in lit_re.finditer(src):
        s = m.group(1).replace('""', '"') if m.group(1) is not None else bytes(m.group(2), 'utf-8').decode('unicode_escape', 'ignore') if '\\' in m.group(2) else m.group(2)
        gap = src[last_end:m.start()] if last_end >= 0 else ';'
        if cur is not None and ';' not in gap and '{' not in gap and '}' not in gap and len(gap) < 300 and '+' in gap:
            names = re.findall(r'\b[A-Za-z_]\w*\b', gap)
            mid = value(names[0], m.start()) if len(names) == 1 else ''
            cur += (' ' + mid + ' ' if mid else ' @x ') + s if re.search(r'[A-Za-z_\)]', gap.replace('+', '')) else s
        else:
            if cur is not None: out.append(cur)
            cur = s
        last_end = m.end()
    if cur is not None: out.append(cur)
    return out

ident = r'\[?([A-Za-z_][A-Za-z0-9_]*)\]?'
tref = re.compile(r'\b(from|join|into|update|table)\s+(?:\[?dbo\]?\.)?' + ident + r'(?:\s+(?:as\s+)?\[?([A-Za-z_][A-Za-z0-9_]*)\]?)?', re.I)
cols = collections.defaultdict(lambda: collections.defaultdict(set))
tables = collections.Counter()

def norm(x): return x.lower().strip('[]')

def is_col(x):
    x = x.lower()
    return re.fullmatch(r'[a-z_][a-z0-9_]{1,11}', x) is not None and x not in KW and not x.startswith('@')

def split_top(s):
    parts, depth, cur = [], 0, ''
    for ch in s:
        if ch == '(': depth += 1
        if ch == ')': depth -= 1
        if ch == ',' and depth == 0: parts.append(cur); cur = ''
        else: cur += ch
    parts.append(cur); return parts

def idents(expr):
    expr = re.sub(r"'[^']*'", ' ', expr)
    return [m for m in re.findall(r'(?<![@\w.])\[?([A-Za-z_][A-Za-z0-9_]*)\]?(?!\s*\()(?!\.)', expr)]

typ = collections.defaultdict(collections.Counter)
ident_ins = collections.defaultdict(set)
def evidence(sql):
    s = re.sub(r'\[([A-Za-z_]\w*)\]', r'\1', sql)
    s = re.sub(r'\b[A-Za-z_]\w*\.(?=[A-Za-z_])', '', s)
    for m in re.finditer(r'\b([a-z_][a-z0-9_]{5})\s*(=|<>|!=|<=|>=|<|>)\s*(N?\'|-?\d)', s, re.I):
        typ[m.group(1).lower()]['text' if m.group(3)[-1] == "'" else ('zero' if m.group(3) in ('0','1') else 'num')] += 1
    for m in re.finditer(r'\b([a-z_][a-z0-9_]{5})\s+(?:not\s+)?in\s*\(\s*(N?\'|-?\d)', s, re.I):
        typ[m.group(1).lower()]['text' if m.group(2)[-1] == "'" else 'num'] += 1
    for m in re.finditer(r'\b(?:sum|avg)\s*\(\s*(?:isnull\s*\(\s*)?([a-z_][a-z0-9_]{5})\b', s, re.I):
        typ[m.group(1).lower()]['num'] += 2
    for m in re.finditer(r'\b([a-z_][a-z0-9_]{5})\s*[*/]\s*[\w(]|[\w)]\s*[*/]\s*([a-z_][a-z0-9_]{5})\b', s, re.I):
        typ[(m.group(1) or m.group(2)).lower()]['num'] += 1
    # Joined to a record number: a record number itself.
    for m in re.finditer(r'\b([a-z_][a-z0-9_]{5})\s*=\s*recnum\b|\brecnum\s*=\s*([a-z_][a-z0-9_]{5})\b', s, re.I):
        typ[(m.group(1) or m.group(2)).lower()]['key'] += 1
    for m in re.finditer(r'\b([a-z_][a-z0-9_]{5})\s*[-+]\s*\d', s, re.I):
        typ[m.group(1).lower()]['num'] += 1
    for m in re.finditer(r'\b([a-z_][a-z0-9_]{5})\s+(?:not\s+)?like\b', s, re.I):
        typ[m.group(1).lower()]['text'] += 1

def statement(sql, where):
    evidence(sql)
    s = re.sub(r"N?'(?:[^']|'')*'", "''", sql)
    s = re.sub(r'--[^\n]*', ' ', s)
    refs = [(m.group(1).lower(), norm(m.group(2)), (m.group(3) or '').lower()) for m in tref.finditer(s)]
    names = [r[1] for r in refs if not (r[1] in KW or r[1].startswith('#'))]
    alias = {}
    for verb, name, al in refs:
        if name in KW or name in STOP or not re.fullmatch(r'[a-z_][a-z0-9_]{2,}', name): continue
        tables[name] += 1
        alias[name] = name
        if al and al not in KW and al not in ('where','set','on','order','group','inner','left','join','with','values','select'): alias[al] = name
    real = set(v for v in alias.values())
    # qualified references t.col
    for t, c in re.findall(r'\b\[?([A-Za-z_]\w*)\]?\.\[?([A-Za-z_]\w*)\]?', s):
        t = t.lower(); c = c.lower()
        if t in alias and is_col(c): cols[alias[t]][c].add(where)
    # from clauses with comma lists: from a, b
    for m in re.finditer(r'\bfrom\s+([\w\[\]\.]+(?:\s*,\s*[\w\[\]\.]+)+)', s, re.I):
        for n in m.group(1).split(','):
            n = norm(n.strip().split('.')[-1])
            if re.fullmatch(r'[a-z_][a-z0-9_]{2,}', n) and n not in KW and n not in STOP: tables[n] += 1; real.add(n); alias.setdefault(n, n)
    single = len(real) == 1 and not re.search(r'\bjoin\b|\bfrom\s+[\w\[\]\.]+\s*,', s, re.I)
    if not single: return
    t = next(iter(real))
    m = re.search(r'\binsert\s+into\s+\S+\s*\(([^)]*)\)', s, re.I)
    if m:
        ident_ins[t].add('recnum' in m.group(1).lower())
        for c in split_top(m.group(1)):
            c = c.strip().strip('[]').lower()
            if is_col(c): cols[t][c].add(where)
    m = re.search(r'\bselect\s+(?:distinct\s+)?(?:top\s*\(?\s*\d+\s*\)?\s+)?(.*?)\bfrom\b', s, re.I | re.S)
    if m and '*' != m.group(1).strip():
        for part in split_top(m.group(1)):
            part = re.sub(r'\s+as\s+\[?\w+\]?\s*$', '', part.strip(), flags=re.I)
            for c in idents(part):
                if is_col(c): cols[t][c.lower()].add(where)
    m = re.search(r'\bupdate\s+\S+\s+set\s+(.*?)(\bwhere\b|$)', s, re.I | re.S)
    if m:
        for part in split_top(m.group(1)):
            c = part.split('=')[0].strip().strip('[]').split('.')[-1].strip('[]').lower()
            if is_col(c): cols[t][c].add(where)
    for m in re.finditer(r'\b(where|and|or|on|by|having)\s+(?:\(\s*)*(?:isnull\s*\(\s*|upper\s*\(\s*|ucase\$?\s*\(\s*|rtrim\s*\(\s*|ltrim\s*\(\s*)?\[?([A-Za-z_]\w*)\]?\s*(=|<>|!=|<=|>=|<|>|\blike\b|\bin\b|\bis\b|\bbetween\b|,|\)|$)', s, re.I):
        c = m.group(2).lower()
        if is_col(c) and c not in alias: cols[t][c].add(where)

consts = set(); mmtables = set()
mm_re = re.compile(r'MiddleMan\.(\w+)\s*\(([^;]*?)\)\s*[;,)]', re.S)
def middleman(src, where):
    for m in mm_re.finditer(src):
        args = [(a.group(2) if a.group(2) is not None else a.group(1)).lower() for a in lit_re.finditer(m.group(2))]
        tbl = [a for a in args if re.fullmatch(r'[a-z_][a-z0-9_]{5}', a or '') and (a in tables or a in consts)] or ([args[0]] if len(args) > 1 and re.fullmatch(r'[a-z][a-z0-9_]{5}', args[0] or '') and re.fullmatch(r'[a-z_][a-z0-9_]{5}([\t,][a-z_][a-z0-9_]{5})*', args[1] or '') else [])
        if tbl and tbl[0] not in tables: mmtables.add(tbl[0])
        if not tbl: continue
        t = tbl[0]
        for a in args:
            if a is None or a == t: continue
            for c in re.split(r'[\t,]|\\t', a):
                c = c.strip().lower()
                if re.fullmatch(r'[a-z_][a-z0-9_]{5}', c) and c not in KW: cols[t][c].add(where + ':mm')

files = []
for d in sorted(os.listdir(ROOT)):
    if d[:3] in PARTS and os.path.isdir(os.path.join(ROOT, d)):
        for dp, dn, fn in os.walk(os.path.join(ROOT, d)):
            if '/bin' in dp or '/obj' in dp: continue
            files += [os.path.join(dp, f) for f in fn if f.endswith('.cs')]
srcs = {}
for f in files:
    src = open(f, encoding='utf-8', errors='ignore').read()
    src = re.sub(r'^\s*//[^\n]*', '', src, flags=re.M)
    srcs[f] = src
    rel = os.path.relpath(f, ROOT)
    for l in literals(src):
        if re.search(r'\b(select\s.+\sfrom|insert\s+into|update\s+\S+\s+set|delete\s+from)\b', l, re.I | re.S):
            statement(l, rel)
def value_kind(v):
    return 'num' if re.fullmatch(r'-?\d+(\.\d+)?', v) else ('text' if re.search(r'[A-Za-z]', v) else None)
for f, src in srcs.items():
    # Values the code writes: RecordDataInfo("field", "value") and IsUpdated*(t, "table", "f1\tf2", "v1\tv2", ...).
    for fld, v in re.findall(r'RecordDataInfo\(\s*"([A-Za-z_]\w{5})"\s*,\s*"([^"]*)"', src):
        if value_kind(v): typ[fld.lower()][value_kind(v)] += 1
    for fl, vl in re.findall(r'MiddleMan\.IsUpdated\w*\(\s*\w+\s*,\s*"\w+"\s*,\s*"([^"]+)"\s*,\s*"([^"]*)"', src):
        for fld, v in zip(fl.split('\\t'), vl.split('\\t')):
            if re.fullmatch(r'[A-Za-z_]\w{5}', fld) and value_kind(v): typ[fld.lower()][value_kind(v)] += 1
    # Values the code reads as numbers.
    for fld in re.findall(r'(?:Str_Num_Val|Convert\.To(?:Decimal|Int32|Int64|Double)|decimal\.Parse|int\.Parse)\s*\(\s*MiddleMan\.GetField\w*\([^,]+,\s*"\w+"\s*,\s*"([A-Za-z_]\w{5})"', src):
        typ[fld.lower()]['num'] += 1
# Records the code adds without a recnum of its own get their recnum from the table (an identity).
for f, src in srcs.items():
    for m in re.finditer(r'(AddNew(?:Parent|Child)Record|IsUpdatedRecord)\w*\(\s*\w+\s*,\s*"(\w+)"', src):
        start = src.rfind('new List<RecordDataInfo>', 0, m.start())
        before = src[start if start >= 0 else max(0, src.rfind('\n        }', 0, m.start())):m.start()]
        t = m.group(2).lower()
        # The record's fields, as the code lists them for the MiddleMan.
        for fld in re.findall(r'RecordDataInfo\(\s*"([A-Za-z_]\w{5})"', before):
            cols[t][fld.lower()].add(os.path.relpath(f, ROOT) + ':rd')
        if m.group(1).startswith('AddNew'):
            ident_ins[t].add(re.search(r'RecordDataInfo\(\s*"recnum"', before, re.I) is not None)
# A grid saved under its parent (DBFunctions.SaveGrid) carries the parent's fields the code adds to the dictionary it passes.
for f, src in srcs.items():
    for m in re.finditer(r'SaveGrid\(\s*\w+\s*,\s*"(\w+)"\s*,\s*[\w.]+\s*,\s*(\w+)', src):
        before = src[max(0, m.start() - 2000):m.start()]
        init = re.search(r'\b%s\s*=\s*new\b[^;{]*\{(.*?)\};' % m.group(2), before, re.S)  # or its collection initializer
        for fld in re.findall(r'\b%s\.Add\(\s*"([A-Za-z_]\w{5})"' % m.group(2), before) + re.findall(r'\{\s*"([A-Za-z_]\w{5})"', init.group(1) if init else ''):
            cols[m.group(1).lower()][fld.lower()].add(os.path.relpath(f, ROOT) + ':sg')
for f, src in srcs.items():
    consts.update(x.lower() for x in re.findall(r'const string Table = "(\w+)"', src))
for t in consts: tables[t] += 1
for f, src in srcs.items():
    middleman(src, os.path.relpath(f, ROOT))
    for l in literals(src):
        # after "table." a name is a column, even one that spells a keyword (empqtd.offset)
        for t, c in re.findall(r'\b([A-Za-z][A-Za-z0-9_]{5})\.([A-Za-z_][A-Za-z0-9_]{5})\b', l):
            if t.lower() in tables: cols[t.lower()][c.lower()].add(os.path.relpath(f, ROOT) + ':fl')
# The relations the drop-downs read (079 FormManager.Frm_Lod_Cmb fills a combo from its field's related table,
# Dbs_Tbl_Cmb): a combo bound to table.field that its screen fills with Dbs_Tbl_Cmb, or whose field is a table's name.
bound = collections.defaultdict(dict); listed = collections.defaultdict(dict)
for f, src in srcs.items():
    if not os.path.relpath(f, ROOT).startswith('079'): continue
    form = os.path.basename(f).split('.')[0]
    for name, t, c in re.findall(r'(?:this\.)?(\w+)\.DataField\s*=\s*"(\w+)\.(\w+)"', src):
        bound[form][re.sub(r'^_(\w+)_(\d+)$', r'\1[\2]', name)] = (t.lower(), c.lower())
    for t, name in re.findall(r'Dbs_Tbl_Cmb\("(\w+)",\s*ref\s+(?:this\.)?([\w\[\]]+)\)', src):
        listed[form][name] = t.lower()
rels = {}
for form, names in bound.items():
    for name, (t, c) in names.items():
        r = listed[form].get(name) or (c if re.search(r'(?i)com?b|cmb', name) and c in tables and c != t else None)
        if r: rels['%s.%s' % (t, c)] = r + '.recnum'
snap = set()
for src in srcs.values():
    snap.update(x.lower() for x in re.findall(r'dbo_SnapShot\]\.\[(?:RestoreSnapShot_)?([A-Za-z]\w{5})\]', src))
json.dump({'rels': rels, 'snapshot': sorted(snap), 'mmtables': sorted(mmtables), 'typ': typ, 'ins': {k: sorted(v) for k, v in ident_ins.items()}, 'tables': tables, 'cols': {t: {c: sorted(w) for c, w in v.items()} for t, v in cols.items()}}, sys.stdout, indent=0)
