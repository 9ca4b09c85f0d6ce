namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	// Numbers the payroll screens name. The payroll numbers are the ones the screens list
	// (7-7 calculation lists, 5-3-10 system pay types, 5-3-1 calculation methods); Taxes
	// numbers the subject-wage columns of TtlSub in 5-2-3.

	/// <summary>System pay type of a pay type (paytyp.systyp).</summary>
	internal enum SystemPayType
	{
		REGULAR = 1,
		OVERTIME = 2,
		PREMIUM = 3,
		SICK = 4,
		VACATION = 5,
		HOLIDAY = 6,
		PiecePay = 7,
		PerDiem = 8,
		Miscellaneous = 9,
		// No screen lists the system pay types past 9.
		Bonus = 10,
		OtherPay = 11,
		EmployeeTaxable = 12
	}

	/// <summary>Columns of the subject-wage adjustments (TtlSub) in payroll computing.</summary>
	internal enum Taxes
	{
		SscTax = 1,
		MedTax = 2,
		FedTax = 3,
		FtaTax = 4,
		SteTax = 5,
		SteUnp = 6,
		SteDsd = 7,
		Wkrcmp = 8,
		LibIns = 9,
		LocTax = 10
	}

	/// <summary>Tax types (paycal.taxtyp) of employer taxes.</summary>
	internal enum EmployerTaxes
	{
		sui = 9,
		ess = 21
	}

	/// <summary>Tax types (paycal.taxtyp) of employee taxes.</summary>
	internal enum EmployeeTaxes
	{
		sdi = 10,
		eitc = 17,
		obtFit = 19
	}

	/// <summary>Calculation methods (paycal.clcmth).</summary>
	internal enum E_CLC_METH
	{
		Gross = 1,
		TotalWages = 2,
		BasedOn = 7,
		Tables = 17
	}

	/// <summary>
	/// Calculation methods (paycal.clcmth) under the names 5-2-3 uses: 1 % gross pay, 6 % disposable
	/// income (net), and 12-16 the Reg/Ovt/Prm methods, the ones that figure an hours amount.
	/// </summary>
	internal enum CalculationMethods
	{
		AmtCalcOnGross = 1,
		DeductionsFromNet = 6,
		SubjFedWithheldCredit = 12,
		SubjEICCCredit = 13,
		SubjIncTaxBracket = 14,
		DedByPayType = 15,
		ExcessPayByPayType = 16
	}

	/// <summary>How an ACA covered individual relates to the employee (RelationIndex); 0 is the employee.</summary>
	internal enum RelationToPolicy
	{
		Self = 0
	}

	/// <summary>General ledger account types (lgract.acttyp).</summary>
	internal enum GLAccountType
	{
		Job = 3
	}

	// Message box style and answer numbers (as in MBMessageBox) under the names the payroll screens use.
	internal static class MBBoxType { public const int YesNo = 4, Question = 32, Information = 64, DefaultButton2 = 256; }
	internal static class MsgBoxStyle { public const int YesNo = 4, Question = 32, DefaultButton2 = 256; }
	internal static class MsgBoxResult { public const int Cancel = 2, Yes = 6, No = 7; }
	internal static class MBResult { public const int Yes = 6, No = 7; }
	internal static class MsgBoxConstants { public const int vbYesNo = 4, vbQuestion = 32, vbInformation = 64; }
	internal static class VbQueryResult { public const int vbYes = 6; }
	internal static class MBValueConstants { public const int vbFalse = 0, vbCancel = 2, vbYes = 6; }
	internal static class MBConstants { public const int vbYesNo = 4, vbQuestion = 32, IDCANCEL = 2, IDYES = 6, IDNO = 7; }
	internal static class MsgResponse { public const int OK = 1, Yes = 6; }
	internal static class EnumDefines { internal static class MbButtons { public const int vbOKCancel = 1, vbYesNoCancel = 3, vbYesNo = 4; } }

	/// <summary>Show style of FormManager.Frm_Shw_Frm.</summary>
	internal static class Modality { public const int MODELESS = 0, MODAL = 1; }
	internal static class FormShowConstants { public const int vbModal = 1; }

	internal enum KeyCodeConstants { vbKeyF8 = 119 }
}
