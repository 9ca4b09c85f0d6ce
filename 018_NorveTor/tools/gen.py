#!/usr/bin/env python3
"""Writes the company baseline's dbo tables from derive.py's JSON: one table per name the code's SQL
or MiddleMan calls use, with the columns the code names, typed by how the code compares, sums and
multiplies them (else by the product's name endings), and the field library (fldlib) rows for them."""
import json, re, sys, collections
d = json.load(open(sys.argv[1]))
NOT_TABLES = {'common', 'apptel', 'report', 'select', 'values', 'ledger', 'period', 'status', 'option', 'update', 'column', 'either'}
allcols = set(c for v in d['cols'].values() for c in v)
six = lambda x: re.fullmatch(r'[a-z][a-z0-9_]{5}', x) is not None
tables = sorted(t for t in set(d['tables']) | set(m for m in d['mmtables'] if m not in allcols) if six(t) and t not in NOT_TABLES and t != 'fldlib')
typ = d['typ']
TEXT_NUM = {'trnnum', 'invnum', 'chknum', 'phnnum', 'faxnum', 'licnum', 'ordnum', 'pchnum', 'docnum', 'socsec', 'rtnmbr', 'homnum', 'cllphn', 'rslnum', 'rfinum', 'rfpnum', 'vernum', 'bnkact', 'serinv', 'pagnum', 'mannum', 'crtfid', 'usrdf1', 'usrdf2', 'usrdf5'}
MONEY = re.compile(r'(amt|bal|ttl|bdg|org|ovh|pft|wge|pay|pad|grs|tax|fic|med|cap|dep|lon|cst|bll|bl)$|^(amount|balnce|budget|salary|paymnt|profit|ovrhed|amt199)$')
RATE = re.compile(r'(rte|prc|qty|hrs|pct|unt|mls|rt[1-4])$')
INT = re.compile(r'(typ|sts|prd|yr|yer|qtr|cde|cls|grp|lvl|mth|dur|day|idx|seq)$|^(status|postyr|actprd|linnum|srcnum|hotlst|inactv|active|admacs|fldnum|fldlen|flddec|menu_[123]|priort|colnum|indent|haskid)$')
YESNO = {'cmpadm', 'intsec'}
# The field library's columns wherever they stand (fldlib, udfdef), as MiddleMan.LoadStaticFieldProperties
# and LoadUserDefinedFieldProperties read them: the type letter as text, the flags and menu numbers as numbers.
FIELD_LIBRARY = {'fldtyp': ('nvarchar(1)', 't'), 'lowval': ('decimal(18,4)', 'n'), 'hghval': ('decimal(18,4)', 'n'),
                 'qwklst': ('int', 'n'), 'usredt': ('int', 'n'), 'rptmn1': ('int', 'n'), 'rptmn2': ('int', 'n'),
                 'rptmn3': ('int', 'n'), 'relfld': ('nvarchar(50)', 't'), 'xmltag': ('nvarchar(50)', 't')}

def coltype(c):
    if c in ('_idnum', '_idref', '_linref') or c.endswith('gid'): return 'uniqueidentifier', 'g'
    if 'dte' in c or c in ('fscyrd', 'sentdt', 'needdt', 'issdat', 'usdate', 'schdte'): return 'date', 'd'
    e = typ.get(c, {}); text = e.get('text', 0); num = e.get('num', 0) + e.get('zero', 0)
    if c in FIELD_LIBRARY: return FIELD_LIBRARY[c]
    # Amounts the rules below would miss (a table's name, no money ending): an invoice's balance and discount taken,
    # an assembly's equipment cost (9-3, beside matcst), a time card line's job cost and comp subject wage (5-2-3's posting).
    if c in ('invbal', 'dsctkn', 'eqpcst', 'jobcst', 'cmpsub'): return 'decimal(14,2)', 'n'
    if c in YESNO: return "nvarchar(1) NULL DEFAULT ('N')", 'y'
    if c == 'dtanme': return 'nvarchar(30)', 't'  # the ledger number look-up pads its key to 30
    if text > num or c in TEXT_NUM or c in ('dtalin', 'sqltxt') or re.search(r'(dsc|nme)$', c): return ('nvarchar(max)' if c.endswith('txt') or c in ('dtalin', 'sqltxt') else 'nvarchar(50)'), 't'
    # A cost code is a number with three decimals (1.100 and 1.200 are two codes: 079 prints it ##0.000, 6-7-1 reads a decimal),
    # and 12-2's allocated quantity, a vendor's price and units complete (6-8-3, four places) are quantities, though named like tables.
    if c == 'cstcde': return 'decimal(14,3)', 'n'
    if c in ('invqty', 'vndprc', 'untcmp'): return 'decimal(14,4)', 'n'
    if c in ('recnum', 'lgrrec', 'lgract', 'subact', 'lgrref', 'sumact') or c.endswith('lgr') or e.get('key', 0) > 0 or (c.endswith('num') and c not in TEXT_NUM) or c in d['tables'] and c not in ('status',):
        return 'bigint', 'n'
    if MONEY.search(c): return 'decimal(14,2)', 'n'
    if RATE.search(c): return 'decimal(14,4)', 'n'
    if INT.search(c) or num > 0: return 'int', 'n'
    if c.endswith('txt'): return 'nvarchar(max)', 't'
    return 'nvarchar(50)', 't'

