/*
 * Types shaped for XmlSerializer that describe a release index. A ReleaseIndex holds Release
 * elements, each Release holds App elements, and each App holds File elements, with scalar values
 * stored as attributes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ErrorReport
{
    [XmlRoot(ElementName = "File")]
    public class FileInfoData
    {

        [XmlAttribute(AttributeName = "Filename")]
        public string Filename { get; set; }

        [XmlAttribute(AttributeName = "Description")]
        public string Description { get; set; }

        /// <summary>
        /// The integer attributes FileType, Destination and UpdateAction must contain integer text,
        /// or deserialization fails.
        /// </summary>
        [XmlAttribute(AttributeName = "FileType")]
        public int FileType { get; set; }
        [XmlAttribute(AttributeName = "Destination")]
        public int Destination { get; set; }

        [XmlAttribute(AttributeName = "UpdateAction")]
        public int UpdateAction { get; set; }

        [XmlAttribute(AttributeName = "Signature")]
        public string Signature { get; set; }

        [XmlAttribute(AttributeName = "FormVersionId")]
        public string FormVersionId { get; set; }


    }

    [XmlRoot(ElementName = "App")]
    public class AppInfo
    {

        /// <summary>
        /// XmlElement on a list means repeated File elements sit directly under App with no
        /// wrapping element.
        /// </summary>
        [XmlElement(ElementName = "File")]
        public List<FileInfoData> File { get; set; }

        [XmlAttribute(AttributeName = "AppName")]
        public string AppName { get; set; }

        [XmlAttribute(AttributeName = "Description")]
        public string Description { get; set; }
    }

    [XmlRoot(ElementName = "Release")]
    public class Release
    {

        [XmlElement(ElementName = "App")]
        public List<AppInfo> AppInfo { get; set; }

        [XmlAttribute(AttributeName = "ReleaseID")]
        public int ReleaseID { get; set; }

        [XmlAttribute(AttributeName = "FileCount")]
        public int FileCount { get; set; }

        /// <summary>
        /// ReleaseDate is stored as plain text and is not parsed into a date.
        /// </summary>
        [XmlAttribute(AttributeName = "ReleaseDate")]
        public string ReleaseDate { get; set; }


    }

    [XmlRoot(ElementName = "ReleaseIndex")]
    public class ReleaseIndex
    {

        [XmlElement(ElementName = "Release")]
        public List<Release> Release { get; set; }

        /// <summary>
        /// The attribute is read as an xs:boolean, so it accepts "true", "false", "1" or "0".
        /// </summary>
        [XmlAttribute(AttributeName = "CreateTask")]
        public bool CreateTask { get; set; }


    }
}
