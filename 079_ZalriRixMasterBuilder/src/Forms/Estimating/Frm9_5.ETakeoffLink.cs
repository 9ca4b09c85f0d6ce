using System;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	// 9-5 Takeoffs: what the grid's popup menu asks about eTakeoff.
	internal partial class Frm9_5
	{
		/// <summary>
		/// True while the takeoff accepts eTakeoff data, as the paste and update menus require.
		/// </summary>
		internal bool LinkedToEtakeoff()
		{
			return etkoID > 0;
		}

		/// <summary>
		/// True when the grid's current line holds a quantity tagged with an eTakeoff source.
		/// </summary>
		internal bool QuantityCameFromEtakeoff()
		{
			int row = Grid6.Row;
			TaggedRow tag = taggedRows.Find(t => !t.IsDeleted && t.IsFullMatch(LstItm, LstPhs, row));
			return tag != null && !String.IsNullOrEmpty(tag.ExternalSourceGUID);
		}
	}
}
