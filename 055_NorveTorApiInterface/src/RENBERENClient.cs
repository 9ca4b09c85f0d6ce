/*
 * Models a client company record and turns it into a ClientAddNextRq request. Street, billing and
 * shipping address parts and the lead source, salesperson and status IDs are held in private
 * fields behind plain properties. The validation attributes on those properties are read by the
 * base class's ValidateSchema. GetApiEntityAction can first show a required-information dialog
 * whose accepted values overwrite several of those fields, and then copies every field into the
 * request. The two static GetClientStatusList overloads fetch the client status ID-to-name table,
 * one after an authentication dialog and one directly for a given company and server.
 */
using System.Collections.Generic;

using NorveTor.ApiInterface.UI;
using NorveTor.ApiInterface.ValidationAttributes;
using NorveTor.ApiInterface.XmlSerialization;
using NorveTor.ApiInterface.XmlSerialization.SMBEntities;

using System.Windows.Forms;
using System.Xml.Serialization;
using static System.Environment;

namespace NorveTor.ApiInterface
{
   public class RENBERENClient : RENBERENEntity
   {
      /// <summary>
      /// Sets ActEntityType to "Company"; the base class puts this value into the memo stamp
      /// written into every add request.
      /// </summary>
      public RENBERENClient()
      {
         // override our base ActEntityType
         ActEntityType = "Company";
      }
      
      /// <summary>
      /// The attribute carries a label and the number 30; the base ValidateSchema finds it by
      /// reflection and passes it this property's current value.
      /// </summary>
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

      [ApiStringValidation("Cross Street", 30)]
      public string CrossStreet
      {
         get => _crossStreet;
         set => _crossStreet = value;
      }

      // Billing
      
      [ApiStringValidation("Billing Address 1", 30)]
      public string BillingAddress1
      {
         get => _billingAddress1;
         set => _billingAddress1 = value;
      }

      [ApiStringValidation("Billing Address 2", 30)]
      public string BillingAddress2
      {
         get => _billingAddress2;
         set => _billingAddress2 = value;
      }

      [ApiStringValidation("Billing City", 25)]
      public string BillingCity
      {
         get => _billingCity;
         set => _billingCity = value;
      }

      [ApiStringValidation("Billing State", 2)]
      public string BillingState
      {
         get => _billingState;
         set => _billingState = value;
      }

      [ApiStringValidation("Billing Postal Code", 10)]
      public string BillingZip
      {
         get => _billingZip;
         set => _billingZip = value;
      }


      // Shipping

      [ApiStringValidation("Shipping Address 1", 30)]
      public string ShippingAddress1
      {
         get => _shippingAddress1;
         set => _shippingAddress1 = value;
      }

      [ApiStringValidation("Shipping Address 2", 30)]
      public string ShippingAddress2
      {
         get => _shippingAddress2;
         set => _shippingAddress2 = value;
      }

      [ApiStringValidation("City", 25)]
      public string ShippingCity
      {
         get => _shippingCity;
         set => _shippingCity = value;
      }

      [ApiStringValidation("State", 2)]
      public string ShippingState
      {
         get => _shippingState;
         set => _shippingState = value;
      }

      [ApiStringValidation("Shipping Postal Code", 10)]
      public string ShippingZip
      {
         get => _shippingZip;
         set => _shippingZip = value;
      }

      // IDs

      public int LeadSource
      {
         // Written to SourceRef.ObjectID of the request. It defaults to 0 because _leadSource has
         // no initializer, and the dialog replaces it only when its selection is 0 or more.
         get => _leadSource;
         set => _leadSource = value;
      }

      /// <summary>
      /// Written to SalespersonRef.ObjectID; an accepted dialog always overwrites it with the
      /// dialog's selection.
      /// </summary>
      public int Salesperson
      {
         get => _salesperson;
         set => _salesperson = value;
      }

      /// <summary>
      /// The range attribute carries 1 and 99, but the backing field starts at -1, so a status that
      /// is never set or chosen reaches ValidateSchema and ClientStatusRef as -1.
      /// </summary>
      [ApiRangeValidation("Client Status", 1, 99)]
      public int ClientStatus
      {
         get => _clientStatus;
         set => _clientStatus = value;
      }

      /// <summary>
      /// Reports Client; the base Validate turns this into the table name used by the uniqueness
      /// query.
      /// </summary>
      public override RENBERENSupportedEntityType EntityType
      {
         get
         {
            return RENBERENSupportedEntityType.Client;
         }
      }

