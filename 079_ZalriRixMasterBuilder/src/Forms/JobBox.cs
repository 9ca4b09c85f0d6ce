/*
 * Looks up jobs in actrec by number or by name text and formats a found job as "number - name".
 * GetJobName does the lookup and access check, and JobIsValid and GetJob build on it. GetJob can
 * offer to open a new job through the job form and takes the new number back through a shared
 * global.
 */
#nullable disable
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.AR;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using System;
using System.Runtime.CompilerServices;

#nullable disable
namespace ZalriRix.MasterBuilder.Forms;

internal class JobBox
{
  public static string FindJobNumberWithTextSearch(string jobNum)
  {
    string withTextSearch = string.Empty;
    using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
    {
      // Single quotes in the input are doubled before it goes into the LIKE pattern. Only rows
      // with inactv = 0 match, and the first recnum returned wins, or empty if there are none.
      RowData rowData = MiddleMan.ReadData(connection, "select recnum from actrec where jobnme like '" + (jobNum ?? string.Empty).Replace("'", "''") + "% ' And inactv = 0");
      if (rowData.Count() > 0)
        withTextSearch = rowData.GetFieldData()[0];
    }
    return withTextSearch;
  }

  /// <summary>
  /// A job the user cannot access counts as invalid, and the check itself shows the access message.
  /// </summary>
  public static bool JobIsValid(string jobNum) => !string.IsNullOrEmpty(JobBox.GetJobName(jobNum));

  public static string GetJob(string jobNum)
  {
    if (string.IsNullOrEmpty(jobNum))
      return string.Empty;
    if (string.IsNullOrEmpty(JobBox.GetJobName(jobNum)))
    {
      if (MBMessageBox.mbMsgBox("No matching record found.\n\nDo you want to open a new one?", 4) == MBMessageBox.mbNo)
        return string.Empty;
      using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
      {
        // The job form opens only when this returns nonzero; otherwise the original number is
        // looked up again.
        if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 5, 0) != 0)
        {
          using (Frm3_5 mForm = new Frm3_5())
          {
            GlobalConstants.DlgDrl = jobNum.ToString();
            FormManager.Frm_Shw_Frm(mForm, 1);
          }
          // The form returns the number in DlgTxt, which is cleared so a later caller does not
          // pick it up.
          jobNum = GlobalConstants.DlgTxt;
          GlobalConstants.DlgTxt = string.Empty;
        }
      }
    }
    return JobBox.GetJobName(jobNum);
  }

  private static string GetJobName(string jobNum)
  {
    string field = string.Empty;
    if (!string.IsNullOrEmpty(jobNum))
    {
      using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
      {
        field = MiddleMan.GetField(connection, "actrec", "jobnme", jobNum, "recnum");
        if (!JobSecurity.HasAccessToJobRecord(MBString.Str_Num_Val(jobNum)))
        {
          int num = (int) MBMessageBox.mbMsgBox("You don't have security access to this job.");
          field = string.Empty;
        }
        if (!string.IsNullOrEmpty(field))
          field = jobNum + " - " + field;
      }
    }
    return field;
  }
}
