/*
 * Reads and writes a task list as XML with XmlSerializer. Open deserializes a whole file into a
 * TaskList. Save writes it back as tab-indented XML with no namespace declarations. Each Task
 * keeps its settings as attributes. ResultPrinted goes through a string property, so the file
 * holds "Y" or "N" rather than "true" or "false". A caller can open the file the viewer wrote
 * back, read ResultPrinted and ResultCode, change tasks and save again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace AuditFileDLL
{
    /// <summary>
    /// The task file handed to the form viewer (Task.xml): one Task per form to print, and the
    /// viewer's results written back into the same file.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot("TaskList", Namespace = "", IsNullable = false)]
    public class TaskList
    {
        public TaskList()
        {
            // Tasks starts out as an empty list, so a new TaskList can be filled and saved without
            // a null check. A list with no tasks saves as a bare TaskList element.
            Tasks = new List<Task>();
        }

        [XmlAttribute]
        public string Category { get; set; }

        [XmlAttribute]
        public string SubCategory { get; set; }

        /// <summary>
        /// Tasks are written as repeated "Task" elements directly under TaskList, with no wrapping
        /// element. On reading, they come back in file order.
        /// </summary>
        [XmlElement("Task", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Task> Tasks { get; set; }

        public static TaskList Open(string fileName)
        {
            // XmlReader.Create throws if the file is missing. Deserialize throws
            // InvalidOperationException if the XML does not match this shape, for example when the
            // root element is not "TaskList".
            using (var reader = XmlReader.Create(fileName))
            {
                return (TaskList)new XmlSerializer(typeof(TaskList)).Deserialize(reader);
            }
        }

        public void Save(string fileName)
        {
            // An XmlSerializerNamespaces that holds only the empty name stops the serializer from
            // adding its default xsi and xsd namespace declarations to the root element.
            var ns = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
            var settings = new XmlWriterSettings { Indent = true, IndentChars = "\t" };
            // StreamWriter creates the file, or overwrites an existing one in full. The XmlWriter,
            // and then the stream, are disposed in reverse order, which flushes everything to disk
            // before Save returns.
            using (var outStream = new StreamWriter(fileName))
            using (var xmlWriter = XmlWriter.Create(outStream, settings))
            {
                new XmlSerializer(typeof(TaskList)).Serialize(xmlWriter, this, ns);
            }
        }
    }

    /// <summary>
    /// One form for the viewer to show or print. ResultPrinted and ResultCode are filled in by the
    /// viewer ("Y"/"N" and the code's name).
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class Task
    {
        /// <summary>
        /// The serializer writes enum attributes by member name, for example
        /// DisplayMode="PostToIrs". Renaming a member changes the XML, and an unknown name in a
        /// file makes Open throw.
        /// </summary>
        public enum DisplayModeEnum
        {
            Production,
            Background,
            Record,
            PostToIrs
        }

        public enum ReportModeEnum
        {
            History,
            Postal
        }

        public enum ResultCodeEnum
        {
            None,
            Succeeded,
            Failed
        }

        [XmlAttribute]
        public int TaskNum { get; set; }

        [XmlAttribute]
        public string Description { get; set; }

        [XmlAttribute]
        public string FormName { get; set; }

        [XmlAttribute]
        public string DividerFormName { get; set; }

        [XmlAttribute]
        public string AufDbDir { get; set; }

        /// <summary>
        /// XmlSerializer writes decimals in invariant format, so a value such as 1.5 is written
        /// with a dot whatever the machine's culture.
        /// </summary>
        [XmlAttribute]
        public decimal AufVer { get; set; }

        [XmlAttribute]
        public int AufFilterNumber { get; set; }

        [XmlAttribute]
        public int AufFilterNumber2 { get; set; }

        [XmlAttribute]
        public string ReportOutputFile { get; set; }

        [XmlAttribute]
        public string ReportInputFile { get; set; }

        [XmlAttribute]
        public string XmlHistoryOutputFile { get; set; }

        [XmlAttribute]
        public string PaperMessage { get; set; }

        [XmlAttribute]
        public DisplayModeEnum DisplayMode { get; set; }

        [XmlAttribute]
        public ReportModeEnum ReportMode { get; set; }

        /// <summary>
        /// XmlIgnore keeps the bool itself out of the XML. It is stored only through
        /// ResultPrintedSerialize.
        /// </summary>
        [XmlIgnore]
        public bool ResultPrinted { get; set; }

        [XmlAttribute("ResultPrinted")]
        public string ResultPrintedSerialize
        {
            get { return ResultPrinted ? "Y" : "N"; }
            // Only an exact "Y" reads as true. "y", "N", any other text, or a missing attribute
            // all leave ResultPrinted false.
            set { ResultPrinted = value == "Y"; }
        }

        [XmlAttribute]
        public ResultCodeEnum ResultCode { get; set; }
    }
}
