/*
 * Settings block of a payment request, nested as SinglePayment and then TransactionBase, with one
 * Enabled and Visible pair for each of five fields. The pair types are identical but separate, so
 * each field element keeps its own name. Both flags default to false and are always written when
 * their parent node is present.
 */
using System;

namespace NorveTor.SpsWrapper.Payment
{
   public class UI_Settings
    {
        public UI_Single_Payment SinglePayment;
    }

   public class UI_Single_Payment
    {
        public UI_Transaction_Base TransactionBase;
    }

   public class UI_Transaction_Base
   {
       public UI_Reference1 Reference1;
       public UI_Amount Amount;
       public UI_TaxAmount TaxAmount;
       public UI_ShippingAmount ShippingAmount;
       public UI_AuthCode AuthCode;
   }
   
   public class UI_Reference1
   {
       public Boolean Enabled { get; set; }
       public Boolean Visible { get; set; }
   }

   public class UI_Amount
   {
       public Boolean Enabled { get; set; }
       public Boolean Visible { get; set; }
   }

   public class UI_TaxAmount
   {
       public Boolean Enabled { get; set; }
       public Boolean Visible { get; set; }
   }

   public class UI_ShippingAmount
   {
       public Boolean Enabled { get; set; }
       public Boolean Visible { get; set; }
   }

   public class UI_AuthCode
   {
       public Boolean Enabled { get; set; }
       public Boolean Visible { get; set; }
   }
}
