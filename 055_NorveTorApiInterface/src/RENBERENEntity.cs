/*
 * Abstract base for records sent to the API as add requests. A subclass supplies EntityType and
 * GetApiEntityAction, and the base runs the shared steps. Update builds the request, possibly
 * after a dialog, and passes it with this entity to a progress dialog; GetXmlForEntity builds the
 * request, attaches contacts and returns the request's XML. Validate checks that the name is
 * unique in the entity's table and that a name exists. ValidateSchema runs every validation
 * attribute on the concrete type's public properties, and the static ActUserID is shared by all
 * instances.
 */
using System;
using System.Collections.Generic;

using NorveTor.ApiInterface.UI;
using NorveTor.ApiInterface.Exceptions;
using NorveTor.ApiInterface.ValidationAttributes;
using NorveTor.ApiInterface.XmlSerialization;
using NorveTor.ApiInterface.XmlSerialization.SMBEntities;

namespace NorveTor.ApiInterface
{
   public abstract class RENBERENEntity
   {
      /// <summary>
      /// Static, so one value is shared by every entity; the settings code uses it to pick per-user
      /// defaults.
      /// </summary>
      public static string ActUserID
      {
         get => _actUserID;
         set => _actUserID = value; 
      }

      public string ActEntityID
      { 
         get => _actEntityId;
         set => _actEntityId = value;         
      }

      /// <summary>
      /// Starts as an empty list. PopulateContacts reads Count on it, so setting it to null makes
      /// that call throw NullReferenceException.
      /// </summary>
      public List<RENBERENContact> Contacts
      {
         get => _contacts;
         set => _contacts = value; 
      }

      public string LastUpdatedCompany
      {
         get => _lastUpdatedCompany;
         set => _lastUpdatedCompany = value;
      }

      public string Name
      {
         get => _name;
         set => _name = value;
      }

      public string ShortName
      {
         get => _shortName;
         set => _shortName = value;
      }

      /// <summary>
      /// Computed on every read, so reads taken on different days give different text.
      /// </summary>
      public string Memo { get => GetMemoStamp(); }

      public bool PromptForRequiredEntityInformation
      {
         get => _promptForRequiredEntityInformation;
         set => _promptForRequiredEntityInformation = value;
      }

      public string ActEntityType
      {
         get => _actEntityType;
         set => _actEntityType = value;
      }

      /// <summary>
      /// The base getter throws NotImplementedException, so Validate works only on a subclass that
      /// overrides this property.
      /// </summary>
      public virtual RENBERENSupportedEntityType EntityType
      {
         get
         {
            throw new NotImplementedException();
         }
      }

      /// <summary>
      /// For example, ActEntityType Company and ActEntityID 42 give a stamp containing "Company
      /// [ID=42]" and the local short date, wrapped in *** markers.
      /// </summary>
      private string GetMemoStamp()
      {
         return $"*** Created from ACT! {ActEntityType} [ID={ActEntityID}] {DateTime.Now.ToShortDateString()} ***";
      }
      
      /// <summary>
      /// Returns UserCanceled before any network work if the required-information dialog is
      /// dismissed. Otherwise entityID is taken from the progress dialog's EntityID once that
      /// dialog closes.
      /// </summary>
      public RENBERENEntityUpdateResult Update(string company, string user, string password, string serverName, out int entityID)
      {
         entityID = -1;
         SmbXmlEntityAction apiEntityAction;
           
         if (GetApiEntityAction(company, user, password, serverName, out apiEntityAction) == RENBERENEntityUpdateResult.UserCanceled)
            return RENBERENEntityUpdateResult.UserCanceled;

         // launch the progress update bar here, and call back to us for our actual update with Sage API
         // this is so we can have the pretty UI progress meter...
         using (EntityUpdateProgress updateProgress = new EntityUpdateProgress(this, company, user, password, serverName, apiEntityAction))
         {
            // Rethrows the exception captured by the progress dialog so the caller sees the
            // failure from the update.
            if (updateProgress.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
               if (updateProgress.Exception != null)
                  throw updateProgress.Exception;
            }

            entityID = updateProgress.EntityID;
         } 
         return RENBERENEntityUpdateResult.Success;
      }

      /// <summary>
      /// Converts each contact into a ContactAdd and attaches the array to the request; a null
      /// action or an empty list leaves the request untouched.
      /// </summary>
      public void PopulateContacts(SmbXmlEntityAction action)
      {
         if (action == null || Contacts.Count <= 0)
            return;

         // also need our ContactAdd objects added
         List<ContactAdd> apiContacts = new List<ContactAdd>();
         foreach (RENBERENContact contact in Contacts)
         {
            ContactAdd apiContact = new ContactAdd();
            // Trim removes the joining space when one part is empty; for example, first name "Ann"
            // with a null last name gives "Ann".
            apiContact.ContactName = string.Format("{0} {1}", contact.FirstName, contact.LastName).Trim();
            apiContact.JobTitle = contact.Title;
            apiContact.Phone = contact.Phone;
            apiContact.Extension = contact.Extension;
            apiContact.Fax = contact.Fax;
            apiContact.Email = contact.Email;
            apiContact.Mobile = contact.Mobile;
            apiContact.OtherPhone = contact.OtherPhone;
            apiContact.OtherDesc = contact.OtherDescription;
            apiContact.Memo = contact.Memo;
            apiContacts.Add(apiContact);
         }
         if (apiContacts.Count > 0)
            action.EntityContactAdd = apiContacts.ToArray();
      }

