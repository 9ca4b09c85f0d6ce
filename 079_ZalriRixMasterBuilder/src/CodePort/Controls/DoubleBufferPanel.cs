using System.ComponentModel;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
	{
	/// <summary>
	/// A Panel with double buffering enabled. This panel helps avoid flickering.
	/// See:
	/// http://support.microsoft.com/kb/319597
	/// </summary>
	public class DoubleBufferPanel : System.Windows.Forms.Panel
		{
		#region private System.ComponentModel.Container components;
		private System.ComponentModel.IContainer components;
		#endregion

		#region public DoubleBufferPanel	Constructor
		public DoubleBufferPanel()
			{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			this.DoDoubleBuffering();
			} // End of public DoubleBufferPanel	Constructor

		public DoubleBufferPanel(System.ComponentModel.IContainer container)
			{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			// This call is required by the Windows Form Designer.
			InitializeComponent();
			this.DoDoubleBuffering();
			} // End of public DoubleBufferPanel	Constructor
		#endregion

		#region private void DoDoubleBuffering
		private void DoDoubleBuffering()
			{
			// UserPaint and AllPaintingInWmPaint must be set together with DoubleBuffer. Without
			// them, background erasing happens outside the buffer and still flickers.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			// UpdateStyles applies the new styles to a control whose handle may already exist.
			this.UpdateStyles();
			} // End of private void DoDoubleBuffering
		#endregion

		#region protected override void Dispose(bool disposing)
		protected override void Dispose(bool disposing)
			{
			// Managed components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if (disposing)
				{
				if (components != null)
					{
					components.Dispose();
					} // End of if we have components
				} // End of if we're disposing

					base.Dispose(disposing);
			} // End of protected override void Dispose(bool disposing)
		#endregion

	  #region private void InitializeComponent
	  //---------------------------------------------------------------
	  // private void InitializeComponent
	  //---------------------------------------------------------------
		private void InitializeComponent()
			{
				components = new System.ComponentModel.Container();
			} // End of private void InitializeComponent
	  #endregion
		} // End of public class DoubleBufferPanel : System.Windows.Forms.Panel
	} // End of namespace ZalriRix.MasterBuilder.CodePort.Controls
