/*
 * Plain data holders for sales tax reporting: CombinedSalesTax carries one invoice's district,
 * job, client and amount totals, plus a list of TaxDetail rows that break that tax down by taxing
 * entity. Both classes set every property straight from their constructor arguments and do no
 * calculation or validation.
 */
using System.Collections.Generic;

namespace ZalriRix.Reporting
{
	public partial class ServiceReports
	{
		public ServiceReports()
		{
		}
	}

	public class CombinedSalesTax
	{
		public int TaxDistrict { get; set; }
		public string DistrictName { get; set; }
		public decimal TaxRate { get; set; }
		public bool IsServiceRecord { get; set; }
		public decimal InvoiceRecordNumber { get; set; }
		public string JobName { get; set; }
		public string ClientName { get; set; }
		public decimal JobNumber { get; set; }
		public decimal ClientNumber { get; set; }
		public string InvoiceNumber { get; set; }
		public string InvoiceDate { get; set; }
		public decimal NonTaxable { get; set; }
		public decimal Taxable { get; set; }
		public decimal SalesTax { get; set; }
		/// <summary>
		/// The only constructor always overwrites this empty list with the list it is given, so the
		/// object shares the caller's list rather than a copy, and a null argument leaves this
		/// field null.
		/// </summary>
		public List<TaxDetail> TaxDetails = new List<TaxDetail>();

		public CombinedSalesTax(int taxDistrict, string districtName, decimal taxRate, bool isServiceRecord, decimal invoiceRecordNumber, string jobName,
								string clientName, decimal jobNumber, decimal clientNumber, string invoiceNumber, string invoiceDate, decimal nonTaxable,
								decimal taxable, decimal salesTax, List<TaxDetail> taxDetails)
		{
			TaxDistrict = taxDistrict;
			DistrictName = districtName;
			TaxRate = taxRate;
			IsServiceRecord = isServiceRecord;
			InvoiceRecordNumber = invoiceRecordNumber;
			JobName = jobName;
			ClientName = clientName;
			JobNumber = jobNumber;
			ClientNumber = clientNumber;
			InvoiceNumber = invoiceNumber;
			InvoiceDate = invoiceDate;
			NonTaxable = nonTaxable;
			Taxable = taxable;
			SalesTax = salesTax;
			TaxDetails = taxDetails;
		}
	}

	public class TaxDetail
	{
		public int TaxDistrict { get; set; }
		public decimal InvoiceRecordNumber { get; set; }
		public int TaxEntity { get; set; }
		public string EntityName { get; set; }
		public decimal SubjectTax { get; set; }
		public decimal TaxRate { get; set; }
		public decimal TaxAmount { get; set; }
		public bool IsServiceRecord { get; set; }

		/// <summary>
		/// Each detail repeats the district, invoice record number and service flag of its parent
		/// record, so a detail row can be matched back to a CombinedSalesTax by those values.
		/// </summary>
		public TaxDetail(int taxDistrict, decimal invoiceRecordNumber, int taxEntity, string entityName, decimal subjectTax, decimal taxRate, 
						 decimal taxAmount, bool isServiceRecord)
		{
			TaxDistrict = taxDistrict;
			InvoiceRecordNumber = invoiceRecordNumber;
			TaxEntity = taxEntity;
			EntityName = entityName;
			SubjectTax = subjectTax;
			TaxRate = taxRate;
			TaxAmount = taxAmount;
			IsServiceRecord = isServiceRecord;
		}
	}
}
