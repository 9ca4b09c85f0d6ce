/*
 * Fills an audit file's current package for an ACA run from a set of boolean flags.
 * PopulatePackage makes sure a transaction exists, stamps the version numbers and a numeric filing
 * choice, then adds one Filing per selected group in federal, employee, employer order. Each
 * filing's forms come from a FormsList filtered by FormSeries and filing type, with paper warnings
 * looked up by the audit file's vendor code. AuditFile must be set before PopulatePackage or Mode
 * is used.
 */
using System;
using System.IO;
using System.Linq;
using AuditFileDLL;

namespace AuditFileDLL
{
	/// <summary>
	/// Class to handle decisions about the aca pipeline 
	/// </summary>
	public class AcaDecisionTree
	{

		/// <summary>
		/// Adds 1 for CalvitroFederal and 12 for CalvitroEmployee: both set gives 13, federal only
		/// 1, employee only 12, neither 0.
		/// </summary>
		private int DetermineFilingOptions()
		{
			int fo=0;
			if(CalvitroFederal)
			{
				fo+=1;
			}
			if(CalvitroEmployee)
			{
				fo+=12;
			}
			return fo;
		}
		
		/// <summary>
		/// Use information to populate and audit file with all the information for a report enterprise run
		/// </summary>
		public bool PopulatePackage(string builderVersion="", 
		string aufPath="", 
		decimal aufVersion=0, 
		string aufdbPath="", 
		string historyPath="")
		{
			// An empty transaction list gets a Filing transaction, so the audit file always holds
			// at least one transaction after this call.
			if(!AuditFile.Transactions.Any())
			{
				AuditFile.Transactions.Add(new Transaction{Action=Transaction.ActionType.Filing});
			}

			AuditFile.CurrentPackage.BuilderVersion=builderVersion;
			AuditFile.CurrentPackage.AufVersion=aufVersion;
			AuditFile.CurrentPackage.FilingChoice=DetermineFilingOptions();
			// A group gets a filing if it is either e-filed or printed; Efiled and Printed on the
			// filing record which of the two applied.
			if(CalvitroFederal || PrintFederal)
			{
				PopulateFederalFiling();
			}
			if(CalvitroEmployee || PrintEmployee)
			{
				PopulateEmployeeFiling();
			}
			if(PrintEmployer)
			{
				PopulateEmployerFiling();
			}
			// Returns true on every path that reaches here.
			return true;
		}

		private void PopulateFederalFiling()
		{
			var fl=new Filing{Type=AuditFileDLL.FilingType.Federal, Efiled=CalvitroFederal,Printed=PrintFederal, Date=DateTime.Now};
			PopulateForms(fl,FormSeries,FilingTypeEnum.Federal);
			AuditFile.CurrentPackage.Filings.Add(fl);
		}
		private void PopulateEmployeeFiling()
		{
			var fl=new Filing{Type=AuditFileDLL.FilingType.Employee, Efiled=CalvitroEmployee,Printed=PrintEmployee, Date=DateTime.Now};
			PopulateForms(fl,FormSeries,FilingTypeEnum.Employee);
			AuditFile.CurrentPackage.Filings.Add(fl);
		}
		private void PopulateEmployerFiling()
		{
			// Employer filings are never e-filed, only printed.
			var fl=new Filing{Type=AuditFileDLL.FilingType.Employer, Efiled=false,Printed=PrintEmployer, Date=DateTime.Now};
			PopulateForms(fl,FormSeries,FilingTypeEnum.Employer);
			AuditFile.CurrentPackage.Filings.Add(fl);
		}


		private void PopulateForms(Filing filing, FormSeriesEnum series, FilingTypeEnum filingType)
		{
			FormsList fl = new FormsList();
			// Keeps only the entries that match both the requested series and the filing type; a
			// combination with no matching entries adds no forms.
			var forms=fl.Forms.Where(item=>item.Series==series).Where(item=>item.Type==filingType);
			foreach(var formEntry in forms)
			{
				// Any entry that is not FormTypeEnum.Form, which here means Summary, becomes an
				// AcaSummary form.
				FormType fType=formEntry.FormType==FormTypeEnum.Form?FormType.AcaRecipient:FormType.AcaSummary;
				Form fm =new Form {Description=formEntry.Description,FormName=formEntry.FormFile,AufVersion=AuditFile.CurrentPackage.AufVersion,ReportInputFile=Path.Combine(FilingDir,formEntry.InputFile), Type=fType,Flags=FormFlags.Readonly,
				PaperWarning=PaperWarnings.Lookup(AuditFile.VendorCode, formEntry.FormFile),
				SpecialPaper=PaperWarnings.SpecialPaperLookup(AuditFile.VendorCode, formEntry.FormFile)
				};
				filing.Forms.Add(fm);
			}
		}
		
		public enum FilingTypeEnum
		{
			Efiling,
			Federal,
			Employee,
			Employer

		}
		public enum FormTypeEnum
		{
			Form,
			Summary
		}
		public enum FormSeriesEnum 
		{
			BSeries,
			CSeries
		}
		public bool CalvitroFederal{get;set;}
		public bool PrintFederal{get;set;}
		public bool CalvitroEmployee{get;set;}
		public bool PrintEmployee{get;set;}
		public bool PrintEmployer{get;set;}

		public FormSeriesEnum FormSeries{get;set;}
		public FilingTypeEnum FilingType{get;set;}
		public AuditFile AuditFile{get;set;}
		public PaperWarnings PaperWarnings{get;set;}
		public string FilingDir{get;set;}
		/// <summary>
		/// Reads and writes the current transaction's action directly, so it needs AuditFile to be
		/// set.
		/// </summary>
		public Transaction.ActionType Mode
		{
			get{return AuditFile.CurrentTransaction.Action;}
			set{AuditFile.CurrentTransaction.Action=value;}
		}

		public AcaDecisionTree()
		{
		PaperWarnings.Load("PaperWarnings.dat");
		}
		public AcaDecisionTree(AuditFile theAuditFile)
		{
		AuditFile=theAuditFile;
		PaperWarnings.Load("PaperWarnings.dat");
		}
	}
}
