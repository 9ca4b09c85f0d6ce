/*
 * Turns text lines into menu nodes and carries click details for those menus. A line ending in ">"
 * becomes a parent node, a lone "-" becomes a separator, and any other line splits at "%" into a
 * title and three dash-separated numbers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using MasterBuilder = ZalriRix.MasterBuilder;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	public class TabMenuNode
	{
		public string Title { get; set; }
		public int Menu1 { get; set; }
		public int Menu2 { get; set; }
		public int Menu3 { get; set; }
		public bool IsParent { get; set; }
		public List<TabMenuNode> Children { get; set; }

		public TabMenuNode()
		{
		}

		public TabMenuNode(string data)
		{
			data = data.Trim();
			if (data.EndsWith(">"))
			{
				Title = data.Substring(0, data.Length - 1);
				IsParent = true;
			}
			else
			{
				if (data == "-")
				{
					Title = "-";
				}
				else
				{
					// Title is the text before the first "%"; a line with no "%" makes Substring
					// throw.
					Title = data.Substring(0, data.IndexOf("%"));
				}
				IsParent = false;
				// Separators and leaves ending in "-" keep Menu1 to Menu3 at zero.
				if (!data.EndsWith("-"))
				{
					SetMenuRef(data);
				}
			}
			Children = new List<TabMenuNode>();
		}
		private void SetMenuRef(string data)
		{
			// For "Open%1-2-3", idx is 5, sidx 6 and eidx 8, giving Menu1=1, Menu2=2 and Menu3=3.
			int idx = data.LastIndexOf("%") + 1;
			int sidx = data.IndexOf("-", idx);
			int eidx = data.IndexOf("-", sidx + 1);
			Menu1 = int.Parse(data.Substring(idx, sidx - idx));
			Menu2 = int.Parse(data.Substring(sidx + 1, eidx - sidx - 1));
			Menu3 = int.Parse(data.Substring(eidx + 1));
		}
	}

	public class TabMenuClickEventArgs : EventArgs
	{
		public int RowY { get; set; }
		public TabMenuNode MenuNode { get; set; }
		public List<TabMenuNode> Submenu { get; set; }

		/// <summary>
		/// Only one of MenuNode or Submenu is set; the other stays null.
		/// </summary>
		public TabMenuClickEventArgs(TabMenuNode TabMenuNode, int rowY)
		{
			MenuNode = TabMenuNode;
			RowY = rowY;
		}
		public TabMenuClickEventArgs(List<TabMenuNode> submenu, int rowY)
		{
			Submenu = submenu;
			RowY = rowY;
		}
	}
}
