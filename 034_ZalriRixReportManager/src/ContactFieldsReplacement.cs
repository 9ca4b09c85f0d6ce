/*
 * Rewrites report and form design text files that still use dotted contact fields such as
 * reccln.contct, switching them to the caret form listed in _deprecatedContactFields. A
 * lower-cased scan of the whole file picks out the old fields present. If any are found, the file
 * is read line by line and header lines are copied at fixed positions for its version. The
 * calculated-fields line gains definitions fetched from glbclc for each replacement marked locked,
 * and every later line has old names replaced. The result overwrites the original file, and report
 * files also get record-number fields and NoPrint lines when the added definitions need them.
 */
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZalriRix.ReportManager
{
	public class ContactFieldsReplacement 
	{
        /// <summary>
        /// Maps each old dotted name, with keys all in lower case, to its caret replacement; the
        /// constructor fills it once. Two actpay keys share one replacement.
        /// </summary>
        private Dictionary<string, string> _deprecatedContactFields = new Dictionary<string, string>();
        

		public ContactFieldsReplacement()
		{
            BuildDeprecatedContactFieldList();
		}

        /// <summary>
        /// rpfDirectory and rpfName are joined with no separator added, so the directory must end
        /// with one. Nothing happens unless the file exists, IsCustomReport accepts the name and at
        /// least one old field is found.
        /// </summary>
        public void FixRPF(Connection connection, string rpfDirectory, string rpfName)
        {
            if(File.Exists(rpfDirectory + rpfName))
            {
                bool isCustom = IsCustomReport(rpfName);
                if(isCustom)
                {
                    string rpfPath = rpfDirectory + rpfName;
                    List<string> rpfCalcs = GetAddedCalcFields(rpfPath);
                    if (rpfCalcs.Count > 0)
                    {
                        RebuildRPF(connection, rpfPath, rpfCalcs);
                    }
                }
            }
        }

        /// <summary>
        /// Does the same as FixRPF, but takes a full path and has no custom-report check.
        /// </summary>
        public void FixFormDesign(Connection connection, string formPath)
        {
            if (File.Exists(formPath))
            {
                List<string> formCalcs = GetAddedCalcFields(formPath);
                if (formCalcs.Count > 0)
                {
                    RebuildFormDesign(connection, formPath, formCalcs);
                }
            }
        }

        private void RebuildFormDesign(Connection connection, string formPath, List<string> addedFormCalcFields)
        {
            int version = 0;
            string calcFieldLine = string.Empty;
            string addedCalcs = string.Empty;
            string newCalcFields = string.Empty;
            List<string> rebuiltForm = new List<string>();
            using (StreamReader reader = new StreamReader(formPath, Encoding.Default))
            {
                string firstline = reader.ReadLine();
                if (firstline.ToLower().Contains("version"))
                {
                    // The version is the single digit at index 9 of the first line, so a first
                    // line whose tenth character is '2' gives 2. Without 'version' anywhere in
                    // that line, the version stays 0.
                    version = int.Parse(firstline.Substring(9, 1));
                }

                // Before version 2 the first line is itself the calc-fields line. From version 2
                // it is the second line, followed by six header lines copied verbatim.
                if (version < 2)
                {
                    calcFieldLine = firstline;
                    addedCalcs = GetAddedCalcs(connection, addedFormCalcFields, calcFieldLine);
                    // Header lines bypass RebuildLine, so only the lines after them have old names
                    // replaced.
                    rebuiltForm.Add(calcFieldLine + addedCalcs);
                    rebuiltForm.Add(reader.ReadLine());
                }
                else
                {
                    rebuiltForm.Add(firstline);
                    calcFieldLine = reader.ReadLine();
                    addedCalcs = GetAddedCalcs(connection, addedFormCalcFields, calcFieldLine);
                    rebuiltForm.Add(calcFieldLine + addedCalcs);
                    rebuiltForm.Add(reader.ReadLine());
                    rebuiltForm.Add(reader.ReadLine());
                    rebuiltForm.Add(reader.ReadLine());
                    rebuiltForm.Add(reader.ReadLine());
                    rebuiltForm.Add(reader.ReadLine());
                    rebuiltForm.Add(reader.ReadLine());
                }

                string line = string.Empty;
                while ((line = reader.ReadLine()) != null)
                {
                    string rebuiltLine = RebuildLine(addedFormCalcFields, line);
                    rebuiltForm.Add(rebuiltLine);
                }

                // The reader is closed before WriteRebuiltFile reopens the same path for writing.
                reader.Close();
                WriteRebuiltFile(formPath, rebuiltForm);
            }
        }

        /// <summary>
        /// Copies the report header at fixed offsets and records where the field-list line sits, so
        /// record-number fields can be appended to it after the calc definitions are known.
        /// </summary>
        private void RebuildRPF(Connection connection, string reportPath, List<string> addedRpfCalcFields)
        {
            int version = 0;
            string oldCalcFields = string.Empty;
            string addedCalcs = string.Empty;
            string newCalcFields = string.Empty;

            bool jobWarning = false;
            bool clientWarning = false;
            bool vendorWarning = false;

            List<string> rebuiltRpf = new List<string>();
            using (StreamReader reader = new StreamReader(reportPath, Encoding.Default))
            {
                string firstline = reader.ReadLine();
                rebuiltRpf.Add(firstline);
                
                // A first line containing 'version' is followed by one extra header line. Files
                // without it have neither, so the fixed reads below line up in both cases.
                if (firstline.ToLower().Contains("version"))
                {
                    version = int.Parse(firstline.Substring(9, 1));

                    //get second line, always get secline to process equally in below routines
                    string secline = reader.ReadLine();
                    rebuiltRpf.Add(secline);
                }

                rebuiltRpf.Add(reader.ReadLine());
                rebuiltRpf.Add(reader.ReadLine());
                rebuiltRpf.Add(reader.ReadLine());

                //Get calcfields line
                string calcsField = reader.ReadLine();
                // The line is kept as read for the recnum checks below, while its copy in
                // rebuiltRpf may be extended.
                rebuiltRpf.Add(calcsField);

                //Get index for calcfields in case other warnings need calcfields check more than once
                int calcFieldLineNumber = rebuiltRpf.Count - 1;

                rebuiltRpf.Add(reader.ReadLine()); //TableRelationshipsNoInit
                rebuiltRpf.Add(reader.ReadLine()); //JoinRelationshipsNoInit
                rebuiltRpf.Add(reader.ReadLine()); //GroupsToPrint
                rebuiltRpf.Add(reader.ReadLine()); //PrintGrid
                rebuiltRpf.Add(reader.ReadLine()); //PrintGridBlue
                rebuiltRpf.Add(reader.ReadLine()); //SeparatePageForGroupOnXrefValueChange
                rebuiltRpf.Add(reader.ReadLine()); //PageBoundariesPadded
                rebuiltRpf.Add(reader.ReadLine()); //CalculatedFields
                // Version 2 places the calc definitions two lines later, and older files have two
                // lines after them. Any other version adds no definitions, leaving addedCalcs
                // empty, so the recnum checks find nothing.
                if (version == 2)
                {
                    rebuiltRpf.Add(reader.ReadLine());
                    rebuiltRpf.Add(reader.ReadLine());
                    oldCalcFields = reader.ReadLine();
                    addedCalcs = GetAddedCalcs(connection, addedRpfCalcFields, oldCalcFields);
                    rebuiltRpf.Add(oldCalcFields + addedCalcs);
                }
                else if (version < 2)
                {
                    oldCalcFields = reader.ReadLine();
                    addedCalcs = GetAddedCalcs(connection, addedRpfCalcFields, oldCalcFields);
                    rebuiltRpf.Add(oldCalcFields + addedCalcs);
                    rebuiltRpf.Add(reader.ReadLine()); //AfterCalculatedFieldsLine2
                    rebuiltRpf.Add(reader.ReadLine()); //AfterCalculatedFieldsLine3
                }

                // When an added definition refers to a record number the earlier field line lacks,
                // that field is appended there and a matching NoPrint line is requested. Each of
                // the three tables is checked on its own.
                if (addedCalcs.ToLower().Contains("actrec.recnum") && !calcsField.ToLower().Contains("actrec.recnum"))
                {
                    rebuiltRpf[calcFieldLineNumber] += ",actrec.recnum";
                    jobWarning = true;
                }
                if (addedCalcs.ToLower().Contains("reccln.recnum") && !calcsField.ToLower().Contains("reccln.recnum"))
                {
                    rebuiltRpf[calcFieldLineNumber] += ",reccln.recnum";
                    clientWarning = true;
                }
                if (addedCalcs.ToLower().Contains("actpay.recnum") && !calcsField.ToLower().Contains("actpay.recnum"))
                {
                    rebuiltRpf[calcFieldLineNumber] += ",actpay.recnum";
                    vendorWarning = true;
                }

                string line = string.Empty;
                int lineNumber = 0;

                //Version 1.01 was missing lines, so verion 2 lines need normalized
                if (version == 2)
                {
                    // Starting at -1 makes version 2 numbering one lower. With five body lines the
                    // count ends at 4 for version 2 and 5 otherwise, and the increment below gives
                    // the next free number, 5 or 6.
                    lineNumber = -1;
                }

                while ((line = reader.ReadLine()) != null)
                {
                    lineNumber++;
                    string rebuiltLine = RebuildLine(addedRpfCalcFields, line);
                    rebuiltRpf.Add(rebuiltLine);
                }

                //Add one for the number of the next line
                lineNumber++;

                AddNoPrintLine(version, lineNumber, rebuiltRpf, jobWarning, clientWarning, vendorWarning);

                reader.Close();
                WriteRebuiltFile(reportPath, rebuiltRpf);

            }
        }

        private void WriteRebuiltFile(string filePath, List<string> fileContents)
        {
            // Overwrites the file rather than appending, using the same Encoding.Default the
            // readers used, so byte values in the text are written back unchanged.
            using (StreamWriter writer = new StreamWriter(filePath, false, Encoding.Default))
            {
                foreach (string s in fileContents)
                {
                    writer.WriteLine(s);
                }
            }
        }

        /// <summary>
        /// Replaces any added fields from old field style (reccln.cscnum) to new field style (reccln^cscnum)
        /// </summary>
        private string RebuildLine(List<string> addedCalcField, string existingLine)
        {
            string newTrigger = string.Empty;
            foreach (string s in addedCalcField)
            {
                if (_deprecatedContactFields.TryGetValue(s, out newTrigger))
                {
                    // string.Replace is ordinal and case-sensitive, so only occurrences written in
                    // lower case, the case of the keys, are changed.
                    existingLine = existingLine.Replace(s, newTrigger);
                }
            }
            return existingLine;
        }

        /// <summary>
        /// If the file contains a field with one of the next fields, add a 'NoPrint' line with the added field
        /// </summary>
        private void AddNoPrintLine(int version, int lineCount, List<string> rebuiltRpf, 
            bool addJobNoPrintLine, bool addClientNoPrintLine, bool addVendorNoPrintLine)
        {
            string addField = string.Empty;
            if (addJobNoPrintLine)
            {
                addField = "actrec.recnum";
                FormatNoPrintLine(version, ref lineCount, rebuiltRpf, addField);
            }

            if (addClientNoPrintLine)
            {
                addField = "reccln.recnum";
                FormatNoPrintLine(version, ref lineCount, rebuiltRpf, addField);
            }

            if (addVendorNoPrintLine)
            {
                addField = "actpay.recnum";
                FormatNoPrintLine(version, ref lineCount, rebuiltRpf, addField);
            }
        }

        /// <summary>
        /// lineCount is passed by reference so consecutive NoPrint lines get consecutive numbers.
        /// Versions other than 0, 1 or 2 append nothing but still advance the count.
        /// </summary>
        private void FormatNoPrintLine(int version, ref int lineCount, List<string> rebuiltRpf, string addField)
        {
            string noPrint = string.Empty;
            string fontStuff = "10\t 240\t 0\t 1, 0, 450, 1770, 360, 0\tArial, 9.75, 0, 0, 0, 0, 16777215\t";
            string endLine = "\t 0,, 0,, 0\t";
            string printText = "NoPrint\t22\tText,3,40,70,14,Right\tArial,9,False,False,False,Color [Black],Color [White],\t";
            string endLines = "\t0,,False,False,False,Solid,0,\t";

            switch (version)
            {
                case 0:
                case 1:
                    // Each line is the count, a tab, the version's template start, the field name
                    // and the template end.
                    noPrint = lineCount.ToString() + "\t" + fontStuff + addField + endLine;
                    rebuiltRpf.Add(noPrint);
                    break;
                case 2:
                    noPrint = lineCount.ToString() + "\t" + printText + addField + endLines;
                    rebuiltRpf.Add(noPrint);
                    break;
            }
            lineCount++;
        }

        /// <summary>
        /// Formats a list of added new field formatted calcfields
        /// </summary>
        private string GetAddedCalcs(Connection connection, List<string> addedCalcFields, string existingCalcs)
        {
            // Character code 165 separates each added name from its repeated copy.
            string delimiter = Convert.ToString((char)165);
            StringBuilder calcString = new StringBuilder();
            foreach (string s in addedCalcFields)
            {
                string newTrigger = string.Empty;
                if (_deprecatedContactFields.TryGetValue(s, out newTrigger))
                {
                    // Asks MiddleMan.GetField on glbclc for clcdsc, clcexp and omwlck, using the
                    // upper-cased replacement name and clcnme. The tab-separated reply is consumed
                    // in that order.
                    string info = MiddleMan.GetField(connection, "glbclc", "clcdsc,clcexp,omwlck", newTrigger.ToUpper(), "clcnme");
                    string description = MBString.Str_Nxt_Stx(ref info, "\t");
                    string expression = MBString.Str_Nxt_Stx(ref info, "\t");
                    int locked = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref info, "\t"));
                    // A definition is added only when the third value parses to 1 and the name is
                    // not already in the existing line. Each part ends with a tab so entries
                    // chain: name, code-165 separator, name, description, expression.
                    if (locked == 1 && !existingCalcs.Contains(newTrigger))
                    {
                        calcString.Append(newTrigger + delimiter);
                        calcString.Append(newTrigger + "\t");
                        calcString.Append(description + "\t");
                        calcString.Append(expression + "\t");
                    }
                }
            }
            return calcString.ToString();
        }

        /// <summary>
        /// Returns whether the report file is treated as a custom report
        /// </summary>
        private bool IsCustomReport(string rpfName)
        {
            bool isCustom = false;
            int dateParse = 0;
            // Names of any length other than 12, or whose first 8 characters do not parse to a
            // positive number, count as custom. For a 12-character numeric name, characters 6 and
            // 7 decide: '12345620xxxx' gives 20 and is custom, while '12345625xxxx' gives 25 and
            // is not.
            if(rpfName.Length == 12)
            {
                int.TryParse(rpfName.Substring(0, 8), out dateParse);
            }
            if (dateParse > 0)
            {
                if (int.Parse(rpfName.Substring(6, 2)) < 21)
                {
                    isCustom = true;
                }
            }
            else
            {
                isCustom = true;
            }
            return isCustom;
        }

        /// <summary>
        /// Returns any deprecated contact fields found in rpf or form design 
        /// </summary>
        /// <param name="filePath">The rpf or form design file</param>
        private List<string> GetAddedCalcFields(string filePath)
        {
            List<string> oldCalcFields = new List<string>();
            using (StreamReader reader = new StreamReader(filePath, Encoding.Default))
            {
                // The whole file is lower-cased so a match is found whatever case the file uses.
                // Matching is by substring, and results follow dictionary enumeration order, one
                // entry per key found.
                string rpf = reader.ReadToEnd().ToLower();
                foreach (KeyValuePair<string, string> entry in _deprecatedContactFields)
                {
                    string oldCalc = entry.Key;
                    if (rpf.Contains(oldCalc))
                    {
                        oldCalcFields.Add(oldCalc);
                    }
                }
            }
            return oldCalcFields;
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each old name may appear only once, while
        /// replacement values may repeat.
        /// </summary>
        private void BuildDeprecatedContactFieldList()
        {
            _deprecatedContactFields.Add("reccln.contct", "reccln^contct");
            _deprecatedContactFields.Add("reccln.cntds1", "reccln^cntds1");
            _deprecatedContactFields.Add("reccln.phnnum", "reccln^phnnum");
            _deprecatedContactFields.Add("reccln.phnext", "reccln^phnext");
            _deprecatedContactFields.Add("reccln.e_mail", "reccln^e_mail");
            _deprecatedContactFields.Add("reccln.cllphn", "reccln^cllphn");
            _deprecatedContactFields.Add("reccln.faxnum", "reccln^faxnum");
            _deprecatedContactFields.Add("reccln.pagnum", "reccln^othphn");
            _deprecatedContactFields.Add("reccln.contc2", "reccln^contc2");
            _deprecatedContactFields.Add("reccln.cntds2", "reccln^cntds2");
            _deprecatedContactFields.Add("reccln.phn002", "reccln^phn002");
            _deprecatedContactFields.Add("reccln.phext2", "reccln^phext2");
            _deprecatedContactFields.Add("reccln.email2", "reccln^email2");
            _deprecatedContactFields.Add("reccln.cell02", "reccln^cell02");
            _deprecatedContactFields.Add("reccln.fax002", "reccln^fax002");
            _deprecatedContactFields.Add("reccln.pagr02", "reccln^othph2");
            _deprecatedContactFields.Add("reccln.contc3", "reccln^contc3");
            _deprecatedContactFields.Add("reccln.cntds3", "reccln^cntds3");
            _deprecatedContactFields.Add("reccln.phn003", "reccln^phn003");
            _deprecatedContactFields.Add("reccln.phext3", "reccln^phext3");
            _deprecatedContactFields.Add("reccln.email3", "reccln^email3");
            _deprecatedContactFields.Add("reccln.cell03", "reccln^cell03");
            _deprecatedContactFields.Add("reccln.fax003", "reccln^fax003");
            _deprecatedContactFields.Add("reccln.pagr03", "reccln^othph3");

            _deprecatedContactFields.Add("actrec.contct", "actrec^contct");
            _deprecatedContactFields.Add("actrec.phnnum", "actrec^phnnum");
            _deprecatedContactFields.Add("actrec.faxnum", "actrec^faxnum");

            _deprecatedContactFields.Add("actpay.contct", "actpay^contct");
            _deprecatedContactFields.Add("actpay.phnnum", "actpay^phnnum");
            _deprecatedContactFields.Add("actpay.e_mail", "actpay^e_mail");
            _deprecatedContactFields.Add("actpay.cllphn", "actpay^cllphn");
            _deprecatedContactFields.Add("actpay.faxnum", "actpay^faxnum");
            _deprecatedContactFields.Add("actpay.pagnum", "actpay^othphn");
            _deprecatedContactFields.Add("actpay.homphn", "actpay^othphn");
        }

    }
}
