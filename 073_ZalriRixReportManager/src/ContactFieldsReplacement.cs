/*
 * Rewrites report (.rpf) and form design files that refer to deprecated contact fields. Each old
 * table.field name is renamed to its replacement, and calculated-field definitions for the new
 * names are added. Both public entry points scan the whole file for any key of the mapping built
 * in the constructor, and rebuild only when at least one key is found. A rebuild reads the file
 * line by line into a list and appends definitions to the field line. For reports it also adds
 * recnum entries to the Fields to Calculate line, along with matching NoPrint layout lines. It
 * then renames fields in the remaining lines and overwrites the file. The definitions come from
 * the glbclc table through CBFunctions.Dbs_Get_Fld.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using ZalriRix.DB;
using ZalriRix.StringUtilities;

namespace ZalriRix.ReportManager
{
    public class ContactFieldsReplacement
    {
        #region Variables

        /// <summary>
        /// Maps each old lowercase name, with a dot, to its replacement, with a caret. Keys must be
        /// unique, because Dictionary.Add throws on a duplicate.
        /// </summary>
        private Dictionary<string, string> _deprecatedContactFields = new Dictionary<string, string>();

        #endregion

        #region Constructors

        public ContactFieldsReplacement()
        {
            BuildDeprecatedContactFieldList();
        }

        #endregion

        #region Public Methods
   
        /// <summary>
        /// rpfDirectory and rpfName are joined directly, so the directory needs a trailing
        /// separator. A missing file, or a report that IsCustomReport judges not custom, is left
        /// untouched.
        /// </summary>
        public void FixRPF(string rpfDirectory, string rpfName)
        {
            if (!File.Exists(rpfDirectory + rpfName))
                return;

            if (IsCustomReport(rpfName))
            {
                string reportPath = rpfDirectory + rpfName;
                List<string> addedCalcFields = GetAddedCalcFields(reportPath);
                if (addedCalcFields.Count > 0)
                {
                    RebuildRPF(reportPath, addedCalcFields);
                }
            }
        }

        /// <summary>
        /// Takes the full path. A missing file, or one with no deprecated names, is left as it is.
        /// </summary>
        public void FixFormDesign(string formPath)
        {
            if (File.Exists(formPath))
            {
                List<string> addedCalcFields = GetAddedCalcFields(formPath);
                if (addedCalcFields.Count > 0)
                {
                    RebuildFormDesign(formPath, addedCalcFields);
                }
            }
        }
        #endregion

        #region Private Method - Fix for .frm files

        /// <summary>
        /// The header handling depends on the version digit. Below 2, the first line itself gets
        /// the new definitions and the next line is copied. From 2 up, the version line is copied,
        /// the next line gets the definitions, and six more lines are copied unchanged.
        /// </summary>
        private void RebuildFormDesign(string formPath, List<string> addedFormCalcFields)
        {
            int reportVersion = 0;
            string fieldLine = string.Empty;
            string addedCalcsForRpfFile = string.Empty;
            List<string> rebuildCalcFile = new List<string>();

            StreamReader rebuiltFile = new StreamReader(formPath, Encoding.Default);

            // Version Check
            string version = rebuiltFile.ReadLine();
            // The check ignores case. Without the word "version", reportVersion stays 0 and the
            // first line is treated as the field line.
            if (version.ToLower().Contains("version"))
            {
                // The single character at index 9 is parsed as the version, so a version line
                // needs a digit there or int.Parse throws.
                reportVersion = int.Parse(version.Substring(9, 1));
            }

            if (reportVersion < 2) // No version or version 0 or 1
            {
                // Write out version line
                fieldLine = version;
                addedCalcsForRpfFile = GetAddedCalcs(addedFormCalcFields, fieldLine);
                rebuildCalcFile.Add(fieldLine + addedCalcsForRpfFile);

                // Report Design line (Field Line)
                // There is no line to skip
                rebuildCalcFile.Add(rebuiltFile.ReadLine());
            }
            else
            {
                // Write out version line
                rebuildCalcFile.Add(version);

                fieldLine = rebuiltFile.ReadLine();

                // Report Design line (Field Line)
                // There is no line to skip
                addedCalcsForRpfFile = GetAddedCalcs(addedFormCalcFields, fieldLine);
                rebuildCalcFile.Add(fieldLine + addedCalcsForRpfFile);
                
                rebuildCalcFile.Add(rebuiltFile.ReadLine());
                rebuildCalcFile.Add(rebuiltFile.ReadLine());
                rebuildCalcFile.Add(rebuiltFile.ReadLine());
                rebuildCalcFile.Add(rebuiltFile.ReadLine());
                rebuildCalcFile.Add(rebuiltFile.ReadLine());
                rebuildCalcFile.Add(rebuiltFile.ReadLine());
            }

            string savedLine = string.Empty;
            // Only lines after the header have old names replaced; header lines are copied as
            // read, apart from the appended definitions.
            while ((savedLine = rebuiltFile.ReadLine()) != null)
            {
                string newLine = RebuildLine(addedFormCalcFields, savedLine);
                rebuildCalcFile.Add(newLine);
            }

            rebuiltFile.Close();
            rebuiltFile.Dispose();

            // The reader is already closed here, because the same path is now opened for writing.
            WriteRebuiltFile(formPath, rebuildCalcFile);
        }   
        #endregion

        #region Private Methods - Fix for .rpf files

        /// <summary>
        /// Copies a fixed run of header lines, finds the field line by version and appends
        /// definitions there. It then adds recnum names to the Fields to Calculate line, replaces
        /// old names in the rest, adds a NoPrint line for each recnum it inserted, and overwrites
        /// the file.
        /// </summary>
        private void RebuildRPF(string reportPath, List<string> addedRpfCalcFields)
        {
            int reportVersion = 0;
            string fieldLine = string.Empty;
            string addedCalcsForRpfFile = string.Empty;
            List<string> rebuildRpfFile = new List<string>();
            bool addJobNoPrintLine = false;
            bool addClientNoPrintLine = false;
            bool addVendorNoPrintLine = false;
            string jobNumCalc = "actrec.recnum";
            string clientNumCalc = "reccln.recnum";
            string vendorNumCalc = "actpay.recnum";

            StreamReader rebuiltFile = new StreamReader(reportPath, Encoding.Default);

            // Version Check
            string version = rebuiltFile.ReadLine();
            rebuildRpfFile.Add(version);
            // A versioned file has one extra line after the version line, copied unchanged before
            // the shared header.
            if (version.ToLower().Contains("version"))
            {
                reportVersion = int.Parse(version.Substring(9, 1));
                // Skip "Description line"
                version = rebuiltFile.ReadLine();
                rebuildRpfFile.Add(version);
            }

            rebuildRpfFile.Add(rebuiltFile.ReadLine()); // Query line 
            rebuildRpfFile.Add(rebuiltFile.ReadLine()); // Sort line
            rebuildRpfFile.Add(rebuiltFile.ReadLine()); // Exclude line
            string fieldsToCalc = rebuiltFile.ReadLine(); // Fields to Calculate - Array save Index for later
            rebuildRpfFile.Add(fieldsToCalc);
            // Position of the Fields to Calculate line in the list, so it can be extended once the
            // definitions are known.
            int fieldsCalcIndex = rebuildRpfFile.Count - 1;
            rebuildRpfFile.Add(rebuiltFile.ReadLine()); // Description line
            rebuildRpfFile.Add(rebuiltFile.ReadLine()); // Calc Queries
            rebuildRpfFile.Add(rebuiltFile.ReadLine()); // LayOut Width/Height
            rebuildRpfFile.Add(rebuiltFile.ReadLine()); // Licensed Modules
            rebuildRpfFile.Add(rebuiltFile.ReadLine()); // sqlWhere (No Print out of order defines)
            rebuildRpfFile.Add(rebuiltFile.ReadLine()); // sqlWhere
            rebuildRpfFile.Add(rebuiltFile.ReadLine()); // sqlWhere
            rebuildRpfFile.Add(rebuiltFile.ReadLine()); // sqlWhere
            rebuildRpfFile.Add(rebuiltFile.ReadLine()); // sqlWhere

            // What we need to do now is very from file version to file version - last version is version 2
            // If version is anything but 2 there is no "Running Total Line" in the file
            switch (reportVersion)
            {
                case 0:
                case 1:
                    fieldLine = rebuiltFile.ReadLine(); // Field Line
                    addedCalcsForRpfFile = GetAddedCalcs(addedRpfCalcFields, fieldLine);
                    rebuildRpfFile.Add(fieldLine + addedCalcsForRpfFile);
                    rebuildRpfFile.Add(rebuiltFile.ReadLine());
                    rebuildRpfFile.Add(rebuiltFile.ReadLine());
                    break;
                case 2:
                    rebuildRpfFile.Add(rebuiltFile.ReadLine());
                    rebuildRpfFile.Add(rebuiltFile.ReadLine());

                    // Field lines
                    fieldLine = rebuiltFile.ReadLine();  // This may not be the end of report definition 
                    addedCalcsForRpfFile = GetAddedCalcs(addedRpfCalcFields, fieldLine);
                    rebuildRpfFile.Add(fieldLine + addedCalcsForRpfFile);
                    break;
            }

            // Need to build the "Fields to Calculate" line.  If this is a custom report there is a good chance there is a "No Print" out of order field
            // that needs "actrec.recnum, reccln.recnum or actpay.recnum" inserted into the "Fields to Calculate" value. 
            // The sprapp code needs this value computed so the out of order field will print the actual client, vendor, or job data.  
            // Without this ¥ characters are in the report
            // If this field is in the report we may need to insert it into the Fields to Calculate field 
            if (addedCalcsForRpfFile.ToLower().Contains(jobNumCalc))
            {
                if (!fieldsToCalc.ToLower().Contains(jobNumCalc))
                {
                    // Add it
                    rebuildRpfFile[fieldsCalcIndex] = rebuildRpfFile[fieldsCalcIndex] + ",actrec.recnum";
                    addJobNoPrintLine = true;
                }
            }
            if (addedCalcsForRpfFile.ToLower().Contains(clientNumCalc))
            {
                if (!fieldsToCalc.ToLower().Contains(clientNumCalc))
                {
                    // Add it
                    rebuildRpfFile[fieldsCalcIndex] = rebuildRpfFile[fieldsCalcIndex] + ",reccln.recnum";
                    addClientNoPrintLine = true;
                }
            }
            if (addedCalcsForRpfFile.ToLower().Contains(vendorNumCalc))
            {
                if (!fieldsToCalc.ToLower().Contains(vendorNumCalc))
                {
                    // Add it
                    rebuildRpfFile[fieldsCalcIndex] = rebuildRpfFile[fieldsCalcIndex] + ",actpay.recnum";
                    addVendorNoPrintLine = true;
                }
            }
       
            // Now write out the rest of the file and Do field replacements in the rest of the file
            string savedLine = string.Empty;
            int lineCount = 0;
            // lineCount counts the lines copied after the header, one lower for version 2, and the
            // increment after the loop gives the number of the first NoPrint line. For example,
            // version 1 with five remaining lines numbers it 6, and version 2 with five remaining
            // lines numbers it 5.
            if (reportVersion == 2)
                lineCount = -1; // We have 1 extra due to the "Runnning Total Line" in version 2

            while ((savedLine = rebuiltFile.ReadLine()) != null)
            {
                lineCount++;
                string newLine = RebuildLine(addedRpfCalcFields, savedLine);
                rebuildRpfFile.Add(newLine);
            }

            rebuiltFile.Close();
            rebuiltFile.Dispose();

            lineCount++;

            AddNoPrintLine(reportVersion, lineCount, rebuildRpfFile, addJobNoPrintLine, addClientNoPrintLine, addVendorNoPrintLine);

            WriteRebuiltFile(reportPath, rebuildRpfFile);
        }

        private void WriteRebuiltFile(string filePath, List<string> fileContents)
        {
            // Overwrites the file with Encoding.Default, the same encoding used to read it, so
            // characters such as ¥ are written back in the system code page.
            StreamWriter newFile = new StreamWriter(filePath, false, Encoding.Default);
            foreach (string line in fileContents)
            {
                newFile.WriteLine(line);
            }
            newFile.Close();
            newFile.Dispose();
        }
   
        /// <summary>
        /// Replaces every occurrence of each listed old name with its new name. String.Replace is
        /// case-sensitive, so only occurrences in the key's lowercase form change.
        /// </summary>
        private string RebuildLine(List<string> addedCalcField, string existingLine)
        {
            string newCalcField = string.Empty;

            foreach (string calcField in addedCalcField)
            {
                if (_deprecatedContactFields.TryGetValue(calcField, out newCalcField))
                    existingLine = existingLine.Replace(calcField, newCalcField);
            }

            return existingLine;
        }

        /// <summary>
        /// Adds lines in job, client, vendor order. lineCount is passed by reference to
        /// FormatNoPrintLine, so each added line takes the next number.
        /// </summary>
        private void AddNoPrintLine(int version, int lineCount, List<string> rebuiltRpf, bool addJobNoPrintLine, bool addClientNoPrintLine, bool addVendorNoPrintLine)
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
        /// Builds a tab-separated line: the running number, a layout prefix for the version, the
        /// recnum name and a suffix for the version. Versions other than 0, 1 and 2 add nothing but
        /// still advance the number.
        /// </summary>
        private void FormatNoPrintLine(int version, ref int lineCount, List<string> rebuiltRpf, string addField)
        {
            string noPrintLine = string.Empty;
            string versionZero_OneLine = "10\t 240\t 0\t 1, 0, 450, 1770, 360, 0\tArial, 9.75, 0, 0, 0, 0, 16777215\t";
            string versionZero_OneLine_pt2 = "\t 0,, 0,, 0\t";
            string versionTwoLine = "NoPrint\t22\tText,3,40,70,14,Right\tArial,9,False,False,False,Color [Black],Color [White],\t";
            string versionTwoLine_pt2 = "\t0,,False,False,False,Solid,0,\t";


            switch (version)
            {
                case 0:   // No version 0 and version 1
                case 1:
                    noPrintLine = lineCount + "\t" + versionZero_OneLine + addField + versionZero_OneLine_pt2;
                    rebuiltRpf.Add(noPrintLine);
                    break;
                case 2:
                    noPrintLine = lineCount + "\t" + versionTwoLine + addField + versionTwoLine_pt2;
                    rebuiltRpf.Add(noPrintLine);
                    break;
            }
            lineCount++;
        }

        /// <summary>
        /// For each old name found, looks up the replacement's description, expression and omwlck
        /// flag in glbclc, keyed by the uppercased new name. A definition is appended only when
        /// omwlck is 1 and the new name is not already in the existing line.
        /// </summary>
        private string GetAddedCalcs(List<string> addedCalcFields, string existingCalcs)
        {
            // Build new calc fields if necessary
            string escape = Convert.ToString('¥');
            StringBuilder addedCalcs = new StringBuilder();
            foreach (string addedCalcField in addedCalcFields)
            {
                string newCalcField = string.Empty;
                if (_deprecatedContactFields.TryGetValue(addedCalcField, out newCalcField))
                {
                    // Query description and expression from alert manager list 
                    string calcInfo = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "glbclc", "clcdsc,clcexp,omwlck", newCalcField.ToUpper(), "clcnme");

                    // The result holds the requested columns clcdsc, clcexp and omwlck, separated
                    // by tabs and read off in that order.
                    string description = MBString.Str_Nxt_Stx(ref calcInfo, "\t");
                    string expression = MBString.Str_Nxt_Stx(ref calcInfo, "\t");
                    int omwlck = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref calcInfo, "\t"));

                    // Any other flag value skips the field.
                    if (omwlck == 1)
                    {
                        if (!existingCalcs.Contains(newCalcField))
                        {
                            // Each appended definition is the new name, ¥, the new name again,
                            // then the description and the expression, each followed by a tab.
                            addedCalcs.Append(newCalcField + escape);
                            addedCalcs.Append(newCalcField + "\t");
                            addedCalcs.Append(description + "\t");
                            addedCalcs.Append(expression + "\t");
                        }
                    }
                }
            }

            return addedCalcs.ToString();
        }

        /// <summary>
        /// A 12-character name whose first eight characters parse as a positive integer is a
        /// numbered report, and it is custom only when characters 6 and 7 give a number below 21;
        /// every other name counts as custom. For example, 00001520.rpf gives 20 and is custom,
        /// while 00001521.rpf gives 21 and is not.
        /// </summary>
        private bool IsCustomReport(string rpfName)
        {
            bool isCustom = false;

            // Check is Padded out file name
            int year = 0;
            if (rpfName.Length == 12)
                int.TryParse(rpfName.Substring(0,8), out year);

            if (year > 0)
            {
                int chklev = int.Parse(rpfName.Substring(6, 2));
                if (chklev < 21)
                    isCustom = true;
            }
            else  // Custom 
                isCustom = true;

            return isCustom; 
        }

        private List<string> GetAddedCalcFields(string filePath)
        {
            List<string> addedCalcFields = new List<string>();
            StreamReader rpfFile = new StreamReader(filePath, Encoding.Default);
        
            // Lowercasing the whole text makes detection ignore case, because every key is
            // lowercase. A key found inside a longer name also counts.
            string data = rpfFile.ReadToEnd().ToLower();

            string searchKey;
            foreach (KeyValuePair<string, string> kvp in _deprecatedContactFields)
            {
                searchKey = kvp.Key;
                if (data.Contains(searchKey))
                    addedCalcFields.Add(searchKey);
            }

            rpfFile.Close();
            rpfFile.Dispose();

            return addedCalcFields;
        }

        /// <summary>
        /// Each value swaps the key's dot for a caret. A few values also change the field part,
        /// such as pagnum to othphn, and both actpay.pagnum and actpay.homphn map to actpay^othphn.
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
        #endregion
    }
}