# The line grids whose designers give only the table as the Tag take the table's fields in field-number order
# (079 FormManager.Frm_Lod_Grd), so these tables list first the fields at the column numbers the screens use
# (srvlin 11-2 Grid2, apivln 4-2 GridColumn, arivln 3-2 GridColumn, pcorln 6-6-1 GridColumn,
# rcarln 3-11 and rcapln 4-6 GridColumn and the arivln/apivln field lists they save their grids into); col_NN holds a column whose field the code never names.
GRID_ORDER = {'srvlin': 'asmnum asmchk prtnum dscrpt alpnum untdsc prtqty prtprc extqty extprc tktnum blldte col_13 csttyp slstax gstsbj gstamt pstsbj pstamt hstsbj hstamt actnum subact invloc sernum sitloc eqpnum col_28',
              'apivln': 'prtnum prtdsc alpnum untdsc linqty linprc extttl hldamt invamt taxcde gstamt pstamt hstamt actnum subact invloc sernum usrdf1 gstsbj col_20 pstsbj col_22 hstsbj col_24 col_25 linref col_27',
              'arivln': 'col_01 dscrpt prtnum alpnum linqty linprc extprc untdsc hldrte hldamt bllamt gstsbj gstamt pstsbj pstamt hstsbj hstamt lgract subact cstcde phsnum col_22 col_23',
              'pcorln': 'prtnum prtdsc alpnum untdsc linqty linprc extttl rcvdte currnt cancel gstsbj pstsbj hstsbj cstcde csttyp taxabl invloc lgract subact usrdf1 ntetxt',
              'rcarln': 'prtnum dscrpt alpnum untdsc linqty linprc extprc taxabl hldrte hldamt bllamt gstsbj gstamt pstsbj pstamt hstsbj hstamt lgract subact cstcde usrdf1 ntetxt',
              'rcapln': 'prtnum prtdsc alpnum untdsc linqty linprc extttl hldamt invamt gstamt pstamt hstamt actnum subact usrdf1',
              # 3-7 GridColumn; prvbll, curbll, strmat, retamt and newcon as 033's AIA report adds them (billed to date = prvbll + curbll + strmat)
              'aialin': 'divnum cstcde dscrpt vndnum schamt chgamt newcon prvbll curbll retrte curret col_12 curstr strmat strret col_16 pctcmp col_18 retamt col_20 taxabl gstsbj col_23 pstsbj col_25 hstsbj col_27 usrdf1 ntetxt col_30 col_31',
              # 9-5 Grid6 (Grid_Data's columns 3-30 after the bid item and phase): Red_Tkf's and ValidateFieldData's code columns,
              # Grd_Imp_Estimating's part columns, Calc_Line's cost, tax, overhead and profit, the export's last column expnte
              # 6-7-1 GridColumn and the line field list it reads (Lne_Fld)
              'sbcnln': 'dscrpt cstcde csttyp amount change cntrct gstsbj pstsbj hstsbj billed remain usrdf1 ntetxt linref',
              # 6-8-1 GridColumn: cost to date, actual and cost to complete, over/under; budget, percent complete and the
              # commitments are worked out, not named
              'cscpln': 'cstcde col_02 cstdte col_04 actcmp cstcmp ovrund col_08 col_09 col_10 usrdf1 ntetxt',
              # the lists these screens read their grids with before saving them by the grid's fields: 6-10 (Dsp_Ttl's
              # columns 5-7), 6-9, 6-4-1 Grid1 and Grid2 (its Grid2Column), 9-5 Grid1
              'unprln': 'biditm itmcde dscrpt untdsc numunt cstunt ttlcst usrdf1 ntetxt untorg cstorg ttlorg',
              'prplin': 'itmnum cstcde dscrpt matprp labprp eqpprp subprp othprp usrcs6 usrcs7 usrcs8 usrcs9 ttlprp usrdf1 ntetxt matorg laborg eqporg suborg othorg cs6org cs7org cs8org cs9org ttlorg',
              'pmcgln': 'dscrpt estamt ovhmrk pftmrk reqprc aprprc cstcde csttyp usrdf1 ntetxt',
              'sbcgln': 'dscrpt chghrs chgunt bdgprc ovhmrk vndnum vndctc ctclin chgnum chgsts chgdte cstcde csttyp usrdf1 ntetxt linref',
              'glbvar': 'dscrpt abvnme untdsc glbval ntetxt',
              # the contact grids: 4-4's and 3-6's e-mail in column 5, fax in 7 and line reference in 11, which they read and
              # write by number, the ten fields 3-5 copies from a client's contacts into its columns 1-10 (notes in 10)
              'vndcnt': 'cntnme jobttl phnnum phnext e_mail cllphn faxnum othphn othdsc col_10 linref msolid',
              'clncnt': 'cntnme jobttl phnnum phnext e_mail cllphn faxnum othphn othdsc ntetxt linref',
              'jobcnt': 'cntnme jobttl phnnum phnext e_mail cllphn faxnum othphn othdsc ntetxt linref',
              # 11-2's dispatch grid (Grid1): employee 1 and equipment 2 (the header's employee and his equipment), the vendor
              # in 3 (a line with anything past column 3 needs one of 1-3; the dispatch board's line is an employee's or a
              # vendor's), priority 4, the schedule's date, start and finish in 5-7 (the header's), hours 8, the actual date
              # in 10 and its start, finish and hours in 11-13, the billed date in 14 (posting compares 5 or 10 and stamps 14,
              # as it does schdte or findte and bildte); 5-2-2 reads acthrs as the hours worked on findte
              'srvsch': 'empnum eqpnum vndnum priort schdte schstr schfin col_08 col_09 findte col_11 col_12 acthrs bildte',
              # 4-2's secondary payees: the columns it reads by number (name, amount, paid, balance, to pay) and saves in that order
              'scdpay': 'paynme amount amtpad balnce setpay',
              # 3-9's unit price billing lines: its GridColumn (quantities, totals, balances, the previous holdback and the
              # tax amounts are worked out, not named)
              'untlin': 'biditm itmcde itmnme untdsc untcst col_06 schamt col_08 chgamt col_10 col_11 col_12 col_13 col_14 curbll col_16 col_17 col_18 col_19 retrte retamt col_22 taxabl gstsbj col_25 pstsbj col_27 hstsbj col_29 usrdf1 ntetxt col_32',
              # 3-10-5 and 3-10-6's time and materials rates: the employee or equipment type and number its pick lists fill,
              # the straight rate that defaults overtime (x1.5) and premium (x2), the equipment's operating, standby and idle rates
              'tmemln': 'empnum cstcde rate01 rate02 rate03 minhrs',
              'tmeqln': 'eqptyp eqpnum oprrte stdrte idlrte minhrs',
              # 6-11-1's requested parts: the columns it copies into a purchase order's lines (6-6-1, saved as pcorln, notes
              # from column 12) and a subcontract's (6-7-1)
              'rqprln': 'prtnum prtdsc alpnum untdsc linqty linprc extttl cstcde csttyp taxabl col_11 ntetxt',
              # 6-8-2 and 6-8-3 (cost to complete by hours and by units): the cost code, the budget and to-date columns they
              # rebuild, the percent or units complete they save, the worked-out columns, then notes and user defined
              'hrcpln': 'cstcde col_02 col_03 col_04 actcmp col_06 col_07 ntetxt usrdf1',
              'uncpln': 'cstcde col_02 col_03 col_04 untcmp col_06 col_07 col_08 col_09 col_10 col_11 ntetxt usrdf1',
              # the job and equipment cost split windows (Common JobCosts, EquipmentCosts): the columns their ReadGrid field lists
              # fill, the record number in column 1
              'jobcst': 'col_01 wrkord jobnum dscrpt phsnum cstcde csttyp cstamt ntetxt',
              'eqpcst': 'col_01 eqpnum dscrpt cstcde csttyp cstamt ntetxt',
              # 9-3's assembly parts: the outline mark (prtchk, the first field the takeoff's assembly lists read), part, name,
              # quantity in 6, the part's cost in 7 (what 9-3's cost update saves as prtbil), formula in 9, cost code in 10,
              # task in 12 and notes in 14, as its recalculation and part import (Filter) use them
              'asmprt': 'prtchk prtnum prtnme col_04 col_05 prtqty prtbil col_08 prtfrm prtcde col_11 prttsk col_13 ntetxt',
              # 12-2's allocation lines: part 1, quantity 5, cost 6, amount 7, serial 8, from location 9, to location 12 (the
              # columns its totals, job cost lines and change list read); name, alpha part and unit after the part, as 12-2 reads
              # a part's defaults
              'invtln': 'prtnum prtdsc col_03 untdsc invqty invcst col_07 serial invloc col_10 col_11 dstloc',
              # 6-2's budget lines: the field list its grid printout pairs with columns 1-12, 14, 15 and 18-30, the unit
              # description in 13, user defined and notes in 16-17 (as 6-9) before the original budget columns
              'bdglin': 'cstcde hrsbdg matbdg labbdg eqpbdg subbdg othbdg usrcs6 usrcs7 usrcs8 usrcs9 ttlbdg untdsc estunt untcst usrdf1 ntetxt hrsorg matorg laborg eqporg suborg othorg cs6org cs7org cs8org cs9org ttlorg euntor ucstor',
              # 5-2-1's employee contacts: the e-mail address in column 5, where its cell button opens a mail message (as 4-4's)
              'empcnt': 'col_01 col_02 col_03 col_04 e_mail',
              # the service contracts window's coverage (ServiceContracts): the location in column 1, the equipment in column 1 and its location in 2, as
              # its lookups and pick lists (Imp_Lst) fill them
              'srcnlc': 'locnum',
              'srcneq': 'eqpnum locnum',
              # 3-8's lines: its column numbers (ColCostCode..ColBalance) and header totals of columns 4-8, 10 and 11, with the
              # editable fields in the order its Grd_Set_Edt lists them
              'lonlin': 'cstcde cdenme vndnum schamt chgord col_06 col_07 curbll pctcmp col_10 col_11 usrdf1 ntetxt',
              # 1-3's (and 1-1's, 1-2's) ledger transaction lines, as 1-4's: the entry's description defaulted into column 1,
              # the account in 2, debit and credit in 4 and 5 (its totals, bank total and the payroll correction's lines)
              'lgtnln': 'dscrpt lgract subact dbtamt crdamt usrdf1',
              # 1-4's recurring entry lines: the entry's description defaulted into column 1, the account in 2 (its type decides
              # the vendor charge), debit and credit in 4 and 5 (the totals and the charge)
              'rctnln': 'col_01 lgract lgrsub dbtamt col_05',
              # 6-11-6's daily field report grids: employee in 1 and wage group in 4 (its default), vendor in 1, equipment in 1
              # and its unit code in 4, and the bid item, code and unit its pick list (Imp_Lst) puts in 1-3
              'fdrpln': 'empnum col_02 col_03 paygrp',
              'fdrpsb': 'vndnum',
              'fdrpeq': 'eqpnum col_02 col_03 eqpunt',
              'fdrpun': 'itmnum itmcde untdsc',
              # the scheduling recap: job (the record number) in 1, then the phase, start and finish dates, the job's status in 5
              # and notes, as its Fil_Grd writes them
              'schedl': 'col_01 schphs strdte findte col_05 ntetxt',
              # 5-5-1's daily payroll lines: its GridColumns (the description, locality, certified, pay group, comp code,
              # department, rental, user defined, notes and absence columns are named nowhere for dlypyr), the line id in 30
              'dlypyr': 'empnum col_02 wrkord jobnum eqpnum col_06 col_07 phsnum cstcde paytyp col_11 payrte payhrs pcerte pieces col_16 col_17 opreqp eqpunt oprhrs stdhrs idlhrs col_23 col_24 col_25 col_26 col_27 col_28 col_29 lineid',
              # 5-2-2's time card lines: date, day, description, the work order and job (4-5), local tax 7, certified 8, the
              # job's phase 9, pay type, group, rate and hours 11-14, pieces and piece rate 15-16, absence, user defined and notes
              # 19-21, as its code reads them; the equipment, cost code, comp code and department in 5-5-1's places
              'tmcdln': 'dtewrk col_02 dscrpt wrkord jobnum eqpnum loctax crtfid phsnum cstcde paytyp paygrp payrte hrswrk pieces pcerte cmpcde dptmnt absnce usrdf1 ntetxt',
              # 5-3-10's pay types: its GridColumn, over Dbs_Mak_Qry's select of every field in field order (the record number,
              # field 0, in column 1)
              'paytyp': 'typnme shtnme col_04 systyp col_06 col_07',
              # a drop-down's related table lists its record number (field 0) and name (field 1): 079 Dbs_Tbl_Cmb
              'priort': 'title_ color_',
              'tkflin': 'asmnum asmchk prtnum prtdsc alpnum untdsc linqty linprc col_09 qtyfrm extqty extttl taxdst slstax ovhmrk ovhamt pftmrk pftamt bidprc prmvnd cstcde csttyp tsknum invloc col_25 ntetxt usrdf1 expnte pstsbj _idref'}