      public string GetXmlForEntity(string company, string user, string password, string serverName)
      {
         SmbXmlEntityAction apiEntityAction;         
         // The result is not checked here, so after a canceled dialog the action is null;
         // PopulateContacts then returns early and the null action is passed to ApiManager.
         GetApiEntityAction(company, user, password, serverName, out apiEntityAction);
         
         // populate our contacts, if any         
         PopulateContacts(apiEntityAction);

         string entityXml = ApiManager.GetXmlForEntity(apiEntityAction, company, user);
         return entityXml;
      }

      /// <summary>
      /// Fetches Name and ShortName for every row of the given table, and returns false when
      /// ApiManager finds the given values in that response.
      /// </summary>
      protected bool ValidateNameAndShortNameAreUnique(string company, string user, string password, string serverName,
                                                       string entityName, string nameValue, string shortNameValue)
      {
         // validate we will call to get the Name and ShortName and return true from this function 
         // if they are unique and false otherwise 
         string selectSql = string.Format(@"select Name, ShortName from {0}", entityName);
         string responseXml = ApiManager.PushQueryToApi(selectSql, company, user, password, serverName);

         // now search that query for what is going to be our insert string
         if (ApiManager.FindEntityNameInResponseString(responseXml, nameValue, shortNameValue))
         {
            return false;
         }
         return true;
      }

      /// <summary>
      /// Sends the request and, on success, returns the ID parsed from the status message. If that
      /// message is not an integer, TryParse sets the result to 0. A failed insert throws
      /// ApiUpdateException carrying the severity.
      /// </summary>
      public int PushToApi(string serverName, SmbXmlEntityAction action, string company, string user, string password)
      {
         int newEntityId;
         string responseXml = ApiManager.PushEntityToApi(action, company, user, password, serverName);

         // parse the results now
         string statusSeverity, statusMessage;
         if (ApiManager.ParseInsertResponse(responseXml, action.GetApiResponseType(), out statusSeverity, out statusMessage))
            int.TryParse(statusMessage, out newEntityId);
         else
            throw new ApiUpdateException(statusSeverity);

         return newEntityId;
      }

      /// <summary>
      /// Subclasses must override this method; the base version throws, so a missing override shows
      /// up on first use.
      /// </summary>
      protected virtual RENBERENEntityUpdateResult GetApiEntityAction(string company, string user, string password,
                                                                   string serverName, out SmbXmlEntityAction actionAdd)
      {
         throw new NotImplementedException(StringsInternal.OverrideGetApiEntityAction_ExceptionText);
      }

      /// <summary>
      /// Uniqueness is checked before the empty-name test, so a duplicate is reported first. The
      /// table name is the EntityType's Description attribute, or its enum name when it has none.
      /// </summary>
      public virtual void Validate(string company, string user, string password, string serverName)
      {         
         // validate our name and short name are unique
         if (!ValidateNameAndShortNameAreUnique(company, user, password, serverName,
                                                RENBERENSupportedEntityTypeHelper.GetEntityTypeString(EntityType),
                                                Name, ShortName))
         {
            throw new ApiValidationException(string.Format(StringsCustomerFacing.EntityAlreadyExists_Message, RENBERENSupportedEntityTypeHelper.GetEntityTypeString(EntityType).ToLower()));
         }

         // validate we have a name
         if (string.IsNullOrEmpty(Name))
            throw new ApiValidationException(StringsCustomerFacing.CompanyOrFirstLastNameRequired_Message);
      }
      
      /// <summary>
      /// Walks every public property of the runtime type, including subclass properties, and passes
      /// each property's value to every ApiValidationAttribute found on it, inherited attributes
      /// included.
      /// </summary>
      public void ValidateSchema()
      {
         System.Reflection.PropertyInfo[] properties = GetType().GetProperties();
         foreach (System.Reflection.PropertyInfo prop in properties)
         { 
            object[] attributes = prop.GetCustomAttributes(true);
            foreach (object attribute in attributes)
            {
               if (attribute is ApiValidationAttribute apiValidator)
               {
                  object valueToValidate = prop.GetValue(this, null);
                  apiValidator.Validate(valueToValidate);
               }
            }
         }
      }

      /// <summary>
      /// For example, a 20-character Name with an empty ShortName yields its first 15 characters,
      /// which are also saved into ShortName. A Name of 15 characters or fewer is used whole, and
      /// an existing ShortName is never changed.
      /// </summary>
      protected string SetShortNameFromNameIfEmpty()
      {
         if (string.IsNullOrEmpty(ShortName) && !string.IsNullOrEmpty(Name))
         {
            ShortName = (Name.Length > 15) ? Name.Substring(0, 15) : Name;
         }
         return ShortName;
      }

      // member variables
      private static string _actUserID = string.Empty;
      private List<RENBERENContact> _contacts = new List<RENBERENContact>();
      private string _name = string.Empty;
      private string _shortName = string.Empty;
      private string _actEntityId = string.Empty;
      private string _actEntityType = string.Empty;
      /// <summary>
      /// Has no initializer, so it stays null until set, unlike the other string fields, which
      /// start empty.
      /// </summary>
      private string _lastUpdatedCompany;
      private bool _promptForRequiredEntityInformation = false;
   }
}
