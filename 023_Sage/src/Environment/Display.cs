using System.Windows.Forms;

namespace Sage.Environment
{
	/// <summary>
	/// Screen sizes of the current machine, as "width x height" text.
	/// </summary>
	public static partial class Display
	{
		/// <summary>
		/// The size of the screen with the most pixels.
		/// </summary>
		public static string LargestResolution()
		{
			Screen found = null;
			foreach (Screen screen in Screen.AllScreens)
			{
				if (found == null || Area(screen) > Area(found))
					found = screen;
			}
			return Text(found);
		}

		/// <summary>
		/// The size of the screen with the fewest pixels.
		/// </summary>
		public static string SmallestResolution()
		{
			Screen found = null;
			foreach (Screen screen in Screen.AllScreens)
			{
				if (found == null || Area(screen) < Area(found))
					found = screen;
			}
			return Text(found);
		}

		private static long Area(Screen screen)
		{
			return (long)screen.Bounds.Width * screen.Bounds.Height;
		}

		private static string Text(Screen screen)
		{
			return screen == null ? string.Empty : screen.Bounds.Width + "x" + screen.Bounds.Height;
		}
	}
}
