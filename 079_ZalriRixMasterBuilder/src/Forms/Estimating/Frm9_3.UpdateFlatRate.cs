using System;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	internal partial class Frm9_3 : VbxForm
	{
		/// <summary>
		/// Update Flat Rate Assemblies: shows an assembly, works out its flat rates as the
		/// Calculate Flat Rate button does and saves it, keeping the form on it (Aply). True when
		/// the assembly was saved.
		/// </summary>
		internal bool UpdateFlatRate(Connection connection, decimal assembly)
		{
			Dsp_Rcd(connection, assembly);
			if (MBString.Str_Num_Val(Text1[0].Text) != assembly)
			{
				return false;
			}
			Clc_Rte(connection);
			Aply = -1;
			Mnu_Save_Click(Mnu_Save, EventArgs.Empty);
			Aply = 0;
			return IsRecordChanged() == 0;
		}
	}
}
