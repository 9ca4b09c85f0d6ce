using System;

namespace AuditFileDLL
{
    /// <summary>
    /// This class represents one entry in the forms list - see FormsList.
    /// </summary>
    class FormsListEntry
    {
        /// <summary>
        /// Series and Type together with FormType pick one entry in FormsList.
        /// </summary>
        public AcaDecisionTree.FormSeriesEnum Series { get; set; }
        public AcaDecisionTree.FilingTypeEnum Type { get; set; }
        public AcaDecisionTree.FormTypeEnum FormType { get; set; }
        /// <summary>
        /// FormFile and InputFile can repeat across entries. Only Type tells them apart.
        /// </summary>
        public string FormFile { get; set; }
        public string InputFile { get; set; }
        public string Description { get; set; }
    }
}
