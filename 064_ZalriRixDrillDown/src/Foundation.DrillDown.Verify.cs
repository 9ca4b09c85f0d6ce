/*
 * Enumerations that classify calculated fields, support levels, validation outcomes and report row
 * kinds.
 */
using System.Data.SqlClient;
using ZalriRix.DB;
using ZalriRix.StringUtilities;

namespace ZalriRix.DrillDown
{
	public enum CalcFieldType { eUnKnown, eTableDotField, eNormalCalc, eIf_Then_Else, eQuery }
	public enum SupportType { eNotSupport, eIncluded, eRelated }
	public enum ValidationType { eNotValidField, eFullValidation, eNotDrillableTable }
	/// <summary>
	/// Starting at 0 makes eGroup, eDetail and eSubtotal equal 1, 2 and 3.
	/// </summary>
	public enum eRowType { eUnKnown = 0, eGroup, eDetail, eSubtotal }
}