# A pay record's period and its start are dates (the posting code compares them with #date#);
# elsewhere payprd is an employee's pay period number. A work order line's billed to date is the
# quantity 11-2 adds the current one to, and its sales tax flag is Y/N (Yes/No in the grid); a PO line's
# received to date is the quantity taken off its ordered quantity; a cost-to-complete line's cost to date and cost to complete are amounts; an employee deduction's offset is a rate, as its dedrte.
# An alert's query (its from clause, field, sort and selection lists, criteria), its mail body and its addresses are texts of any length (7-6's wizard, 035).
TABLE_COLUMN_TYPES = {('payrec', 'payprd'): ('date', 'd'), ('payrec', 'strprd'): ('date', 'd'), ('srvlin', 'blldte'): ('decimal(14,4)', 'n'),
                      ('pcorln', 'rcvdte'): ('decimal(14,4)', 'n'), ('srvlin', 'slstax'): ('nvarchar(50)', 't'),
                      ('cscpln', 'cstdte'): ('decimal(14,2)', 'n'), ('cscpln', 'cstcmp'): ('decimal(14,2)', 'n'), ('empqtd', 'offset'): ('decimal(14,4)', 'n')}
TABLE_COLUMN_TYPES.update({('altqry', c): ('nvarchar(max)', 't') for c in ('qrytbl', 'qrydsp', 'qrysrt', 'qrysel', 'qrycrt', 'altbdy', 'mailto', 'mailcc')})
# a schedule's task GUID is the task writer's text (32 hex digits, upper case: 079 ReportScheduling, 019 Migration), not a uniqueidentifier
TABLE_COLUMN_TYPES.update({(t, 'tskgid'): ('nvarchar(50)', 't') for t in ('altscd', 'rptscd')})
# A contact's job title is text (7-4 writes the mail program's job title into it; 3-5 copies a client contact's).
TABLE_COLUMN_TYPES.update({(t, 'jobttl'): ('nvarchar(50)', 't') for t in ('clncnt', 'jobcnt', 'vndcnt')})
# The field library's relations (fldlib.relfld: the table.field a field refers to), as the code reads them: a grid's or header's
# lookup opens only on a field with one and lists its table (079 GridManager.KeyDown, Lookup), 017 JobSecurity finds a table's job
# column by "actrec.recnum", MiddleMan's related-field joins follow them, 019's migration checks a reference by them. A field
# relates to a drop-down's table (derive.py), else to the key its name stands for in the code (REFERS: the relations the code
# names, the tables 019 ForeignKeyManager keeps track of, the description look-ups such as GetField(.., "cstcde", "cdenme",
# code, "recnum")), else, a number named like a table, to that table's record number (the rule that types it above). A
# table relates to itself only where the code names it (a summary account, a part's labour part). Its own key, the amounts
# and quantities named like a table, a status, and the columns derive.py misread (the payroll record's line tables in 019's
# audit list, "From DlyPyr,paytyp.dlypyr", the job menu flag) relate to nothing; nor does a field with no such evidence. A
# cost's pay record (jobcst, eqpcst payrec) stays unrelated too: MiddleMan would left-join the costs into every pay record
# read of several tables, and the certified payroll (033 Rpt05010621) then fails.
REFERS = {'jobnum': 'actrec.recnum', 'vndnum': 'actpay.recnum', 'clnnum': 'reccln.recnum', 'empnum': 'employ.recnum',
          'eqpnum': 'eqpmnt.recnum', 'prtnum': 'tkfprt.recnum', 'actnum': 'lgract.recnum', 'sumact': 'lgract.recnum', 'labnum': 'tkfprt.recnum',
          'subact': 'lgrsub.recnum', 'phsnum': 'jobphs.phsnum', 'itmnum': 'biditm.itmnum', 'locnum': 'srvloc.locnum'}
