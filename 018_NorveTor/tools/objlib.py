#!/usr/bin/env python3
"""The XML API's object library rows (objlib, objkey, the fields' XML tags in fldlib) for the add
requests the plug-ins send: 055's and 056's request classes (XmlSerialization/SMBEntities). An
object is the request's name before "Add" (ClientAddNextRq: Client); its elements are the
request's [XmlElement] properties, and a contact list ([XmlElement("ClientContactAdd")]) is its
lines object (ClientContact). The tables are those 060's handler for the object names
(DataHandlerFactory: Client is ClientHandler): the contact fields its ContactFieldHasEntry lists
are the lines table, in ContactAdd's element order (a column that is not text takes no tag); the
other table is the object's. The header elements' columns are named below, each checked against
the derived table (an element whose column is not there gets no tag). The Canadian tags are 055's
ReplaceStateTag renames. The lists 055's required-information window reads (vendor types, job
types and statuses) are objects too. The key is the record number, the ObjectRef's ObjectID; it
is field 0 of the field library (its first field), as the data handler takes its header's first field
as the key, unless the table numbers its rows itself (an identity)."""
import re, sys, os
root, tables_sql = sys.argv[1], open(sys.argv[2]).read()
src = lambda p: open(os.path.join(root, p), encoding='utf-8').read()
REQUESTS = ['055_NorveTorApiInterface/src/XmlSerialization/SMBEntities',
            '056_NorveTorScaPlugin/src/Shared/API/XmlSerialization/SMBEntities']
# Request element -> the object table's column, where the table holds one for it.
COLUMNS = {
    'Client': dict(Name='clnnme', ShortName='shtnme', Addr1='addrs1', Addr2='addrs2', City='ctynme', State='state_',
                   PostalCode='zipcde', CrossStreet='crsstr', ClientStatusRef='status'),
    'Vendor': dict(Name='vndnme', ShortName='shtnme', OwnerName='ownnme', Addr1='addrs1', Addr2='addrs2', City='ctynme',
                   State='state_', PostalCode='zipcde', VendorTypeRef='vndtyp', Memo='ntetxt'),
    'Job': dict(Name='jobnme', ShortName='shtnme', ClientRef='clnnum', Addr1='addrs1', Addr2='addrs2', City='ctynme',
                State='state_', PostalCode='zipcde', BidOpenDate='biddte', ContractDate='ctcdte', JobTypeRef='jobtyp',
                JobStatusRef='status', Memo='ntetxt'),
    'DailyPayroll': dict(EmployeeRef='empnum', JobRef='jobnum', RepairedEquipmentRef='eqpnum', PhaseRef='phsnum',
                         CostCodeRef='cstcde', PayType='paytyp', Rate='payrte', Duration='payhrs'),
}
# The ObjectRef's elements beside ObjectID (056's SmbXmlObject.WorkDate).
KEYS = {'DailyPayroll': dict(WorkDate='paydte')}
# The lists the required-information window (055) reads ("Select * From VendorType"): their tables.
LISTS = dict(VendorType='vndtyp', JobType='jobtyp', JobStatus='jobsts')
# The screen each object's menu opens (Run_Mnu): its menu numbers are the form's name.
FORMS = dict(Client='Frm3_6', Vendor='Frm4_4', Job='Frm3_5', DailyPayroll='Frm5_5_1')

columns = {m.group(1): dict(re.findall(r'\[(\w+)\] (\w+(?:\(\d+,\d+\))?[^,\n]*)', m.group(2)))
           for m in re.finditer(r'CREATE TABLE \[dbo\]\.\[(\w+)\] \((.*?)\n\)', tables_sql, re.S)}
def elements(text):
    return re.findall(r'\[XmlElement(?:\(\))?\]\s*public\s+[\w?]+\s+(\w+)', text)
