/*
 * Gathers the program's file work into static helpers: common open and save dialogs, grid import
 * and export as delimited text, record image folders and picture loading, copy and delete with
 * retry prompts, report and form design lists, and reading and writing report and form design
 * files in an older layout and a "[Version 2]" layout. Many failures are logged through
 * Log.Exception, often shown in a message box, and turned into false, null or empty results. The
 * Save methods write report lines in the order the Version 2 loaders read them back. A static
 * key-to-GenReader table keeps numbered readers open across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Linq;
using Microsoft.Win32;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using Sage.Diagnostics;
using Sage.ExtensionMethods;
using ZalriRix.ReportManager;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.ReviewAndReporting;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.BusinessLogic;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.Messaging;
using ZalriRix.DataAccess;


namespace ZalriRix.MasterBuilder.IO
{
    internal partial class FileIO
    {
        #region Local Attributes

        /// <summary>
        /// Process-wide table of open readers keyed by the numbers OpenReader hands out.
        /// ReadRecordFile, Read and RemoveReader look entries up here, and an entry keeps its file
        /// open until RemoveReader or KillReader disposes and removes it.
        /// </summary>
        static Dictionary<int, GenReader> readers = new Dictionary<int, GenReader>();
        static Dictionary<int, GenWriter> writers = new Dictionary<int, GenWriter>();

        #endregion

        #region "File Dialogs"

        /// <summary>
        /// Binds to shell32's ExtractIconEx with ANSI strings. The call returns large and small
        /// icon handles for the icon at nIconIndex in the given file; GetIconForFileType asks for
        /// one icon and wraps only the small handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("shell32.dll", EntryPoint = "ExtractIconEx", ExactSpelling = true, SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern uint ExtractIcon(string lpszFile, int nIconIndex,
           out IntPtr phiconLarge, out IntPtr phiconSmall, uint nIcons);

        /// <summary>
        /// Builds and creates a fresh folder for an attachment and returns the full file path
        /// inside it. Copies go under Attachments plus a parent/owner or pluralised owner folder,
        /// and links go under Attachments\Temp. A random 8-character folder keeps files with the
        /// same name apart. Example: isCopy true, parentTable "actrec" and owner "Notes" give
        /// CompanyDataFolderUNC + Attachments\Jobs\Notes\k3j9x2ab\file.txt.
        /// </summary>
        public static String BuildTargetPath(String fileName, String parentTable, String CommonNameOfOwnerTable, bool isCopy, out string uniqueFileFolder)
        {
            // Links: %CommonName%\%RecordIDNum%\filename.ext
            // Copies: Attachments\%CommonParentName%\%OwnerTable%\%UniqueFolderName%\filename.ext
            // In the Temp folder, no file naming rules need to be followed 
			const int fileLength = 100;
			
			// This folder name really needs to be passed in as a parameter as opposed to inferring its relative path here
            string tempPath = "Attachments";
            if (isCopy)
            {
                // Include the parent table common name only if it differs from the owner table
                if (parentTable != CommonNameOfOwnerTable)
                {
                    // For the four codes in its switch the folder name is fixed ("reccln" gives
                    // "Clients"); any other code falls back to the table description in
                    // MiddleMan.fieldProps.
                    String parentTableCommonName = GetCommonNameForParentTable(parentTable);
                    tempPath = Path.Combine(tempPath, parentTableCommonName);
                    tempPath = Path.Combine(tempPath, CommonNameOfOwnerTable);
                }
                else
                {
                    // When parent and owner are the same, a single plural folder is used, so
                    // "Assembly" becomes Attachments\Assemblies.
                    tempPath = Path.Combine(tempPath, GetPluralFormText(CommonNameOfOwnerTable));
                }

            }
            else
            {
                tempPath = Path.Combine(tempPath, "Temp");
            }
            // Path.GetRandomFileName yields names like "k3j9x2ab.q1w", so the first 8 characters
            // give a folder name without a dot. A new name is drawn as long as DirExists reports
            // the candidate folder as present.
            do
            {
                uniqueFileFolder = Path.GetRandomFileName();
                if (uniqueFileFolder.Length >= 8)
                {
                    uniqueFileFolder = uniqueFileFolder.Substring(0, 8);
                }
            }
            while (DirExists(Path.Combine(tempPath, uniqueFileFolder)));

            tempPath = Path.Combine(tempPath, uniqueFileFolder);

            // The file name is passed through PathHelper.TruncateFileName with a limit of 100
            // before it is joined to the folder.
            fileName = PathHelper.TruncateFileName(fileName, fileLength);
            // if PathID does not contain the root, then attach it
            tempPath = PathHelper.CompanyDataFolderUNC + tempPath;
			
			// The out value is overwritten with the full rooted folder path, so it and the
			// returned file path share the same folder.
			uniqueFileFolder = tempPath;
			
            // Directory.CreateDirectory makes every missing level, so the first attachment for a
            // table also creates its parent folders; it does nothing if the folder already exists.
            Directory.CreateDirectory(tempPath);
            return Path.Combine(tempPath, fileName);
        }

        /// <summary>
        /// Maps an owner table's display name to its folder name. Four names have fixed forms,
        /// names already ending in s (any case) are kept, and every other name gets an "s".
        /// Examples: "Request for Information" gives "RFIs", "Parts" stays "Parts", and "Job" gives
        /// "Jobs".
        /// </summary>
        private static string GetPluralFormText(string tableName)
        {
            switch (tableName)
            {
                case "Assembly":
                    return "Assemblies";
                case "Request for Proposal":
                    return "RFPs";                
                case "Request for Information":
                    return "RFIs";
                case "Equipment":
                    return "Equipment";
                default:
                    if (tableName.ToLower().EndsWith("s")) return tableName;
                    else break;
            }
            return tableName + "s";
        }

        /// <summary>
        /// Maps a parent table code to a folder name. Four codes are fixed; any other code uses the
        /// TblDsc of the first MiddleMan.fieldProps entry whose TblNme equals the code. Example:
        /// "actpay" gives "Vendors".
        /// </summary>
        private static string GetCommonNameForParentTable(string table)
        {
            switch (table)
            {
                case "actrec":
                    return "Jobs";                
                case "reccln":
                    return "Clients";
                case "tkfprt":
                    return "Parts";
                case "actpay":
                    return "Vendors";
            }

            return MiddleMan.fieldProps.Where(tableFields => tableFields.Value.TblNme == table).Select(tableFields => new { tableName = tableFields.Value.TblDsc }).FirstOrDefault().tableName;
        }

        /// <summary>
        /// Imports a user-chosen delimited text file into a grid from row 1 on. Each line has
        /// DlmChr swapped for tabs and is checked against the grid's data columns (Cols - 1, with
        /// column 0 left out). BrkChr is then removed when it is non-empty, and the lines are
        /// joined with "\r" into one block for GridManager.Grd_Put. Example: with Cols = 5, a line
        /// with four delimiters has five fields and stops the import with a message.
        /// </summary>
        public static void Fil_Red_Grd(MBGrid mbGrid, string FleExt, ref int Changes, 
                              string WndCap, string DlmChr, string BrkChr)
        {
            string FleNme;
            int ThsRow;
            string ThsStr;
            // Confirmation is asked only when GridManager.Fnd_Lst returns a value above zero for
            // the grid. Any answer other than Yes leaves both grid and file untouched.
            if (GridManager.Fnd_Lst(mbGrid) > 0)
            {
                if (MBMessageBox.mbMsgBox("Existing grid will be overwritten.\n\nDo you want to continue?", 36, "") != (int)DialogResult.Yes)
                {
                    return;
                }
            }
            
            // An empty return means the dialog was cancelled or no file was chosen, and nothing
            // else happens.
            FleNme = Fil_Fle_Nme_OpenFileDialog(FleExt, "|*", PathHelper.CompanyDataFolderUNC, WndCap, "*" + FleExt);
            if (FleNme.Length > 0)
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                System.Text.StringBuilder GridData = new System.Text.StringBuilder();
                // ReadData returns an empty list after showing its own message when the file can't
                // be read, so that case still reaches Grd_Put with an empty block.
                List<string> lines = ReadData(FleNme);
                for (ThsRow = 0; ThsRow <= lines.Count - 1; ThsRow++)
                {
                    ThsStr = lines[ThsRow];
                    //Replace delimiter with tabs
                    lines[ThsRow] = ThsStr.Replace(DlmChr, "\t");
                    // The field count is MBString.Str_Ins_Cnt's tab count plus one, taken after
                    // the delimiter swap. The grid is written only after the whole loop, so a bad
                    // line anywhere leaves the grid as it was.
                    if (MBString.Str_Ins_Cnt(lines[ThsRow], "\t") + 1 > mbGrid.Cols - 1)
                    {
                        MBMessageBox.mbMsgBox("The file data has too many columns to be read into the grid!");
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                        return;
                    }

                    // The five-argument overload passes an empty BrkChr, which skips this removal.
                    if (BrkChr != "")
                    {
                        lines[ThsRow] = lines[ThsRow].Replace(BrkChr, "");
                    }
                    GridData.Append(lines[ThsRow] + "\r");
                }
                GridManager.Grd_Put(mbGrid, 1, 0, 1, 0, GridData.ToString());
                GridManager.Grd_Ren(mbGrid, 1);
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                // -1 marks the caller's data as changed; Fil_Img_Vew uses the same value when the
                // image path changes.
                Changes = -1;
            }
        }

        /// <summary>
        /// Same import with no break character to strip.
        /// </summary>
        public static void Fil_Red_Grd(MBGrid Grid1, string FleExt, ref int Changes, string WndCap, string DlmChr)
        {
            ZalriRix.MasterBuilder.IO.FileIO.Fil_Red_Grd(Grid1, FleExt, ref Changes, WndCap, DlmChr, "");
        }

        /// <summary>
        /// Exports grid rows 1 through GridManager.Fnd_Lst to a user-chosen text file, one line per
        /// row. Column 0 is skipped, and only columns with a width above zero are written, so
        /// hidden columns are left out. Each value is wrapped in LedChr and followed by DlmChr,
        /// except in the last column. Example: values a, b and c, with a double quote as LedChr and
        /// a comma as DlmChr, give the line "a","b","c".
        /// </summary>
        public static void Fil_Grd_Fle(MBGrid GridX, string WndCap, string DftExt, string DlmChr, string LedChr)
        {
            string FleNme;
            int ThsRow;
            int ThsCol;
            string ThsStr;
            FleNme = Fil_Fle_Nme_SaveFileDialog(DftExt, "|*", PathHelper.CompanyDataFolderUNC, WndCap, "*" + DftExt);
            if (FleNme.Length > 0)
            {
                //  Write the data from the grid to the current save file
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;			
				ThsStr = string.Empty;
				List<string> lines = new List<string>();
				for (ThsRow = 1; ThsRow <= GridManager.Fnd_Lst(GridX); ThsRow++)
				{
					for (ThsCol = 1; ThsCol <= GridX.Cols - 1; ThsCol++)
					{
                        // ThsStr collects one row and is added and reset on reaching the last grid
                        // column, whether or not that column is visible. If that column is hidden,
                        // the line ends with a DlmChr.
                        if (ThsCol == GridX.Cols - 1)
                        {
                            if (GridX.get_ColWidth(ThsCol) > 0)
                            {
                                ThsStr = ThsStr + LedChr + GridX.get_TextMatrix(ThsRow, ThsCol) + LedChr;
                            }
                            lines.Add(ThsStr);
                            ThsStr = string.Empty;
                        }
                        else if (GridX.get_ColWidth(ThsCol) > 0)
                        {
                            ThsStr = ThsStr + LedChr + GridX.get_TextMatrix(ThsRow, ThsCol) + LedChr + DlmChr;
						}
					}
				}
				// WriteData replaces any existing file with these lines, using the system default
				// code page.
				WriteData(FleNme, lines, false);
				MBMessageBox.mbMsgBox(FleNme + " has been saved.");
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
        }

        /// <summary>
        /// Same export without a lead character around values.
        /// </summary>
        public static void Fil_Grd_Fle(MBGrid GridX, string WndCap, string DftExt, string DlmChr)
        {
            ZalriRix.MasterBuilder.IO.FileIO.Fil_Grd_Fle(GridX, WndCap, DftExt, DlmChr, "");
        }

        #endregion
        #region Image Handling

        /// <summary>
        /// Creates the Images folder and its seven table subfolders under the company data folder.
        /// The subfolders are made only when Images itself is missing, so an existing Images folder
        /// that lacks some subfolders is left as is. Errors are logged, not shown.
        /// </summary>
        public static void Fil_Vfy_Img()
        {
            // Make sure there is an image folder and create one if there isn't
            if (!Directory.Exists(PathHelper.CompanyDataFolderUNC + @"Images"))
            {
                try
                {
                    Directory.CreateDirectory(PathHelper.CompanyDataFolderUNC + @"Images");
                    Directory.CreateDirectory(PathHelper.CompanyDataFolderUNC + @"Images\Receivable Invoices");
                    Directory.CreateDirectory(PathHelper.CompanyDataFolderUNC + @"Images\Jobs");
                    Directory.CreateDirectory(PathHelper.CompanyDataFolderUNC + @"Images\Employees");
                    Directory.CreateDirectory(PathHelper.CompanyDataFolderUNC + @"Images\Equipment");
                    Directory.CreateDirectory(PathHelper.CompanyDataFolderUNC + @"Images\Parts");
                    Directory.CreateDirectory(PathHelper.CompanyDataFolderUNC + @"Images\Assemblies");
                    Directory.CreateDirectory(PathHelper.CompanyDataFolderUNC + @"Images\Work Orders");
                }
                catch (System.Exception e)
                {
                    Log.Exception(e, "", "");
                }
            }
        }

        /// <summary>
        /// Turns a bare image file name into a full path in the table's image folder. A value
        /// containing any backslash is returned unchanged, and so is a name whose table code isn't
        /// in the switch. Codes match case-insensitively. Example: ("logo.bmp", "ACTREC") gives
        /// CompanyDataFolderUNC + Images\Jobs\logo.bmp, while ("C:\pics\logo.bmp", "actrec") comes
        /// back as given.
        /// </summary>
        public static string Fil_Img_Pth(string ImgPth, string FleNme)
        {
            //  This function forces a complete image path if it seems to
            //  be missing in cases where the path is not already complete
            if (ImgPth.IndexOf('\\') == (-1))
            {
                switch (FleNme.ToLower())
                {
                    //  This table needs to be changed for the AR Invoice so
                    //  that the image comes from Receivable invoices.  
                    case "acrinv": ImgPth = PathHelper.CompanyDataFolderUNC + @"Images\Receivable Invoices\" + ImgPth;
                        break;
                    case "actrec": ImgPth = PathHelper.CompanyDataFolderUNC + @"Images\Jobs\" + ImgPth;
                        break;
                    case "employ": ImgPth = PathHelper.CompanyDataFolderUNC + @"Images\Employees\" + ImgPth;
                        break;
                    case "eqpmnt": ImgPth = PathHelper.CompanyDataFolderUNC + @"Images\Equipment\" + ImgPth;
                        break;
                    case "tkfprt": ImgPth = PathHelper.CompanyDataFolderUNC + @"Images\Parts\" + ImgPth;
                        break;
                    case "assemb": ImgPth = PathHelper.CompanyDataFolderUNC + @"Images\Assemblies\" + ImgPth;
                        break;
                    case "srvinv": ImgPth = PathHelper.CompanyDataFolderUNC + @"Images\Work Orders\" + ImgPth;
                        break;
                    default: break;
                }
            }
            return ImgPth;
        }

        /// <summary>
        /// Shows an image in Image1, scaled so its longer side equals Image1's original width and
        /// its aspect ratio is kept. That width is stored as text in Image1.Tag on the first load
        /// and reused afterwards, so repeated loads don't drift. Example: with Tag "200", a picture
        /// Image2 reports as 400 by 300 gives 200 by 150, and one of 300 by 600 gives 100 by 200.
        /// </summary>
        public static void Fil_Lod_Img(ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox Image1, 
                                       string ImgPth, string TblNam)
        {
            int Image1Wid = 0;
            // Cleared first, so an empty path or a failed load leaves no old picture showing.
            Image1.Image = null;

            // The width bookkeeping below needs Tag to be a string; an empty one means no width
            // has been saved yet.
            if (Image1.Tag == null)
            {
                Image1.Tag = string.Empty;
            }

            if (ImgPth != "")
            {
                ImgPth = Fil_Img_Pth(ImgPth, TblNam);

                //  Only load a bitmap into the image box
                ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox Image2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
                if (!Fil_Lod_Pic(Image2, ImgPth))
                {
                    return;
                }

                //  Save the origional width of picture in tag1
                if (Image1.Tag.ToString() == "")
                {
                    Image1.Tag = Image1.Width.ToString();
                }
                Image1Wid = (int)MBString.Str_Num_Val(Image1.Tag.ToString());
                Image1.Image = Image2.Image;

                //  Resize image 
                if (Image2.Width > Image2.Height)
                {
                    Image1.Width = Image1Wid;
                    // The multiplication runs before the integer division, so 200 * 300 / 400
                    // gives 150 rather than losing the fraction of 300 / 400.
                    Image1.Height = Image1Wid * Image2.Height / Image2.Width;
                }
                else
                {
                    Image1.Height = Image1Wid;
                    Image1.Width = Image1Wid * Image2.Width / Image2.Height;
                }
                return;
            }

            // With no image path the box returns to a square of the saved width, for example 200
            // by 200. If no width was ever saved, it keeps its current size.
            if (Image1.Tag.ToString() != "")
            {
                Image1.Width = (int)MBString.Str_Num_Val(Image1.Tag.ToString());
                Image1.Height = (int)MBString.Str_Num_Val(Image1.Tag.ToString());
            }
        }

        /// <summary>
        /// Lets the user pick an image through the Images form and stores only the file name in
        /// TextX. GlobalConstants.ImgPth carries the current full path into that form and the
        /// chosen path back out. If no file with that name exists in the table's image folder yet,
        /// the chosen file is copied there, so the stored name resolves through Fil_Img_Pth later.
        /// Changes becomes -1 when the path differs from the one shown before.
        /// </summary>
        public static void Fil_Img_Vew(ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox TextX, 
                                   ref int Changes, string ThsFle)
        {

            //  Let the user pick an image file and copy it to local dir if need be
            string TstPth = string.Empty;
            string StrFle = string.Empty;
            int DosPos = 0;
            string OldPth = string.Empty;

            //  Save origional file name 
            GlobalConstants.ImgPth = TextX.Text.Trim();

            // The image folders must exist before the copy below targets them.
            Fil_Vfy_Img();
            GlobalConstants.ImgPth = Fil_Img_Pth(GlobalConstants.ImgPth, ThsFle);
            OldPth = GlobalConstants.ImgPth;
            // After this call ImgPth is read back as the Images form's result; comparing it with
            // OldPth shows whether the user picked another file.
            FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Images.DefInstance, 1);
            if (GlobalConstants.ImgPth != OldPth)
            {
                Changes = -1;
            }
            if (GlobalConstants.ImgPth != "")
            {
                // StrFle is the text after the backslash position returned by
                // MBString.Str_Ins_TbB. A path ending in a backslash yields an empty name, which
                // clears TextX.
                StrFle = GlobalConstants.ImgPth.Substring(MBString.Str_Ins_TbB(DosPos, GlobalConstants.ImgPth, "\\") + 1);
                if (StrFle == "")
                {
                    TextX.Text = "";
                    return;
                }
                // The target is the same bare name resolved into this table's image folder. An
                // existing file there is kept rather than overwritten, so picking a file already
                // in that folder copies nothing.
                TstPth = Fil_Img_Pth(StrFle, ThsFle);
                if (!Exist(TstPth))
                {
                    Fil_Cpy_Fle(GlobalConstants.ImgPth, TstPth);
                }
                TextX.Text = StrFle;
                return;
            }
            TextX.Text = "";
        }

        /// <summary>
        /// Loads a picture file into PictureX. An empty path leaves the box empty and returns
        /// false. A load error is logged and the program's imgntfnd.bmp is shown instead, still
        /// returning true, so the result alone doesn't tell a missing file from a good one. If the
        /// imgntfnd.bmp file also fails to load, the exception leaves the method.
        /// </summary>
        public static bool Fil_Lod_Pic(ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox PictureX, string PthNme)
        {
            bool FunRtn = false;

            try
            {
                //  Kill the bitmap in this picturebox
                PictureX.Image = null;

                //  Load the picture into the specified picture box
                if (PthNme != "")
                {
                    // Image.FromFile keeps the file open while the Image lives, so the file can't
                    // be replaced or deleted while it is displayed.
                    PictureX.Image = Image.FromFile(PthNme);
                    FunRtn = true;
                }
            }
            catch (Exception e)
            {
                Log.Exception(e, "", "");
                // This should now show the "missing" image.
                PictureX.Image = Image.FromFile(Combine( PathHelper.ProgramsFolder, "imgntfnd.bmp"));
                FunRtn = true;
            }
            return FunRtn;
        }

        #endregion

        #region Save and Open File Utils

        /// <summary>
        /// Wraps File.Exists. If the check throws, the error is logged and shown with disk and
        /// network hints and false is returned, so an error reads the same as a missing file.
        /// </summary>
        public static bool Exist(String path)
        {
            try
            {
                return File.Exists(path);

            }
            catch (Exception e)
            {
                Log.Exception(e, "", "");
                MBMessageBox.mbMsgBox("Unable to verify file " + path + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + e.Message + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Possible solutions:" + GlobalConstants.CrtLnf + "Check to see if your hard disk is full or damaged." + GlobalConstants.CrtLnf + "Check your network connections.");
            }
            return false;

        }
        /// <summary>
        /// Same pattern as Exist for folders: an error is logged, shown, and reported as a missing
        /// folder.
        /// </summary>
        public static bool DirExists(String DirName)
        {
            try
            {
                return Directory.Exists(DirName);
            }
            catch (Exception e)
            {
                Log.Exception(e, "", "");
                MBMessageBox.mbMsgBox("Unable to verify directory " + DirName + GlobalConstants.CrtLnf + e.Message + GlobalConstants.CrtLnf + "Possible solutions:" + GlobalConstants.CrtLnf + "Check to see if your hard disk is full or damaged." + GlobalConstants.CrtLnf + "Check your network connections.");
            }

            return false;
        }

        public static bool Fil_Cpy_Fle(String SrcFle, String DstFle)
        {
            return ZalriRix.MasterBuilder.IO.FileIO.Fil_Cpy_Fle(SrcFle, DstFle, false);
        }

        public static bool Fil_Cpy_Fle(String SrcFle, String DstFle, bool NoMessage)
        {
            //  Copies the file, overwriting the target. Unless NoMessage is set,
            //  the user may retry the copy after an error message.
            while (true)
            {
                try
                {
                    // Overwrite is on, so an existing DstFle is replaced. Any failure, such as a
                    // missing source, goes to the handler below.
                    File.Copy(SrcFle, DstFle, true);
                    return true;
                }
                catch (Exception e)
                {
                    Log.Exception(e, "", "");
                    // NoMessage stops after the first failure without prompting; the error is
                    // still logged.
                    if (NoMessage)
                    {
                        break;
                    }
                    else
                    {
                        // Only a Retry answer loops back to copy again. The loop has no count
                        // limit, so it repeats for as long as the user keeps choosing Retry.
                        if (MBMessageBox.mbMsgBox("Unable to copy file " + SrcFle + GlobalConstants.CrtLnf + e.Message + GlobalConstants.CrtLnf + "Possible solutions:" + GlobalConstants.CrtLnf + "Check to see if your hard disk is full or damaged." + GlobalConstants.CrtLnf + "Check your network connections.", 21, "") != (short)DialogResult.Retry)
                        {
                            break;
                        }

                    }
                }
            }

            //  File cannot be copied if we got here
            return false;
        }

        /// <summary>
        /// Deletes a file and treats an already absent file as success. On an error the user sees
        /// hints and may retry any number of times; any other answer returns false. Exist may show
        /// its own message if the existence check itself fails, and then reports the file as
        /// absent.
        /// </summary>
        public static bool Fil_Kil_Fle(String fileName)
        {
            while (true)
            {
                try
                {
                    if (Exist(fileName))
                    {
                        File.Delete(fileName);
                    }

                    return true;
                }
                catch (Exception e)
                {
                    Log.Exception(e, "", "");
                    if (MBMessageBox.mbMsgBox("Unable to remove file " + fileName + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + e.Message + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Possible solutions:" + GlobalConstants.CrtLnf + "Restart " + GateKeeper.FullProdName + "." + GlobalConstants.CrtLnf + "Check your hard disk for errors." + GlobalConstants.CrtLnf + "Check your operating system rights to delete files.", 21, "") != (short)DialogResult.Retry)
                    {
                        break;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Shows the shared open dialog and returns the chosen path, or an empty string. The filter
        /// index is preset to the pair containing DftExt. The start folder is IntDir, reduced to
        /// its folder if it names a file and with trailing backslashes removed. With the caption
        /// "Delete File" the chosen file is deleted after the Std_Msg confirmation, and empty is
        /// returned, unless Which comes back as 2.
        /// </summary>
        public static string Fil_Fle_Nme_OpenFileDialog(string DftExt, string filter, string IntDir, string WndCap, string DftFle)
        {
            int Which = 0;
            string FilStx;

            OpenFileDialog Dialog1Open = ZalriRix.MasterBuilder.Forms.Common.CommonDialog.DefInstance.CommonDialog1Open;

            Dialog1Open.Filter = filter;
            // Runs only when the filter has more than one pipe, meaning at least two
            // description/pattern pairs. The upper-cased filter is cut just after the first letter
            // of DftExt, and the pipes in the cut are counted, halved by integer division and
            // increased by one. Example: "Text (*.txt)|*.txt|Bitmap (*.bmp)|*.bmp" with DftExt
            // "BMP" cuts at "(*.B", which holds two pipes, so FilterIndex is 2. A lower-case
            // DftExt finds no match in the upper-cased text.
            if (MBString.Str_Ins_Cnt(filter, "|") > 1)
            {
                if (DftExt != "")
                {
                    if (filter.ToUpper().IndexOf(DftExt) >= 0)
                    {
                        FilStx = filter.Substring(0, System.Math.Min(filter.Length, filter.ToUpper().IndexOf(DftExt) + 1));
                        Dialog1Open.FilterIndex = 1 + (int)System.Math.Floor((double)(MBString.Str_Ins_Cnt(FilStx, "|") / 2));
                    }
                }
            }

            // RestoreDirectory puts the process working directory back after the dialog closes,
            // and CheckFileExists only accepts existing files.
            Dialog1Open.RestoreDirectory = true;
            Dialog1Open.CheckPathExists = true;
            Dialog1Open.CheckFileExists = true;
            Dialog1Open.DefaultExt = DftExt;
            if (IntDir.Length > 0)

            {
                // An IntDir with an extension is taken as a file path and replaced by its folder,
                // so callers may pass either a folder or a file to start beside.
                if (Path.GetExtension(IntDir).Length > 0)
                {
                    IntDir = Path.GetDirectoryName(IntDir);
                }
                while (IntDir.EndsWith(@"\"))
                {
                    IntDir = IntDir.Substring(0, IntDir.Length - 1);
                }
                Dialog1Open.InitialDirectory = IntDir;
            }
            else
            {
                // With no IntDir, the dialog's LoadInitialDirectory extension chooses the start
                // folder.
                Dialog1Open.LoadInitialDirectory();
            }
            Dialog1Open.Title = WndCap;
            Dialog1Open.FileName = DftFle;

            string file = string.Empty;
            if (Dialog1Open.ShowDialog() == DialogResult.OK)
            {
                file = Dialog1Open.FileName;
                if (file.Length > 0)
                {
                    // The exact caption text "Delete File" switches the dialog to delete mode, so
                    // a caller passing it gets a deletion instead of a selection.
                    if (WndCap == "Delete File")
                    {
                        MessageStrings.Std_Msg((int)MessageStrings.Operation.mbMsgDelRec, ref Which, file);
                        if (Which != 2)
                        {
                            Fil_Kil_Fle(file);
                            file = string.Empty;
                        }
                    }
                }
            }

            // The dialog belongs to CommonDialog.DefInstance, so that form is closed after every
            // use, whatever the result.
            ZalriRix.MasterBuilder.Forms.Common.CommonDialog.DefInstance.Close();
            return file;
        }

        /// <summary>
        /// Save counterpart of the open dialog, with the same filter-index and delete-mode
        /// handling. It doesn't reduce a file path in IntDir to its folder, keeps RestoreDirectory
        /// off, and asks before overwriting an existing file. After OK it calls
        /// SaveInitialDirectory so that a later LoadInitialDirectory can start there. Any result
        /// other than OK returns an empty string.
        /// </summary>
        public static string Fil_Fle_Nme_SaveFileDialog(string DftExt, string filter, string IntDir, string WndCap, string DftFle)
        {
            int Which = 0;
            string FilStx;

            string file = string.Empty;
            SaveFileDialog dlg = ZalriRix.MasterBuilder.Forms.Common.CommonDialog.DefInstance.CommonDialog1Save;
            dlg.Filter = filter;
            if (MBString.Str_Ins_Cnt(filter, "|") > 1)
            {
                if (DftExt != "")
                {
                    if (filter.ToUpper().IndexOf(DftExt) >= 0)
                    {
                        FilStx = filter.Substring(0, System.Math.Min(filter.Length, filter.ToUpper().IndexOf(DftExt) + 1));
                        dlg.FilterIndex = 1 + (int)System.Math.Floor((double)(MBString.Str_Ins_Cnt(FilStx, "|") / 2));
                    }
                }
            }
            dlg.CheckPathExists = true;
            dlg.CheckFileExists = false;
            dlg.OverwritePrompt = true;
            dlg.DefaultExt = DftExt;
            if (IntDir.Length > 0)
            {
                while (IntDir.EndsWith(@"\"))
                {
                    IntDir = IntDir.Substring(0, IntDir.Length - 1);
                }
                dlg.InitialDirectory = IntDir;
            }
            else
            {
                dlg.LoadInitialDirectory();
            }
            dlg.RestoreDirectory = false;
            dlg.Title = WndCap;
            dlg.FileName = DftFle;
            DialogResult mainResult = dlg.ShowDialog();
            if (mainResult == DialogResult.OK)
            {
                dlg.SaveInitialDirectory();
                file = dlg.FileName;
                if (file.Length > 0)
                {
                    if (WndCap == "Delete File")
                    {
                        MessageStrings.Std_Msg((int)MessageStrings.Operation.mbMsgDelRec, ref Which, file);
                        if (Which != 2)
                        {
                            Fil_Kil_Fle(file);
                            file = "";
                        }
                    }
                }
            }
            if( mainResult == DialogResult.Cancel) file = string.Empty;

            ZalriRix.MasterBuilder.Forms.Common.CommonDialog.DefInstance.Close();
            return file;
        }

        /// <summary>
        /// Variant with its own SaveFileDialog, disposed at the end, whose filter index is set
        /// through SetFileExtensionFilterIndex. The result starts as defaultFilename in the user's
        /// Documents folder. It keeps that value when the dialog returns something other than OK or
        /// Cancel, or when an exception is logged; Cancel returns an empty string.
        /// </summary>
        public static string Fil_Fle_Nme_SaveFileDialog2(string defaultExtension, string filter, string initialDirectory, string windowCaption, string defaultFilename)
        {
            string fileResult = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), defaultFilename);

            try
			{
				using (SaveFileDialog defObj = new SaveFileDialog())
				{
					defObj.Title = windowCaption;
					defObj.LoadInitialDirectory();
					defObj.Filter = filter;
					defObj.SetFileExtensionFilterIndex(null, defaultExtension);
					defObj.CheckPathExists = true;
					defObj.CheckFileExists = false;
					defObj.OverwritePrompt = true;
					defObj.DefaultExt = defaultExtension;
					defObj.FileName = defaultFilename;

					DialogResult mainResult = defObj.ShowDialog();
					if (mainResult == DialogResult.OK)
					{
						defObj.SaveInitialDirectory();
						fileResult = defObj.FileName;
						if (fileResult.Length > 0)
						{
							if (windowCaption == "Delete File")
							{
								int response = 0;
								MessageStrings.Std_Msg((int)MessageStrings.Operation.mbMsgDelRec, ref response, fileResult);
								if (response != 2)
								{
									Fil_Kil_Fle(fileResult);
									fileResult = "";
								}
							}
						}
					}
					else if (mainResult == DialogResult.Cancel)
					{
						fileResult = string.Empty;
					}
				}
			}
            catch (Exception e)
            {
                Log.Exception(e, "", "");
            }

			return fileResult;
        }

        /// <summary>
        /// Asks the user for a file to assign to a field. With no current file the dialog depends
        /// on FldNme: names ending in "imgfle" (any case) get a bitmap filter starting in the
        /// company data folder, names starting with "remset." get a text filter, and any other name
        /// gets no filter. With a current file, the dialog opens beside it with that file
        /// preselected.
        /// </summary>
        public static string Fil_Fnd_Fle(string FleNme, string FldNme)
        {
            string NewPath = string.Empty;
            int DosPos = 0;
            int pos = 0;
            string FleExt = string.Empty;
            string FleFlt = string.Empty;
            string NewName = string.Empty;

            if (FleNme == "")
            {
                if (FldNme.Substring(FldNme.Length - System.Math.Min(FldNme.Length, 6)).ToLower() == "imgfle")
                {
                    NewName = FileIO.Fil_Fle_Nme_OpenFileDialog("Bmp", " Bitmap (*.Bmp)|*.Bmp", PathHelper.CompanyDataFolderUNC, "Assign Picture", "");
                }
                else if (FldNme.StartsWith("remset."))
                {
                    NewName = FileIO.Fil_Fle_Nme_OpenFileDialog("txt", " Text (*.txt)|*.txt", "", "Assign User Agreement File", "");
                }
                else
                {
                    NewName = FileIO.Fil_Fle_Nme_OpenFileDialog("", "", "", "Assign File", "");
                }
                return NewName;
            }

            // True only when the first dot is the fourth character from the end. Example:
            // "C:\Data\plan.pdf" has 16 characters and its first dot at index 12, so 13 == 13
            // gives FleExt "pdf" and the filter "(*.pdf)|*.pdf". "C:\v1.2\plan.pdf" fails because
            // its first dot comes earlier, so no filter is set.
            if (FleNme.IndexOf('.') + 1 == FleNme.Length - 3)
            {
                FleExt = FleNme.Substring(FleNme.Length - System.Math.Min(FleNme.Length, 3));
                FleFlt = "(*." + FleExt + ")|*." + FleExt;
            }

            // NewPath is the text before the backslash position from MBString.Str_Ins_TbB. When
            // that position isn't above zero, NewPath stays empty and the open dialog falls back
            // to LoadInitialDirectory.
            DosPos = MBString.Str_Ins_TbB(pos, FleNme, "\\");
            if (DosPos > 0)
            {
                NewPath = FleNme.Substring(0, System.Math.Min(FleNme.Length, DosPos));
            }

            // This single-pair filter has only one pipe, so the open dialog leaves its filter
            // index unchanged.
            NewName = FileIO.Fil_Fle_Nme_OpenFileDialog(FleExt, FleFlt, NewPath, "Assign File", FleNme);
            return NewName;
        }

        #endregion

        #region Populate Controls

        /// <summary>
        /// Overload for callers that don't need the list of companies not yet upgraded; that list
        /// is discarded.
        /// </summary>
        public static void Lst_Red_Dir(ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox Combo1, bool listArchivesOnly, bool latestUpgradeOnly)
        {
            List<string> notUsed = new List<string>();
            Lst_Red_Dir(Combo1, listArchivesOnly, latestUpgradeOnly, out notUsed);
        }

        /// <summary>
        /// Refills Combo1 with the company database names that MiddleMan.GetCompanyDatabases
        /// returns for the current server and product edition. The combo is cleared first, so an
        /// empty result leaves it empty. The same call fills companiesNotUpgraded.
        /// </summary>
        public static void Lst_Red_Dir(ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox Combo1, bool listArchivesOnly, bool latestUpgradeOnly, out List<string> companiesNotUpgraded)
        {
            Combo1.Items.Clear();
            companiesNotUpgraded = new List<string>();

            ZalriRix.BusinessLogic.ProductEdition productEdition = GateKeeper.GetProductEdition();

            List<string> companiesPopulated = MiddleMan.GetCompanyDatabases(DatabaseConnection.Server, true, (int)productEdition, listArchivesOnly, latestUpgradeOnly, out companiesNotUpgraded);

            foreach (string cmp in companiesPopulated)
            {
                Combo1.Items.Add(cmp);
            }
        }

        /// <summary>
        /// Lists the companies once kept as folders under the data root. The companies are SQL
        /// Server databases now, so the list comes from the server as in the overload above.
        /// </summary>
        public static void Lst_Red_Dir(ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox Combo1, string dataRoot, bool listArchivesOnly)
        {
            Lst_Red_Dir(Combo1, listArchivesOnly, false);
        }

        public static string CreateUniqueFileNameInTempfile()
        {
			// Asks MBFile for a unique temp file name with a ".tmp" extension.
			return MBFile.CreateUniqueFileNameInTempfile(".tmp");
        }

        public static string CreateUniqueFileNameInTempfile(string fileExt)
        {
            return MBFile.CreateUniqueFileNameInTempfile(fileExt);
        }

        public static void Fil_Import_TraSer(string ComodType, bool DoAssembly)
        {
        }

        public static bool IsValidPathAndFileName(string fullyQualifiedFileName)
        {
            return PathUtils.IsValidPathAndFileName(fullyQualifiedFileName);
        }
        #endregion

        #region Reports

        /// <summary>
        /// Fills listBox with every report that PathHelper.GetReportsAsArray finds for "*.Rpf" in
        /// its unattached mode, each labelled with its location and with notes keyed by title. The
        /// system-report list and the hidden count are gathered into locals and dropped.
        /// </summary>
        internal static void GetCustomReports(ref ListBox listBox, ref Dictionary<string, string> customNotes)
        {
            string pattern = "*.Rpf";
            int hiddenSystemReportCount = 0;
            Dictionary<string, string> fullSystemReportList = new Dictionary<string, string>();

            PopulateTheReportList(ref listBox, pattern, true, ref customNotes, ref fullSystemReportList, out hiddenSystemReportCount);
            return;
        }

        /// <summary>
        /// Lists the reports for one menu position by joining the three menu codes into a file name
        /// prefix: "07", "00" and "02" give "070002*.Rpf". The prefix "070001*.Rpf" alone is
        /// replaced by the single file name "70000101.Rpf".
        /// </summary>
        public static void File_GetReportList(string _menu1, string _menu2, string _menu3, ref ListBox listBox, ref Dictionary<string, string> customNotes, ref Dictionary<string, string> fullSystemReportList, out int hiddenSystemReportCount)
        {
            string pattern = _menu1 + _menu2 + _menu3 + "*.Rpf";
            if (pattern == "070001*.Rpf")
            {
                pattern = "70000101.Rpf";
            }

            PopulateTheReportList(ref listBox, pattern, false, ref customNotes, ref fullSystemReportList, out hiddenSystemReportCount);

            return;
        }

        /// <summary>
        /// Reads each matching report's title and custom note and adds "label|filename" items. In
        /// unattached mode every file is listed with a location tag and notes are keyed by title.
        /// Otherwise only names passing IsValidReportFileName are read. A report number below 21
        /// marks a custom report; higher numbers are system reports, listed unless found in
        /// HiddenSystemReports, and hidden ones are counted instead. Notes are then keyed by report
        /// number.
        /// </summary>
        public static void PopulateTheReportList(ref ListBox listBox, string pattern, bool isGettingUnattachedReports, ref Dictionary<string, string> customNotes, ref Dictionary<string, string> fullSystemReportList, out int hiddenSystemReportCount)
        {
            string filePath = string.Empty;
            hiddenSystemReportCount = 0;

            customNotes.Clear();
            
            GenWriter sw = null;
            // When the OutputCustomReportListToTextFile setting exists, each listed report is also
            // written as a tab-separated line to the file it names. If that name is empty or its
            // folder is missing, "Custom Reports List.txt" in the settings path is used instead.
            if (Sage.Settings.Application.IsSet("OutputCustomReportListToTextFile"))
            {
                string textFileName = Sage.Settings.Application.GetSetting("OutputCustomReportListToTextFile");
                if (textFileName.Length == 0 || !Directory.Exists(Path.GetDirectoryName(textFileName)))
                {
                    textFileName = Path.Combine(Sage.Settings.Application.GetPath(), "Custom Reports List.txt");
                }

                // If the test write fails, a message is shown and sw stays null, so the list is
                // still built without the text output.
                try
                {
                    // Try to create the text file to make sure we can indeed create one.
                    using (StreamWriter testSw = File.CreateText(textFileName))
                    {
                        testSw.WriteLine("This is only a test file...");
                    }

                    // If the file was created, use the GenWriter
                    sw = new GenWriter(textFileName, false);
                }
                catch (Exception ex)
                {
                    MBMessageBox.mbMsgBox("The program is running with the global setting switch to output the list of custom reports for this printing menu to a text file.\n\nThe program is unable to create the file. " + ex.Message);
                    Log.Exception(ex, "", "");
                }
            }

            try
            {
                listBox.Items.Clear();
                GenReader fileInput;
                // PathHelper decides which folders are searched for this pattern and user. The
                // location tags below are worked out from the prefix of each returned path.
                string [] reportFiles = PathHelper.GetReportsAsArray(GlobalConstants.CurUsr, pattern, isGettingUnattachedReports);
                string description;
                string reportLetter;
                string customNote = string.Empty;
                foreach (string _reportFile in reportFiles)
                {
                    filePath = _reportFile;
                    if (isGettingUnattachedReports || IsValidReportFileName(_reportFile.Substring(_reportFile.LastIndexOf("\\") + 1)))
                    {

                        fileInput = new GenReader(_reportFile);

                        // A report may start with a "[Version ..." marker, in which case the title
                        // is on the second line. The title plus the 11 lines skipped next match
                        // the 12 header lines that GetReportFileHeader reads, so a custom note can
                        // only start on the line after them.
                        description = fileInput.ReadLine();
                        if (description.IndexOf("[Version") > -1)
                        {
                            description = fileInput.ReadLine();
                        }
                        // Skip next 11 lines like so...
                        for (int lineCount = 0; lineCount < 11; lineCount++)
                        {
                            // Only the reader position matters in this loop; GetCustomReportNote
                            // overwrites the value next.
                            customNote = fileInput.ReadLine();
                        }

                        customNote = GetCustomReportNote(fileInput);

                        if (isGettingUnattachedReports)
                        {
                            // Titles are dictionary keys, so a repeated title gets spaces appended
                            // until it is unique, and the list shows the padded title. Example:
                            // three reports titled "Aging" become "Aging", "Aging " and "Aging  ".
                            while (customNotes.ContainsKey(description))
                            {
                                // Have a duplicate key so just append a character.
                                description += " ";
                            }

                            string location = string.Empty;
                            // The location comes from the path prefix: first the user's private
                            // custom reports folder, then the company folder, and anything else
                            // counts as shared.
                            if (_reportFile.StartsWith(PathHelper.UserCustomReportsFolderSQL(GlobalConstants.CurUsr)))
                            {
                                location = " [Private]";
                            }
                            else if (_reportFile.StartsWith(PathHelper.CompanyCustomReportsFolder))
                            {
                                location = " [Company]";
                            }
                            else
                            {
                                location = " [Shared]";
                            }
                            listBox.Items.Add(description + location + "|" + _reportFile.Substring(_reportFile.LastIndexOf(@"\") + 1));
                            customNotes.Add(description, customNote);

                            if (sw != null)
                            {
                                sw.WriteLine(description + "\t" + location + "\t" + _reportFile.Substring(_reportFile.LastIndexOf(@"\") + 1));
                            }
                        }
                        else
                        {
                            // The report number is the two characters before ".Rpf" in the
                            // 12-character name. Example: "07000105.Rpf" gives "05", a custom
                            // report, and "07000125.Rpf" gives "25", a system report.
                            reportLetter = _reportFile.Substring(_reportFile.Length - 6, 2);
                            string location = string.Empty;
                            if (MBString.Str_Num_Val(reportLetter) < 21) // only custom reports
                            {
                                if (_reportFile.StartsWith(PathHelper.UserCustomReportsFolderSQL(GlobalConstants.CurUsr)))
                                {
                                    location = " [Private]";
                                }
                                else if (_reportFile.StartsWith(PathHelper.CompanyCustomReportsFolder))
                                {
                                    location = " [Company]";
                                }
                                else
                                {
                                    location = " [Shared]";
                                }
                                // The last 12 characters of the path are the file name, the length
                                // IsValidReportFileName requires.
                                listBox.Items.Add(reportLetter + " - " + description + location + "|" + _reportFile.Substring(_reportFile.Length - 12));

                                if (sw != null)
                                {
                                    sw.WriteLine(reportLetter + " - " + description +"\t"+ location + "\t" + _reportFile.Substring(_reportFile.Length - 12));
                                }
                            }
                            else // system report
                            {
                                string filename = _reportFile.Substring(_reportFile.Length - 12);
                                // Every system report is recorded in fullSystemReportList, hidden
                                // or not. Dictionary.Add throws on a label that is already
                                // present, and the catch below then ends the listing.
                                fullSystemReportList.Add(reportLetter + " - " + description, filename);
                                if (!GlobalConstants.HiddenSystemReports.Contains(filename))
                                {
                                    listBox.Items.Add(reportLetter + " - " + description + "|" + filename);
                                }
                                else
                                {
                                    hiddenSystemReportCount += 1;
                                }
                            }
                            // Keyed by report number, so a second file with the same number makes
                            // Add throw and ends the loop through the catch with a message naming
                            // that file.
                            customNotes.Add(reportLetter, customNote);
                        }

                        fileInput.Dispose();
                        
                    }
                }
            }
            catch (Exception e)
            {
                // filePath still names the report being read when the error occurred, so the
                // message points at that file. Reports added before it stay in the list.
                Log.Exception(e, "", "");
                string msg = "Unable to load " + filePath + " because of the following error:\r\n" + e.Message;
                MBMessageBox.mbMsgBox(msg);
            }
            finally
            {
                // The optional text output is closed whether or not the listing succeeded.
                if (sw != null)
                {
                    sw.Dispose();
                }
            }
        }

        /// <summary>
        /// Accepts names whose first seven characters are numeric. The eighth character may be
        /// non-numeric only when the seventh is 0 or 1. Examples: "07000105.Rpf" and "0700011X.Rpf"
        /// pass, while "0700012X.Rpf" fails because its seventh character is 2.
        /// </summary>
        internal static bool IsValidReportFileName(string fileName)
        {
            // All valid report file names are 12 characters long.
            if (fileName.Length != 12)
            {
                return false;
            }
            if (!MBString.IsNumeric(fileName.Substring(0, 7)))
            {
                return false;
            }
            if (!MBString.IsNumeric(fileName.Substring(7, 1)) && int.Parse(fileName.Substring(6, 1)) >= 2)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Refills the combo with form design file names matching formType, or all files when
        /// formType is empty, skipping image files. Each item is the bare file name plus a location
        /// tag from the path prefix: private, company, shared, or no tag for any other folder.
        /// Always returns true.
        /// </summary>
        internal static bool File_GetFormDesignList(ref VbxComboBox cmbFormDesign, string formType)
        {
            string shared = string.Empty;

            // Clear the combo box first
            cmbFormDesign.Items.Clear();

            string[] formDesigns;

            if (!string.IsNullOrEmpty(formType))
            {
                formDesigns = PathHelper.GetReportFormsAsArray(GlobalConstants.CurUsr, formType);
            }
            else
            {
                formDesigns = PathHelper.GetReportFormsAsArray(GlobalConstants.CurUsr, "*.*");
            }
            
            foreach (string form in formDesigns) 
            {
                if (IsKnownImageType(form))
                {
                    // Don't want to allow images of form designs. 
                    continue;
                }
                
                if (form.StartsWith(PathHelper.UserCustomReportFormsFolderSQL(GlobalConstants.CurUsr)))
                {
                    shared = " [Private]";
                }
                else if (form.StartsWith(PathHelper.CompanyReportFormsFolder))
                {
                    shared = " [Company]";
                }
                else if (form.StartsWith(PathHelper.SharedReportFormsFolder))
                {
                    shared = " [Shared]";
                }
                else
                {
                    shared = string.Empty;
                }
                cmbFormDesign.Items.Add(form.Substring(form.LastIndexOf("\\") + 1) + shared);


            }
            return true;
        }

        /// <summary>
        /// Tests the text from the last dot onward against ten image extensions, ignoring case.
        /// Example: "logo.v2.BMP" is tested as ".bmp" and counts as an image.
        /// </summary>
        private static bool IsKnownImageType(string form)
        {
            string fileExtension = form.Substring(form.LastIndexOf("."));
            switch (fileExtension.ToLower())
            {
                case ".bmp":
                case ".png":
                case ".gif":
                case ".jpg":
                case ".jpe":
                case ".dib":
                case ".tif":
                case ".jpeg":
                case ".jfif":
                case ".tiff":
                    return true;
            }
            return false;
        }

        #endregion

        #region Form Design

        /// <summary>
        /// Loads a form design into calcFields, pageObjects and pages and returns its Page, or null
        /// when fileName is empty. A first line of "[VERSION 2]" (any case) selects the current
        /// layout; otherwise that line is the older layout's calc field line and goes to
        /// LoadV13FormDesign. calcFields is replaced by a new list, but pageObjects is cleared and
        /// refilled in place, so other holders of that list see the new contents.
        /// </summary>
        internal Page OpenForm(ref List<CalcField> calcFields, ref List<PageObject> pageObjects, ref string fileName, ref int pages)
        {
            Page page = null;
            if (!string.IsNullOrEmpty(fileName))
            {
                calcFields = new List<CalcField>();
                pageObjects.Clear();
                // Encoding.Default matches the writer in SaveFormDesign, so the same code page is
                // used both ways.
                StreamReader rdr = new StreamReader(fileName, Encoding.Default);
                string fileHeader = rdr.ReadLine();
                string origFileName = fileName;
                if (fileHeader.ToUpper() == "[VERSION 2]")
                {
                    page = LoadVersion2FormDesign(rdr,  ref calcFields, ref pageObjects, ref pages);
                }
                else
                {
                    page = LoadV13FormDesign(rdr, fileHeader, ref calcFields, ref pageObjects, ref pages);
                }

                rdr.Close();
                rdr.Dispose();
                GC.Collect();
            }
            return page;
        }

        /// <summary>
        /// Show the user a dialog to select a report
        /// </summary>
        /// <returns>fileName</returns>
        private static string GetFileName()
        {
            string fileName = string.Empty;
                    
            using (ReportSelector reportSelector = new ReportSelector())
            {
                reportSelector.ShowDialog();
                fileName = reportSelector.SelectedFile;
            }
            return fileName;
        }

        /// <summary>
        /// Reads the rest of a Version 2 form design in the order SaveFormDesign writes it: one
        /// calc field line, six lines for page width, height and the left, right, top and bottom
        /// margins, then one page object per line until end of file. pages becomes the number of
        /// entries POConvert.StringToPageObject collects in rowList while converting.
        /// </summary>
        private Page LoadVersion2FormDesign(StreamReader rdr, ref List<CalcField> calcFields, ref List<PageObject> pageObjects, ref int pages)
        {
            Page page = new Page();
            string codeNameCalc = string.Empty;
            string name = string.Empty;
            string descr = string.Empty;
            string expr = string.Empty;
            string nextLine = string.Empty;
            List<int> rowList = new List<int>();
            string calcFieldsLine = rdr.ReadLine();
            // The calc line holds name, description and expression fields separated by tabs. Each
            // pass takes three, and the loop ends when the line is used up. A name field
            // containing CHR165 is split there into name and codeNameCalc; otherwise both get the
            // whole field.
            while (calcFieldsLine.Length > 0)
            {
                string calcLine = MBString.Str_Nxt_Stx(ref calcFieldsLine, "\t");
                if (calcLine.IndexOf(GlobalValues.CHR165) == -1)
                {
                    name = calcLine;
                    codeNameCalc = calcLine;
                }
                else
                {
                    name = MBString.Str_Nxt_Stx(ref calcLine, GlobalValues.CHR165);
                    codeNameCalc = calcLine;
                }
                descr = MBString.Str_Nxt_Stx(ref calcFieldsLine, "\t");
                expr = MBString.Str_Nxt_Stx(ref calcFieldsLine, "\t");
                calcFields.Add(new CalcField(name, codeNameCalc, descr, expr));
            }

            // The six numbers are parsed with the current culture, the same culture whose ToString
            // formatting SaveFormDesign used when writing them.
            page.Width = float.Parse(rdr.ReadLine());
            page.Height = float.Parse(rdr.ReadLine());
            page.MarginLeft = float.Parse(rdr.ReadLine());
            page.MarginRight = float.Parse(rdr.ReadLine());
            page.MarginTop = float.Parse(rdr.ReadLine());
            page.MarginBottom = float.Parse(rdr.ReadLine());

            while ((nextLine = rdr.ReadLine()) != null )
            {
                pageObjects.Add(ZalriRix.ReportManager.POConvert.StringToPageObject(nextLine, ref rowList));
            }

            pages = rowList.Count;

            return page;
        }

        /// <summary>
        /// Reads an older form design. The first line, already read by OpenForm, holds the calc
        /// fields and the next line the page format; ReportFileReader.GetV13PageObjects then reads
        /// the remaining lines into pageObjects and sets pages. When the page line can't be parsed,
        /// null is returned and no objects are read.
        /// </summary>
        private Page LoadV13FormDesign(StreamReader rdr, string firstLine, ref List<CalcField> calcFields, ref List<PageObject> pageObjects, ref int pages)
        {
            calcFields = ReadCalcFields(firstLine);
            Page page = ReadPageFormat(rdr.ReadLine());


            if (page != null)
            {
                // Read the rest of the rows from the file
                ReportFileReader rptV13 = new ReportFileReader();
                rptV13.GetV13PageObjects(ref pageObjects, rdr, ref pages);
            }
            return page;
        }

    #region Load Report Form
        /// <summary>
        /// Splits a tab-separated line into name, description and expression triples, splitting a
        /// name at CHR165 as LoadVersion2FormDesign does. The loop stops before the last piece, so
        /// the empty piece after a trailing tab doesn't start a new field. Example: "A\tSum\tX+Y\t"
        /// splits into four pieces and yields one field.
        /// </summary>
        private List<CalcField> ReadCalcFields(string calcFields)
        {
            List<CalcField> calcs = new List<CalcField>();
            string[] parts = calcFields.Split(char.Parse("\t"));
            int i = 0;
            while (i < parts.Length - 1)
            {
                string tmp = parts[i++];
                string name = string.Empty;
                string codeName = string.Empty;
                if (tmp.IndexOf(GlobalValues.CHR165) == -1)
                {
                    name = tmp;
                    codeName = tmp;
                }
                else
                {
                    name = MBString.Str_Nxt_Stx(ref tmp, GlobalValues.CHR165);
                    codeName = tmp;
                }
                string descr = parts[i++];
                string expr = parts[i++];
                calcs.Add(new CalcField(name, codeName, descr, expr));
            }
            return calcs;
        }

        /// <summary>
        /// Version 13 only - convert the report format (page) string to a Page object.
        /// </summary>
        /// <param name="pageData"></param>
        /// <returns></returns>
        private Page ReadPageFormat(string pageData)
        {
            // The line goes through MBString.RemoveExtraSpaces and is then split on single spaces
            // into six numbers: width, height, left, right, top and bottom. Any missing or
            // non-numeric value is logged, and null is returned.
            pageData = MBString.RemoveExtraSpaces(pageData);
            try
            {
                float width = float.Parse(MBString.Str_Nxt_Stx(ref pageData, " "));
                float height = float.Parse(MBString.Str_Nxt_Stx(ref pageData, " "));
                float left = float.Parse(MBString.Str_Nxt_Stx(ref pageData, " "));
                float right = float.Parse(MBString.Str_Nxt_Stx(ref pageData, " "));
                float top = float.Parse(MBString.Str_Nxt_Stx(ref pageData, " "));
                float bottom = float.Parse(MBString.Str_Nxt_Stx(ref pageData, " "));

                return new Page(width, height, left, right, top, bottom);
            }
            catch (Exception e)
            {
                Log.Exception(e, "", "");
                return null;
            }
        }
    #endregion

    #region Save Report Form
        /// <summary>
        /// Writes a form design in the Version 2 layout that OpenForm detects case-insensitively:
        /// the marker, one calc field line, six page lines, then one line per page object. The
        /// folder is created if missing, and an existing file is replaced. Picture objects get
        /// their image copied next to the design file and their Path changed to that copy before
        /// being written, so the caller's objects change too.
        /// </summary>
        internal void SaveFormDesign(List<CalcField> calcFields, List<PageObject> pageObjects, string fileName, Page page)
        {
            string calcStr = string.Empty;

            string dir = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            StreamWriter sw = new StreamWriter(fileName, false, Encoding.Default);

            sw.WriteLine("[Version 2]");
            foreach (CalcField calc in calcFields)
            {
                // Each calc field is written as Code, CHR165, Name, then description and
                // expression, with a tab after each field; the loaders split this line back on
                // tabs and CHR165.
                calcStr += calc.Code + GlobalValues.CHR165 + calc.Name + "\t" + calc.Description + "\t" + calc.Expression + "\t";
            }
            sw.WriteLine(calcStr);
            sw.WriteLine(page.Width.ToString());
            sw.WriteLine(page.Height.ToString());
            sw.WriteLine(page.MarginLeft.ToString());
            sw.WriteLine(page.MarginRight.ToString());
            sw.WriteLine(page.MarginTop.ToString());
            sw.WriteLine(page.MarginBottom.ToString());

            foreach (PageObject po in pageObjects)
            {
                // We want to copy the path to where the form design is located and change the PageObject's path to the new location.
                if (po.Type == PageObject.eElementType.Picture)
                {
                    po.Path = CopyImageToFormDesignFolder(fileName, po);
                }
                sw.WriteLine(po.ConvertToString());
            }
            sw.Close();
            sw.Dispose();
        }

        /// <summary>
        /// Copies a picture into the design file's folder under its own file name and returns that
        /// new path. An existing copy is replaced only when the source was written later, and a
        /// picture already in that folder compares equal to itself, so nothing is copied. When
        /// neither the copy nor the source exists, the new path is still returned.
        /// </summary>
        private string CopyImageToFormDesignFolder(string fileName, PageObject po)
        {
            string dir = Path.GetDirectoryName(fileName);
            string file = Path.GetFileName(po.Path);
            string newPath = Path.Combine(dir, file);
            if (ZalriRix.MasterBuilder.IO.FileIO.Exist(newPath))
            {
                // The file already exists, so lets see if it is newer.
                FileInfo fiExisting = new FileInfo(newPath);
                FileInfo fiNew = new FileInfo(po.Path);
                if (fiExisting.LastWriteTime < fiNew.LastWriteTime)
                {
                    // Delete the existing file and copy over the new one.
                    File.Delete(newPath);
                    File.Copy(po.Path, newPath);
                }
            }
            else if (ZalriRix.MasterBuilder.IO.FileIO.Exist(po.Path))
            {
                File.Copy(po.Path, newPath);
            }
            return newPath;
        }

    #endregion

        #endregion

        #region Report

        #region Load Report

        /// <summary>
        /// Loads a report into calcFields, the row array and header, asking through ReportSelector
        /// when fileName is empty. "[VERSION 2]" selects the newer row format and V14 header order;
        /// "[VERSION 1]" or no marker selects the older ones. Returns false when a loader fails, or
        /// when it meets a font that isn't installed and the fixInvalidFont flag is off. An empty
        /// choice returns true with nothing loaded.
        /// </summary>
        internal bool OpenReport(ref List<CalcField> calcFields, ref ReportRow[] _rows, ref string fileName, ref string header, ref string invalidFontName, bool fixInvalidFont)
        {
            bool success = true;
            if (fileName == null || fileName.Length == 0)
            {
                fileName = GetFileName();
            }
            if (fileName.Length > 0)
            {
                // Reset the calc field list
                calcFields = new List<CalcField>();
                // The reader is created here and disposed after loading; the loaders only read
                // from it.
                GenReader rdr = new GenReader(fileName);
                string firstLine = rdr.ReadLine();

                if (firstLine.ToUpper() == "[VERSION 2]")
                {
                    header = GetReportFileHeader(rdr, ref calcFields, "V14");
                    success = LoadVersion2Report(rdr, ref _rows, ref invalidFontName, fixInvalidFont);
                }
                else
                {
                    // Files without any version marker start straight with the title, so the file
                    // is read again from its first line.
                    if (firstLine.ToUpper() != "[VERSION 1]")
                    {
                        rdr.Dispose();
                        rdr = new GenReader(fileName);
                        header = GetReportFileHeader(rdr, ref calcFields, "V13");
                    }
                    else
                    {
                        header = GetReportFileHeader(rdr, ref calcFields, "V13");
                    }
                    success = LoadV13Report(rdr, ref _rows, ref invalidFontName, fixInvalidFont);
                }

                rdr.Dispose();
            }
            return success;
        }

        /// <summary>
        /// Parses rows written by SaveReportFile. Each line starts with row number, row type and
        /// height, and each page object then takes four tab fields: geometry, font, text and
        /// attributes. Row numbers index rows directly, so the array must already exist and be
        /// large enough. An empty font field keeps the previous object's font and colors, matching
        /// CreateRowDataString, which writes a font only when it changes.
        /// </summary>
        private bool LoadVersion2Report(GenReader rdr, ref ReportRow[] rows, ref string invalidFontName, bool fixInvalidFont)
        {
            int rowNum  = 0;
            string strLine;
            string strData;
            string strFont;
            string strChecker = string.Empty;

            PageObject.eElementType eType = PageObject.eElementType.Text;
            int _top = 0, _left = 0, _wid = 0, _hgt = 0;
            PageObject.eAlignment align = PageObject.eAlignment.Left;

            string _fName = string.Empty;
            float _fSize = 0;
            bool _italic, _bold, _under;
            // These values carry over between objects and rows, and are used as is if the first
            // object read has an empty font field.
            Font _font = new Font("Arial", 9);
            Color _clrFore = Color.Black;
            Color _clrBack = Color.White;

            string _text = string.Empty;
            int _len = 0;
            string _chrg = string.Empty;

            bool _print = false;
            bool _nprint = false;
            bool _nototal = false;
            int _ext = 0;
            DashStyle lineStyle = DashStyle.Solid;
            int lineWidth = 0;

            bool success = true;
            try
            {
                // Read the rest of the rows from the file
                while ((strLine = rdr.ReadLine()) != null)
                {
                    // Row number
                    rowNum = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strLine, "\t"));
                    rows[rowNum].RowType = POConvert.ToRowType(MBString.Str_Nxt_Stx(ref strLine, "\t"));
                    rows[rowNum].Height = int.Parse(MBString.Str_Nxt_Stx(ref strLine, "\t"));

                    while (strLine.Length > 0)
                    {
                        strData = MBString.Str_Nxt_Stx(ref strLine, "\t");

                        eType = POConvert.ToObjectType(MBString.Str_Nxt_Stx(ref strData, ","));
                        _top = int.Parse(MBString.Str_Nxt_Stx(ref strData, ","));
                        _left = int.Parse(MBString.Str_Nxt_Stx(ref strData, ","));
                        _wid = int.Parse(MBString.Str_Nxt_Stx(ref strData, ","));
                        _hgt = int.Parse(MBString.Str_Nxt_Stx(ref strData, ","));
                        align = POConvert.ToAlignment(strData);

                        strFont = MBString.Str_Nxt_Stx(ref strLine, "\t");
                        if (strFont.Length > 0)
                        {
                            _fName = MBString.Str_Nxt_Stx(ref strFont, ",");
                            _fSize = (float)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strFont, ","));
                            _italic = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref strFont, ","));
                            _bold = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref strFont, ","));
                            _under = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref strFont, ","));
                            FontStyle fstyle = POConvert.ToFontStyle(_italic, _bold, _under);

                            // An installed font whose family lacks the needed style is replaced by
                            // Arial, with a message quoting the object's text, and loading
                            // continues.
                            if (ReportUtilities.FontIsInstalled(_fName))
                            {
                                using (System.Drawing.FontFamily font = new System.Drawing.FontFamily(_fName))
                                {
                                    if (font.IsStyleAvailable(fstyle))
                                    {
                                        _font = new Font(_fName, _fSize, fstyle);
                                    }
                                    else
                                    {
                                        // font does not support one or more font styles
                                        string tmp2 = string.Empty;
                                        string tmp3 = string.Empty;
                                        tmp2 = strLine;
                                        tmp3 = MBString.Str_Nxt_Stx(ref tmp2, "\t");
                                        MBMessageBox.mbMsgBox("The " + _fName + " font on this report doesn't support " + fstyle.ToString()
                                                                + " font style. The font has been changed to Arial for the following: " +
                                                                GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + tmp3);
                                        _font = new Font("Arial", _fSize, fstyle);
                                    }
                                }
                            }
                            else
                            {
                                // A font that isn't installed either becomes Arial or stops the
                                // load. In the second case invalidFontName gets the font name, a
                                // tab and the object's text field, false is returned, and
                                // OpenReport hands both back to its caller.
                                if (fixInvalidFont)
                                {
                                    _font = new Font("Arial", _fSize, fstyle);
                                }
                                else
                                {
                                    string tmp2 = string.Empty;
                                    string tmp3 = string.Empty;
                                    tmp2 = strLine;
                                    tmp3 = MBString.Str_Nxt_Stx(ref tmp2, "\t");
                                    invalidFontName = _fName + "\t" + tmp3;
                                    return false;
                                }
                            }
                            
                            // The colors follow the five font fields as Color.ToString text.
                            // Example: the remaining "Color [Black],Color [White]," is cut at the
                            // first "]" and the bracket put back, giving "Color [Black]"; the rest
                            // minus its leading comma, "Color [White],", is used for the back
                            // color.
                            string strc = MBString.Str_Nxt_Stx(ref strFont, "]") + "]";
                            _clrFore = POConvert.ToColor(strc);
                            strc = strFont.Substring(1);
                            _clrBack = POConvert.ToColor(strc);
                        }


                        _text = MBString.Str_Nxt_Stx(ref strLine, "\t");
                        // The sequence <-' encodes a line break in the text field and is turned
                        // back into CR LF here, mirroring CreateRowDataString.
                        _text = _text.Replace(@"<-'", "\r\n");

                        strData = MBString.Str_Nxt_Stx(ref strLine, "\t");
                        // The attributes field holds length, format, print-zero, no-print,
                        // no-total, dash style and line width, separated by commas; what follows
                        // the seventh comma is the picture path. An empty attributes field adds no
                        // object and makes the result false, but the remaining rows are still
                        // read.
                        if (strData.Length > 0)
                        {
                            _len = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strData, ","));
                            _chrg = MBString.Str_Nxt_Stx(ref strData, ",");
                            _print =  POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref strData, ","));
                            _nprint = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref strData, ","));
                            _nototal = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref strData, ","));
                            lineStyle = POConvert.ToDashStyle(MBString.Str_Nxt_Stx(ref strData, ","));
                            lineWidth = int.Parse(MBString.Str_Nxt_Stx(ref strData, ","));
                            strChecker = strData;
                            rows[rowNum].PageObjects.Add(new PageObject(eType, rowNum, _top, _left, _hgt, _wid, _font, align, _clrFore, _clrBack,  _text,  _len,  _chrg,  _print,  _nprint,  _nototal,  strChecker,  lineStyle,  lineWidth,  _ext));
                        }
                        else
                        {
                            success = false;
                        }
                    }
                }
                return success;
            }
            catch (Exception e)
            {
                Log.Exception(e, "", "");
                // Any parsing error ends the load, and its message is left in
                // GlobalConstants.DlgRtn for the caller.
                GlobalConstants.DlgRtn = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Parses the older row layout. Row numbers in the file start at 1 and become 0-based
        /// indexes, so file row 1 loads into rows[0]. Heights go through POConvert.ToRowHeight, an
        /// element count field is skipped, and positions are converted to pixels. There is no catch
        /// here, so a parse error reaches the caller.
        /// </summary>
        private bool LoadV13Report(GenReader rdr, ref ReportRow[] rows, ref string invalidFontName, bool fixInvalidFont)
        {
            int rowNum = 0;
            string strLine;
            string strData;
            string strFont;
            string strChecker;

            PageObject.eElementType eType = PageObject.eElementType.Text;
            int _top = 0, _left = 0, _wid = 0, _hgt = 0;
            PageObject.eAlignment align = PageObject.eAlignment.Left;

            string _fName = string.Empty;
            float _fSize = 0;
            bool _italic, _bold, _under;
            Font _font = new Font("Arial", 9);
            Color _clrFore = Color.Black;
            Color _clrBack = Color.White;

            string _text = string.Empty;
            int _len = 0;
            string _chrg = string.Empty;
            bool _print = false;
            bool _nprint = false;
            bool _nototal = false;
            int _ext = 0;
            DashStyle lineStyle = DashStyle.Solid;
            int lineWidth = 0;
            FontStyle fstyle = FontStyle.Regular;
            bool success = true;
            // Read the rest of the rows from the file
            while ((strLine = rdr.ReadLine()) != null)
            {
                // Row number
                rowNum = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strLine, "\t")) - 1;
                rows[rowNum].RowType = POConvert.ToRowType(MBString.Str_Nxt_Stx(ref strLine, "\t"));
                rows[rowNum].Height = POConvert.ToRowHeight(int.Parse(MBString.Str_Nxt_Stx(ref strLine, "\t")));
                // Element count
                MBString.Str_Nxt_Stx(ref strLine, "\t");
                bool goodToAdd = false;
                while (strLine.Length > 0)
                {
                    goodToAdd = true;
                    strData = MBString.Str_Nxt_Stx(ref strLine, "\t");
                    eType = POConvert.ToObjectType(MBString.Str_Nxt_Stx(ref strData, ","));
                    _top = POConvert.ToPixelsY(MBString.Str_Nxt_Stx(ref strData, ","));
                    _left = POConvert.ToPixelsX(MBString.Str_Nxt_Stx(ref strData, ","));
                    _wid = POConvert.ToPixelsX(MBString.Str_Nxt_Stx(ref strData, ","));
                    _hgt = POConvert.ToPixelsY(MBString.Str_Nxt_Stx(ref strData, ","));
                    align = POConvert.ToAlignment(MBString.Str_Nxt_Stx(ref strData, ","));
                    // Adjust width and top to be like we're saving it now.
                    if (eType == PageObject.eElementType.Picture ||
                        eType == PageObject.eElementType.Box ||
                        eType == PageObject.eElementType.Line)
                    {
                        // The older layout stores the right and bottom edges of pictures, boxes
                        // and lines, and subtracting left and top turns them into width and
                        // height. Example: left 100 with a stored 300 gives a width of 200.
                        _wid -= _left;
                        _hgt -= _top;
                    }

                    strFont = MBString.Str_Nxt_Stx(ref strLine, "\t");
                    if (strFont.Length > 0)
                    {
                        _fName = MBString.Str_Nxt_Stx(ref strFont, ",");
                        // For lines and boxes the same font slots carry other data: the second
                        // field is the line width instead of the size, and the fourth is the dash
                        // style instead of bold.
                        if (eType == PageObject.eElementType.Line || eType == PageObject.eElementType.Box)
                        {
                            lineWidth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strFont, ","));
                            _fSize = 0;
                        }
                        else
                        {
                            _fSize = (float)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strFont, ","));
                            lineWidth = 0;
                        }
                        _italic = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref strFont, ","));
                        if (eType == PageObject.eElementType.Line || eType == PageObject.eElementType.Box)
                        {
                            lineStyle = POConvert.ToDashStyle(MBString.Str_Nxt_Stx(ref strFont, ","));
                            _bold = false;
                        }
                        else
                        {
                            _bold = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref strFont, ","));
                            lineStyle = DashStyle.Solid;
                        }
                        _under = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref strFont, ","));
                        _clrFore = POConvert.ToColor(MBString.Str_Nxt_Stx(ref strFont, ","));
                        _clrBack = POConvert.ToColor(MBString.Str_Nxt_Stx(ref strFont, ","));
                        // A Font is built only for text objects. Other types reuse whatever _font
                        // holds from an earlier text object, or the Arial 9 default.
                        if (eType == PageObject.eElementType.Text)
                        {
                            fstyle = POConvert.ToFontStyle(_italic, _bold, _under);

                            if (ReportUtilities.FontIsInstalled(_fName))
                            {
                                using (System.Drawing.FontFamily font = new System.Drawing.FontFamily(_fName))
                                {
                                    if (font.IsStyleAvailable(fstyle))
                                    {
                                        _font = new Font(_fName, _fSize, fstyle);
                                    }
                                    else
                                    {
                                        // font does not support one or more font styles
                                        string tmp2 = string.Empty;
                                        string tmp3 = string.Empty;
                                        tmp2 = strLine;
                                        tmp3 = MBString.Str_Nxt_Stx(ref tmp2, "\t");
                                        MBMessageBox.mbMsgBox("The " + _fName + " font on this report doesn't support " + fstyle.ToString()
                                                                + " font style. The font has been changed to Arial for the following: " +
                                                                GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + tmp3);
                                        _font = new Font("Arial", _fSize, fstyle);
                                    }
                                }
                            }
                            else
                            {
                                if (fixInvalidFont)
                                {
                                    _font = new Font("Arial", _fSize, fstyle);
                                }
                                else
                                {
                                    string tmp2 = string.Empty;
                                    string tmp3 = string.Empty;
                                    tmp2 = strLine;
                                    tmp3 = MBString.Str_Nxt_Stx(ref tmp2, "\t");
                                    invalidFontName = _fName + "\t" + tmp3;
                                    return false;
                                }
                            }
                        }
                    }

                    // Handle the text attribute
                    if (eType == PageObject.eElementType.Picture)
                    {
                        // For pictures the third field is the image path, kept in strData and
                        // passed as the object's path with empty text. For other types it is the
                        // text and the path is empty, and no <-' decoding is done in this layout.
                        strData = MBString.Str_Nxt_Stx(ref strLine, "\t");
                        _text = string.Empty;
                    }
                    else
                    {
                        // Text.  Don't adjust the text for line feeds if an image.
                        _text = MBString.Str_Nxt_Stx(ref strLine, "\t");
                        strData = string.Empty;
                    }

                    // Handle the attributes
                    strChecker = MBString.Str_Nxt_Stx(ref strLine, "\t");
                    // Here the attributes are length, format, print-zero, no-print and no-total;
                    // dash style and line width came from the font field instead.
                    _len = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strChecker, ","));
                    _chrg = MBString.Str_Nxt_Stx(ref strChecker, ",");
                    _print = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref strChecker, ","));
                    _nprint = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref strChecker, ","));
                    _nototal = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref strChecker, ","));
                    if (goodToAdd)
                    {
                        rows[rowNum].PageObjects.Add(new PageObject(eType, rowNum, _top, _left, _hgt, _wid, _font, align, _clrFore, _clrBack, _text, _len, _chrg, _print, _nprint, _nototal, strData, lineStyle, lineWidth, _ext));
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Joins the twelve fixed header lines, the custom note, and the page and rows lines into
        /// one string, with CHR165 after each part. The V13 layout has the calc field line before
        /// the page and rows lines and V14 after them; either way that line is parsed into
        /// calcFields, not added to the header. The reader is left at the first row line.
        /// </summary>
        private string GetReportFileHeader(GenReader rdr, ref List<CalcField> calcFields, string version)
        {
            string header = string.Empty;
            // Next 11 lines up to the calc fields are the same as the old one
            header += rdr.ReadLine() + GlobalValues.CHR165;  // report title
            header += rdr.ReadLine() + GlobalValues.CHR165;  // version
            header += rdr.ReadLine() + GlobalValues.CHR165;  // model
            header += rdr.ReadLine() + GlobalValues.CHR165;  // application
            header += rdr.ReadLine() + GlobalValues.CHR165;  // report number
            header += rdr.ReadLine() + GlobalValues.CHR165;  // Format (Screen, Report, etc)
            header += rdr.ReadLine() + GlobalValues.CHR165;  // pages
            header += rdr.ReadLine() + GlobalValues.CHR165;  // programmed
            header += rdr.ReadLine() + GlobalValues.CHR165;  // Source 
            header += rdr.ReadLine() + GlobalValues.CHR165;  // keys
            header += rdr.ReadLine() + GlobalValues.CHR165;  // Job cost sort
            header += rdr.ReadLine() + GlobalValues.CHR165;  // Job cost sort percentage
            header += GetCustomReportNote(rdr) + GlobalValues.CHR165;
            if (version == "V13")
            {
                calcFields = CreateCalcFieldList(rdr.ReadLine());
                header += rdr.ReadLine() + GlobalValues.CHR165; // page
                header += rdr.ReadLine() + GlobalValues.CHR165; // rows
            }
            else
            {
                header += rdr.ReadLine() + GlobalValues.CHR165; // page
                header += rdr.ReadLine() + GlobalValues.CHR165; // rows
                calcFields = CreateCalcFieldList(rdr.ReadLine());
            }
            return header;
        }

        /// <summary>
        /// Parses tab-separated code, description and expression triples. A first field containing
        /// CHR165 gives the code before it and the name after; otherwise both are the whole field.
        /// Expressions are normalized: spaces inside braces are dropped, line breaks become "|",
        /// DATE$ becomes Date$, and if(, then( and else( are upper-cased when followed directly by
        /// "(".
        /// </summary>
        private List<CalcField> CreateCalcFieldList(string calcs)
        {
            List<CalcField> calcFields = new List<CalcField>();
            while (calcs.Length > 0)
            {
                string s = MBString.Str_Nxt_Stx(ref calcs, "\t");
                string code;
                string name;
                if (s.IndexOf(GlobalValues.CHR165) == -1)
                {
                    code = s;
                    name = s;
                }
                else
                {
                    code = MBString.Str_Nxt_Stx(ref s, GlobalValues.CHR165);
                    name = s;
                }
                string descr = MBString.Str_Nxt_Stx(ref calcs, "\t");
                string expr = MBString.Str_Nxt_Stx(ref calcs, "\t");
                // The "{ " replacement runs twice because each pass removes only one space per
                // brace. Example: "{  Qty }" becomes "{ Qty }", then "{Qty }", and the next line
                // turns it into "{Qty}".
                expr = expr.Replace("{ ", "{");
                expr = expr.Replace("{ ", "{");
                expr = expr.Replace(" }", "}");
                expr = expr.Replace(GlobalValues.CrtLnf, "|");
                expr = expr.Replace("DATE$", "Date$");

                expr = expr.Replace("if(", "IF(");
                expr = expr.Replace("If(", "IF(");

                expr = expr.Replace("then(", "THEN(");
                expr = expr.Replace("Then(", "THEN(");

                expr = expr.Replace("else(", "ELSE(");
                expr = expr.Replace("Else(", "ELSE(");

                calcFields.Add(new CalcField(name, code, descr, expr));
            }
            return calcFields;
        }
        #endregion
        #region Save Report
        /// <summary>
        /// Writes the header and calc field strings as given, then rows 0 through lastRow: row
        /// number, type, height and the object fields from CreateRowDataString. Row numbers are
        /// written 0-based, and LoadVersion2Report uses them directly as indexes. The parent folder
        /// is created if missing, and the file is replaced.
        /// </summary>
        internal static void SaveReportFile(string fileName, string header, string calcFields, ReportRow[] _rows, int lastRow)
        {
            Directory.CreateDirectory(Directory.GetParent(fileName).FullName);
            StreamWriter sw = new StreamWriter(fileName, false, Encoding.Default);
            sw.WriteLine(header);
            sw.WriteLine(calcFields);

            for (int rowNum = 0; rowNum <= lastRow; rowNum++)
            {
                string str = CreateRowDataString(_rows[rowNum].PageObjects, false);
                sw.WriteLine(rowNum.ToString() + "\t" + _rows[rowNum].RowType.ToString() + "\t" + _rows[rowNum].Height.ToString() + "\t" + str);
            }

            sw.Close();
            sw.Dispose();
        }

        /// <summary>
        /// Serializes page objects into the four tab fields per object that LoadVersion2Report
        /// reads back; isFormatOnly leaves text objects out. A font is written only when it differs
        /// from the previous object's, otherwise the field is empty. GetFontData returns empty for
        /// a null font, which matches the starting value and is written as empty too. CR LF pairs
        /// in the text are replaced by &lt;-' on the object itself.
        /// </summary>
        private static string CreateRowDataString(List<PageObject> list, bool isFormatOnly)
        {
            StringBuilder sb = new StringBuilder();
            string tmpFont = string.Empty;
            string font = string.Empty;
            foreach (PageObject dto in list)
            {
                if (!isFormatOnly || dto.Type != PageObject.eElementType.Text)
                {
                    sb.Append(dto.Type.ToString() + ",");
                    sb.Append(dto.Top.ToString() + ",");
                    sb.Append(dto.Left.ToString() + ",");
                    sb.Append(dto.Width.ToString() + ",");
                    sb.Append(dto.Height.ToString() + ",");
                    sb.Append(dto.Alignment.ToString() + "\t");
                    font = GetFontData(dto);
                    if (font != tmpFont)
                    {
                        tmpFont = font;
                        sb.Append(font + "\t");
                    }
                    else
                    {
                        sb.Append("\t");
                    }
                    dto.Text = dto.Text.Replace("\r\n", @"<-'");
                    sb.Append(dto.Text + "\t");
                    sb.Append(dto.CharLength.ToString() + ",");
                    sb.Append(dto.Format + ",");
                    sb.Append(dto.PrintZero.ToString() + ",");
                    sb.Append(dto.NoPrint.ToString() + ",");
                    sb.Append(dto.Nototal.ToString() + ",");
                    sb.Append(dto.DashStyle.ToString() + ",");
                    sb.Append(dto.LineWidth.ToString() + ",");
                    // The path ends the attributes. The loader takes everything after the seventh
                    // comma as the path, so a path containing commas reads back whole.
                    sb.Append(dto.Path + "\t");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gives name, size, italic, bold, underline, fore color and back color, each followed by a
        /// comma. Example: "Arial,9,False,True,False,Color [Black],Color [White],".
        /// </summary>
        private static string GetFontData(PageObject po)
        {
            if (po.Font == null)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            sb.Append(po.Font.Name + ",");
            sb.Append(po.Font.Size.ToString() + ",");
            sb.Append(po.Font.Italic.ToString() + ",");
            sb.Append(po.Font.Bold.ToString() + ",");
            sb.Append(po.Font.Underline.ToString() + ",");
            sb.Append(po.ForeColor.ToString() + ",");
            sb.Append(po.BackColor.ToString() + ",");
            return sb.ToString();
        }

        /// <summary>
        /// Saves only the layout of a report, without text objects, as a style template chosen
        /// through the save dialog, starting in the user's private custom reports folder. The
        /// "[VERSION 2]" marker lets ImportReportFormat use the Version 2 loader. A cancelled
        /// dialog writes nothing.
        /// </summary>
        internal static void SaveReportFormat(ReportRow[] _rows, int lastRow)
        {
            string fileName = Fil_Fle_Nme_SaveFileDialog("*.Rpf", "Report Template(*.Rpt_template)|*.Rpt_template",
                                                        PathHelper.UserCustomReportsFolderSQL(GlobalConstants.CurUsr), "Save Style Template", "");

            if (fileName.Length == 0)
            {
                return;
            }
            StreamWriter sw = new StreamWriter(fileName, false, Encoding.Default);
            sw.WriteLine("[VERSION 2]");
            for (int rowNum = 0; rowNum <= lastRow; rowNum++)
            {
                string str = CreateRowDataString(_rows[rowNum].PageObjects, true);
                sw.WriteLine(rowNum.ToString() + "\t" + _rows[rowNum].RowType.ToString() + "\t" + _rows[rowNum].Height.ToString() + "\t" + str);
            }
            sw.Close();
            sw.Dispose();
        }
        #endregion
        #region Import Report Format
        /// <summary>
        /// Reads a saved layout into rows with font replacement off, so a font that isn't installed
        /// stops the reading at that object. A file without the "[VERSION 2]" marker goes to the
        /// older loader right after its first line.
        /// </summary>
        internal bool ImportReportFormat(ref ReportRow[] rows, string fileName)
        {
            bool success = true;
            GenReader rdr = new GenReader(fileName);
            string firstLine = rdr.ReadLine();
            string invalidFontName = string.Empty;

            if (firstLine.ToUpper() == "[VERSION 2]")
            {
                success = LoadVersion2Report(rdr, ref rows, ref invalidFontName, false);
            }
            else
            {
                LoadV13Report(rdr, ref rows, ref invalidFontName, false);
            }

            rdr.Dispose();
            return success;
        }
        #endregion
        #endregion

        #region Icons

        /// <summary>
        /// Gives "HTTP" for http and https targets, the extension with its dot for a valid path, or
        /// an empty string otherwise. Example: "C:\docs\plan.PDF" gives ".PDF".
        /// </summary>
        public static string GetIconKeyForFileType(string target)
        {
            String iconKey = string.Empty;

            if (target.StartsWith("http:") || target.StartsWith("https:"))
            {
                iconKey = "HTTP";
            }
            else
            {
                if (IsValidPathAndFileName(target))
                {
                    iconKey = Path.GetExtension(target);
                }
            }
            return iconKey;
        }

        /// <summary>
        /// Looks up the shell icon for a key from GetIconKeyForFileType. The extension's default
        /// value under HKEY_CLASSES_ROOT names a file type, and that type's DefaultIcon value names
        /// a file and an icon index; the small version of that icon is extracted. Returns null when
        /// any step finds nothing, and logs exceptions.
        /// </summary>
        public static Icon GetIconForFileType(string iconKey)
        {
            string fileType = null;
            string extractedIconPath = string.Empty;
            Icon icon = null;

            try
            {
                if (iconKey.ToUpper() == "HTTP")
                {
                    fileType = "HTTP";
                }
                else
                {
                    RegistryKey fileExtension = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(iconKey);
                    if (fileExtension != null)
                    {
                        // Registry key names are case-insensitive, so ".PDF" and ".pdf" find the
                        // same entry.
                        fileType = fileExtension.GetValue(null).ToString();
                        fileExtension.Close();
                    }
                }

                RegistryKey fileType1 = null;
                if (fileType != null)
                {
                    // For AcroExch.Document the numbered keys from .20 down to .1 are tried, and
                    // the first with a DefaultIcon subkey is used. If none has one, the last name
                    // tried, ending in .1, is looked up below.
                    if (fileType == "AcroExch.Document")
                    {
                        string acroId = string.Empty;
                        RegistryKey acroRegKey = null;
                        RegistryKey iconRegKey = null;
                        for (int j = 20; j > 0; j--)
                        {
                            acroId = fileType + "." + j;
                            acroRegKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(acroId);
                            if (acroRegKey != null)
                            {
                                iconRegKey = acroRegKey.OpenSubKey("DefaultIcon");
                                if (iconRegKey != null)
                                {
                                    break;
                                }
                            }
                        }
                        fileType = acroId;
                    }
                    fileType1 = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(fileType);
                }

                RegistryKey iconKeyRegKey = null;
                if (fileType1 != null)
                {
                    iconKeyRegKey = fileType1.OpenSubKey("DefaultIcon");
                    fileType1.Close();
                }
                if (iconKeyRegKey != null)
                {
                    extractedIconPath = iconKeyRegKey.GetValue(null).ToString();
                    iconKeyRegKey.Close();
                }

                if (!string.IsNullOrEmpty(extractedIconPath))
                {
                    string iconCount = extractedIconPath;
                    // The DefaultIcon value has the form path,index; the path is kept here and the
                    // rest stays in iconCount. Example: "C:\Windows\System32\shell32.dll,3" gives
                    // index 3, while a value without an index leaves 0 after the failed TryParse.
                    extractedIconPath = MBString.Str_Nxt_Str(1, ref iconCount, ",");
                    if (IsValidPathAndFileName(extractedIconPath))
                    {
                        int extractedIconIndex = 0;
                        int.TryParse(iconCount, out extractedIconIndex);

                        // A bare file name is tried again in the system directory.
                        if (!File.Exists(extractedIconPath))
                        {
                            extractedIconPath = Combine(Environment.SystemDirectory, extractedIconPath);
                        }
                        if (File.Exists(extractedIconPath))
                        {
                            IntPtr hLarge;
                            IntPtr hSmall;
                            // Only one icon is requested. The large handle is ignored, and the
                            // small one is wrapped by Icon.FromHandle.
                            ExtractIcon(extractedIconPath, extractedIconIndex, out hLarge, out hSmall, 1);
                            icon = Icon.FromHandle(hSmall);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                Log.Exception(e, "", "");
            }

            return icon;
        }
        #endregion

        #region Printer Set Data
        /// <summary>
        /// Rebuilds printerSet from the user's printer data file, ten lines per printer in the
        /// order SavePrinterSet writes them. Those lines are the name, default size, tray and
        /// resolution, tab lists of paper sizes, trays and resolutions, the duplex flag, then
        /// source kinds and paper kinds as key/value lists. Any read or parse error empties
        /// printerSet and deletes the file; a missing file ends up there too, because opening it
        /// throws.
        /// </summary>
        internal static void PopulatePrinterSet(PrinterSet printerSet)
        {
            try
            {
                using (StreamReader sr = new StreamReader(PathHelper.PrinterDataFile(GlobalConstants.CurUsr), Encoding.Default))
                {
                    PrinterProps props = null;
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        props = new PrinterProps(line);
                        // A file that ends partway through a record hands null to the parsers
                        // below, which throws, and the file is treated as damaged.
                        props.defaultSize = sr.ReadLine();
                        props.defaultTray = sr.ReadLine();
                        props.defaultResolution = sr.ReadLine();

                        props.PaperSizes = GetProps(sr.ReadLine());
                        props.Trays = GetProps(sr.ReadLine());
                        props.Resolutions = GetProps(sr.ReadLine());
                        props.CanDuplex = GetPropValue(sr.ReadLine());
                        props.SourceKinds = CreateDictionary(sr.ReadLine());
                        props.PaperKinds = CreateDictionary(sr.ReadLine());

                        printerSet.AddProperties(props);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Exception(e, "", "");
                printerSet.Clear();
                Fil_Kil_Fle(PathHelper.PrinterDataFile(GlobalConstants.CurUsr));
            }
        }

        /// <summary>
        /// Splits entries on CHR165, then splits each entry at its first tab into key and value.
        /// Empty entries, such as the one after the trailing separator, are dropped. Example:
        /// "A4\t9" + CHR165 + "Letter\t1" + CHR165 gives A4 mapped to 9 and Letter mapped to 1. A
        /// repeated key or an entry without a tab throws.
        /// </summary>
        private static Dictionary<string, string> CreateDictionary(string data)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string[] propPairs = data.Split(new char[] { char.Parse(GlobalValues.CHR165) }, StringSplitOptions.RemoveEmptyEntries);
            string key = string.Empty;
            string propVal = string.Empty;
            for (int i = 0; i < propPairs.Length; i++)
            {
                key = propPairs[i].Substring(0, propPairs[i].IndexOf("\t"));
                propVal = propPairs[i].Substring(propPairs[i].IndexOf("\t") + 1);
                dic.Add(key, propVal);
            }
            return dic;
        }

        /// <summary>
        /// Splits on tabs and drops empty items, so the trailing tab GetPropertyString writes adds
        /// nothing.
        /// </summary>
        private static List<string> GetProps(string data)
        {
            string[] vals = data.Split(char.Parse("\t"));
            List<string> list = new List<string>();
            foreach (string item in vals)
            {
                if (item.Length > 0)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Matches "true" in any case, since bool.ToString writes "True"; any other text is false.
        /// </summary>
        private static bool GetPropValue(string data)
        {
            if (data.ToLower() == "true")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the printer data file only when PathHelper.ProductShareName is set. The entries
        /// come from PrinterSet.GetInst(), each as the ten lines PopulatePrinterSet reads back. A
        /// write error is logged and the file is removed, leaving no partial file.
        /// </summary>
        internal static void SavePrinterSet(PrinterSet printerSet)
        {
            if (!string.IsNullOrEmpty(PathHelper.ProductShareName))
            {
                try
                {
                    using (StreamWriter sw = new StreamWriter(PathHelper.PrinterDataFile(GlobalConstants.CurUsr), false, Encoding.Default))
                    {
                        List<PrinterProps> allProps = PrinterSet.GetInst().GetAllPropertySets();
                        foreach (PrinterProps props in allProps)
                        {
                            sw.WriteLine(props.Name);
                            sw.WriteLine(props.defaultSize);
                            sw.WriteLine(props.defaultTray);
                            sw.WriteLine(props.defaultResolution);
                            sw.WriteLine(GetPropertyString(props.PaperSizes));
                            sw.WriteLine(GetPropertyString(props.Trays));
                            sw.WriteLine(GetPropertyString(props.Resolutions));
                            sw.WriteLine(props.CanDuplex.ToString());
                            sw.WriteLine(GetPropertyString(props.SourceKinds));
                            sw.WriteLine(GetPropertyString(props.PaperKinds));
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Exception(e, "", "");
                    Fil_Kil_Fle(PathHelper.PrinterDataFile(GlobalConstants.CurUsr));
                }
            }
        }

        /// <summary>
        /// Writes each pair as key, tab, value and CHR165, the layout CreateDictionary parses.
        /// </summary>
        private static string GetPropertyString(Dictionary<string, string> dictionary)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in dictionary)
            {
                sb.Append(pair.Key + "\t" + pair.Value + GlobalValues.CHR165);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes each item followed by a tab, the layout GetProps splits.
        /// </summary>
        private static string GetPropertyString(List<string> list)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string item in list)
            {
                sb.Append(item + "\t");
            }
            return sb.ToString();
        }
        #endregion

        #region More Utilities
        /// <summary>
        /// Returns what the modal FormDesignSelector leaves in SelectedFile after it closes.
        /// </summary>
        internal static string GetFormDesignFileName()
        {
            string fileName = string.Empty;
            using (FormDesignSelector fds = new FormDesignSelector())
            {
                fds.ShowDialog();
                fileName = fds.SelectedFile;
            }
            return fileName;
        }

        /// <summary>
        /// Get the file name associated with the provided form description.
        /// </summary>
        /// <param name="formText"></param>
        /// <returns></returns>
        internal static string GetFormDesignFile(string formText)
        {
            // Only the file name of the first match is returned; if several folders hold matches,
            // the order PathHelper returns decides which.
            string[] files = PathHelper.GetReportFormsAsArray(GlobalConstants.CurUsr, formText);
            
            if (files.Length > 0)
            {
                return files[0].Substring(files[0].LastIndexOf(@"\") + 1);
            }
            return string.Empty;
        }

        /// <summary>
        /// Deletes a folder tree bottom-up: subfolders first, then files, then the folder itself,
        /// which is empty by then. Attributes are reset to Normal so read-only files can be
        /// deleted. A missing folder does nothing; other errors reach the caller.
        /// </summary>
        public static void DeleteRecursiveFolder(string folderPath)
        {
            if (Directory.Exists(folderPath))
            {
                //Delete all child Directories
                foreach (string directory in Directory.GetDirectories(folderPath))
                {
                    DeleteRecursiveFolder(directory);
                }

                //Delete all Files
                foreach (string file in Directory.GetFiles(folderPath))
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }

                //Delete target Directory
                Directory.Delete(folderPath);
            }
        }

        /// <summary>
        /// True when Path.GetPathRoot finds a root, so "C:\x", "C:x", "\x" and "\\server\share\x"
        /// count and "reports\x.frm" doesn't. Paths that Path rejects are logged and give false.
        /// </summary>
        internal static bool IsFullPath(string reportForm)
        {
            try
            {
                string root = Path.GetPathRoot(reportForm);
                if (string.IsNullOrEmpty(root))
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Log.Exception(e, "", "");                
            }
            return false;
        }

        /// <summary>
        /// Reads every line using StreamReader's default UTF-8 detection, not Encoding.Default; a
        /// missing file throws to the caller.
        /// </summary>
        internal static List<string> GetTabMenuData(string path)
        {
            List<string> lines = new List<string>();
            string line=null;
            using (StreamReader sr = new StreamReader(path))
            {
                while ((line = sr.ReadLine()) != null)
                {
                    lines.Add(line);
                }
            }
            return lines;
        }

        /// <summary>
        /// Takes the full file path and returns the "Document Title" or "Report Title".
        /// </summary>
        internal static string GetReportTitle(string path)
        {
            using (StreamReader fileInput = new StreamReader(path, Encoding.Default))
            {
                string rpt = fileInput.ReadLine();

                // The first line might have a version # as opposed to the report title so let's
                // strip that out and get the next line.
                if (rpt.ToUpper() == "[VERSION 1]" || rpt.ToUpper() == "[VERSION 2]")
                {
                    // Either version marker, in any letter case, means the title is on the second
                    // line.
                    return fileInput.ReadLine();
                }
                else
                {
                    // Just use the first line.
                    return rpt;
                }
            }
        }
        #endregion
        #region I/O Utilities
        /// <summary>
        /// The extension must include its dot: ("data", "plan", ".txt") reads data\plan.txt.
        /// </summary>
        internal static List<string> ReadData(string folder, string file, string extension)
        {
            return FileIO.ReadData(System.IO.Path.Combine(folder, file + extension));
        }


        /// <summary>
        /// Reads all lines with the system default code page. A null or empty name quietly gives an
        /// empty list. A read error is logged and shown and also gives an empty list, so an empty
        /// file and a failed read look the same.
        /// </summary>
        internal static List<string> ReadData(string fileName)
        {
            List<string> lines = new List<string>();
            if (!string.IsNullOrEmpty(fileName))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(fileName, Encoding.Default))
                    {
                        string line = string.Empty;
                        while ((line = sr.ReadLine()) != null)
                        {
                            lines.Add(line);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Exception(e, "", "");
                    MBMessageBox.mbMsgBox("Unable to read file '" + fileName + "' due to the following system error:\n\n" + e.Message);
                    lines.Clear();
                }
            }
            return lines;
        }

        /// <summary>
        /// Saves takeoff lines as fileName plus ".template" in the company takeoff templates
        /// folder, creating the folder if needed. The file stays read-only between saves: the flag
        /// is cleared before writing so the file can be replaced, and set again afterwards.
        /// Attribute failures are only logged, and a write failure is reported by WriteData.
        /// </summary>
        internal static void SaveTakeoffTemplate(string fileName, List<string> takeoffData)
        {
            if (!System.IO.Directory.Exists(PathHelper.CompanyTakeoffTemplatesFolder))
            {
                System.IO.Directory.CreateDirectory(PathHelper.CompanyTakeoffTemplatesFolder);
            }
            string fullpath = System.IO.Path.Combine(PathHelper.CompanyTakeoffTemplatesFolder, fileName + ".template");
            try
            {
                // Have to clear the read only attrib before saving again.
                if (System.IO.File.Exists(fullpath))
                {
                    System.IO.File.SetAttributes(fullpath, System.IO.FileAttributes.Normal);
                }
            }
            catch (System.Exception ex)
            {
                Log.Exception(ex, "", "");
            }

            WriteData(fullpath, takeoffData, false);
            try
            {
                if (System.IO.File.Exists(fullpath))
                {
                    System.IO.File.SetAttributes(fullpath, System.IO.FileAttributes.ReadOnly);
                }
            }
            catch (System.Exception ex)
            {
                Log.Exception(ex, "", "");
            }
            return;
        }
        /// <summary>
        /// The single-line forms wrap data in a one-item list and use the list overload.
        /// </summary>
        internal static void WriteData(string fileName, string data)
        {
            List<string> lines = new List<string>();
            lines.Add(data);
            WriteData(fileName, lines, false);
        }
        internal static void WriteData(string fileName, string data, bool killErrMsg)
        {
            List<string> lines = new List<string>();
            lines.Add(data);
            WriteData(fileName, lines, killErrMsg);
        }
        internal static void WriteData(string fileName, List<string> data)
        {
            WriteData(fileName, data, false);
        }
        /// <summary>
        /// Replaces the file with the given lines using the system default code page. A null or
        /// empty name does nothing. Errors are logged and, unless killErrMsg is true, shown with
        /// the exception type and message; nothing is thrown.
        /// </summary>
        internal static void WriteData(string fileName, List<string> data, bool killErrMsg)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            try
            {
                using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.Default))
                {
                    for (int i = 0; i < data.Count; i++)
                    {
                        sw.WriteLine(data[i]);
                    }
                }
            }
            catch (System.Exception e)
            {
                Log.Exception(e, "", "");
                if (!killErrMsg)
                {
                    string msg = "Unable to save file '" + fileName + "' due to the following system error:\n\n";
                    msg += e.GetType().Name + "\n\n" + e.Message;
                    MBMessageBox.mbMsgBox(msg);
                }
            }
        }
        /// <summary>
        /// Returns 0 for a missing file as well as for an empty one.
        /// </summary>
        internal static long GetFileLength(string fileName)
        {
            if (Exist(fileName))
            {
                FileInfo fi = new FileInfo(fileName);
                return fi.Length;
            }
            return 0;
        }
        /// <summary>
        /// Returns the first line; null for an empty file; an empty string when the name is empty
        /// or the read fails, in which case the failure is logged and shown.
        /// </summary>
        internal static string ReadFirstLineOfData(string fileName)
        {
            string line = string.Empty;
            if (!string.IsNullOrEmpty(fileName))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(fileName, Encoding.Default))
                    {
                        line = sr.ReadLine();
                    }
                }
                catch (System.Exception e)
                {
                    Log.Exception(e, "", "");
                    string msg = "Unable to read file '" + fileName + "' due to the following system error:\n\n";
                    msg += e.GetType().Name + "\n\n" + e.Message;
                    MBMessageBox.mbMsgBox(msg);
                }
            }
            return line;
        }

        #endregion

        #region To avoid using Microsoft.VisualBasic

        internal static string GetDirectoryName(string path)
        {
            return System.IO.Path.GetDirectoryName(path);
        }

        internal static bool IsPathRooted(string path)
        {
            return System.IO.Path.IsPathRooted(path);
        }

        internal static string Combine(string path, string path2)
        {
            return System.IO.Path.Combine(path, path2);
        }
        /// <summary>
        /// File.Delete raises no error for a missing file; other errors are logged and not passed
        /// on.
        /// </summary>
        internal static void Delete(string path)
        {
            try
            {
                System.IO.File.Delete(path);
            }
            catch (System.Exception e)
            {
                Log.Exception(e, "", "");
                
            }
        }

        internal static string GetExtension(string path)
        {
            return System.IO.Path.GetExtension(path);
        }

        /// <summary>
        /// Directory.Delete without recursion fails on a folder that isn't empty; that failure is
        /// only logged.
        /// </summary>
        internal static void DirectoryDelete(string path)
        {
            try
            {
                System.IO.Directory.Delete(path);
            }
            catch (System.Exception e)
            {
                Log.Exception(e, "", "");

            }
        }

        internal static string GetFileNameWithoutExtension(string selectedRpfFullPath)
        {
            return System.IO.Path.GetFileNameWithoutExtension(selectedRpfFullPath);
        }

        /// <summary>
        /// Without the overwrite flag, File.Copy throws when the target already exists.
        /// </summary>
        internal static void Copy(string sourcePath, string targetPath)
        {
            System.IO.File.Copy(sourcePath, targetPath);
        }
        internal static void Copy(string sourcePath, string targetPath, bool isOverwrite)
        {
            System.IO.File.Copy(sourcePath, targetPath, isOverwrite);
        }
        internal static void CreateDirectory(string path)
        {
            System.IO.Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Returns one tab-separated entry per *.template file: the name without extension, the
        /// last write date in the current culture's short date format, and the file's first line. A
        /// missing folder gives an empty list.
        /// </summary>
        internal static List<string> GetTakeoffTemplateFileList(string path)
        {
            List<string> files = new List<string>();
            if (System.IO.Directory.Exists(path))
            {
                string[] templateFiles = System.IO.Directory.GetFiles(path, "*.template");
                foreach (string file in templateFiles)
                {
                    StringBuilder sb = new StringBuilder(System.IO.Path.GetFileNameWithoutExtension(file));
                    System.IO.FileInfo fi = new System.IO.FileInfo(file);
                    sb.Append("\t").Append(fi.LastWriteTime.ToShortDateString()).Append("\t");
                    using (StreamReader sr = new StreamReader(file))
                    {
                        sb.Append(sr.ReadLine());
                    }
                    files.Add(sb.ToString());
                }
            }
            return files;
        }

        internal static List<string> GetFileNames(string path, string pattern)
        {
            List<string> list = new List<string>();
            if (System.IO.Directory.Exists(path))
            {
                string[] files = System.IO.Directory.GetFiles(path, pattern);
                foreach (string file in files)
                {
                    list.Add(System.IO.Path.GetFileNameWithoutExtension(file));
                }
            }
            return list;
        }

        internal static string[] GetFiles(string path, string pattern)
        {
            return System.IO.Directory.GetFiles(path, pattern);
        }
        /// <summary>
        /// With isTopDirOnly false, all subfolders are searched as well.
        /// </summary>
        internal static string[] GetFiles(string path, string pattern, bool isTopDirOnly )
        {
            if( isTopDirOnly)
            {
                return System.IO.Directory.GetFiles(path, pattern, SearchOption.TopDirectoryOnly);
            }
            return System.IO.Directory.GetFiles(path, pattern, SearchOption.AllDirectories);
        }

        internal static string[] GetDirectories(string path, string pattern, bool isTopDirOnly)
        {
            if (isTopDirOnly)
            {
                return System.IO.Directory.GetDirectories(path, pattern, SearchOption.TopDirectoryOnly);
            }
            return System.IO.Directory.GetDirectories(path, pattern, SearchOption.AllDirectories);
        }

        /// <summary>
        /// Skips the first two lines of the template, then collects lines until one starts with
        /// "*** Job Phases ***" or the file ends; the marker line isn't included.
        /// </summary>
        internal static List<string> GetTemplateBidItems(string folder, string file)
        {
            List<string> takeoffRows = new List<string>();
            using (System.IO.StreamReader sr = new System.IO.StreamReader(System.IO.Path.Combine(folder, file)))
            {
                string line = sr.ReadLine();
                line = sr.ReadLine();
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.StartsWith("*** Job Phases ***"))
                    {
                        break;
                    }
                    takeoffRows.Add(line);
                }
                return takeoffRows;
            }
        }

        /// <summary>
        /// File.Move fails when fileNew already exists.
        /// </summary>
        internal static void Rename(string fileOld, string fileNew)
        {
            System.IO.File.Move(fileOld, fileNew);
        }
        internal static string GetFileName(string path)
        {
            return System.IO.Path.GetFileName(path);
        }

        #endregion

        #region GenReader and GenWriter methods

        /// <summary>
        /// Opens path as a GenReader under a new key and returns true. The key is assigned even if
        /// opening fails; then nothing is stored and false is returned.
        /// </summary>
        internal static bool OpenReader(string path, out int fileNum)
        {
            fileNum = CreateReaderKey();
            try
            {
                readers.Add(fileNum, new GenReader(path));
                return true;
            }
            catch (Exception e)
            {
                Log.Exception(e, "", "");
                return false;
            }
        }

        /// <summary>
        /// Returns null both for an unknown key and whenever the reader's ReadLine returns null.
        /// </summary>
        internal static string ReadRecordFile(int key)
        {
            GenReader rdr = null;
            if (readers.TryGetValue(key, out rdr))
            {
                return rdr.ReadLine();
            }
            return null;
        }

        /// <summary>
        /// Delegates to the key's GenReader.Read; returns null for an unknown key.
        /// </summary>
        internal static string Read(int key, char[] line, int start, int len)
        {
            GenReader rdr = null;
            if (readers.TryGetValue(key, out rdr))
            {
                return rdr.Read(line, start, len);
            }
            return null;
        }

        /// <summary>
        /// Returns one more than the highest key in use. Example: with keys 1 and 3 open it gives
        /// 4, and with none open it gives 1.
        /// </summary>
        internal static int CreateReaderKey()
        {
            int key = 0;
            foreach (int k in readers.Keys)
            {
                key = Math.Max(key, k);
            }
            return key + 1;
        }

        /// <summary>
        /// Unknown keys are ignored. If the removed key was the highest, CreateReaderKey can hand
        /// it out again.
        /// </summary>
        internal static void RemoveReader(int key)
        {
            GenReader rdr = null;
            if (readers.TryGetValue(key, out rdr))
            {
                rdr.Dispose();
                readers.Remove(key);
            }
        }

        /// <summary>
        /// Closes the reader first so the file is no longer held open, then deletes it; Delete
        /// already logs its own errors.
        /// </summary>
        internal static void KillReader(int key, string path)
        {
            RemoveReader(key);
            try
            {
                Delete(path);
            }
            catch (Exception e)
            {
                Log.Exception(e, "", "");
            }
        }
        
        #endregion

        #region Utilities
        /// <summary>
        /// Reads an optional note block from the reader's current line, and that line is consumed
        /// either way. An empty line, two CHR165 separators in a row, or a lone "|" mean no note. A
        /// line that starts and ends with CHR165 holds the whole note. Otherwise the note runs
        /// until a line ending in CHR165; each line gets CrtLnf after it, the first loses its
        /// leading character and the last its closing separator. End of file returns what was
        /// collected.
        /// </summary>
        internal static string GetCustomReportNote(GenReader rdr)
        {
            string customNote = string.Empty;
            bool endFound = false;
            string nextLine = rdr.ReadLine();
            if (string.IsNullOrEmpty(nextLine) ||
                nextLine == GlobalValues.CHR165 + GlobalValues.CHR165 ||
                nextLine == "|")
            {
                // Didn't find the custom note marker at all so return empty string.
                return string.Empty;
            }

            if (nextLine.StartsWith(GlobalValues.CHR165) && nextLine.EndsWith(GlobalValues.CHR165))
            {
                // Have the complete note all in this one line.
                customNote = nextLine.Substring(1, nextLine.Length - 2);
            }
            else
            {
                // Have a note that spans more than one line.
                customNote = nextLine.Substring(1) + GlobalValues.CrtLnf;
                while (!endFound)
                {
                    nextLine = rdr.ReadLine();
                    if (nextLine == null)
                    {
                        return customNote;
                    }
                    if (nextLine.EndsWith(GlobalValues.CHR165))
                    {
                        endFound = true;
                        nextLine = nextLine.Substring(0, nextLine.Length - 1);
                    }
                    customNote += nextLine + GlobalValues.CrtLnf;
                }
            }
            return customNote;
        }
        #endregion

        #region One time methods

        /// <summary>
        /// Deletes *.dic files from LocalApplicationData\Temp\WPF once per settings store. The
        /// OneTimeDeleteAllCustomDictionaryTempFiles setting is set after the attempt, even a
        /// failed one, so later runs return at once.
        /// </summary>
        internal static void OneTime_DeleteAllCustomDictionaryTempFiles()
        {
            if (Sage.Settings.Application.IsSet("OneTimeDeleteAllCustomDictionaryTempFiles"))
            {
                return;
            }
            try
            {
                string[] files = System.IO.Directory.GetFiles(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Temp", "WPF"), "*.dic");
                foreach (string file in files)
                {
                    Delete(file);
                }
            }
            catch (Exception e)
            {
                Log.Exception(e, "", "");
            }
            Sage.Settings.Application.SetSetting("OneTimeDeleteAllCustomDictionaryTempFiles");
        }

        #endregion

        #region Validations
        /// <summary>
        /// Checks that the attachments tree can be written by building a copy target for a test
        /// file and deleting the random folder that creates. Returns true when both steps succeed
        /// and false on any exception. Parent folders created along the way, such as
        /// Attachments\Jobs\Notes, stay in place.
        /// </summary>
        public static bool CanCopyFileToAttachmentsFolder(String parentTable, String ownerTable)
        {
            // Validate by building (and then removing) a target path in the attachments folder
            try
            {
                String uniqueFileFolder;

                String path = BuildTargetPath("TestFileName.txt", 
                                              parentTable, ownerTable, true, 
                                              out uniqueFileFolder);
                
                Directory.Delete(Path.GetDirectoryName(path));
                return path.Length > 0;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