# A service line's and a service contract's equipment is the client's (019 TriggersAndConstraintsManager tests it against
# srveqp), and an inventory table's location is an inventory location.
REFERS_IN = {('srvlin', 'eqpnum'): 'srveqp.eqpnum', ('srcneq', 'eqpnum'): 'srveqp.eqpnum', ('srveqp', 'eqpnum'): 'srveqp.eqpnum'}
MISREAD = {('payrec', c) for c in ('pstpyr', 'tmcddd', 'tmcdln', 'tmcdtx', 'tmcdbn', 'tmcdpg', 'tmcdwc')} | {('paytyp', 'dlypyr'), ('mnudat', 'jobmnu'),
                                                                                                    ('jobcst', 'payrec'), ('eqpcst', 'payrec')}
def relation(t, c, sqlt):
    key = sqlt.startswith('bigint') or c == 'cstcde'
    r = key and (t, c) not in MISREAD and (REFERS_IN.get((t, c)) or (t[:3] == 'inv' and c == 'locnum' and 'invloc.recnum') or REFERS.get(c)
                                           or c in tables and c != 'status' and c + '.recnum') or ''
    r = d['rels'].get('%s.%s' % (t, c)) or (r if r[:6] != t or (t, c) in (('lgract', 'sumact'), ('tkfprt', 'labnum')) else '')
    return r if r[:6] in tables else ''
