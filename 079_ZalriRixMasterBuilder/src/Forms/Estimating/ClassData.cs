using ZalriRix.StringUtilities;
using System;
using System.Linq;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    /// <summary>
    /// Values are read through properties and written only through the internal setters, so each
    /// edit can update Changes.
    /// </summary>
    public class ClassData
    {
        #region Private Variables

        private string id =  string.Empty;

        private string className = string.Empty;

        private decimal classNumber;

        private int classLevel;

        private decimal classParent;

        private bool classHasChild;

        #endregion Private Variables

        #region Public Properties

        /// <summary>
        /// The id of the class pick list item
        /// </summary>
        public String ID
        {
            get { return id; }
        }

        /// <summary>
        /// Name of the class
        /// </summary>
        public string Name
        {
            get { return className; }
        }

        /// <summary>
        /// Number of the class
        /// </summary>
        public decimal Number
        {
            get { return classNumber; }            
        }

        /// <summary>
        /// Class Level
        /// </summary>
        public int Level
        {
            get { return classLevel; }
        }

        /// <summary>
        /// The parent class
        /// </summary>
        public decimal Parent
        {
            get { return classParent; }
        }

        /// <summary>
        /// True if the class has a child
        /// </summary>
        public bool HasChild
        {
            get { return classHasChild; }
        }

        /// <summary>
        /// True if canvas item is visible
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// The type of change made
        /// </summary>
        public ChangeType Changes { get; set; }

        #endregion Public Properties

        #region Public Methods

        public ClassData(string tempID, decimal number, string name, int level)
        {
            id = tempID;
            classNumber = number;
            className = name;
            classLevel = level;
            classHasChild = false;
            IsVisible = true;
            // This constructor is for entries created in the editor: the entry is marked Add,
            // starts with no child, and its parent is left at 0.
            Changes = ChangeType.Add;
        }

        public ClassData(string idNumber, decimal number, string name, int level, decimal parent, bool hasChild)
        {
            id = idNumber;
            classNumber = number;
            className = name;
            classLevel = level;
            classParent = parent;
            classHasChild = hasChild;
            IsVisible = true;
            // This constructor is for entries loaded from the existing class list, so it starts
            // with no pending change.
            Changes = ChangeType.None;
        }

        #endregion Public Methods

        #region Internal Methods
       
        /// <summary>
        /// Set the class number
        /// </summary>
        internal void SetNumber(string number)
        {
            // The text is converted to a number by MBString.Str_Num_Val before it is stored.
            classNumber = MBString.Str_Num_Val(number);

            // An entry created with the short constructor stays marked Add after later edits, so
            // it is saved as a new entry rather than as a modification.
            if (Changes != ChangeType.Add)
                Changes = ChangeType.Modify;
        }

        internal void SetNumber(decimal number)
        {
            classNumber = number;

            if (Changes != ChangeType.Add)
                Changes = ChangeType.Modify;
        }
        /// <summary>
        /// Sets the class name
        /// </summary>
        internal void SetName(string name)
        {
            className = name;

            if (Changes != ChangeType.Add)
                Changes = ChangeType.Modify;
        }

        /// <summary>
        /// Set the canvas item visibility
        /// </summary>
        internal void SetVisible(bool isVisible)
        {
            // Visibility is display state only, so changing it does not mark the entry as
            // modified.
            IsVisible = isVisible;
        }

        /// <summary>
        /// Set the child flag
        /// </summary>
        internal void SetChildFlag(bool hasChild)
        {
            classHasChild = hasChild;

            if (Changes != ChangeType.Add)
                Changes = ChangeType.Modify;
        }

        /// <summary>
        /// Update the level
        /// </summary>
        internal void SetLevel(int val)
        {
            // val is a signed offset added to the current level, not the new level itself; e.g.
            // level 2 with val -3 gives -1, which is clamped to 0.
            classLevel += val;
            classLevel = Math.Max(classLevel, 0);

            if (Changes != ChangeType.Add)
                Changes = ChangeType.Modify;
        }

        /// <summary>
        /// Update the parent class
        /// </summary>
        internal void SetParent(decimal parent)
        {
            classParent = parent;

            if (Changes != ChangeType.Add)
                Changes = ChangeType.Modify;
        }

        internal void SetID(string newID)
        {
            // Replacing the identifier does not change the recorded change type.
            id = newID;
        }

        #endregion Internal Methods   
    }
}
