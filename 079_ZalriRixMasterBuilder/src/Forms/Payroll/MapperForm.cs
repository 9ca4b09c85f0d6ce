using System;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Drawing.Printing;

using ZalriRix.MasterBuilder.OptionObjects;
using ZalriRix.MasterBuilder.ProgramManagement;
using ZalriRix.MasterBuilder.MessageManagement;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.AppInit;
using static ZalriRix.MasterBuilder.ProductHelp;
using ZalriRix.MasterBuilder.FileManagement;
using ZalriRix.MasterBuilder.SQLManagement;
using ZalriRix.MasterBuilder.UIManagement;
using Sage.ApplicationTelemetry;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    /// <summary>
    /// Enumerator used, when this form is launched from a trigger.  The trigger
    /// determines how this form functions and begins.
    /// </summary>
    public enum Trigger
    {
        /// <summary>
        /// The form is being launched from a menu item.
        /// </summary>
        Menu = 0,
        /// <summary>
        /// The form is being launched from a report.
        /// </summary>
        Report = 1
    }

    /// <summary>
    /// Main custom class for maintaing the mapper.
    /// </summary>
    public struct MapperPayCalc
    {
        /// <summary>
        /// Gets or sets the record number for the record in the DBF.
        /// </summary>
        public int RecordNumber;
		/// <summary>
		/// Gets or sets the description of the tax.
		/// </summary>
        public string Description;
		/// <summary>
		/// Gets or sets the Tax Type of the tax.
		/// </summary>
        public int TaxType;
		/// <summary>
		/// Gets or sets the on which state the tax is for.
		/// </summary>
        public string State;
		/// <summary>
		/// Gets or sets the code used by Bratalin for this tax.
		/// </summary>
        public int BratalinCode;
    }

    /// <summary>
    /// Used to hold the Bratalin lists per state.
    /// </summary>
    internal struct BratalinItem
    {
        /// <summary>
        /// The code used by Bratalin.
        /// </summary>
        public int Code;
        /// <summary>
        /// The Bratalin description.
        /// </summary>
        public string Description;
        /// <summary>
        /// The state of the Bratalin items in the list.
        /// </summary>
        public string State;
    }
}
