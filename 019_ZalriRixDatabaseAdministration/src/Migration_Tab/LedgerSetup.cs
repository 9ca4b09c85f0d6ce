/*
 * Holds ledger decimal amounts and account range strings as static shared state, so every caller
 * reads and writes one common set of values.
 */
using System;
using ZalriRix.DB;

namespace ZalriRix.DatabaseAdministration.Migration_Tab
{
	internal static class LedgerSetup
	{
		#region Properties

		internal static decimal AccountsReceivable
		{
			get;
			set;
		}
		
		internal static decimal AccountsPayable
		{
			get;
			set;
		}
		
		internal static decimal ServiceReceivable
		{
			get;
			set;
		}
		
		internal static decimal Inventory
		{
			get;
			set;
		}
		
		internal static decimal EquipmentAsset
		{
			get;
			set;
		}
		
		internal static decimal EquipmentDepreciation
		{
			get;
			set;
		}
		
		internal static decimal EquipmentLoans
		{
			get;
			set;
		}

		/// <summary>
		/// Holds 17 slots, all null until assigned; the length is fixed, so an index above 16
		/// throws IndexOutOfRangeException.
		/// </summary>
		internal static string[] AccountRanges = new String[17];

		#endregion
	}
}
