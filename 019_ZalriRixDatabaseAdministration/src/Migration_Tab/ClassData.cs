namespace ZalriRix.DatabaseAdministration.Migration_Tab
{
	/// <summary>
	/// Basic Class data representation for helping fix the classes as they come in.
	/// </summary>
	internal class ClassData
	{
		/// <summary>
		/// The ID of the class.
		/// </summary>
		public decimal Number { get; set; }
		/// <summary>
		/// THe Name of the class.
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// THe Indent level of the class.
		/// </summary>
		public int Indent { get; set; }
		/// <summary>
		/// The parent of this class.
		/// </summary>
		public decimal Parent { get; set; }
		/// <summary>
		/// Does the class have kids.
		/// </summary>
		public bool HasKid { get; set; }
		/// <summary>
		/// For repairing the indent if needed.
		/// </summary>
		public int CorrectIndent { get; set; }

		/// <summary>
		/// Constructor for setting the class properties.
		/// </summary>
		/// <param name="number"> The ID of the class.</param>
		/// <param name="name">THe Name of the class.</param>
		/// <param name="indent">THe Indent level of the class.</param>
		/// <param name="parent">The parent of this class.</param>
		/// <param name="hasKid">Does the class have kids.</param>
		internal ClassData(string number, string name, string indent, string parent, string hasKid)
		{
			// Empty strings become 0; any other non-numeric text makes Parse throw.
			Number = number == "" ? 0 : decimal.Parse(number.Trim());
			Name = name.Trim();
			Indent = indent == "" ? 0 : int.Parse(indent.Trim());
			Parent = parent == "" ? 0 : decimal.Parse(parent.Trim());
			// Only the exact text "1", after trimming, marks a class as having kids.
			HasKid = hasKid.Trim() == "1" ? true : false;
			// Kept equal to Indent at construction; the repair logic updates Indent directly
			// instead.
			CorrectIndent = Indent;
		}
		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="cd">Object to copy properties from.</param>
		internal ClassData(ClassData cd)
		{
			// CorrectIndent is not copied and stays 0 on copies.
			Number = cd.Number;
			Name = cd.Name;
			Indent = cd.Indent;
			Parent = cd.Parent;
			HasKid = cd.HasKid;
		}
	}
}
