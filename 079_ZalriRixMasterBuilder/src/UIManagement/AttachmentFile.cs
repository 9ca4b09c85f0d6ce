using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.UIManagement
{
	/// <summary>
	/// One file attached to a record (attdtl): where it is, its description, who attached it and
	/// when, and what is pending for it until DropManager.Save.
	/// </summary>
	internal class AttachmentFile
	{
		/// <summary>
		/// attdtl.recnum; 0 until saved.
		/// </summary>
		public decimal RecordNumber { get; set; }
		/// <summary>
		/// Path of the file; relative to the company folder when it was copied there.
		/// </summary>
		public string Target { get; set; } = string.Empty;
		public string Description { get; set; } = string.Empty;
		public string AttachedBy { get; set; } = string.Empty;
		public string AttachedDate { get; set; } = string.Empty;

		/// <summary>
		/// Copied into the company's attachments folder on save (else only linked).
		/// </summary>
		public bool IsCopy { get; set; }
		/// <summary>
		/// The saved copy is made read-only.
		/// </summary>
		public bool IsReadOnly { get; set; }
		public bool IsChild { get; set; }
		public bool IsEdit { get; set; }
		public bool IsDelete { get; set; }
		public bool IsSelectedForEmailForm { get; set; }

		/// <summary>
		/// A file being attached now, by the current user today.
		/// </summary>
		public AttachmentFile(string target, string description, bool isCopy, bool isReadOnly)
		{
			this.Target = target ?? string.Empty;
			this.Description = description ?? string.Empty;
			this.IsCopy = isCopy;
			this.IsReadOnly = isReadOnly;
			this.AttachedBy = GlobalConstants.CurUsr;
			this.AttachedDate = MBDate.CurDte();
		}

		/// <summary>
		/// A stored attachment from a row of recnum, target, dscrpt, attusr, attdte (from index 1).
		/// </summary>
		public AttachmentFile(string[] fields)
		{
			this.RecordNumber = MBString.Str_Num_Val(Field(fields, 1));
			this.Target = Field(fields, 2).Trim();
			this.Description = Field(fields, 3).Trim();
			this.AttachedBy = Field(fields, 4).Trim();
			this.AttachedDate = Field(fields, 5).Trim();
		}

		private static string Field(string[] fields, int index)
		{
			return fields != null && index < fields.Length && fields[index] != null ? fields[index] : string.Empty;
		}
	}
}
