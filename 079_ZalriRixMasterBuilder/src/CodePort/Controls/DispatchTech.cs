/*
 * Holds one technician entry whose Number carries a one-letter kind prefix, in the same form as
 * the "E"- or "V"-prefixed Technician strings that WorkOrder builds.
 */
namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	//---------------------------------------------------------------------
	// public class DispatchTech
	//---------------------------------------------------------------------
	public class DispatchTech
	{
		public string Number { get; private set; }
		public string Name { get; private set; }
		public int Column { get; private set; }
		public string Email { get; private set; }
		//---------------------------------------------------------------------
		// public DispatchTech	Constructor
		//---------------------------------------------------------------------
		public DispatchTech(string number, string name, int column,
												string email, string type)
		{
			// A null or empty type falls back to "E", so number "12" with no type becomes "E12".
			if(string.IsNullOrEmpty(type))
				{
				type = "E";
				}
			// The prefix is joined with no separator, so type "V" and number "12" give "V12".
			Number = type + number;
			Name = name;
			Column = column;
			Email = email;
		} // End of DispatchTech	Constructor
	} // End of public class DispatchTech
} // namespace ZalriRix.MasterBuilder.CodePort.Controls
