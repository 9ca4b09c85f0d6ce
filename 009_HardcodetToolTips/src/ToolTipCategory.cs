/*
 * Lists four tool tip categories, numbered from 0 (None) to 3 (Error).
 */
namespace Hardcodet.ToolTips;

public enum ToolTipCategory
{
	/// <summary>
	/// Being zero, None is the default for any unassigned value of this type.
	/// </summary>
	None = 0,
	Informational = 1,
	Warning = 2,
	Error = 3
}
