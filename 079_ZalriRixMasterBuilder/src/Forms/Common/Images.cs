/*
 * Edits the image path of a record in one shared dialog. Load shows the image at
 * GlobalConstants.ImgPth. Browse and Remove both go through ShowImage, which keeps the current
 * choice in _path and the label. OK copies _path back to ImgPth. Cancel closes through its
 * DialogResult and never writes ImgPth. The form owns the shown bitmap: it disposes it when the
 * picture is replaced and when the form is disposed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Shows a record's image and lets the user pick another image file or remove it. The path
	/// comes in GlobalConstants.ImgPth; OK leaves the chosen path there (empty when removed),
	/// Cancel leaves it as it came (IO.FileIO.Fil_Img_Vew copies a new file into the company's
	/// Images folder).
	/// </summary>
	internal class Images : VbxForm
	{
		private static Images m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// The one shared window, made again once the old one is disposed.
		/// </summary>
		public static Images DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Images();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public static bool HasInstance()
		{
			return m_vb6FormDefInstance != null && m_vb6FormDefInstance.HasDefInstance;
		}

		/// <summary>
		/// The path OK hands back; ShowImage always sets it, even when the file cannot be shown.
		/// </summary>
		private string _path = string.Empty;

		private PictureBox picImage;
		private Label lblPath;
		private Button btnBrowse;
		private Button btnRemove;
		private Button btnOK;
		private Button btnCancel;

		public Images()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.picImage = new PictureBox();
			this.lblPath = new Label();
			this.btnBrowse = new Button();
			this.btnRemove = new Button();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.picImage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.picImage.BorderStyle = BorderStyle.FixedSingle;
			this.picImage.Location = new Point(8, 8);
			this.picImage.Name = "picImage";
			this.picImage.Size = new Size(384, 288);
			this.picImage.SizeMode = PictureBoxSizeMode.Zoom;

			this.lblPath.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lblPath.AutoEllipsis = true;
			this.lblPath.Location = new Point(8, 302);
			this.lblPath.Name = "lblPath";
			this.lblPath.Size = new Size(384, 17);

			this.btnBrowse.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnBrowse.Location = new Point(8, 326);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new Size(75, 25);
			this.btnBrowse.TabIndex = 0;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);

			this.btnRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnRemove.Location = new Point(89, 326);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new Size(75, 25);
			this.btnRemove.TabIndex = 1;
			this.btnRemove.Text = "Remove";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new EventHandler(this.btnRemove_Click);

			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new Point(236, 326);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 25);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(317, 326);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(400, 359);
			this.Controls.Add(this.picImage);
			this.Controls.Add(this.lblPath);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.MinimizeBox = false;
			this.Name = "Images";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Image";
			this.Load += new EventHandler(this.Images_Load);
			this.ResumeLayout(false);
		}

		private void Images_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
			this.ShowImage(GlobalConstants.ImgPth);
		}

		/// <summary>
		/// Shows the image at path; a missing or unreadable file shows an empty box.
		/// </summary>
		private void ShowImage(string path)
		{
			// Records the path before the file is checked, so a missing or unreadable file is
			// still what OK returns.
			this._path = path;
			this.lblPath.Text = path;
			Image old = this.picImage.Image;
			// Clears the box before disposing the old image, so the box never paints a disposed
			// bitmap.
			this.picImage.Image = null;
			if (old != null)
			{
				old.Dispose();
			}
			// Expects a non-null path; an empty path, as Remove passes, leaves the box empty.
			if (path.Length == 0 || !File.Exists(path))
			{
				return;
			}
			try
			{
				// The file is read into memory so it is not held open while shown.
				using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(path)))
				using (Image image = Image.FromStream(stream))
				{
					// Copies the image into a new Bitmap, because an image loaded from a stream
					// needs that stream for its whole life; the copy lets both the stream and the
					// first image be disposed here.
					this.picImage.Image = new Bitmap(image);
				}
			}
			catch (Exception ex)
			{
				// Only logs the error; the box stays empty and the window stays open.
				Sage.Diagnostics.Log.Exception(ex, "", "");
			}
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Images (*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tif;*.tiff)|*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tif;*.tiff|All files (*.*)|*.*";
				if (this._path.Length > 0)
				{
					try
					{
						// GetDirectoryName throws ArgumentException on a malformed path; it is
						// ignored, so the dialog opens in its default folder.
						dialog.InitialDirectory = Path.GetDirectoryName(this._path);
					}
					catch (ArgumentException)
					{
					}
				}
				// Only a confirmed file choice changes the image; cancelling keeps the current
				// one.
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					this.ShowImage(dialog.FileName);
				}
			}
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			this.ShowImage(string.Empty);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			GlobalConstants.ImgPth = this._path;
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			// The picture box does not dispose an Image assigned to it, so the bitmap this form
			// made is released here.
			if (disposing && this.picImage != null && this.picImage.Image != null)
			{
				this.picImage.Image.Dispose();
				this.picImage.Image = null;
			}
			base.Dispose(disposing);
		}
	}
}
