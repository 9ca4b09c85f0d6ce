using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace AuditFileDLL
{
    /// <summary>
    /// Snapshot of one Form's stored attributes, kept inside a Copy. It is serialized as part of
    /// the package XML.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class History
    {
        private String location;
        private String exmllocation;
        private String reportInputFile;

        public History() { }

        /// <summary>
        /// Copies only the values the XML keeps. Location and ExmlLocation pass through the getters
        /// and setters, so they are stored relative again.
        /// </summary>
        public History(Form form)
        {
            Flags = form.Flags;
            Type = form.Type;
            Description = form.Description;
            Location = form.Location;
            ExmlLocation = form.ExmlLocation;
            FormName = form.FormName;
            ReportInputFile = form.ReportInputFile;
            DividerForm = form.DividerForm;
            AufDbPath = form.AufDbPath;
            AufVersion = form.AufVersion;
        }

        [XmlAttribute]
        public FormFlags Flags { get; set; }

        [XmlAttribute]
        public FormType Type { get; set; }

        [XmlAttribute]
        public String Description { get; set; }

        [XmlAttribute]
        public String Location
        {
            // The field holds the relative form. Callers always get the absolute path back.
            get
            {
                // Make sure the application directory is expanded to a full path.
                return PathHandling.ConvertPathToAbsolute(location);
            }
            // The path is stored relative, so the saved XML does not depend on where the
            // application is installed.
            set
            {
                location = PathHandling.ConvertPathToRelative(value);
            }
        }

        [XmlAttribute("EXMLLocation")]
        public String ExmlLocation
        {
            get
            {
                // Make sure the application directory is expanded to a full path.
                return PathHandling.ConvertPathToAbsolute(exmllocation);
            }
            set
            {
                exmllocation = PathHandling.ConvertPathToRelative(value);
            }
        }

        [XmlAttribute("Form_Name")]
        public String FormName { get; set; }

        /// <summary>
        /// Every assignment, including one made while the XML is being read, goes through fixPath.
        /// The stored value can therefore differ from the value that was assigned.
        /// </summary>
        [XmlAttribute()]
        public String ReportInputFile {
            get { return this.reportInputFile; }
            set { this.reportInputFile = this.fixPath(value); }
        }

        /// <summary>
        /// Fixes usernames in paths with %USERNAME%
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string fixPath(string value)
        {
            // pattern to detect a username on a UNC path
            String pattern = @"(?i)(\\)[^\\]*(\\appdata\\)";

            // replace any username in a path with %USERNAME%
            var result = System.Environment.ExpandEnvironmentVariables(
                System.Text.RegularExpressions.Regex.Replace(value, pattern, 
                string.Format(@"$1{0}$2", string.IsNullOrEmpty(System.Environment.UserName) ?
                @"%USERNAME%" : System.Environment.UserName)));

            // if our temp path doesn't say %TEMP%, then change that as well.
            pattern = @"(?i).*?(\\BratalinTemp\\)";
            // Everything up to the first \BratalinTemp\ is replaced with %TEMP%, and the result is
            // then expanded. For example, D:\x\BratalinTemp\a.xml becomes <current
            // TEMP>\BratalinTemp\a.xml.
            var defaultResult = System.Environment.ExpandEnvironmentVariables(
                System.Text.RegularExpressions.Regex.Replace( result, pattern, @"%TEMP%$1"));

            return defaultResult;
        }

        [XmlAttribute("Divider_Form")]
        public String DividerForm { get; set; }

        [XmlAttribute("AUF_DB_Path")]
        public String AufDbPath { get; set; }

        /// <summary>
        /// The decimal itself is not written. AufVersionSerialize carries it.
        /// </summary>
        [XmlIgnore]
        [XmlAttribute]
        public decimal AufVersion { get; set; }

        [XmlAttribute("AUFVersion")]
        public string AufVersionSerialize
        {
            // Written with two decimals, so 1.5 is saved as "1.50".
            get { return AufVersion.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { AufVersion = System.Xml.XmlConvert.ToDecimal(value); }
        }
    }
}
