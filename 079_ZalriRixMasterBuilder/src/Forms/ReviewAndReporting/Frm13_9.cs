/*
 * Manages custom report files and report form design files kept in private, company and shared
 * folders, plus upload and download folders when the cloud check passes, and shows them in two
 * trees. Loading fills the fixed root nodes and renames each root to its folder path, while each
 * child node is keyed by its file's full path. As a result, a node's Name is the only link between
 * the tree and the disk. Dragging, deleting, renaming and editing all change the file on disk
 * first, then update the tree, then tell any open report printing forms to rebuild their lists. A
 * left mouse down on a file node enables dropping; a right click opens the popup menu.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.IO;
using Cloud = Sage.Cloud;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.DataAccess;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    public partial class Frm13_9 : VbxForm
	{
		/// <summary>
		/// Caption from the designer, saved at load so each title recalculation starts from it
		/// rather than from a title already replaced by an earlier call.
		/// </summary>
		private string formBasicCaption = string.Empty;
		/// <summary>
		/// Full path of the node being renamed. RenameNode sets it and the after-edit handler
		/// clears it; it is used to refresh printing forms that listed the old name.
		/// </summary>
		private string FileNameBeforeRenaming = string.Empty;
		
#region Event Methods		
		public Frm13_9()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Saves the caption and sizes the tab control so its bottom gap equals its left offset
		/// (client height 461 − top 164 − left 12 = 285 with the designer values). It then fills
		/// both trees and applies the size and window-state defaults.
		/// </summary>
		private void Frm13_9_Load(object sender, System.EventArgs e)
		{
			formBasicCaption = this.Text;
			
			FormManager.Frm_Frm_Lod_Lite(this,false,false);
			
			//adjust the control's height to the form's height to make 2 vertical scroll bars - the reports tree and the outlook instruction label
			tabControl1.Height = this.ClientSize.Height - tabControl1.Top - tabControl1.Left;
			
			// Populate tree, add nodes to wrapper objects
			PopulateReportTree();
			// Populating also renames each root to its folder path, which the drop handler later
			// uses as the target directory.
			PopulateFormDesignTree();
			
			FormManager.Frm_Set_MinimumFormSize(this);
			FormManager.Frm_Frm_Dft(this);
			this.WindowState = FormManager.GetDefaultWindowState(this);
		}
		
		/// <summary>
		/// The title depends on the window width, so it is recomputed on first show and again on
		/// every resize.
		/// </summary>
		private void Frm13_9_Shown(object sender, System.EventArgs e)
		{
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}

		private void Frm13_9_Resize(object sender, System.EventArgs e)
		{
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}

		private void Frm13_9_FormClosed(object sender, FormClosedEventArgs e)
		{
			FormManager.Frm_Unl_Glb(this);
		}
		
		
		// Rebuilds the report list of every open report printing form that may show the given file,
		// so that deleted, renamed, moved or edited files are reflected there.

		private void UpdateReportListForOpenReportPrintingForm(string treeName, string file)
		{ 
			foreach (Form openForm in Application.OpenForms) {
				
				var reportPrintingForm = openForm as Forms.Common.ReportPrinting;
				if (reportPrintingForm != null) { 
				
					string fileNameWithoutExtension = FileIO.GetFileNameWithoutExtension(file);
					
					// Only report tree files with an 8-character name are matched against a form's
					// menu. For example, "01020305" splits into "01", "02" and "03", and only a
					// form whose three menu fields equal those reloads. Form files, empty names
					// and other lengths reload every open printing form.
					if (treeName == "treReports" && fileNameWithoutExtension.Length == 8) { // report file, check file name length
					
						string part1, part2, part3;
						
						part1 = fileNameWithoutExtension.Substring(0, 2);
						part2 = fileNameWithoutExtension.Substring(2, 2);
						part3 = fileNameWithoutExtension.Substring(4, 2);
					
						if (reportPrintingForm._menu001 == part1 && reportPrintingForm._menu002 == part2 && reportPrintingForm._menu003 == part3) { 
							reportPrintingForm.LoadReportsList (string.Empty);  // file belongs to this form's menu, rebuild report list 
						}
					}
					else {
						reportPrintingForm.LoadReportsList(string.Empty); // changing a report form, rebuild report list
					}
				}
			}
		}
#endregion Event Methods
		
		
#region Drag/Drop
		/// <summary>
		/// Shared by both trees. It swaps the folder icon by image-list key for both the normal and
		/// the selected image, so selecting the node keeps the open or closed icon.
		/// </summary>
		private void treReports_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			e.Node.ImageKey = "Open" ;
			e.Node.SelectedImageKey = "Open";
		}

		private void treReports_AfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			e.Node.ImageKey = "Closed" ;
			e.Node.SelectedImageKey = "Closed" ;
		}
#endregion Drag/Drop		


#region Populate Trees
		/// <summary>
		/// Files go under roots 0–2, and then each root's Name becomes its folder path. The upload
		/// and download roots are appended at 3 and 4 only when the cloud check passes and the
		/// uploads folder exists, and they must exist before AddFilesFromFolder indexes them.
		/// </summary>
		private void PopulateReportTree()
		{
			AddFilesFromFolder(treReports,PathHelper.UserCustomReportsFolderSQL(GlobalConstants.CurUsr),0);
			AddFilesFromFolder(treReports,PathHelper.CompanyCustomReportsFolder,1);
			AddFilesFromFolder(treReports,PathHelper.SharedCustomReportsFolder,2);
			
			treReports.Nodes[0].Name = PathHelper.UserCustomReportsFolderSQL(GlobalConstants.CurUsr);
			treReports.Nodes[1].Name = PathHelper.CompanyCustomReportsFolder;
			treReports.Nodes[2].Name = PathHelper.SharedCustomReportsFolder;
			
			if (Cloud.IsSageCloud() && Directory.Exists(PathHelper.SageCloudUploadsFolder)) {
				treReports.Nodes.Add("<Uploads>");
				treReports.Nodes.Add("<Downloads>");
				
				AddFilesFromFolder(treReports,PathHelper.SageCloudUploadsFolder,3);
				AddFilesFromFolder(treReports,PathHelper.SageCloudDownloadsFolder,4);
			
				treReports.Nodes[3].Name = PathHelper.SageCloudUploadsFolder;
				treReports.Nodes[4].Name = PathHelper.SageCloudDownloadsFolder;				
			}
		}

		/// <summary>
		/// Same layout as the report tree, with the report form folders for roots 0–2. The same
		/// upload and download folders serve roots 3 and 4, so one folder can feed both trees with
		/// different file types.
		/// </summary>
		private void PopulateFormDesignTree()
		{
			AddFilesFromFolder(treForms,PathHelper.UserCustomReportFormsFolderSQL(GlobalConstants.CurUsr),0);
			AddFilesFromFolder(treForms,PathHelper.CompanyReportFormsFolder,1);
			AddFilesFromFolder(treForms,PathHelper.SharedReportFormsFolder,2);
			
			treForms.Nodes[0].Name = PathHelper.UserCustomReportFormsFolderSQL(GlobalConstants.CurUsr);
			treForms.Nodes[1].Name = PathHelper.CompanyReportFormsFolder;
			treForms.Nodes[2].Name = PathHelper.SharedReportFormsFolder;

			if (Cloud.IsSageCloud() && Directory.Exists(PathHelper.SageCloudUploadsFolder)) {
				treForms.Nodes.Add("<Uploads>");
				treForms.Nodes.Add("<Downloads>");
				
				AddFilesFromFolder(treForms,PathHelper.SageCloudUploadsFolder,3);
				AddFilesFromFolder(treForms,PathHelper.SageCloudDownloadsFolder,4);
			
				treForms.Nodes[3].Name = PathHelper.SageCloudUploadsFolder;
				treForms.Nodes[4].Name = PathHelper.SageCloudDownloadsFolder;				
			}
		}
		
		/// <summary>
		/// Adds each file of the folder under root nodIdx, keyed by full path and labelled by
		/// FileName. The report tree takes only names ending ".rpf", and the form tree only names
		/// FileIsFormDesign accepts. A missing folder adds nothing, and nodIdx must already exist.
		/// </summary>
		private void AddFilesFromFolder(VbxTreeView tree, string folder, int nodIdx)
		{
			if (FileIO.DirExists(folder)) {
				string[] files = FileIO.GetFiles(folder,"*.*");
				foreach (string file in files) {
					if (tree == treReports && file.EndsWith(".rpf")) {
						treReports.Nodes[nodIdx].Nodes.Add(file, FileName(file), "RPF", "RPF_Selected");
					} else if (tree == treForms && FileIsFormDesign(file)) {
						treForms.Nodes[nodIdx].Nodes.Add(file, FileName(file),"Form","Form_Selected");
					}
				}
			}
		}

		/// <summary>
		/// Eight-character names whose first six characters are digits are shown with dashes, so
		/// "01020305" becomes "01-02-03-05". Other names are returned unchanged, and renaming
		/// strips the dashes again.
		/// </summary>
		private static string FileName(string fullPath)
		{
			string fileName = Path.GetFileNameWithoutExtension(fullPath);
			
			if (fileName.Length == 8 && MBString.IsNumeric(fileName.Substring(0,6))) {
				fileName = fileName.Substring(0,2) + "-" + fileName.Substring(2,2) + "-" + fileName.Substring(4,2) + "-" + fileName.Substring(6);
			}
				
			return fileName;
		}

		/// <summary>
		/// True when the extension, including its dot, is longer than four characters, so ".rpf"
		/// (4) and files without an extension are excluded.
		/// </summary>
		private bool FileIsFormDesign(string file)
		{
			return Path.GetExtension(file).Length > 4;
		}
#endregion Populate Trees


#region Move 
		//-- enable moving a node inside a tree
		private void OnTreeDragEnter(System.Object sender, DragEventArgs e)
		{
			//-- All is OK
			if (e.Data.GetDataPresent(typeof(TreeNode))) {
				// Only a dragged TreeNode is accepted; any other data shows the no-drop cursor.
				e.Effect = DragDropEffects.Move;
			} else {
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Dropping is enabled again only by the next left mouse down on a file node.
		/// </summary>
		private void OnTreeDragLeave(Object sender, EventArgs e)
        {
			TreeView tree = sender as TreeView;
			tree.AllowDrop = false;
        }

        private void OnTreeDragOver(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
			//-- When dragging, ensure that correct node is highlighted, whatever we are dragging
			TreeView tree = sender as TreeView;
			// Drag coordinates are screen-based, so they are converted before the hit test;
			// selecting the node under the cursor shows the drop target.
			Point pt = tree.PointToClient(new Point(e.X, e.Y));
			tree.SelectedNode = tree.GetNodeAt(pt);
		}

		private void OnTreeItemDrag(System.Object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			// Started on the form with the node itself as data, which DragEnter and DragDrop look
			// for as a TreeNode.
			DoDragDrop(e.Item, DragDropEffects.Move );
		}

		private void OnTreeDragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
			TreeView tree = sender as TreeView;
			
			//-- The node being dragged
			TreeNode nodeBeingDragged = (TreeNode)e.Data.GetData(typeof(TreeNode));
				
			//-- Work out the TreeNode being dropped on, convert the screen pointer to a client pointer
			Point ClientPointer = tree.PointToClient(new Point(e.X, e.Y));
			// A drop on empty space finds no node and does nothing.
			TreeNode targetNode = tree.GetNodeAt(ClientPointer);
			if (nodeBeingDragged != null && targetNode != null)
			{
				//-- Ensure target node is not a page, it should always be a folder node
				if (targetNode.Parent != null) 
				{
					// Dropping on a file means dropping into its folder, because only root nodes
					// hold folder paths in Name.
					targetNode = targetNode.Parent;
				}
				
				// Ensure we are not dragging a node into its own parent
				if ((nodeBeingDragged.Parent == targetNode)) {
					// Dropping into the node's current folder leaves both disk and tree unchanged.
					return;		//No Change
				}
					
				// The disk changes before the tree, so an IOException leaves the tree as it was
				// and shows the message.
				try {
					// Move the file on disk.
					string targetFolder = targetNode.Name;
					
					// The folder is created when missing, because a root keeps its path even if
					// the folder did not exist at load.
					if (!FileIO.DirExists(targetFolder)) {
						FileIO.CreateDirectory(targetFolder);
					}
					
					string fileName = Path.GetFileName(nodeBeingDragged.Name);
					string targetFile = Path.Combine(targetFolder,fileName);
					
					// For the downloads folder, Yes copies the file and overwrites any existing
					// target; No moves it.
					if (targetNode.Name == PathHelper.SageCloudDownloadsFolder) {
						DialogResult result = MBMessageBox.mbMsgBox("Do you want to copy the file to the Downloads folder instead of moving it? This will keep the file in its original location as well as place a copy in the Downloads folder.",MessageBoxButtons.YesNo);
						if (result == DialogResult.Yes) {
							File.Copy(nodeBeingDragged.Name, targetFile, true);
						} else {
							File.Move(nodeBeingDragged.Name,targetFile);
						}
					} else {
						File.Move(nodeBeingDragged.Name,targetFile);
					}
					
					//-- Clone the node for insertion then delete the original node
					//-- It all has to be in order, so work out place in the
					//-- Target node that node being inserted should come.

					//-- Need to clone all the nodes decendent from the one being dragged
					TreeNode NewNode = (TreeNode)nodeBeingDragged.Clone();
					// The clone keeps the label and images, and Name is pointed at the new path so
					// later deletes, renames and drags act on the moved file.
					NewNode.Name = targetFile;
					nodeBeingDragged.Remove();		
					// Keeps the target folder's children in name order.
					int InsertionPoint = FindInsertionPoint(targetNode, NewNode.Text);
					targetNode.Nodes.Insert(InsertionPoint, NewNode);
					targetNode.Expand();

					// Update report list if a report print form is open.
					UpdateReportListForOpenReportPrintingForm(tree.Name, fileName);

				}
				catch (IOException ex)
				{
					MBMessageBox.mbMsgBox("Cannot move the file.\r\n" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Returns the index of the first child for which the case-insensitive String.Compare gives
		/// 1, or the child count if there is none. For example, children "A" and "C" with "b" give
		/// 1, so the new node lands between them.
		/// </summary>
		private int FindInsertionPoint(TreeNode targetNode, string nodeText)
		{
			int insertionPoint = 0;
			for (; insertionPoint < targetNode.Nodes.Count; insertionPoint++)
			{
				if (String.Compare(targetNode.Nodes[insertionPoint].Text, nodeText, true) == 1) 
				{
					break;
				}
			}
			return insertionPoint;
		}
#endregion Move


#region Delete / Edit / Rename
		private void OnTreeMouseDown(System.Object sender, MouseEventArgs e)
		{
			TreeView tree = sender as TreeView;
			// Clicks on empty space or on a root node do nothing, so only file nodes can be
			// selected for the menu or for dragging.
			TreeViewHitTestInfo HitInfo = tree.HitTest(e.X,e.Y);
			if (HitInfo.Node == null || HitInfo.Node.Parent == null) {
				return;
			}
			
			tree.SelectedNode = HitInfo.Node;
			if (e.Button == MouseButtons.Right) {
				// The node is selected first, so the menu acts on the clicked file.
				mnuPop.Show(Control.MousePosition);
			} else {
				tree.AllowDrop = true;
			}
		}

		private void deleteToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
			if (MBMessageBox.mbMsgBox("Are you sure you want to delete the selected file?",MessageBoxButtons.YesNo) == DialogResult.Yes) {
				// Tab index 0 is the report tree; any other index is the form tree.
				if (tabControl1.SelectedIndex == 0) {
					// The path is read before the node is removed.
					string deletedFile = treReports.SelectedNode.Name;
					DeleteNode(treReports);
					UpdateReportListForOpenReportPrintingForm(treReports.Name, deletedFile);
				}
				else { // Delete Form
					DeleteNode(treForms);
					// An empty name takes the branch that reloads every open printing form.
					UpdateReportListForOpenReportPrintingForm(treForms.Name, string.Empty);
				}
			}
		}
	
		/// <summary>
		/// The node is removed only if the file delete does not throw an IOException, so a node
		/// stays while its file remains.
		/// </summary>
		private void DeleteNode(TreeView tree)
		{
			try {
				//-- Delete the file
				File.Delete(tree.SelectedNode.Name);
				//-- Delete the node
				tree.SelectedNode.Remove();
			} catch (IOException ex) {
				MBMessageBox.mbMsgBox("Cannot delete " + tree.SelectedNode.Text + ".\r\n" + ex.Message);
			}
		}

		private void editToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (tabControl1.SelectedIndex == 0) {
				// Edit Report
				using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection()) {
					// Runs only when the group check with 13,3 returns nonzero; the form branch
					// uses 13,5.
					if (DBFunctions.Dbs_Vfy_Grp(cn,13,3,0) != 0) {
						// Cleared before the writer opens, so the value read afterwards is
						// whatever the writer passed back from this edit, or empty.
						GlobalConstants.ReportWriterPassBackSavedFileName = string.Empty;
						var tree13_9SelectedFile = PathHelper.GetReportPath(GlobalConstants.CurUsr,treReports.SelectedNode.Name);
						ReportWriter.DefInstance.ModifyFile = tree13_9SelectedFile;
						FormManager.Frm_Shw_Frm(ReportWriter.DefInstance,1);
						ReportWriter.DefInstance = null;
					
						// Repopulate report tree
						ClearTree(treReports);
						PopulateReportTree();
						UpdateReportListForOpenReportPrintingForm(treReports.Name, GlobalConstants.ReportWriterPassBackSavedFileName);
					}
				}
			}
			else {
				// Edit Form
				using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection()) {
					if (DBFunctions.Dbs_Vfy_Grp(cn,13,5,0) != 0) {
						// The form designer receives the selected path through DlgTxt.
						GlobalConstants.DlgTxt = treForms.SelectedNode.Name;
						FormManager.Frm_Shw_Frm(new FormDesigner(),1);
						
						// Repopulate form tree
						ClearTree(treForms);
						PopulateFormDesignTree();
						UpdateReportListForOpenReportPrintingForm(treForms.Name, string.Empty);
					}
				}
			}
		}
		
		/// <summary>
		/// Empties the three fixed roots and removes any later roots, so the populate methods can
		/// re-add the upload and download roots at 3 and 4 without duplicates.
		/// </summary>
		private void ClearTree(TreeView tree)
		{
			tree.Nodes[0].Nodes.Clear();
			tree.Nodes[1].Nodes.Clear();
			tree.Nodes[2].Nodes.Clear();
			while (tree.Nodes.Count > 3) {
				tree.Nodes.RemoveAt(3);
			}
		}
			
		private void renameToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
			if (tabControl1.SelectedIndex == 0) {
				RenameNode(treReports);
			}
			else {
				RenameNode(treForms);
			}
		}
	
		/// <summary>
		/// Label editing is switched on only for this edit and switched off again in the after-edit
		/// handler's finally.
		/// </summary>
		private void RenameNode(TreeView tree)
		{
			//clear the previous label value/state to enable consequent renames
			tree.LabelEdit = true;
			FileNameBeforeRenaming = tree.SelectedNode.Name;
			tree.SelectedNode.BeginEdit();
		}

		private void OnTreeAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			// Label is null when an edit ends with no change; a blank label also cancels and
			// leaves the file alone.
			if (e.Label == null ||  string.IsNullOrEmpty(e.Label.Trim())) {
				e.CancelEdit = true;
				FileNameBeforeRenaming = string.Empty;
				return;
			}
			
			try {
				if (e.Label.IndexOfAny(Path.GetInvalidFileNameChars()) < 0) {
					// Removes the display dashes, so "01-02-03-05" becomes "01020305". The folder
					// and extension are taken from the old path.
					string newName = e.Label.Replace("-","");

					if (NameNotReserved(newName)) {
						string newFile = Path.Combine(Path.GetDirectoryName(e.Node.Name), newName + Path.GetExtension(e.Node.Name));
						File.Move(e.Node.Name,newFile);
						e.Node.Name = newFile;
						
						//update both the original and the new report name in the open report print forms if any
						if (tabControl1.SelectedIndex == 0) {
							// Called with both the old and the new path, so forms matching either
							// menu reload.
							UpdateReportListForOpenReportPrintingForm(treReports.Name, FileNameBeforeRenaming);
							UpdateReportListForOpenReportPrintingForm(treReports.Name, e.Node.Name);
						}	
						else { // renameing form
							UpdateReportListForOpenReportPrintingForm(treForms.Name, string.Empty);
						}
					} else {
						// Caught below, which shows the message and cancels the edit so the label
						// reverts.
						throw new IOException(e.Label + " The report cannot be saved because the last two characters of the file name cannot be numbers in the range from 21 to 99 as these are reserved for system reports. You can use numbers from 01 to 20 or any combination of a zero or a one and a letter (for example 01, 0A, 11, 1M).");
					}
				} else {
					throw new IOException(e.Label + " contains characters that are not valid for a file name.");
				}
			} catch (IOException ex) {
				MBMessageBox.mbMsgBox("Cannot rename the file to " + e.Label + ".\r\n" + ex.Message);
				e.CancelEdit = true;
			}
			finally {
				// After any rename attempt, the sender tree stops allowing label edits and the
				// saved name is cleared.
				TreeView tree = sender as TreeView;
				tree.LabelEdit = false;
				FileNameBeforeRenaming = string.Empty;
			}
		}
			
		/// <summary>
		/// False only for 8-character names whose last two characters parse as a number above 20.
		/// "01020325" gives 25 and is rejected, while "01020320" and "0102030A" (which fails to
		/// parse) pass.
		/// </summary>
		private bool NameNotReserved(string name)
		{
			int lastTwo = -1;
			
			if (name.Length == 8 && int.TryParse(name.Substring(6),out lastTwo)) {
				if (lastTwo > 20) {
					return false;
				}
			}
			return true;
		}
#endregion Delete / Edit / Rename
	}
}
