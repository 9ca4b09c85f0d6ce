/*
 * Stores a named form's saved top, left, width and height as an XML-serializable record.
 * S100CSQLSettingsDetail keeps a list of these per user, and S100CSQLSettingsHelper fills them
 * from live forms and reads them back.
 */
using System;
using System.Xml.Serialization;

namespace NorveTor.ApiInterface
{
    [Serializable]
    public class S100CSQLFormPosition
    {
        private string _formName;
        private int _top;
        private int _left;
        private int _width;
        private int _height;

        /// <summary>
        /// XmlSerializer requires this parameterless constructor to create instances while reading.
        /// </summary>
        public S100CSQLFormPosition()
        {
        }

        /// <summary>
        /// Parameters run top, left, height, width, unlike the field order. Since all four are int,
        /// swapping height and width at a call site compiles and silently stores them reversed.
        /// </summary>
        public S100CSQLFormPosition(string formName, int top, int left, int height, int width)
        {
            this.Top = top;
            this.Left = left;
            this.Height = height;
            this.Width = width;
            this.FormName = formName;
        }

        [XmlElement]
        public string FormName
        {
            get { return _formName; }
            set { _formName = value; }
        }

        [XmlElement]
        public int Top
        {
            get { return _top; }
            set { _top = value; }
        }

        [XmlElement]
        public int Left
        {
            get { return _left; }
            set { _left = value; }
        }

        [XmlElement]
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        [XmlElement]
        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }
    }
}
