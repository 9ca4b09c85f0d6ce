/*
 * Describes a rectangular area on a numbered page by top, left, width and height, and links it to
 * the DrillDownProperty that applies there.
 */
namespace ZalriRix.DrillDown
{
	public class MouseZone
	{
		public int mzTop
		{
			get
			{
				return mTop;
			}
			set
			{
				mTop = value;
			}
		}
		public int mzLeft
		{
			get
			{
				return mLeft;
			}
			set
			{
				mLeft = value;
			}
		}
		public int mzWidth
		{
			get
			{
				return mWidth;
			}
			set
			{
				mWidth = value;
			}
		}
		public int mzHeight
		{
			get
			{
				return mHeight;
			}
			set
			{
				mHeight = value;
			}
		}
		public int mzPage
		{
			get
			{
				return mPage;
			}
			set
			{
				mPage = value;
			}
		}
		public DrillDownProperty mzDrillDownProperties
		{
			get
			{
				return mDrillDownProperties;
			}
			set
			{
				mDrillDownProperties = value;
			} //Where we store the DrillDown Properties
		}
		/// <summary>
		/// Returns a new zone and leaves this one unchanged. The parameter order is Top, Left,
		/// Page, Height, Width, which differs from the order the properties are declared in, so
		/// callers must match it. The zone keeps a reference to the given DrillDownProperty object.
		/// </summary>
		public MouseZone CreateNewMouseZoneProperty(int Top, int Left, int Page, int Height, int Width, DrillDownProperty DrillDownProperties)
		{
			MouseZone tMouseZone = new MouseZone();
			tMouseZone.mzTop = Top;
			tMouseZone.mzLeft = Left;
			tMouseZone.mzPage = Page;
			tMouseZone.mzHeight = Height;
			tMouseZone.mzWidth = Width;
			tMouseZone.mzDrillDownProperties = DrillDownProperties;
			return tMouseZone;
		}
		private int mTop;
		private int mLeft;
		private int mWidth;
		private int mHeight;
		private int mPage;
		private DrillDownProperty mDrillDownProperties;
	}
}
