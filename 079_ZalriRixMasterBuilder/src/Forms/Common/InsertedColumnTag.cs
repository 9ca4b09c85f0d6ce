namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// A description column the lookup window inserts after a field that points to another table:
	/// where it stands in the grid, the field it describes and the related table's key field.
	/// </summary>
	internal class InsertedColumnTag
	{
		public InsertedColumnTag(int displayColumn, string tableDotField, string relatedTableDotField)
		{
			this.DisplayColumn = displayColumn;
			this.TableDotField = tableDotField;
			this.RelatedTableDotField = relatedTableDotField;
		}

		public int DisplayColumn { get; private set; }

		public string TableDotField { get; private set; }

		public string RelatedTableDotField { get; private set; }
	}
}
