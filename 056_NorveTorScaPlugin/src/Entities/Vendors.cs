/*
 * Returns one Vendor per actpay row in recnum order, filling number, name, type and street address
 * from the query and leaving the other contact fields empty. The vendor type is resolved per row
 * by a separate Dbs_Get_Fld lookup, so each vendor costs one extra read besides the open, next,
 * close query cycle.
 */
using System.Collections.Generic;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using ZalriRix.DB;
using ZalriRix.StringUtilities;

namespace NorveTor.ScaPlugin.Entities
{
    internal class Vendors
    {
        internal static Vendor[] GetVendors(string connectionInfo)
        {
            var vendorList = new List<Vendor>();

            var VENDOR_FIELD_LIST = "recnum,vndnme,vndtyp,addrs1,addrs2,ctynme,state_,zipcde";
            var queryVendor = "Select " + VENDOR_FIELD_LIST + " from actpay order by actpay.recnum";

            var numberOfVendorFields = MBString.Str_Ins_Cnt(VENDOR_FIELD_LIST, ",") + 2;
            var vendorField = new string[numberOfVendorFields];
            var vendorFieldLength = new int[2];
            var vendorBuffer = new string[2];
            var queryVendorID = 0;
            var vendorFieldCount = 0;

            var sagaQueryAction = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), queryVendor, vendorField, ref VENDOR_FIELD_LIST, ref queryVendorID, ref vendorFieldLength, ref vendorBuffer, ref vendorFieldCount);

            while (sagaQueryAction != 0)
            {
                var vendorNumber = vendorField[1];
                var vendorName = vendorField[2];
                var vendorDescription = vendorField[2];
                // typnme from vndtyp where recnum equals this vendor's vndtyp column.
                var vendorType = GetVendorTypeDescription(vendorField[3]);
                var streetAddress1 = vendorField[4];
                var streetAddress2 = vendorField[5];
                var city = vendorField[6];
                var state = vendorField[7];
                var postalCode = vendorField[8];
                // Country, phone, fax, e-mail, web address and tax number have no source column
                // here and go out as empty strings.
                var country = string.Empty;
                var phone = string.Empty;
                var fax = string.Empty;
                var emailAddress = string.Empty;
                var webAddress = string.Empty;
                var vendorTaxNumber = string.Empty;

                // Argument order differs from the field list: the tax number is second and phone
                // comes before postal code, so a swap here would compile but shift values.
                vendorList.Add(new Vendor(vendorNumber, vendorTaxNumber, vendorName, vendorDescription, vendorType, streetAddress1, streetAddress2, city, state, phone, postalCode, country, fax, emailAddress, webAddress));
                sagaQueryAction = CBFunctions.Dbs_Nxt_Qry(0, vendorField, VENDOR_FIELD_LIST, queryVendorID, vendorFieldLength, vendorBuffer);
            }
            sagaQueryAction = CBFunctions.Dbs_Cls_Qry(ref queryVendorID, vendorBuffer);

            return vendorList.ToArray();
        }

        private static string GetVendorTypeDescription(string vendorTypeNumber)
        {
            string type = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "vndtyp", "typnme", vendorTypeNumber, "recnum");
            return type;
        }
    }
}