      /// <summary>
      /// Returns UserCanceled with a null action when the dialog is dismissed; otherwise the out
      /// action holds the filled request and Success is returned.
      /// </summary>
      protected override RENBERENEntityUpdateResult GetApiEntityAction(string company, string user, string password,
                                                                    string serverName, out SmbXmlEntityAction action)
      {               
         // Assigned first so the early UserCanceled return still leaves the out parameter set, as
         // the language requires.
         action = null;
         // Created before the dialog so that an ID suggested by the dialog can be stored in its
         // ObjectRef.
         ClientAddNextRq actionAdd = new ClientAddNextRq();               

         // The dialog is shown whenever prompting is on, whatever values are already set.
         if (PromptForRequiredEntityInformation)
         {
            using (EntityRequiredInformationForm requiredInfoDlg = new EntityRequiredInformationForm(this.EntityType,
                                                                                                     company, user, password, 
                                                                                                     serverName, this.Name))
            {
               if (requiredInfoDlg.ShowDialog() == DialogResult.OK)
               {
                  // An accepted dialog overwrites status, name, short name and salesperson
                  // unconditionally, so values assigned earlier are replaced.
                  this.ClientStatus = requiredInfoDlg.SelectedClientStatus;
                  this.Name = requiredInfoDlg.SuggestedEntityName;
                  this.ShortName = requiredInfoDlg.SuggestedEntityShortName;
                  this.Salesperson = requiredInfoDlg.SelectedSalesperson;
                  // The suggested ID is optional; without it, ObjectRef.ObjectID keeps the request
                  // object's initial value.
                  if (requiredInfoDlg.SuggestedEntityID.HasValue)
                     actionAdd.ObjectRef.ObjectID = requiredInfoDlg.SuggestedEntityID.Value;
                  // A negative selection leaves the existing LeadSource in place, which is 0
                  // unless set earlier.
                  if (requiredInfoDlg.SelectedLeadSource >= 0)
                     this.LeadSource = requiredInfoDlg.SelectedLeadSource;
               }
               else
                  return RENBERENEntityUpdateResult.UserCanceled;
            }
         }
 

         // need a ClientAdd call serialized from our Xml object
         actionAdd.SourceRef.ObjectID = LeadSource;
         actionAdd.SalespersonRef.ObjectID = Salesperson;
         actionAdd.Name = Name;
         // Fills ShortName from the first 15 characters of Name when it is empty, and stores that
         // value back on this object as well.
         actionAdd.ShortName = SetShortNameFromNameIfEmpty();

         actionAdd.Addr1 = StreetAddress1;
         actionAdd.Addr2 = StreetAddress2;
         actionAdd.City = StreetCity;
         actionAdd.State = StreetState;
         actionAdd.PostalCode = StreetZip;
         actionAdd.CrossStreet = CrossStreet;

         actionAdd.BillingAddr1 = BillingAddress1;
         actionAdd.BillingAddr2 = BillingAddress2;
         actionAdd.BillingCity = BillingCity;
         actionAdd.BillingState = BillingState;
         actionAdd.BillingPostalCode = BillingZip;

         actionAdd.ShippingAddr1 = ShippingAddress1;
         actionAdd.ShippingAddr2 = ShippingAddress2;
         actionAdd.ShippingCity = ShippingCity;
         actionAdd.ShippingState = ShippingState;
         actionAdd.ShippingPostalCode = ShippingZip;

         actionAdd.ClientStatusRef.ObjectID = ClientStatus;

         // Memo is rebuilt on each read from ActEntityType, ActEntityID and today's date.
         actionAdd.Memo = Memo;

         action = actionAdd;

         return RENBERENEntityUpdateResult.Success;
      }

      /// <summary>
      /// Shows the authentication dialog. On OK it queries using the chosen company and server;
      /// otherwise it sets the out flag and returns null, so callers must check for null.
      /// </summary>
      public static Dictionary<int, string> GetClientStatusList(out bool userCanceledAuthenticationDialog)
      {
         userCanceledAuthenticationDialog = false;

         using (ApiAuthenticationForm authForm = new ApiAuthenticationForm())
         {
            if (authForm.GetAuthenticationInfo() == DialogResult.OK)
            {
               // we are good to go...query the Client Status table in Sage 100 Contractor
               return GetClientStatusList(authForm.SelectedCompany, authForm.SelectedServerName);
            }
            else
               userCanceledAuthenticationDialog = true;
         }
         return null;
      }

      /// <summary>
      /// Queries under the current Windows account and parses the response into a dictionary that
      /// maps status IDs to text.
      /// </summary>
      public static Dictionary<int, string> GetClientStatusList(string company, string serverName)
      {
         string currentUser = string.Empty;
         // With an empty domain name only the bare user name is sent; for example, domain BUILD
         // and user admin give BUILD\admin.
         if (string.IsNullOrEmpty(UserDomainName))
            currentUser = UserName;
         else
            currentUser = UserDomainName + "\\" + UserName;            

         string queryXml = ApiManager.GetXmlForQuery(StringsInternal.SQL_ClientStatus_Query, company, currentUser);
         // Only the query XML and the server name carry information here; the second argument is
         // an empty string.
         string responseXml = ApiManager.PushXmlToApi(queryXml, string.Empty, serverName);

         // The "Name" argument selects the response field that becomes the text side of each ID
         // entry.
         Dictionary<int, string> actStatusList = ApiManager.ParseIDValueResponse(responseXml, @"Name");
         return actStatusList;
      }

      // member variables
      private string _streetAddress1;
      private string _streetAddress2;
      private string _streetCity;
      private string _streetState;
      private string _streetZip;
      private string _crossStreet;

      private string _billingAddress1;
      private string _billingAddress2;
      private string _billingCity;
      private string _billingState;
      private string _billingZip;

      private string _shippingAddress1;
      private string _shippingAddress2;
      private string _shippingCity;
      private string _shippingState;
      private string _shippingZip;

      private int _leadSource;
      private int _salesperson;
      /// <summary>
      /// -1 marks a status that has not been set; it lies outside the 1 to 99 range on
      /// ClientStatus.
      /// </summary>
      private int _clientStatus = -1;      
   }
}
