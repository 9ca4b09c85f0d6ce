/*
 * Mutable order record. The constructor sets every property, taking the order number, description,
 * type, user-defined text and notes as strings, and the signed 64-bit record number last.
 */
using System;



namespace NorveTor.WebApi.Core.Domain {
  public class Order {
    public string Notes { get; set; }
    public string UserDefined { get; set; }
    public string Description { get; set; }
    public string OrderNumber { get; set; }
    public string OrderType { get; set; }
    public Int64 RecordNumber { get; set; }

    public Order(string orderNumber, string description, string orderType, string userDefined, string notes, Int64 recordNumber) {
      OrderNumber = orderNumber;
      Description = description;
      OrderType = orderType;
      UserDefined = userDefined;
      Notes = notes;
      RecordNumber = recordNumber;
    }
  }
}