out = []; lib = []; ncols = 0; snapshot = []
for t in tables:
    cols = sorted(c for c in d['cols'].get(t, {}) if re.fullmatch(r'[a-z_][a-z0-9_]{5}', c) or c == '_linref')
    cols = [c for c in cols if c not in ('_idnum', 'recnum')]
    order = GRID_ORDER.get(t, '').split(); cols = order + [c for c in cols if c not in order]
    # every insert the code makes leaves recnum to the table (9-5's Sav_Tkf gives each takeoff line its job's number)
    ident = d['ins'].get(t) == [False] and t != 'tkflin'
    lines = ['    [_idnum] uniqueidentifier NOT NULL DEFAULT (NEWID())',
             '    [recnum] ' + ('decimal(14,3)' if t == 'cstcde' else 'bigint') + (' IDENTITY(1,1)' if ident else '') + ' NOT NULL' + ('' if ident else ' DEFAULT (0)')]
    # the table's own row, field 0: its record number, digits (079 Dbs_Tbl_Cmb, 021 CalcProcessing, Frm_Vfy_Txt); a cost code's is a code of three decimals
    lib.append((t, 0, 'recnum', 'N', 14, 3, '') if t == 'cstcde' else (t, 0, 'recnum', 'I', 10, 0, ''))
    for i, c in enumerate(cols, 1):
        sqlt, k = TABLE_COLUMN_TYPES.get((t, c)) or coltype(c)
        if k == 'n': sqlt += ' NOT NULL DEFAULT (0)'
        elif k == 'g': sqlt += ' NULL'
        elif k != 'y': sqlt += ' NULL'
        if (t, c) == ('lgract', 'sumact'): sqlt = 'bigint NULL'  # no summary account: NULL, as 019's migration checks [FK:lgract.sumact] again WITH CHECK
        lines.append('    [%s] %s' % (c, sqlt))
        m = re.match(r'\w+\((\d+|max)(?:,(\d+))?\)', sqlt)
        ln = 0 if not m or m.group(1) == 'max' else int(m.group(1))
        lib.append((t, i, c, {'n': 'N', 'd': 'D', 'y': 'Y', 'g': 'C'}.get(k, 'M' if 'max' in sqlt else 'C'), ln, int(m.group(2)) if m and m.group(2) else 0, relation(t, c, sqlt)))
    ncols += len(lines)
    out.append('CREATE TABLE [dbo].[%s] (\n%s\n)\nGO' % (t, ',\n'.join(lines)))
    if t in d['snapshot']:
        # The payroll year's copy: the same columns and the year it was taken in.
        snapshot.append('CREATE TABLE [dbo_SnapShot].[%s] (\n    [payrollyear] int NOT NULL,\n%s\n)\nGO' % (t, ',\n'.join(lines).replace(' IDENTITY(1,1)', '')))