files = {f: src(os.path.join(d, f)) for d in REQUESTS for f in sorted(os.listdir(os.path.join(root, d)))}
contact = elements(files['ContactAdd.cs'])
rename = re.findall(r'Replace\("<(\w+)", "<(\w+)"\)', re.search(r'static string ReplaceStateTag.*?\n        }', src(
    '055_NorveTorApiInterface/src/XmlSerialization/ApiManager.cs'), re.S).group(0))
canadian = lambda tag: dict(rename).get(tag, tag)
factory = src('060_ZalriRixAPI/src/DataHandlerFactory.cs')
objects, tags, keys = [], [], []
for f, text in files.items():
    m = re.match(r'(\w+?)Add\w*Rq(_Canada)?\.cs$', f)
    if not m or m.group(1) in [o[0] for o in objects]:
        continue
    obj = m.group(1)
    handler = src('060_ZalriRixAPI/src/%s.cs' % re.search(r'case "%s":\s*handler = new (\w+)\(\)' % obj, factory).group(1))
    named = re.findall(r'"(\w{6})\.\w+', handler)
    listed = re.search(r'bool ContactFieldHasEntry\(.*?\{(.*?)\n\s*while', handler, re.S)
    listed = re.findall(r'(\w{6})\.(\w+)', listed.group(1)) if listed else []
    lines = listed[0][0] if listed else None
    table = max({t for t in named if t != lines}, key=named.count)
    menu = [int(n) for n in FORMS[obj][3:].split('_')] + [0, 0]
    objects.append((obj, table, '', menu[:3]))
    # A table that numbers its rows itself (an identity) is written without its record number.
    keys.append((table, None if 'IDENTITY' in columns[table]['recnum'] else 'ObjectID'))
    for key, field in KEYS.get(obj, {}).items():
        tags.append((table, field, key))
    for element in elements(text):
        field = COLUMNS[obj].get(element)
        if field in columns[table]:
            tags.append((table, field, element))
    contacts = re.search(r'XmlElement\("(\w+)Add", typeof\(ContactAdd\)\)', text)
    if contacts and lines:
        objects.append((contacts.group(1), lines, obj, menu[:3]))
        keys.append((lines, None))
        for element, (_, field) in zip(contact, listed):
            # The contact's elements are text: a column typed otherwise takes no tag.
            if columns[lines].get(field, '').startswith('nvarchar'):
                tags.append((lines, field, element))
# Each list answers its record number as ObjectID and its one name column under the name the window
# reads (ParseIDValueResponse(response, "Name")), in the menu of the object the window adds.
window = src('055_NorveTorApiInterface/src/UI/EntityRequiredInformationForm.cs')
for lst, value in re.findall(r'PushQueryToApi\("Select \* From (\w+)".*?\n.*?ParseIDValueResponse\(response, "(\w+)"\)', window):
    table = LISTS[lst]
    owner = [o for o in objects if lst.startswith(o[0])][0]
    objects.append((lst, table, '', owner[3]))
    keys.append((table, 'ObjectID'))
    tags.append((table, [c for c, t in columns[table].items() if t.startswith('nvarchar')][0], value))
# The window's client statuses are asked for by category ("SELECT Code, Name, ID FROM CCSELECTIONS WHERE
# CategoryTemplateID = '1162'", 055's StringsInternal): they are 3-6's client status list (clnsts), a view
# named in the six characters the library keeps, with the query's columns; its ID is the record number,
# answered as ObjectID. No list of the schema numbers the lead sources (1172), so none are selected.
query = re.search(r'"SQL_ClientStatus_Query".*?<value>SELECT (.*?) FROM (\w+) WHERE (\w+) = \'(\d+)\'', src(
    '055_NorveTorApiInterface/src/StringsInternal.resx')).groups()
code, name, ident = [c.strip() for c in query[0].split(',')]
selections = dict(name=query[1], table='ccslct', columns=[(code.lower(), 'N', code), (name.lower(), 'C', name),
                  (ident.lower(), 'N', 'ObjectID'), (query[2].lower(), 'C', query[2])])

