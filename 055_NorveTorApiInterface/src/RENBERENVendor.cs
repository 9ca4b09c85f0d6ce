/*
 * Models a vendor, tagged Company for the memo stamp, and builds a VendorAddNextRq from its name,
 * short name, street address, vendor type and memo. The address properties carry validation
 * attributes that the base ValidateSchema reads. When PromptForRequiredEntityInformation is on,
 * the required-information dialog always appears first, and its accepted values replace vendor
 * type, name and short name. Dismissing the dialog returns UserCanceled and leaves the out action
 * null.
 */
using NorveTor.ApiInterface.UI;
using NorveTor.ApiInterface.ValidationAttributes;
using NorveTor.ApiInterface.XmlSerialization;
using NorveTor.ApiInterface.XmlSerialization.SMBEntities;

using System.Windows.Forms;
using System.Xml.Serialization;

namespace NorveTor.ApiInterface
{
   public class RENBERENVendor : RENBERENEntity
   {
      public RENBERENVendor()
      {
         // override our base ActEntityType
         ActEntityType = "Company";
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
      /// Starts at -1 and is written to VendorTypeRef unchanged unless it is set directly or chosen
      /// in the dialog.
      /// </summary>
      public int VendorType
      {
         get => _vendorType;
         set => _vendorType = value;
      }

      /// <summary>
      /// Reports Vendor; the base Validate uses this to name the table for the uniqueness query.
      /// </summary>
      public override RENBERENSupportedEntityType EntityType
      {
         get
         {
            return RENBERENSupportedEntityType.Vendor;
         }
      }

      protected override RENBERENEntityUpdateResult GetApiEntityAction(string company, string user, string password,
                                                                    string serverName, out SmbXmlEntityAction action)
      {
         // The request is created before the dialog so a suggested ID can go into ObjectRef. The
         // action is set to null first because every return path must assign it.
         VendorAddNextRq actionAdd = new VendorAddNextRq();
         action = null;

         if (PromptForRequiredEntityInformation)
         {
            using (EntityRequiredInformationForm requiredInfoDlg = new EntityRequiredInformationForm(this.EntityType,
                                                                                                     company, user, password,
                                                                                                     serverName, this.Name))
            {
               if (requiredInfoDlg.ShowDialog() == DialogResult.OK)
               {
                  this.VendorType = requiredInfoDlg.SelectedVendorType;
                  this.Name = requiredInfoDlg.SuggestedEntityName;
                  this.ShortName = requiredInfoDlg.SuggestedEntityShortName;

                  // Without a suggested ID, ObjectRef keeps the request's own initial value.
                  if (requiredInfoDlg.SuggestedEntityID.HasValue)
                     actionAdd.ObjectRef.ObjectID = requiredInfoDlg.SuggestedEntityID.Value;
               }
               else
                  return RENBERENEntityUpdateResult.UserCanceled;
            }
         }           

         // need a VendorAdd call serialized from our Xml object
         actionAdd.Name = Name;
         // An empty ShortName is filled from the first 15 characters of Name and saved back on
         // this object.
         actionAdd.ShortName = SetShortNameFromNameIfEmpty();

         actionAdd.Addr1 = StreetAddress1;
         actionAdd.Addr2 = StreetAddress2;
         actionAdd.City = StreetCity;
         actionAdd.State = StreetState;
         actionAdd.PostalCode = StreetZip;
         actionAdd.VendorTypeRef.ObjectID = VendorType;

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
      private int _vendorType = -1;      
   }
}
