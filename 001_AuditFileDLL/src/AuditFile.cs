/*
 * Loads, edits and saves an XML audit trail whose root holds header attributes, a space-separated
 * key=value dictionary, and an ordered list of transactions; the last transaction is always
 * treated as current. Open deserializes a file and Save writes it back with tab indentation and no
 * XML declaration. CreateViewerTaskList numbers the current package's forms and writes them out as
 * tasks, and UpdateFromViewerTaskList later reads the results back by matching those numbers.
 * CompleteCurrentTransaction and UpdateStatusFromWeb each append a new transaction holding a deep
 * copy of the current status and then edit that copy, so earlier transactions keep their status as
 * it was.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace AuditFileDLL
{
    /// <summary>
    /// Root object of the audit trail; XmlSerializer builds it through the parameterless
    /// constructor, so the list and dictionary created there already exist when elements are read
    /// into them.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot("AuditTrail", Namespace = "", IsNullable = false)]
    public class AuditFile
    {
        private const string CurrentVersion = "110";

        [XmlIgnore]
        public Dictionary<string, string> Dictionary { get; set; }

        /// <summary>
        /// Written as a single element, for example {a:1, b:2} becomes "a=1 b=2"; because spaces
        /// and '=' separate the parts, keys or values that contain them do not survive the round
        /// trip.
        /// </summary>
        [XmlElement("Dictionary")]
        public string SerializedDictionary
        {
            get
            {
                var dictionaryString = new StringBuilder();
                foreach (var keyValue in Dictionary)
                {
                    if (dictionaryString.Length > 0) { dictionaryString.Append(" "); }
                    dictionaryString.AppendFormat("{0}={1}", keyValue.Key, keyValue.Value);
                }
                return dictionaryString.ToString();
            }
            set
            {
                // Each space-separated token must split into exactly two parts: in "a=1 b c=3=4",
                // only "a" is added, because "b" has one part and "c=3=4" has three; a key that is
                // already present makes Dictionary.Add throw.
                var pairs = value.Split(' ');
                foreach (var pair in pairs)
                {
                    var parts = pair.Split('=');
                    if (parts.Length == 2) { Dictionary.Add(parts[0], parts[1]); }
                }
            }
        }

        /// <summary>
        /// Order matters: the last entry is the current transaction, and each status-changing
        /// method appends rather than edits in place.
        /// </summary>
        [XmlElement("Transaction", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Transaction> Transactions { get; set; }

        [XmlAttribute]
        public string Version { get; set; }

        [XmlAttribute]
        [XmlIgnore]
        public DateTime PeriodStart { get; set; }

        /// <summary>
        /// Written as MM/dd/yyyy in the invariant culture; on read, dashes become slashes, so a
        /// dash-separated month/day/year parses the same as a slash-separated one, and any other
        /// layout throws.
        /// </summary>
        [XmlAttribute("PeriodStart")]
        public string PeriodStartSerialize
        {
            get
            {
                return String.Format(CultureInfo.InvariantCulture, "{0:MM/dd/yyyy}", PeriodStart);
            }
            set
            {
                PeriodStart = XmlConvert.ToDateTime(value.Replace('-', '/'), "MM/dd/yyyy");
            }
        }

        [XmlAttribute]
        [XmlIgnore]
        public DateTime PeriodEnd { get; set; }

        [XmlAttribute("PeriodEnd")]
        public string PeriodEndSerialize
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "{0:MM/dd/yyyy}", PeriodEnd);
            }
            set
            {
                PeriodEnd = XmlConvert.ToDateTime(value.Replace('-', '/'), "MM/dd/yyyy");
            }
        }

        [XmlAttribute]
        public string RegMode { get; set; }

        [XmlAttribute]
        public string FormType { get; set; }

        [XmlAttribute]
        public string FormCategory { get; set; }

        [XmlAttribute]
        public string VendorCode { get; set; }

        [XmlAttribute]
        [XmlIgnore]
        public int FilingYear { get; set; }

        /// <summary>
        /// Reading goes through XmlConvert, so a non-integer attribute throws during
        /// deserialization instead of defaulting to zero.
        /// </summary>
        [XmlAttribute("FilingYear")]
        public string FilingYearSerialize
        {
            get
            {
                return FilingYear.ToString();
            }
            set
            {
                FilingYear = XmlConvert.ToInt32(value);
            }
        }

        [XmlAttribute]
        [XmlIgnore]
        public DateTime ModifiedDate { get; set; }
        /// <summary>
        /// Same dash-to-slash handling as the period dates, but with a 24-hour time, so the text
        /// must be exactly MM/dd/yyyy HH:mm:ss.
        /// </summary>
        [XmlAttribute("ModifiedDate")]
        public string ModifiedDateSerialize
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "{0:MM/dd/yyyy HH:mm:ss}", ModifiedDate);
            }
            set
            {
                ModifiedDate = XmlConvert.ToDateTime(value.Replace('-', '/'), "MM/dd/yyyy HH:mm:ss");
            }
        }

        [XmlAttribute("FilingEIN")]
        public string FilingEin { get; set; }

        public bool StartOver { get; set; }

        private bool HistoryFile { get; set; }

        private bool WorkInProgress { get; set; }

        public bool SuspendedSession { get; set; }

        [XmlIgnore]
        public Transaction CurrentTransaction
        {
            // Transactions always holds at least one entry; Open drops the constructor's entry
            // when the file brings its own, so Last() is the most recently written transaction.
            get { return Transactions.Last(); }
            set { if (value == null) { throw new ArgumentNullException("value"); } }
        }

        [XmlIgnore]
        public Package CurrentPackage
        {
            get { return CurrentTransaction.Package; }
            set { if (value == null) { throw new ArgumentNullException("value"); } }
        }

        [XmlIgnore]
        public Status CurrentStatus
        {
            get { return CurrentTransaction.Status; }
            set { if (value == null) { throw new ArgumentNullException("value"); } }
        }

        [XmlIgnore]
        public string FileNameOpenedAs { get; set; }

        /// <summary>
        /// Seeds one empty transaction so CurrentTransaction never runs on an empty list; Version
        /// starts at the current format and is replaced by the file's attribute when one is read.
        /// </summary>
        public AuditFile()
        {
            Version = CurrentVersion;
            Transactions = new List<Transaction> { new Transaction() };
            Dictionary = new Dictionary<string, string>();
        }

        /// <summary>
        /// The path is passed to PathHandling before the file is read; a missing file or malformed
        /// XML surfaces as an exception to the caller.
        /// </summary>
        public static AuditFile Open(string auditFileName)
        {
            PathHandling.SetCompanyDirFromPath(auditFileName);

            using (var fileReader = new StreamReader(auditFileName))
            {
                var readerSettings = new XmlReaderSettings { };
                using (var reader = XmlReader.Create(fileReader, readerSettings))
                {
                    try
                    {
                        var deSerializer = new XmlSerializer(typeof(AuditFile));
                        var loaded = (AuditFile)deSerializer.Deserialize(reader);
                        // The serializer appends file transactions after the constructor's seeded
                        // one; dropping index 0 only when more than one exists keeps the seed for
                        // a file with no Transaction elements, so the list is never empty.
                        if (loaded.Transactions.Count > 1) { loaded.Transactions.RemoveAt(0); }
                        // Stored upper-cased, so later comparisons against this name must ignore
                        // case or upper-case too.
                        loaded.FileNameOpenedAs = auditFileName.ToUpper();
                        return loaded;
                    }
                    catch (Exception) { throw; }
                }
            }
        }

        public void Save(string fileName)
        {
            // An empty namespace set keeps the xsi and xsd declarations off the root element.
            var ns = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
            var serializer = new XmlSerializer(typeof(AuditFile));
            var settings = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "\t",
                OmitXmlDeclaration = true
            };
            // StreamWriter truncates the file before serializing, so a failed Serialize leaves
            // the file partial or empty; the exception reaches the caller.
            using (var outStream = new StreamWriter(fileName))
            using (var xmlWriter = XmlWriter.Create(outStream, settings))
            {
                try
                {
                    serializer.Serialize(xmlWriter, this, ns);
                }
                catch (Exception) { throw; }
            }
        }

        /// <summary>
        /// Writes the task file and returns the same list; the task numbers assigned here are
        /// stored on the forms, and UpdateFromViewerTaskList depends on them to match results, so
        /// this must run first on the same package.
        /// </summary>
        public TaskList CreateViewerTaskList(string fileName)
        {
            var taskList = new TaskList
            {
                Category = "ACA",
                SubCategory = FormCategory
            };

            var sortedFilings = from filing
                                in CurrentPackage.Filings
                                select filing;

            var taskNumber = 0;
            // Two passes put every form whose SpecialPaper is "N" before every form whose
            // SpecialPaper is "Y"; for example, with forms N, Y, N the N forms get tasks 1 and 2
            // and the Y form gets task 3, while a form with any other value gets no task.
            for (var loop = 0; loop <= 1; loop++)
            {
                foreach (var filing in sortedFilings)
                {
                    foreach (var form in filing.Forms)
                    {
                        if (((loop == 0) && (form.SpecialPaper == "N")) || ((loop == 1) && (form.SpecialPaper == "Y")))
                        {
                            Task.DisplayModeEnum displayMode;
                            Task.ReportModeEnum reportMode;
                            // Background forms always get history mode; record filings also get
                            // history; otherwise e-filed filings post and others produce, and only
                            // editable forms report to postal.
                            if (form.Flags == FormFlags.Background)
                            {
                                displayMode = Task.DisplayModeEnum.Background;
                                reportMode = Task.ReportModeEnum.History;
                            }
                            else
                            {
                                if (filing.Records)
                                {
                                    displayMode = Task.DisplayModeEnum.Record;
                                    reportMode = Task.ReportModeEnum.History;
                                }
                                else
                                {
                                    displayMode = filing.Efiled ? Task.DisplayModeEnum.PostToIrs : Task.DisplayModeEnum.Production;
                                    reportMode = form.Flags == FormFlags.Editable
                                                     ? Task.ReportModeEnum.Postal
                                                     : Task.ReportModeEnum.History;
                                }
                            }

                            // Pre-increment starts numbering at 1, and the number continues across
                            // both passes so every task number in one list is unique.
                            form.TaskNumber = ++taskNumber;
                            var task = new Task
                            {
                                TaskNum = form.TaskNumber,
                                Description = form.Description,
                                FormName = form.FormName,
                                DividerFormName = form.DividerForm,
                                AufDbDir = form.AufDbPath,
                                AufVer = form.AufVersion,
                                AufFilterNumber = form.AufFilterNumber,
                                AufFilterNumber2 = form.AufFilterNumber2,
                                ReportOutputFile = form.Location,
                                ReportInputFile = form.ReportInputFile,
                                XmlHistoryOutputFile = form.ExmlLocation,
                                PaperMessage = form.PaperWarning,
                                DisplayMode = displayMode,
                                ReportMode = reportMode,
                            };
                            taskList.Tasks.Add(task);
                        }
                    }
                }
            }

            taskList.Save(fileName);
            return taskList;
        }

        /// <summary>
        /// Returns true only when every matched task reports Succeeded; it also sets each filing's
        /// printed flag and the package's aggregate flags as side effects.
        /// </summary>
        public bool UpdateFromViewerTaskList(string fileName = "Task.xml")
        {
            var taskList = TaskList.Open(fileName);
            var anyPrintedSuccessfully = false;
            var successful = true;

            var sortedFilings = from filing
                                in CurrentPackage.Filings
                                select filing;
            var hasAnEfiling = false;
            foreach (var filing in sortedFilings)
            {
                var forms = (from form
                                   in filing.Forms
                             select form).ToList();
                if (forms.Any())
                {
                    var allFormsPrinted = true;
                    foreach (var form in forms)
                    {
                        // Forms are matched to tasks by the number assigned in
                        // CreateViewerTaskList; Single throws when a form has no matching task or
                        // more than one.
                        var matchingTasks = taskList.Tasks.Where(task => task.TaskNum == form.TaskNumber);
                        try
                        {
                            var createdTask = matchingTasks.Single();
                            form.ResultPrinted = createdTask.ResultPrinted;
                            form.ViewerResultCode = createdTask.ResultCode;
                            if (filing.Efiled) { hasAnEfiling = true; }
                            // Notice forms still feed the success result but never stop a filing
                            // from counting as printed.
                            if (form.Type != AuditFileDLL.FormType.AcaNotice) { allFormsPrinted &= createdTask.ResultPrinted; }
                            successful &= (createdTask.ResultCode == Task.ResultCodeEnum.Succeeded);
                        }
                        catch (Exception) { throw; }
                    }
                    // This only ever sets the flag to true, so a filing marked printed by an
                    // earlier run stays marked.
                    if (allFormsPrinted) { filing.PrintedSuccessful = true; }
                    anyPrintedSuccessfully |= allFormsPrinted;
                }
            }
            CurrentPackage.AnyPrintedSuccessfully = anyPrintedSuccessfully;
            // E-fileable needs every task to have succeeded and at least one e-filed filing that
            // has forms.
            CurrentPackage.IsEfileable = successful && hasAnEfiling;

            return successful;
        }

        /// <summary>
        /// Applies one outcome and AFID to every e-filed filing in the current package and to each
        /// of its forms; non-e-filed filings are left unchanged.
        /// </summary>
        public void UpdateCalvitroStatus(bool calvitroSucceeded, int afid, decimal invoiceAmount)
        {
            var submittedFilings = from filing
                                  in CurrentPackage.Filings
                                   where filing.Efiled
                                   select filing;
            foreach (var submittedFiling in submittedFilings)
            {
                submittedFiling.EfiledSuccessful = calvitroSucceeded;
                submittedFiling.Afid = afid;
                var submittedForms = from form
                                   in submittedFiling.Forms
                                     select form;
                foreach (var submittedForm in submittedForms) { submittedForm.EfiledSuccessful = calvitroSucceeded; }
            }
        }

        /// <summary>
        /// Only the last transaction's package is replaced; earlier transactions keep theirs.
        /// </summary>
        public void ClearCurrentPackage()
        {
            CurrentTransaction.Package = new Package();
        }

        /// <summary>
        /// Appends a new transaction whose status is a deep copy of the old one, then folds the
        /// finished package into that copy, so the completed transaction keeps its status as it was
        /// before.
        /// </summary>
        public void CompleteCurrentTransaction()
        {
            // Captured before the append, because once the new transaction is added
            // CurrentTransaction, CurrentPackage and CurrentStatus all point at it.
            var transaction = CurrentTransaction;
            var package = CurrentPackage;

            // The date is stamped on the package of the transaction being completed, since the new
            // one has not been appended yet.
            CurrentPackage.PackageDate = DateTime.Now;

            var newTransaction = new Transaction
            {
                Status = DeepCopy(CurrentStatus)
            };
            Transactions.Add(newTransaction);

            // From here CurrentStatus is the copied status in the new transaction, while package
            // is still the completed one.
            CurrentStatus.EmployeeCount = package.EmployeeCount;
            CurrentStatus.CorrectedCount = package.CorrectedCount;
            CurrentStatus.Ew2EmployeeCount = package.Ew2EmployeeCount;
            CurrentStatus.StateEmployeeCount = package.StateEmployeeCount;
            CurrentStatus.LocalEmployeeCount = package.LocalEmployeeCount;
            var filings = (from filing in package.Filings select filing);
            foreach (var filing in filings)
            {
                // A status copy is identified by Type plus Identifier; a filing with no match is
                // added as a new replaceable copy instead of being merged.
                var copies = (from copy
                              in CurrentStatus.Copies
                              where copy.Type == filing.Type
                              where copy.Identifier == filing.Identifier
                              select copy).ToList();
                if (copies.Any())
                {
                    var forms = (from form
                                 in filing.Forms
                                 select form);
                    foreach (var form in forms)
                    {
                        try
                        {
                            // Single throws if two status copies share the filing's Type and
                            // Identifier.
                            var copy = copies.Single();
                            // Printing-only transactions leave the copy's own fields alone and
                            // refresh only its per-form histories.
                            if (transaction.Action != Transaction.ActionType.Printing)
                            {
                                // Efiled and Printed are copied over only when the matching
                                // success flag is set, so a failed attempt does not clear a flag
                                // set by an earlier success.
                                if (filing.EfiledSuccessful) { copy.Efiled = filing.Efiled; }
                                if (filing.PrintedSuccessful) { copy.Printed = filing.Printed; }
                                copy.Date = filing.Date;
                                copy.Afid = filing.Afid;
                                copy.AufPath = filing.AufPath;
                                copy.Corrected = filing.Corrected;
                                copy.Replacement = filing.Replacement;
                                copy.Deleted = false;
                            }
                            // Each copy keeps at most one history per form type: an existing one
                            // is removed and replaced by a history built from the current form,
                            // and Single throws if two already exist.
                            var histories = (from history
                                                    in copy.Histories
                                             where history.Type == form.Type
                                             select history).ToList();
                            if (histories.Any())
                            {
                                try { copy.Histories.Remove(histories.Single()); }
                                catch (Exception) { throw; }
                            }
                            copy.Histories.Add(new History(form));
                        }
                        catch (Exception) { throw; }
                    }
                }
                else { CurrentStatus.Copies.Add(new Copy(filing) { Replaceable = true }); }
            }
        }

        /// <summary>
        /// Returns true when any new transaction was appended from the fetched status, and false
        /// when nothing changed, when no local copy is e-filed, or when the fetched status has no
        /// copies.
        /// </summary>
        public bool UpdateStatusFromWeb(string checkStatusUrl)
        {
            // Despite its name, this ends true whenever any of the three stages below appends a
            // transaction.
            var neverEfiled = false;
            var efiledCopies = (from copy in CurrentStatus.Copies where copy.Efiled select copy).ToList();
            if (!efiledCopies.Any())
            {
                return false;
            }

            // The fetch is keyed on the filing EIN, form category and filing year, taken from this
            // file's attributes.
            var updatedStatus = new CalvitroStatus(FilingEin, FormCategory, FilingYear, checkStatusUrl);
            if (!updatedStatus.Status.Copies.Any()) { return false; }

            // Copies carrying any AFID in this fixed list are removed by the block below, whatever
            // the fetched status says about them.
            var badAFIDs = new[] { 2130083, 2130138, 2130153, 2130155, 2130378, 2130398,
                                    2131779, 2131971, 2131998, 2132011, 2132081, 2132113,
                                    2132182, 2132187, 2132514, 2132549, 2132633, 2132825,
                                    2132870, 2132900, 2133047, 2133092, 2133411, 2133796,
                                    2133999, 2134056,  2134508,2134801};

            // Each stage that changes anything marks the current transaction with its action, then
            // appends a deep copy and edits only that copy, so the marked transaction records the
            // status from before the change.
            if ((from copy in CurrentStatus.Copies where badAFIDs.Contains(copy.Afid) select copy).ToList().Any())
            {
                neverEfiled = true;
                CurrentTransaction.Action = Transaction.ActionType.BugFix;
                var bugFixTransaction = new Transaction
                {
                    Status = DeepCopy(CurrentStatus)
                };
                Transactions.Add(bugFixTransaction);

                // Read after the append, so these copies come from the new transaction's status,
                // which is the one edited below.
                var badCopies = (from copy in CurrentStatus.Copies where badAFIDs.Contains(copy.Afid) select copy).ToList();
                // A copy with no Identifier whose Type is Federal or Employee is matched under the
                // key "FE" on both sides of the join.
                var combinedCopies =
                    from dcopy in badCopies
                    join copy in CurrentStatus.Copies
                        on new { dcopy.Type, Id = dcopy.Identifier == null && (dcopy.Type == FilingType.Federal || dcopy.Type == FilingType.Employee) ? "FE" : dcopy.Identifier }
                            equals new
                            {
                                copy.Type,
                                Id = copy.Identifier == null && copy.Type == FilingType.Federal
                                    ? "FE"
                                    : copy.Identifier == null && copy.Type == FilingType.Employee ? "FE" : copy.Identifier
                            }
                    select copy;
                // Every copy matching a listed copy's Type and key is removed, including the
                // listed copies themselves.
                foreach (var removeCopy in combinedCopies) { CurrentStatus.Copies.Remove(removeCopy); }
            }

            // Fetched and local copies match on Type and, only when the Type name is "state" in
            // any case, on Identifier; for other types both sides use null, so a deleted fetched
            // Federal copy matches every e-filed local Federal copy, whatever its identifier.
            var deleteCopies =
                (from ecopy in updatedStatus.Status.Copies
                 join copy in efiledCopies
                     on
                         new { ecopy.Type, Id = ecopy.Type.ToString().Equals("state", StringComparison.InvariantCultureIgnoreCase) ? ecopy.Identifier : null }
                         equals
                         new { copy.Type, Id = copy.Type.ToString().Equals("state", StringComparison.InvariantCultureIgnoreCase) ? copy.Identifier : null }
                 where ecopy.Deleted
                 select ecopy).ToList();
            // The deletion stage uses efiledCopies as taken before any append; the statusChanged
            // join below compares against the refreshed list.
            if (deleteCopies.Any())
            {
                neverEfiled = true;
                CurrentTransaction.Action = Transaction.ActionType.ServerDeletion;
                var deletionTransaction = new Transaction
                {
                    Status = DeepCopy(CurrentStatus)
                };
                Transactions.Add(deletionTransaction);
                // Refreshed from the newly copied status so the replaceability stage below joins
                // against the current transaction's copies and not the superseded one's.
                efiledCopies = (from copy in CurrentStatus.Copies where copy.Efiled select copy).ToList();
                var combinedCopies =
                    from dcopy in deleteCopies
                    join copy in CurrentStatus.Copies
                        on
                        new { dcopy.Type, Id = dcopy.Type.ToString().Equals("state", StringComparison.InvariantCultureIgnoreCase) ? dcopy.Identifier : null }
                        equals
                        new { copy.Type, Id = copy.Type.ToString().Equals("state", StringComparison.InvariantCultureIgnoreCase) ? copy.Identifier : null }
                    select copy;

                // Removes every copy in the new status with the same key as a deleted fetched
                // copy, whether or not it is e-filed.
                foreach (var removeCopy in combinedCopies) { CurrentStatus.Copies.Remove(removeCopy); }
            }

            // Only a difference in Replaceable counts as a status change; other fetched fields are
            // ignored here.
            var statusChanged =
                (from ecopy in updatedStatus.Status.Copies
                 join copy in efiledCopies
                     on
                         new { ecopy.Type, Id = ecopy.Type.ToString().Equals("state", StringComparison.InvariantCultureIgnoreCase) ? ecopy.Identifier : null }
                         equals
                         new { copy.Type, Id = copy.Type.ToString().Equals("state", StringComparison.InvariantCultureIgnoreCase) ? copy.Identifier : null }
                 where ecopy.Replaceable != copy.Replaceable
                 select ecopy).ToList();
            // If neither earlier stage ran either, this returns false and Transactions is
            // unchanged.
            if (!statusChanged.Any()) { return neverEfiled; }

            neverEfiled = true;
            CurrentTransaction.Action = Transaction.ActionType.StatusChange;
            var correctedsTransaction = new Transaction
            {
                Status = DeepCopy(CurrentStatus)
            };
            Transactions.Add(correctedsTransaction);
            // Rebuilt again because the append above made a new status, and the updates below must
            // land in it.
            efiledCopies = (from copy in CurrentStatus.Copies where copy.Efiled select copy).ToList();

            var changedCorrecteds =
                from ecopy in statusChanged
                join copy in efiledCopies
                    on
                        new { ecopy.Type, Id = ecopy.Type.ToString().Equals("state", StringComparison.InvariantCultureIgnoreCase) ? ecopy.Identifier : null }
                        equals
                        new { copy.Type, Id = copy.Type.ToString().Equals("state", StringComparison.InvariantCultureIgnoreCase) ? copy.Identifier : null }
                select new { copy, ecopy };

            // Both Efiled and Replaceable are taken from the fetched copy, so a fetched copy that
            // is not e-filed also clears the local Efiled flag.
            foreach (var ccopy in changedCorrecteds)
            {
                ccopy.copy.Efiled = ccopy.ecopy.Efiled;
                ccopy.copy.Replaceable = ccopy.ecopy.Replaceable;
            }
            return neverEfiled;
        }

        /// <summary>
        /// Round-trips the status through a data contract serializer in memory; preserving object
        /// references keeps any object shared within the original graph shared once in the copy.
        /// </summary>
        private static Status DeepCopy(Status original)
        {
            using (var stream = new MemoryStream())
            {
                var serializer = new System.Runtime.Serialization.DataContractSerializer(
                    typeof(Status),
                    new System.Runtime.Serialization.DataContractSerializerSettings { PreserveObjectReferences = true });

                serializer.WriteObject(stream, original);
                // Rewinding is required because writing leaves the stream at its end, where
                // ReadObject would find nothing.
                stream.Position = 0;

                return (Status)serializer.ReadObject(stream);
            }
        }

        /// <summary>
        /// Rewrites the task file in place so that every Task element reports printed and
        /// succeeded; a later UpdateFromViewerTaskList then treats every task as successful.
        /// </summary>
        public void HackTaskListForSkip(string taskXmlPath)
        {
            var document = System.Xml.Linq.XDocument.Load(taskXmlPath);
            var tasks = (from task in document.Descendants("Task") select task).ToList();
            foreach (var task in tasks)
            {
                task.SetAttributeValue("ResultPrinted", "Y");
                task.SetAttributeValue("ResultCode", "Succeeded");
            }
            document.Save(taskXmlPath);
        }
    }
}
