using System;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    /// <summary>
    /// A Plain Old C# Object (POCO) holding a report's title, menu and note.
    /// </summary>
    class RPFData
    {
        public string Title
        {
            get;
            set;
        }
        public string Menu
        {
            get;
            set;
        }
        public string Note
        {
            get;
            set;
        }

        /// <summary>
        /// Parameterless constructor leaves all three properties null until they are set.
        /// </summary>
        public RPFData() { }
        /// <summary>
        /// Arguments are taken in title, menu, note order and stored unchanged.
        /// </summary>
        public RPFData(string title, string menu, string note)  // allows the 3 values to be properly ordered in-line
        {
            this.Title = title;
            this.Menu = menu;
            this.Note = note;
        }
    }  // end class
}
