using System;

namespace ZalriRix.MasterBuilder.UIManagement.Drawing
{
	// Summary:
	//     bit flag enumeration detailing which corners should be drawn rounded
	[Flags]
	public enum RoundedRectangleCorners
	{
		// Summary:
		//     Rounds the upper left corner
		TopLeft = 1,
		//
		// Summary:
		//     Rounds the upper right corner
		TopRight = 2,
		//
		// Summary:
		//     Rounds the lower left corner
		BottomLeft = 4,
		//
		// Summary:
		//     Rounds the lower right corner
		BottomRight = 8
	}
}
