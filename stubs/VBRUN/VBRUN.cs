// Stand-in for the VB6 runtime type library (VBRUN): only the drawing constants that converted
// designer code casts to. The Vbx controls keep these settings as int, so each constant type
// converts to and from int.
namespace VBRUN
{
	public struct DrawModeConstants
	{
		private readonly int value;
		private DrawModeConstants(int value) { this.value = value; }
		public static explicit operator DrawModeConstants(int value) { return new DrawModeConstants(value); }
		public static implicit operator int(DrawModeConstants constant) { return constant.value; }
	}

	public struct DrawStyleConstants
	{
		private readonly int value;
		private DrawStyleConstants(int value) { this.value = value; }
		public static explicit operator DrawStyleConstants(int value) { return new DrawStyleConstants(value); }
		public static implicit operator int(DrawStyleConstants constant) { return constant.value; }
	}

	public struct FillStyleConstants
	{
		private readonly int value;
		private FillStyleConstants(int value) { this.value = value; }
		public static explicit operator FillStyleConstants(int value) { return new FillStyleConstants(value); }
		public static implicit operator int(FillStyleConstants constant) { return constant.value; }
	}
}
