/*
 * Models a job record, tagged Opportunity for the memo stamp, and builds a
 * JobAddNextWithCustomJobStatusRq from it. Address fields carry validation attributes that the
 * base ValidateSchema reads. The status, type and client IDs start at -1, and the four dates start
 * at DateTime.MinValue. GetApiEntityAction shows the required-information dialog only when
 * prompting is on and no positive job status is set. It then copies the fields, skipping the
 * client reference and any date still at MinValue.
 */
using System;

using NorveTor.ApiInterface.UI;
using NorveTor.ApiInterface.ValidationAttributes;
using NorveTor.ApiInterface.XmlSerialization;
using NorveTor.ApiInterface.XmlSerialization.SMBEntities;

using System.Windows.Forms;
using System.Xml.Serialization;

namespace NorveTor.ApiInterface
{
   [Serializable()]
   public class RENBERENJob : RENBERENEntity
   {
      public RENBERENJob()
      {
         // override our base ActEntityType
         ActEntityType = "Opportunity";
      }

      [ApiStringValidation("Address 1", 30)]
      public string StreetAddress1
      {
         get => _streetAddress1;
         set => _streetAddress1 = value;
      }

      [ApiStringValidation("Address 2", 30)]
      public string StreetAddress2
      {
         get => _streetAddress2;
         set => _streetAddress2 = value;
      }

      [ApiStringValidation("City", 25)]
      public string StreetCity
      {
         get => _streetCity;
         set => _streetCity = value;
      }

      [ApiStringValidation("State", 2)]
      public string StreetState
      {
         get => _streetState;
         set => _streetState = value;
      }

      [ApiStringValidation("Postal Code", 10)]
      public string StreetZip
      {
         get => _streetZip;
         set => _streetZip = value;
      }

      /// <summary>
      /// Starts at -1. A value of 0 or below, together with PromptForRequiredEntityInformation,
      /// makes GetApiEntityAction show the dialog.
      /// </summary>
      public int JobStatus
      {
         get => _jobStatus;
         set => _jobStatus = value;
      }

      public int JobType
      {
         get => _jobType;
         set => _jobType = value;
      }

      /// <summary>
      /// A negative ID leaves ClientRef untouched in the request; a value of 0 or more is written.
      /// </summary>
      public int Client
      {
         get => _client;
         set => _client = value;
      }

      /// <summary>
      /// Neither this date nor ActualClosingDate is copied into the request by GetApiEntityAction.
      /// </summary>
      public DateTime EstimatedClosingDate
      {
         get => _estimatedClosingDate;
         set => _estimatedClosingDate = value;
      }

      public DateTime ActualClosingDate
      {
         get => _actualClosingDate;
         set => _actualClosingDate = value;
      }

      public DateTime BidOpenDate
      {
         get => _bidOpenDate;
         set => _bidOpenDate = value;
      }

      public DateTime ContractDate
      {
         get => _contractDate;
         set => _contractDate = value;
      }

      /// <summary>
      /// Always written to the request, including the default of 0.
      /// </summary>
      public decimal ContractAmount
      {
         get => _contractAmount;
         set => _contractAmount = value;
      }

      public override RENBERENSupportedEntityType EntityType
      {
         get
         {
            return RENBERENSupportedEntityType.Job;
         }
      }

      protected override RENBERENEntityUpdateResult GetApiEntityAction(string company, string user, string password,
                                                                    string serverName, out SmbXmlEntityAction action)
      {
         action = null;
         JobAddNextWithCustomJobStatusRq actionAdd = new JobAddNextWithCustomJobStatusRq();

         // For example, a JobStatus of 3 skips the dialog even with prompting on, while a
         // JobStatus of -1 with prompting on shows it.
         if (JobStatus <= 0 && PromptForRequiredEntityInformation)
         {
            using (EntityRequiredInformationForm requiredInfoDlg = new EntityRequiredInformationForm(this.EntityType,
                                                                                                     company, user, password, 
                                                                                                     serverName, this.Name))
            {
               if (requiredInfoDlg.ShowDialog() == DialogResult.OK)
               {
                  // An accepted dialog overwrites status, type, name and short name, but not the
                  // client or the dates.
                  this.JobStatus = requiredInfoDlg.SelectedJobStatus;
                  this.JobType = requiredInfoDlg.SelectedJobType;
                  this.Name = requiredInfoDlg.SuggestedEntityName;
                  this.ShortName = requiredInfoDlg.SuggestedEntityShortName;
                  // The cast runs only after the null check, because casting a null int? to int
                  // throws InvalidOperationException.
                  if (requiredInfoDlg.SuggestedEntityID != null)
                     actionAdd.ObjectRef.ObjectID = (int)requiredInfoDlg.SuggestedEntityID;                  
               }
               else
                  return RENBERENEntityUpdateResult.UserCanceled;
            }
         }

         // need a JobAdd call serialized from our Xml object
         actionAdd.Name = Name;
         actionAdd.ShortName = SetShortNameFromNameIfEmpty();
         if (Client >= 0)
            actionAdd.ClientRef.ObjectID = Client;
         actionAdd.Addr1 = StreetAddress1;
         actionAdd.Addr2 = StreetAddress2;
         actionAdd.City = StreetCity;
         actionAdd.State = StreetState;
         actionAdd.PostalCode = StreetZip;

         actionAdd.JobStatusRef.ObjectID = JobStatus;
         actionAdd.JobTypeRef.ObjectID = JobType;

         // Dates ----
         if (this.BidOpenDate > System.DateTime.MinValue)
            actionAdd.BidOpenDate = this.BidOpenDate.ToString(@"yyyy-MM-dd");
         if (this.ContractDate > System.DateTime.MinValue)
            actionAdd.ContractDate = this.ContractDate.ToString(@"yyyy-MM-dd");

         actionAdd.ContractAmount = ContractAmount;

         actionAdd.Memo = Memo;
        
         action = actionAdd;

         return RENBERENEntityUpdateResult.Success;
      }

      // member variables
      private string _streetAddress1;
      private string _streetAddress2;
      private string _streetCity;
      private string _streetState;
      private string _streetZip;

      private int _jobStatus = -1;
      private int _jobType = -1;

      private DateTime _estimatedClosingDate = System.DateTime.MinValue;
      private DateTime _actualClosingDate = System.DateTime.MinValue;
      private DateTime _bidOpenDate = System.DateTime.MinValue;
      private DateTime _contractDate = System.DateTime.MinValue;

      private decimal _contractAmount = 0m;
      private int _client = -1;
   }
}
