using System;
using System.Text;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	/// <summary>
	/// Lets the user pick which My Menu entries show. Every entry of the full menu is listed with a
	/// check box; unchecked entries are hidden. The hidden keys use the main menu's form:
	/// "|" followed by each hidden node name and "|" ("|7-1-0|7-2-1|"), or "|" when none is hidden.
	/// </summary>
	internal class CustomMyMenu : VbxForm
	{
		private TreeView treeMenu;
		private Button btnOK;
		private Button btnCancel;

		/// <summary>
		/// True when the user closed the dialog with OK.
		/// </summary>
		public bool IsSave { get; private set; }

		public CustomMyMenu()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Lists the full menu, checking every entry whose name is not in hiddenKeys.
		/// </summary>
		public void SetNodes(TreeNodeCollection nodes, string hiddenKeys)
		{
			treeMenu.Nodes.Clear();
			AddNodes(nodes, treeMenu.Nodes, hiddenKeys ?? string.Empty);
		}

		private static void AddNodes(TreeNodeCollection source, TreeNodeCollection target, string hiddenKeys)
		{
			foreach (TreeNode sourceNode in source)
			{
				TreeNode node = target.Add(sourceNode.Name, sourceNode.Text);
				node.Checked = !hiddenKeys.Contains("|" + sourceNode.Name + "|");
				AddNodes(sourceNode.Nodes, node.Nodes, hiddenKeys);
			}
		}

		/// <summary>
		/// The names of the unchecked entries in the main menu's hidden-key form.
		/// </summary>
		public string GetHiddenNodeKeys()
		{
			StringBuilder keys = new StringBuilder("|");
			AddHiddenKeys(treeMenu.Nodes, keys);
			return keys.ToString();
		}

		private static void AddHiddenKeys(TreeNodeCollection nodes, StringBuilder keys)
		{
			foreach (TreeNode node in nodes)
			{
				if (!node.Checked)
					keys.Append(node.Name).Append("|");
				AddHiddenKeys(node.Nodes, keys);
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			IsSave = true;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			IsSave = false;
			Close();
		}

		private void InitializeComponent()
		{
			treeMenu = new TreeView();
			btnOK = new Button();
			btnCancel = new Button();
			this.SuspendLayout();
			treeMenu.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			treeMenu.CheckBoxes = true;
			treeMenu.Location = new System.Drawing.Point(12, 12);
			treeMenu.Name = "treeMenu";
			treeMenu.Size = new System.Drawing.Size(320, 360);
			treeMenu.TabIndex = 0;
			btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOK.Location = new System.Drawing.Point(176, 380);
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(75, 25);
			btnOK.TabIndex = 1;
			btnOK.Text = "OK";
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.Location = new System.Drawing.Point(257, 380);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 25);
			btnCancel.TabIndex = 2;
			btnCancel.Text = "Cancel";
			btnCancel.Click += new EventHandler(btnCancel_Click);
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.ClientSize = new System.Drawing.Size(344, 417);
			this.Controls.Add(treeMenu);
			this.Controls.Add(btnOK);
			this.Controls.Add(btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomMyMenu";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Customize My Menu";
			this.ResumeLayout(false);
		}
	}
}
