#!/usr/bin/env python3
"""The main menu's rows (mnudat) from the code: the menu numbers Run_Mnu switches on
(MBMainMenu.RunMenu.cs), named by the screens' own captions ("1-1 Checks and Bank Charges") where the
code has one, else by the comment the code gives the case."""
import re, sys, os
root = sys.argv[1]
src = open(os.path.join(root, '079_ZalriRixMasterBuilder/src/Forms/Main/MBMainMenu.RunMenu.cs'), encoding='utf-8').read()
captions = {}
for dp, dn, fn in os.walk(os.path.join(root, '079_ZalriRixMasterBuilder/src')):
    for f in fn:
        if f.endswith('.cs'):
            for m in re.finditer(r'(?:\.Text|DlgTtl|Caption) = "(\d{1,2})-(\d{1,2})(?:-(\d{1,2}))? +([^"(]+?)\s*"', open(os.path.join(dp, f), encoding='utf-8', errors='ignore').read()):
                captions.setdefault((int(m.group(1)), int(m.group(2)), int(m.group(3) or 0)), m.group(4).strip())
start = src.index('switch (GlobalConstants.RptMn1)')
stack = []  # (level, brace depth inside the switch)
path = [0, 0, 0]; depth = 0; rows = {}; pending = None
i = start
tok = re.compile(r'switch \(GlobalConstants\.RptMn([123])\)|case (\d+):[ \t]*(?://[ \t]*([^\n]*))?|//([^\n]*)|\{|\}')
for m in tok.finditer(src, start):
    t = m.group(0)
    if m.group(1):
        stack.append([int(m.group(1)), None]); continue
    if t == '{':
        depth += 1
        if stack and stack[-1][1] is None: stack[-1][1] = depth
        continue
    if t == '}':
        if stack and stack[-1][1] == depth:
            stack.pop()
            if not stack: break
        depth -= 1; continue
    if m.group(2) and stack:
        level = stack[-1][0]
        path[level - 1] = int(m.group(2))
        for k in range(level, 3): path[k] = 0
        key = tuple(path); pending = key
        if m.group(3): rows.setdefault(key, m.group(3).strip()); pending = None
        else: rows.setdefault(key, None)
        continue
    if m.group(4) is not None and pending is not None:
        if rows.get(pending) is None: rows[pending] = m.group(4).strip()
        pending = None
out = {}
for key, text in rows.items():
    name = captions.get(key) or (text or '').split('|')[-1].strip()
    if not captions.get(key) and re.search(r'\b(is|are|the|so|after|when|only|not|to)\b', name): name = ''
    if re.fullmatch(r'[A-Z][A-Z &/-]+', name): name = name.title()
    if name and not re.search(r'\.FRM|required|is refused', name, re.I):
        out[key] = name
for key, name in captions.items():
    out.setdefault(key, name)
print('-- The main menu (mnudat): the menu numbers Run_Mnu opens, named by the screens\' captions or the code\'s comment.')
print('INSERT INTO [dbo].[mnudat] ([menu_1], [menu_2], [menu_3], [mnudsc]) VALUES')
print(',\n'.join("(%d, %d, %d, N'%s')" % (k + (out[k].replace("'", "''"),)) for k in sorted(out)))
print('GO')
sys.stderr.write('%d menu rows\n' % len(out))
