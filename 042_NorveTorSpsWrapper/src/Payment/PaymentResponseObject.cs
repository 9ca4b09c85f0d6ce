/*
 * Flat result record for a payment, with no behaviour of its own: booleans start false, StatusCode
 * and Amount start at zero, and every string starts empty, so a field that is never filled reads
 * as empty rather than null.
 */
using System;

namespace NorveTor.SpsWrapper.Payment
{
   public class PaymentResponseObject
   {
       public Boolean UnexpectedError;
       public Int32 StatusCode;
       /// <summary>
       /// Amount is a Decimal here, while the requests carry it as a string.
       /// </summary>
       public Decimal Amount;

       public String StatusDescription      = String.Empty;
       public String ResponseIndicator      = String.Empty;
       public String ResponseCode           = String.Empty;
       public String ResponseMessage        = String.Empty;
       public String AuthCode               = String.Empty;
       public String AVSResult              = String.Empty;
       public String CVVResult              = String.Empty;
       public String VANReference           = String.Empty;
       public String TransactionID          = String.Empty;
       public String Last4                  = String.Empty;
       public String PaymentDescription     = String.Empty;
       public String PaymentTypeID          = String.Empty;
       public String Reference1             = String.Empty;
       public String TransactionDate        = String.Empty;
       public String EntryMode              = String.Empty;
       public String NetworkID              = String.Empty;
       public String CardExpirationDate     = String.Empty;
       public String CurrencyCode           = String.Empty;
       /// <summary>
       /// Signature image data and its format are held as strings, so binary image data has to be
       /// encoded as text to fit.
       /// </summary>
       public String SignatureImageData     = String.Empty;
       public String SignatureFormat        = String.Empty;

       /// <summary>
       /// When copied into PaymentObject.GUID, a non-empty value makes PaymentHelper send an UPDATE
       /// vault request instead of CREATE.
       /// </summary>
       public String VaultGUID              = String.Empty;

       /// <summary>
       /// Customer fields here use MiddleInitial, Address1 and Address2, unlike MI, AddressLine1
       /// and AddressLine2 on the request side, so copying between the two needs explicit mapping.
       /// </summary>
       public String FirstName              = String.Empty;
       public String MiddleInitial          = String.Empty;
       public String LastName               = String.Empty;
       public String Address1               = String.Empty;
       public String Address2               = String.Empty;
       public String City                   = String.Empty;
       public String State                  = String.Empty;
       public String ZipCode                = String.Empty;
       public String Country                = String.Empty;
       public String EmailAddress           = String.Empty;

       /// <summary>
       /// These five codes are kept as opaque strings; nothing here interprets them.
       /// </summary>
       public String AID                    = String.Empty;
       public String TVR                    = String.Empty;
       public String IAD                    = String.Empty;
       public String TSI                    = String.Empty;
       public String ARC                    = String.Empty;
   }
}
