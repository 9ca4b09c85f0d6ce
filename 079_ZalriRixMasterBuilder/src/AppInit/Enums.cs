/*
 * Declares two public enums whose members all carry explicit integer values, so a stored or cast
 * number keeps its meaning even if members are reordered.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZalriRix.MasterBuilder.AppInit
{
	/// <summary>
	/// Numbering starts at 1, so a zero-initialized enumModules field holds no named member.
	/// </summary>
	public enum enumModules
	{
		eEstimating = 1,
		eService = 2,
		eInventory = 3,
		eDocumentControl = 4,
		eEquipment = 5,
		ePluginForAct = 6,
		eMobility = 7
	}
	public enum eConnectionStatus
	{
		eNotConnected = 0,
		eKeyNotAcquired = 1,
		eConnectedKeyAcquired = 2,
		eConnectedKeyReturned = 3,
		eConnectedKeyLost = 4,
		eHasCheckedOutLicense = 5,
		eExpiredSubscription = 6
	}

} // ZalriRix.MasterBuilder.AppInit
