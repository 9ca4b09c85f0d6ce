/*
 * Copies the non-table files of a source folder tree into a destination folder, updating a status
 * label between steps. CopyFileSubSystem copies top-level files except .DBF, .CDX and .FPT. For
 * each subfolder, it deletes the matching destination subfolder and then copies the whole source
 * subfolder. CopyCustomReportFiles copies the top-level files of "Custom Reports" and "Report
 * Forms". Both route through CopyFiles, which rebuilds each path relative to the source root,
 * skips read-only targets and reports per-file errors without stopping.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Linq;

namespace ZalriRix.DatabaseAdministration.Migration_Tab
{
  internal static class FileMover
  {
    internal static void CopyFileSubSystem(string mb7FolderPath, string sqlDatabaseFolder, Label lblOutput, Label lblErrorCount)
    {
      string[] folders = new string[0];
      string[] files   = new string[0];

      //Main folder
      lblOutput.Text = "Copying files from " + mb7FolderPath.Substring(7) + "...";
      // Refresh and DoEvents let the label repaint while the copy runs on the UI thread.
      lblOutput.Refresh();
      Application.DoEvents();
      files = Directory.GetFiles(mb7FolderPath, "*", SearchOption.TopDirectoryOnly);

      System.Collections.Generic.List<string> copyList = new System.Collections.Generic.List<string>();
      foreach (string f in files)
      {
        // Upper-casing makes the filter case-insensitive, so "DATA.dbf" is skipped too.
        string fileExtension = Path.GetExtension(f).ToUpper();

        if (fileExtension != ".DBF" && fileExtension != ".CDX" && fileExtension != ".FPT")
          copyList.Add(f);
      }
      CopyFiles(mb7FolderPath, sqlDatabaseFolder, copyList.ToArray(), lblErrorCount);

      //Sub folders
      folders = Directory.GetDirectories(mb7FolderPath, "*", SearchOption.TopDirectoryOnly);
      foreach (string folder in folders)
      {
        lblOutput.Text = "Copying files from " + folder.Substring(7) + "...";
        lblOutput.Refresh();
        Application.DoEvents();

        // Deleting first means files absent from the source subfolder do not survive in the
        // destination. Read-only files are removed here as well, so the read-only skip in
        // CopyFiles never applies to subfolders.
        string destinationFolderName = Path.Combine(sqlDatabaseFolder, Path.GetFileName(folder));
        if (Directory.Exists(destinationFolderName))
          DeleteRecursiveFolder(destinationFolderName);

        files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
        // Passing the source root keeps the subfolder name in each relative path, so
        // "<root>\Sub\a.txt" lands at "<dest>\Sub\a.txt".
        CopyFiles(mb7FolderPath, sqlDatabaseFolder, files, lblErrorCount);
      }

      lblOutput.Text = string.Empty;
      lblOutput.Refresh();
      Application.DoEvents();
    }


    /// <summary>
    /// Copied files keep their "Custom Reports" or "Report Forms" prefix under sqlProductFolder.
    /// Nested folders are not copied, and a missing folder is simply skipped.
    /// </summary>
    internal static void CopyCustomReportFiles(string mb7FolderPath, string sqlProductFolder, Label lblOutput, Label lblErrorCount)
    {
      System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>();

      string customRptFolder = Path.Combine(mb7FolderPath, "Custom Reports");
      string customFrmFolder = Path.Combine(mb7FolderPath, "Report Forms");

      lblOutput.Text = "Copying custom report files...";
      lblOutput.Refresh();
      Application.DoEvents();

      //First, search for files at the top-level directory.
      if (Directory.Exists(customRptFolder))
        files.AddRange(Directory.GetFiles(customRptFolder, "*", SearchOption.TopDirectoryOnly).ToList());
      if (Directory.Exists(customFrmFolder))
        files.AddRange(Directory.GetFiles(customFrmFolder, "*", SearchOption.TopDirectoryOnly).ToList());

      CopyFiles(mb7FolderPath, sqlProductFolder, files.ToArray(), lblErrorCount);

      lblOutput.Text = string.Empty;
      lblOutput.Refresh();
      Application.DoEvents();
    }


    ///<summary>Files are copied to sqlDatabaseFolder which may include additional subfolders.</summary>
    private static void CopyFiles(string mb7FolderPath, string sqlDatabaseFolder, string[] sourceFiles, Label lblErrorCount)
    {
      foreach (string sourceFile in sourceFiles)
      {
        // Assumes every sourceFile starts with mb7FolderPath plus a separator. With root
        // "D:\Data\MB" (length 10), "D:\Data\MB\Sub\a.txt" becomes "Sub\a.txt".
        string fileName    = sourceFile.Substring(mb7FolderPath.Length + 1);
        string destinationFilePath = Path.Combine(sqlDatabaseFolder, fileName);
        string destinationFolderPath = Path.GetDirectoryName(destinationFilePath);

        try
        {
          if (!Directory.Exists(destinationFolderPath))
            Directory.CreateDirectory(destinationFolderPath);

          // An existing read-only target is left as it is; any other target is overwritten.
          if (!File.Exists(destinationFilePath) || !File.GetAttributes(destinationFilePath).HasFlag(FileAttributes.ReadOnly)) //Don't update read-only files.
          { 
            // Re-checks the source because it may have vanished since it was listed.
            if (File.Exists(sourceFile)) 
              File.Copy(sourceFile, destinationFilePath, true);
          }
        }
        catch (Exception e)
        {
          // Errors are handled per file, so the loop goes on with the rest. The error is logged
          // when a terse log is open; otherwise the user sees a message box.
          Sage.Diagnostics.Log.Exception(e, "", "");
          if (ErrorHandler.TerseLogFile != null)
            ErrorHandler.LogError("An error occurred copying the file " + sourceFile + " to the " + destinationFolderPath + " folder", e.Message, lblErrorCount, true);
          else
            System.Windows.Forms.MessageBox.Show("An error occurred copying the file " + sourceFile + " to the " + destinationFolderPath + " folder.\n\n" + e.Message);
        }
      }
    }


    /// <summary>
    /// Works depth-first because Directory.Delete without recursion needs an empty folder.
    /// Attributes are reset so read-only files can be deleted. It returns true whenever it
    /// finishes; any failure throws to the caller.
    /// </summary>
    private static bool DeleteRecursiveFolder(string folderPath)
    { 
      string[] childFolders = Directory.GetDirectories(folderPath);
      foreach (string childFolder in childFolders)
        DeleteRecursiveFolder(childFolder);

      string[] files = Directory.GetFiles(folderPath);
      foreach(string file in files)
       {
          File.SetAttributes(file, FileAttributes.Normal);
          File.Delete(file);
       }

      Directory.Delete(folderPath);

      return true;
    }
  }
}