# The foreign keys the code reads or names, under its names [FK:<table>.<field>]. It reads them for MiddleMan's joins on a
# composite key (017 DataDefs.GetSourceColumnNameForRelation): a phase's or bid item's job is the line's header (MiddleMan.
# GetParentTable) or the table's job, a subaccount's account is the table's ledger account, a service location's client the
# table's client. It names [FK:attdtl._idref] (019 ErrorHandler) and those 019 TriggersAndConstraintsManager suspends and
# tests with the fields its GetReferentialIntegrityViolations pairs (a bid item with its job, the client's equipment and
# location with the client). The program's own saves leave such a reference 0 or empty (a cost without a job, an account
# without a summary account), so each key stays unchecked (NOCHECK): the catalogue holds it, the rows are not held to it.
# What a key references is unique.
PARENT = dict({'bdglin': 'budget', 'cscpln': 'cstcmp', 'hrcpln': 'hrscmp', 'prplin': 'propsl', 'tkflin': 'ptotkf', 'uncpln': 'untcmp',
               'unprln': 'untprp'}, **{t: 'schedl' for t in ('schlin', 'schdte', 'schemp', 'scheqp', 'schprd', 'schsub')})
related = collections.defaultdict(dict)
for r in lib:
    if r[6]: related[r[0]].setdefault(r[6], r[2])