q = lambda s: "N'%s'" % s
print('-- The object library: each add request object of 055 and 056, its table and its menu (objlib),')
print('-- its key (objkey; a lines table is keyed by its header\'s record number and its line number),')
print('-- the record number in the field library, and the XML tags of the fields the requests write.')
print('INSERT INTO [dbo].[objlib] ([objnam], [tblnam], [hdrnam], [addrq_], [modrq_], [delrq_], [qryrq_], [menu1_], [menu2_], [menu3_], [optin_]) VALUES')
print(',\n'.join("(%s, %s, %s, N'Y', N'Y', N'Y', N'Y', N'%d', N'%d', N'%d', N'N')" % ((q(o), q(t), q(h)) + tuple(m)) for o, t, h, m in objects))
print('GO')
print('INSERT INTO [dbo].[objkey] ([objnam], [fldnam], [fldord], [usradd]) VALUES')
rows = []
lined = [o[1] for o in objects if o[2]]
for table, tag in keys:
    rows.append("(%s, N'recnum', 1, %d)" % (q(table), 0 if 'IDENTITY' in columns[table]['recnum'] else 1))
    if table in lined:
        rows.append("(%s, N'linnum', 2, 0)" % q(table))
rows += ["(%s, %s, 2, 1)" % (q(t), q(f)) for t, f, k in tags if k in sum([list(v) for v in KEYS.values()], [])]
print(',\n'.join(rows))
print('GO')
for t, k in keys:
    if 'IDENTITY' not in columns[t]['recnum']:
        # A lines table's record number is its header's, written as the number the header was given.
        print("UPDATE [dbo].[fldlib] SET [xmltag] = %s, [canxml] = %s, [lowval] = 0, [hghval] = 99999999999999%s WHERE [tblnam] = %s AND [fldnum] = 0"
              % (((q(k), q(k)) if k else ('NULL', 'NULL')) + ('' if k else ", [fldtyp] = N'N', [fldlen] = 0", q(t))))
        print('GO')
for table, field, tag in tags:
    # A number the request writes takes the range its column holds.
    m = re.match(r'decimal\((\d+),(\d+)\)', columns[table][field])
    h = '9' * (int(m.group(1)) - int(m.group(2))) + '.' + '9' * int(m.group(2)) if m else '99999999999999'
    rng = ", [lowval] = -%s, [hghval] = %s" % (h, h) if not re.match(r'nvarchar|date', columns[table][field]) else ''
    print("UPDATE [dbo].[fldlib] SET [xmltag] = %s, [canxml] = %s%s WHERE [tblnam] = %s AND [fldnme] = %s" % (q(tag), q(canadian(tag)), rng, q(table), q(field)))
    print('GO')
t, c = selections['table'], selections['columns']
print("CREATE VIEW [dbo].[%s] AS SELECT [recnum] AS [%s], [recnum] AS [%s], [stsnme] AS [%s], N'%s' AS [%s] FROM [dbo].[clnsts]"
      % (t, c[2][0], c[0][0], c[1][0], query[3], c[3][0]))
print('GO')
print("INSERT INTO [dbo].[objlib] ([objnam], [tblnam], [hdrnam], [addrq_], [modrq_], [delrq_], [qryrq_], [menu1_], [menu2_], [menu3_], [optin_]) VALUES")
print("(%s, %s, N'', N'N', N'N', N'N', N'Y', N'3', N'6', N'0', N'N')" % (q(selections['name']), q(t)))
print('GO')
print('INSERT INTO [dbo].[fldlib] ([tblnam], [fldnum], [fldnme], [fldtyp], [fldlen], [flddec], [lowval], [hghval], [xmltag], [canxml]) VALUES')
print(',\n'.join("(%s, %d, %s, N'%s', %d, 0, 0, 99999999999999, %s, %s)" % (q(t), n + 1, q(f), typ, 50 if typ == 'C' else 0, q(tag), q(tag))
                 for n, (f, typ, tag) in enumerate(c)))
print('GO')
sys.stderr.write('%d objects, %d tags\n' % (len(objects), len(tags)))
