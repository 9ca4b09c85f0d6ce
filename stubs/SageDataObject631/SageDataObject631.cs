// Stand-in for the data-object COM library's OLE drawing constants: only the value that converted
// designer code assigns to the Vbx controls' DrawMode (kept there as int).
namespace SageDataObject631.OLE
{
	public static class DrawMode
	{
		/// <summary>Draw with the pen colour (the VB default drawing mode, 13).</summary>
		public const int CopyPen = 13;
	}
}