fks = [('attdtl', '_idref', ['_idref'], 'atchmt', ['_idnum']), ('lgract', 'sumact', ['sumact'], 'lgract', ['recnum']),
       ('tkfprt', 'labnum', ['labnum'], 'tkfprt', ['recnum']), ('fdrpun', 'itmnum', ['jobnum', 'itmnum'], 'biditm', ['recnum', 'itmnum'])]
fks += [(t, c, ['clnnum', c], rt, ['recnum', c]) for t, c, rt in (('srvlin', 'eqpnum', 'srveqp'), ('srcneq', 'eqpnum', 'srveqp'),
                                                                   ('srcneq', 'locnum', 'srvloc'), ('srcnlc', 'locnum', 'srvloc'))]
for t in tables:
    r = related[t]
    if ('jobphs.phsnum' in r or 'biditm.itmnum' in r) and (t in PARENT or 'actrec.recnum' in r):
        fks.append((t, 'recnum', ['recnum'], PARENT[t], ['recnum']) if t in PARENT else (t, r['actrec.recnum'], [r['actrec.recnum']], 'actrec', ['recnum']))
    for part, whole in (('lgrsub.recnum', 'lgract'), ('srvloc.locnum', 'reccln')):
        if part in r and whole + '.recnum' in r: fks.append((t, r[whole + '.recnum'], [r[whole + '.recnum']], whole, ['recnum']))
fks = list({k[:2]: k for k in fks if k[0] in tables and k[3] in tables}.values())
cols = lambda cs: ', '.join('[%s]' % c for c in cs)
unique = lambda keys: ['ALTER TABLE [dbo].[%s] ADD CONSTRAINT [UQ:%s.%s] UNIQUE (%s)\nGO' % (t, t, '.'.join(k), cols(k)) for t, k in keys]
out += unique(sorted(set((k[3], tuple(k[4])) for k in fks)))
for t, c, cs, rt, rcs in fks:
    out.append('ALTER TABLE [dbo].[%s] WITH NOCHECK ADD CONSTRAINT [FK:%s.%s] FOREIGN KEY (%s) REFERENCES [dbo].[%s] (%s)\nGO\n'
               'ALTER TABLE [dbo].[%s] NOCHECK CONSTRAINT [FK:%s.%s]\nGO' % (t, t, c, cols(cs), rt, cols(rcs), t, t, c))
# A header's lines go with it: 014 ArchiveProcessor deletes these headers alone, and their child tables (017 DataDefs.
# GetChildTables) reference the header with a cascading delete, by the header's _idnum that the saves write into the line's
# _idref (SaveGrid, AddNewChildRecord), or, where a child has no _idref, by the header's record number.
# The custom field tables (*_u) that GetChildTables also lists stay out.
CHILDREN = {'lgrtrn': 'lgtnln elcrcp', 'acpinv': 'apivln acppmt scdpay', 'acrinv': 'arivln acrpmt artxdt acrhst',
            'srvinv': 'srvlin srvsch srvpmt srtxdt srvhst', 'invalc': 'invtln', 'prmchg': 'pmcgln sbcgln', 'invbal': 'invout'}
