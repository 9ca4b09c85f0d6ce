using System;
using System.Collections.Generic;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	/// <summary>3-5 Jobs: the vendor certificates of the job.</summary>
	internal partial class Frm3_5
	{
		/// <summary>
		/// Edits the certificates of every vendor on the job (vndcrt with this jobnum) in the
		/// shared grid window, as 4-4 Vendors edits one vendor's. The window hands the grid back
		/// (DlgSav 1) and the certificate helpers of Frm3_5.CertificateChanges work out what changed: new rows are
		/// added under their vendor, changed rows update the stored certificate they came from
		/// (GetRecordIdToUpdate), and rows no longer in the grid are deleted.
		/// </summary>
		private void Mnu_VendorCertificates_Click(Object eventSender, EventArgs eventArgs)
		{
			if (((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}
			if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, Text1[0].Text, "actrec", "vendor certificates", "job") == 0)
			{
				return;
			}
			decimal jobNumber = MBString.Str_Num_Val(Text1[0].Text);
			string query = "Select vndcrt.recnum,vndcrt.dscrpt,vndcrt.dtercv,vndcrt.expdte,vndcrt.cntwrn,vndcrt.stppay,vndcrt.ntetxt,vndcrt._idnum From vndcrt Where jobnum = " + jobNumber.ToString() + " Order By vndcrt.recnum";
			DateTime loadedAt = DateTime.Now;
			List<VendorCertificate> original = GetJobCertificatesFromDatabase(jobNumber, query);

			GlobalConstants.DlgEdt = -1;
			GlobalConstants.DlgTxt = query;
			GlobalConstants.DlgTtl = "Vendor Certificates for Job# " + jobNumber.ToString();
			GlobalConstants.DlgSav = 1;
			GlobalConstants.DlgRtn = string.Empty;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
			string returned = GlobalConstants.DlgRtn;
			GlobalConstants.DlgSav = 0;
			GlobalConstants.DlgRtn = string.Empty;
			if (returned.Length == 0)
			{
				return;
			}

			List<VendorCertificate> edited = GetListOfCertificatesFromSavedGrid(jobNumber, returned);
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						List<string> kept = new List<string>();
						foreach (VendorCertificate cert in edited)
						{
							if (cert.VendorNumber <= 0)
							{
								continue;
							}
							VendorCertificate before = cert.RecordId.Length > 0 ? original.Find(x => x.RecordId == cert.RecordId.ToUpper()) : null;
							if (before == null)
							{
								VendorCertificate added = CreateNewCertFromExisting(cert, VendorCertificate.SaveMode.Insert);
								List<RecordDataInfo> record = CreateRecordDataInfoFromCertObject(added);
								record.Insert(0, new RecordDataInfo("_idref", MiddleMan.GetField(connection, "actpay", "_idnum", cert.VendorNumber.ToString(), "recnum")));
								MiddleMan.AddNewChildRecord(transaction, "vndcrt", record);
								continue;
							}
							kept.Add(before.RecordId);
							if (HasRowBeenModified(cert, before))
							{
								string recordId = GetRecordIdToUpdate(connection, loadedAt, jobNumber, cert, before, original, query);
								if (recordId.Length > 0)
								{
									Dictionary<string, string> key = new Dictionary<string, string>();
									key.Add("_idnum", recordId);
									MiddleMan.IsUpdatedField(transaction, "vndcrt", CreateRecordDataInfoFromCertObject(cert), key, false);
								}
							}
						}
						foreach (VendorCertificate before in original)
						{
							if (!kept.Contains(before.RecordId))
							{
								MiddleMan.DeleteRecord(transaction, "vndcrt", before.RecordId, "_idnum");
							}
						}
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
		}
	}
}