lines = [(c, '_idref' if '_idref' in d['cols'].get(c, {}) else 'recnum', h, '_idnum' if '_idref' in d['cols'].get(c, {}) else 'recnum')
         for h, cs in CHILDREN.items() for c in cs.split() if c in tables]
out += unique(sorted(set((l[2], (l[3],)) for l in lines) - set((k[3], tuple(k[4])) for k in fks)))
for t, c, h, k in lines:
    out.append('ALTER TABLE [dbo].[%s] ADD CONSTRAINT [FK:%s.%s] FOREIGN KEY ([%s]) REFERENCES [dbo].[%s] ([%s]) ON DELETE CASCADE\nGO' % (t, t, c, c, h, k))
sys.stderr.write('%d tables, %d columns\n' % (len(tables) + 1, ncols + 42))
print('\n'.join(out))
print('CREATE SCHEMA [dbo_SnapShot]\nGO')
print('\n'.join(snapshot))
sys.stderr.write('snapshot: %d of %s\n' % (len(snapshot), d['snapshot']))
def span(r):
    # A number field takes what its column holds (the screens refuse a value outside lowval..hghval).
    if r[3] != 'N': return '0, 0'
    h = '9' * (r[4] - r[5]) + ('.' + '9' * r[5] if r[5] else '') if r[4] else '99999999999999'
    return '-%s, %s' % (h, h)
print('-- The field library: a row per table (fldnum 0, its record number) and per column, typed as above; a number field\'s range is its column\'s;')
print('-- a drop-down\'s field names the table its values come from.')
for i in range(0, len(lib), 200):
    print('INSERT INTO [dbo].[fldlib] ([tblnam],[fldnum],[fldnme],[fldtyp],[fldlen],[flddec],[lowval],[hghval],[relfld]) VALUES\n' +
          ',\n'.join("(N'%s', %d, N'%s', N'%s', %d, %d, " % r[:6] + span(r) + ", N'%s')" % r[6] for r in lib[i:i + 200]) + '\nGO')
# A related table's look-ups find a record by its key (017 DataDefs.GetKeyFieldName: natkey 1) and show its description
# (GetDescriptionFieldName: recdsc 1; 079 Dbs_Red_Dsc, which the lookups, grids and record checks read): the record number
# a relation names, and the name the code's description look-ups read, GetField(.., "<table>", "<name>", key, "recnum").
DESCRIPTION = {'actpay': 'vndnme', 'actrec': 'jobnme', 'cstcde': 'cdenme', 'cstdiv': 'divnme', 'csttyp': 'typnme', 'dptmnt': 'dptnme',
               'eqpmnt': 'eqpnme', 'grplst': 'grpnme', 'invloc': 'locnme', 'jobsts': 'stsnme', 'jobtyp': 'typnme', 'lgract': 'shtnme',
               'payded': 'clcnme', 'paygrp': 'grpnme', 'paypst': 'pstnme', 'paytyp': 'typnme', 'payuni': 'uninme', 'reccln': 'clnnme',
               'schtsk': 'tsknme', 'srvtyp': 'typnme', 'taxdst': 'dstnme', 'taxent': 'entnme', 'trntyp': 'typnme', 'tsktyp': 'tsknme',
               'wkrcmp': 'cdenme', 'employ': 'fstnme'}
# (A table without such a name keeps neither: its look-ups read nothing rather than a description field of none.)
keyed = sorted(t for t in set(r[6][:6] for r in lib if r[6].endswith('.recnum')) if DESCRIPTION.get(t) in d['cols'].get(t, {}))
print("UPDATE [dbo].[fldlib] SET [natkey] = 1 WHERE [fldnum] = 0 AND [tblnam] IN (%s)\nGO" % ', '.join("N'%s'" % t for t in keyed))
print("UPDATE [dbo].[fldlib] SET [recdsc] = 1 WHERE %s\nGO" % ' OR '.join("[tblnam] = N'%s' AND [fldnme] = N'%s'" % (t, DESCRIPTION[t])
                                                             for t in keyed))
