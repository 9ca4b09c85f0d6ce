/*
 * Builds a placeholder row for one key value and returns four things: the target table name, its
 * columns as one comma-joined string, the same columns split into names, and an array of values.
 * The key fills the record-number column, descriptive columns get "Unknown ..." text, and fixed
 * codes fill required columns. Some initializers first read an existing record number from another
 * table, either through paired CBFunctions open and close calls against DatabaseProps.DataPath or
 * through the Connection passed to the bid item and phase initializers. After building its
 * outputs, every initializer adds the key to a matching collection on ForeignKeyManager.
 */
using System;
using NorveTor.ORM;
using NorveTor.SQL;
using ZalriRix.DB;

namespace ZalriRix.DatabaseAdministration.Migration_Tab
{
	/// <summary>
	/// Every method has the signature (string, out string, out string, out string[], out string[])
	/// except BidItemInitializer and PhaseInitializer, which take a Connection first; all of them
	/// assign the same four outputs in the same roles.
	/// </summary>
	internal static class Initializers
	{
		/// <summary>
		/// For key "42" this yields recnum 42, "Unknown Vendor" as both name and short name, and
		/// inactv "1", then records 42 as a long in MigratedVendors.
		/// </summary>
		internal static void VendorInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "actpay";
			tableFields = "actpay.recnum,actpay.vndnme,actpay.shtnme,actpay.inactv";
			// Splitting the same text that goes out as tableFields keeps the two column views in
			// identical order, and table-qualified names such as "actpay.recnum" stay whole
			// because only commas split.
			fields = tableFields.Split(new char[] { ',' });
			// The leading null has no column in fields, so fieldData[i + 1] pairs with fields[i];
			// every initializer in this class keeps this one-longer layout, e.g. 4 columns and 5
			// values here.
			fieldData = new string[] { null, fieldValue, "Unknown Vendor", "Unknown Vendor", "1", };
			// long.Parse throws FormatException for a non-numeric key and OverflowException beyond
			// the long range, and because it runs after every out value is assigned, a bad key
			// throws before anything is recorded.
			ForeignKeyManager.MigratedVendors.Add(long.Parse(fieldValue));
		}

		/// <summary>
		/// Same shape as the vendor placeholder with one extra column: status takes the fixed code
		/// and inactv is "1".
		/// </summary>
		internal static void JobInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			const string status = "6"; // Active Job
			tableName = "actrec";
			tableFields = "actrec.recnum,actrec.jobnme,actrec.shtnme,actrec.status,actrec.inactv";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Job", "Unknown Job", status, "1", };
			ForeignKeyManager.MigratedJobs.Add(long.Parse(fieldValue));
		}

		/// <summary>
		/// Shortest form used here: a recnum from the key plus one name column, with the key
		/// tracked as a long.
		/// </summary>
		internal static void AlertQueryInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "altqry";
			tableFields = "altqry.recnum,altqry.qrynme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Alert Query" };
			ForeignKeyManager.MigratedAlertQueries.Add(long.Parse(fieldValue));
		}

		/// <summary>
		/// The key is parsed as int, so a value above Int32.MaxValue throws OverflowException here
		/// even though the long-keyed initializers would accept it.
		/// </summary>
		internal static void AppointmentTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "apttyp";
			tableFields = "apttyp.recnum,apttyp.dscrpt";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedAppointmentTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Assembly classes are tracked as long, unlike most small lookup tables in this class,
		/// which use int.
		/// </summary>
		internal static void AssemblyClassInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "asmcls";
			tableFields = "asmcls.recnum,asmcls.clsnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Class" };
			ForeignKeyManager.MigratedAssemblyClasses.Add(long.Parse(fieldValue));
		}

		/// <summary>
		/// asmunt receives the plain word "Unknown" rather than a longer placeholder phrase.
		/// </summary>
		internal static void AssemblyInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "assemb";
			tableFields = "assemb.recnum,assemb.asmnme,assemb.asmunt,assemb.inactv";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Assembly", "Unknown", "1", };
			ForeignKeyManager.MigratedAssemblies.Add(long.Parse(fieldValue));
		}

		/// <summary>
		/// Creates a bid item under an existing job, so the key carries both the job number and the
		/// item number, and the job's row GUID is fetched through the given connection to fill
		/// _idref.
		/// </summary>
		internal static void BidItemInitializer(Connection connection, string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			// fieldValue is expected as "<job recnum>\t<item number>", e.g. "125\t3"; a value
			// without a tab yields one element, and reading fieldValues[1] then throws
			// IndexOutOfRangeException.
			string[] fieldValues = fieldValue.Split('\t');
			string recnum = fieldValues[0];
			string itemNumber = fieldValues[1];
			// gid stays empty when no actrec row matches the job, so the _idref column then
			// receives an empty string rather than a GUID.
			string gid = string.Empty;

			// The reader is disposed before the command, in reverse order of creation, and both
			// are gone before any out value is assigned.
			using (Command command = connection.CreateCommand())
			{
				// Convert.ToInt64 throws FormatException for a non-numeric job part before any
				// query runs.
				command.SetParameter("job", Convert.ToInt64(recnum));
				// The job number goes in as the @job parameter rather than being joined into the
				// SQL text, and only the first row, if any, is read.
				using (Reader reader = command.ExecuteQuery("SELECT [_idnum] FROM [actrec] WHERE [recnum] = @job"))
				{
					if (reader.Read())
					{
						// GetGuid(0) reads the only selected column, and ToString gives the
						// standard hyphenated GUID text written to _idref.
						gid = reader.GetGuid(0).ToString();
					}
				}
			}

			tableName = "biditm";
			// _idref comes first in this column list, so fieldData[1] is gid and the job recnum
			// shifts to fieldData[2], with the item number in fieldData[3].
			tableFields = "biditm._idref,biditm.recnum,biditm.itmnum,biditm.itmnme,biditm.itmtyp";
			fields = tableFields.Split(new char[] { ',' });
			const string itemType = "1"; // Unit
			// The item number is compared as text, so "00" or " 0" do not count as zero and take
			// the "Unknown Bid Item" branch.
			if (itemNumber == "0")
			{
				// Unassigned bid item:
				fieldData = new string[] { null, gid, recnum, itemNumber, "None", itemType, };
			}
			else
			{
				fieldData = new string[] { null, gid, recnum, itemNumber, "Unknown Bid Item", itemType, };
			}
			// The whole tab-joined string is recorded, so the same item number under two jobs
			// makes two entries, e.g. "125\t3" and "126\t3".
			ForeignKeyManager.MigratedBidItems.Add(fieldValue);
		}

		/// <summary>
		/// prvabr receives the fixed value "ZZ", and the key is tracked as an int.
		/// </summary>
		internal static void TaxCodeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "ca_tax";
			tableFields = "ca_tax.recnum,ca_tax.dscrpt,ca_tax.prvabr";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Tax Code", "ZZ" };
			ForeignKeyManager.MigratedTaxCodes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Change types are tracked as int, like the other two-column type tables in this class.
		/// </summary>
		internal static void ChangeTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "chgtyp";
			tableFields = "chgtyp.recnum,chgtyp.typnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedChangeTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Client statuses get a stsnme placeholder; ClientInitializer reads clnsts to fill a
		/// client's status, so rows made here can become that value.
		/// </summary>
		internal static void ClientStatusInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "clnsts";
			tableFields = "clnsts.recnum,clnsts.stsnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Status" };
			ForeignKeyManager.MigratedClientStatuses.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Same two-column pattern, writing typnme and tracking the key as an int.
		/// </summary>
		internal static void ClientTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "clntyp";
			tableFields = "clntyp.recnum,clntyp.typnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedClientTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Writes conlst and records the key in MigratedServiceContracts; ContractTypeInitializer
		/// uses that same table and collection, and only the description text differs between them.
		/// </summary>
		internal static void ServiceContractInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "conlst";
			tableFields = "conlst.recnum,conlst.dscrpt";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Contract" };
			ForeignKeyManager.MigratedServiceContracts.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Besides the key, the coresp row needs a jobnum, so one recnum is read from actrec
		/// through CBFunctions before the row is built.
		/// </summary>
		internal static void CorrespondenceInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			const int HNDL = 0;
			int bufferSize = 0, recordLength = 0;
			int[] fileNumbers = new int[2];
			// types begins as the same two-element array as fieldList and is passed by ref, so the
			// open call may replace it, and Dbs_Cls_Qry then receives whatever types holds
			// afterwards.
			string[] fieldList = new string[2], types, data;
			string recnum, lockKey;
			string sqlQuery;

			types = fieldList;
			data = new string[2];
			// data[1] is where the queried value is read after the calls; setting it to empty
			// first means an untouched slot yields empty text instead of the array's default null.
			data[1] = string.Empty;

			lockKey = "recnum";
			// The query has no filter, so the jobnum used is whatever recnum the open call leaves
			// in data[1].
			sqlQuery = "Select " + lockKey + " from actrec";
			CBFunctions.Dbs_Opn_Qry(HNDL, DatabaseProps.DataPath, sqlQuery, data, ref lockKey, ref bufferSize, ref fileNumbers, ref types,
			  ref recordLength);
			// The close follows the open directly, and data[1] is read only after both calls.
			CBFunctions.Dbs_Cls_Qry(ref bufferSize, types);

			recnum = data[1];
			const string status = "4"; // Unopened

			tableName = "coresp";
			tableFields = "coresp.recnum,coresp.jobnum,coresp.dscrpt,coresp.status";
			fields = tableFields.Split(new char[] { ',' });
			// The queried actrec recnum lands in jobnum, while description and status are fixed.
			fieldData = new string[] { null, fieldValue, recnum, "Unknown Correspondence", status };
			ForeignKeyManager.MigratedCorrespondence.Add(long.Parse(fieldValue));
		}

		internal static void CorrespondenceTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "cortyp";
			tableFields = "cortyp.recnum,cortyp.typnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedCorrespondenceTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Fills divnum with a recnum read from cstdiv using the same open, close and read-data[1]
		/// sequence as CorrespondenceInitializer.
		/// </summary>
		internal static void CostCodeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			const int HNDL = 0;
			int bufferSize = 0, recordLength = 0;
			int[] fileNumbers = new int[2];
			string[] fieldList = new string[2], types, data;
			string recnum, lockKey;
			string sqlQuery;

			types = fieldList;
			data = new string[2];
			data[1] = string.Empty;

			lockKey = "recnum";
			sqlQuery = "Select " + lockKey + " from cstdiv";
			CBFunctions.Dbs_Opn_Qry(HNDL, DatabaseProps.DataPath, sqlQuery, data, ref lockKey, ref bufferSize, ref fileNumbers, ref types,
			  ref recordLength);
			CBFunctions.Dbs_Cls_Qry(ref bufferSize, types);

			recnum = data[1];

			tableName = "cstcde";
			tableFields = "cstcde.recnum,cstcde.cdenme,cstcde.divnum,cstcde.inactv";
			fields = tableFields.Split(new char[] { ',' });
			// inactv gets "Y" here, whereas several other placeholders put "1" in their inactv
			// column.
			fieldData = new string[] { null, fieldValue, "Unknown Cost Code", recnum, "Y" };
			// Cost code keys are parsed as decimal, so a fractional key such as "10.5" is accepted
			// under a culture that uses '.' as the decimal separator, and the key text itself is
			// written unchanged to recnum.
			ForeignKeyManager.MigratedCostCodes.Add(decimal.Parse(fieldValue));
		}

		internal static void CostDivisionInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "cstdiv";
			tableFields = "cstdiv.recnum,cstdiv.divnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Division" };
			ForeignKeyManager.MigratedCostDivisions.Add(long.Parse(fieldValue));
		}

		/// <summary>
		/// Departments are tracked as long, with dptnme as the only filled descriptive column.
		/// </summary>
		internal static void DepartmentInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "dptmnt";
			tableFields = "dptmnt.recnum,dptmnt.dptnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Department" };
			ForeignKeyManager.MigratedDepartments.Add(long.Parse(fieldValue));
		}

		/// <summary>
		/// Absence reasons are tracked as int, with resabs holding the placeholder text.
		/// </summary>
		internal static void AbsenceInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "empabs";
			tableFields = "empabs.recnum,empabs.resabs";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Absence" };
			ForeignKeyManager.MigratedAbsences.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Runs two lookups in sequence through one shared data array, a paypst recnum for the
		/// paypst column and then a wkrcmp recnum for the wrkcmp column, before building a
		/// twelve-column employee row.
		/// </summary>
		internal static void EmployeeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			const int HNDL = 0;
			int bufferSize = 0, recordLength = 0;
			int[] fileNumbers = new int[2];
			string[] fieldList = new string[2], types, data;
			string pData1, pData2, lockKey;
			string sqlQuery;

			types = fieldList;
			data = new string[2];

			data[1] = string.Empty;
			lockKey = "recnum";
			sqlQuery = "Select " + lockKey + " from paypst";
			CBFunctions.Dbs_Opn_Qry(HNDL, DatabaseProps.DataPath, sqlQuery, data, ref lockKey, ref bufferSize, ref fileNumbers, ref types,
			  ref recordLength);
			CBFunctions.Dbs_Cls_Qry(ref bufferSize, types);

			// pData1 is copied before data[1] is cleared, because the second query reuses the same
			// slot.
			pData1 = data[1];
			data[1] = string.Empty;
			// lockKey is passed by ref, so it is set to "recnum" again before the second query in
			// case the first call changed it.
			lockKey = "recnum";
			sqlQuery = "Select " + lockKey + " from wkrcmp";
			CBFunctions.Dbs_Opn_Qry(HNDL, DatabaseProps.DataPath, sqlQuery, data, ref lockKey, ref bufferSize, ref fileNumbers, ref types,
			  ref recordLength);
			CBFunctions.Dbs_Cls_Qry(ref bufferSize, types);

			pData2 = data[1];

			const string unknown = "Unknown";

			tableName = "employ";
			tableFields = "employ.recnum,employ.lstnme,employ.fstnme,employ.taxste,employ.status,employ.gender,employ.payprd,employ.emptyp,employ.paypst,employ.wrkcmp,employ.fullst,employ.fulfst";
			fields = tableFields.Split(new char[] { ',' });
			// Values line up with the twelve columns after the leading null: recnum, lstnme,
			// fstnme, taxste, status, gender, payprd, emptyp, paypst, wrkcmp, fullst and fulfst.
			// The last two join the same constant in two forms, "Unknown, Unknown" and "Unknown
			// Unknown".
			fieldData = new string[] { null, fieldValue, unknown, unknown, "ZZ", "7", "1", "1", "1", pData1, pData2, unknown + ", " + unknown, unknown + " " + unknown };
			ForeignKeyManager.MigratedEmployees.Add(long.Parse(fieldValue));
		}

		/// <summary>
		/// Same five-column shape as JobInitializer, with a shortened "Unknown Equip" short name
		/// and its own fixed status.
		/// </summary>
		internal static void EquipmentInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			const string status = "3"; // Active Equipment
			tableName = "eqpmnt";
			tableFields = "eqpmnt.recnum,eqpmnt.eqpnme,eqpmnt.shtnme,eqpmnt.status,eqpmnt.inactv";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Equipment", "Unknown Equip", status, "1", };
			ForeignKeyManager.MigratedEquipment.Add(long.Parse(fieldValue));
		}

		/// <summary>
		/// Equipment types are tracked as int, while EquipmentInitializer tracks equipment as long.
		/// </summary>
		internal static void EquipmentTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "eqptyp";
			tableFields = "eqptyp.recnum,eqptyp.typnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedEquipmentTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// User groups use grpnme and are tracked as int.
		/// </summary>
		internal static void UserGroupInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "grplst";
			tableFields = "grplst.recnum,grplst.grpnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown User Group" };
			ForeignKeyManager.MigratedUserGroups.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Incident types use dscrpt rather than typnme for the placeholder text.
		/// </summary>
		internal static void IncidentTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "inctyp";
			tableFields = "inctyp.recnum,inctyp.dscrpt";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedIncidentTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Inventory locations use locnme and are tracked as int.
		/// </summary>
		internal static void InventoryLocationInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "invloc";
			tableFields = "invloc.recnum,invloc.locnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Location" };
			ForeignKeyManager.MigratedInventoryLocations.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Mirrors BidItemInitializer: the key is "&lt;job recnum&gt;\t&lt;phase number&gt;", the
		/// job's _idnum GUID becomes _idref (empty when no job matches), phase "0" is named "None",
		/// and the whole tab string is recorded.
		/// </summary>
		internal static void PhaseInitializer(Connection connection, string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			string[] fieldValues = fieldValue.Split('\t');
			string recnum = fieldValues[0];
			string phaseNumber = fieldValues[1];
			string gid = string.Empty;

			using (Command command = connection.CreateCommand())
			{
				command.SetParameter("job", Convert.ToInt64(recnum));
				using (Reader reader = command.ExecuteQuery("SELECT [_idnum] FROM [actrec] WHERE [recnum] = @job"))
				{
					if (reader.Read())
					{
						gid = reader.GetGuid(0).ToString();
					}
				}
			}

			tableName = "jobphs";
			tableFields = "jobphs._idref,jobphs.recnum,jobphs.phsnum,jobphs.phsnme";
			fields = tableFields.Split(new char[] { ',' });
			// As with bid items, the check is a plain text comparison with "0", so only that exact
			// string gives the "None" name.
			if (phaseNumber == "0")
			{
				// Unassigned phase:
				fieldData = new string[] { null, gid, recnum, phaseNumber, "None", };
			}
			else
			{
				fieldData = new string[] { null, gid, recnum, phaseNumber, "Unknown Phase", };
			}
			ForeignKeyManager.MigratedPhases.Add(fieldValue);
		}

		/// <summary>
		/// Job types are tracked as int, with typnme holding the placeholder.
		/// </summary>
		internal static void JobTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "jobtyp";
			tableFields = "jobtyp.recnum,jobtyp.typnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedJobTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Lead sources use srcnme and are tracked as int.
		/// </summary>
		internal static void LeadSourceInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "ledsrc";
			tableFields = "ledsrc.recnum,ledsrc.srcnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Source" };
			ForeignKeyManager.MigratedLeadSources.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Derives the account type from where the key falls in LedgerSetup.AccountRanges, then
		/// derives the normal balance from that type, so the placeholder account is classified
		/// rather than left untyped.
		/// </summary>
		internal static void AccountInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			int accountType = 0, normalBalance = 0;
			decimal account = decimal.Parse(fieldValue);

			// Index 0 of AccountRanges is never compared, and accountType becomes the first index
			// from 1 whose bound exceeds the account. Example: bounds "1000" at 1 and "2000" at 2
			// with account 1500 fails at i=1, passes at i=2 and gives type 2.
			for (int i = 1; i < LedgerSetup.AccountRanges.Length; i++)
			{
				if (account < decimal.Parse(LedgerSetup.AccountRanges[i]))
				{
					accountType = i;
					// Leaving at the first match matters because the bounds are checked in index
					// order; without the break, a later bound that is also larger would overwrite
					// the type.
					break;
				}
			}
			// If no bound exceeds the account, accountType is still 0 and falls into the debit
			// branch. Types 6 to 9, 11 and 12 take 2 and every other value takes 1, e.g. type 7
			// gives 2 and type 10 gives 1.
			if ((accountType >= 6 && accountType <= 9) || accountType == 11 || accountType == 12)
			{
				normalBalance = 2; // credit
			}
			else
			{
				normalBalance = 1; // debit
			}

			tableName = "lgract";
			tableFields = "lgract.recnum,lgract.shtnme,lgract.lngnme,lgract.acttyp,lgract.dbtcrd,lgract.inactv";
			fields = tableFields.Split(new char[] { ',' });
			// Type and balance go out as text, and shtnme and lngnme share the same placeholder
			// name.
			fieldData = new string[] { null, fieldValue, "Unknown Account", "Unknown Account", accountType.ToString(), normalBalance.ToString(), "1" };
			// The key is parsed as decimal for the range test but recorded as long, so a
			// fractional key passes the loop and then throws FormatException here.
			ForeignKeyManager.MigratedAccounts.Add(long.Parse(fieldValue));
		}

		/// <summary>
		/// fieldValue carries two tab-separated parts: the second fills lgrsub.recnum and the first
		/// fills ctract. Example: "4000\t12" gives recnum 12 and ctract 4000.
		/// </summary>
		internal static void SubaccountInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			string[] fieldValues = fieldValue.Split('\t');
			string recnum = fieldValues[0];
			string controlAccount = fieldValues[1];

			tableName = "lgrsub";
			tableFields = "lgrsub.recnum,lgrsub.shtnme,lgrsub.lngnme,lgrsub.ctract,lgrsub.inactv";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, controlAccount, "Unknown Subaccount", "Unknown Subaccount", recnum, "1" };
			// The whole tab string is recorded, so the collection holds the pair rather than the
			// subaccount number alone.
			ForeignKeyManager.MigratedSubaccounts.Add(fieldValue);
		}

		/// <summary>
		/// License types use typnme and are tracked as int.
		/// </summary>
		internal static void LicenseTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "lictyp";
			tableFields = "lictyp.recnum,lictyp.typnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedLicenseTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Payroll locales write their placeholder to loctax.dscrpt.
		/// </summary>
		internal static void PayrollLocaleInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "loctax";
			tableFields = "loctax.recnum,loctax.dscrpt";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Locale" };
			ForeignKeyManager.MigratedPayrollLocales.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Mailing lists use lstnme and are tracked as int.
		/// </summary>
		internal static void MailingInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "mallst";
			tableFields = "mallst.recnum,mallst.lstnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown List" };
			ForeignKeyManager.MigratedMailings.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Meeting types use dscrpt for the placeholder text.
		/// </summary>
		internal static void MeetingTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "mtgtyp";
			tableFields = "mtgtyp.recnum,mtgtyp.dscrpt";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedMeetingTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Like CostCodeInitializer, inactv is set to "Y" rather than "1".
		/// </summary>
		internal static void PaygroupInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "paygrp";
			tableFields = "paygrp.recnum,paygrp.grpnme,paygrp.inactv";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Paygroup", "Y" };
			ForeignKeyManager.MigratedPaygroups.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Fills jobact and othact with ledger account recnums found by acttyp 13 and 15, so the
		/// accounts already in lgract decide both values.
		/// </summary>
		internal static void PayrollPositionInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			const int HNDL = 0;
			int bufferSize = 0, recordLength = 0;
			int[] fileNumbers = new int[2];
			string[] fieldList = new string[2], types, data;
			string jobAct, othAct, lockKey;
			string sqlQuery;

			types = fieldList;
			data = new string[2];
			data[1] = string.Empty;

			lockKey = "recnum";
			sqlQuery = "Select " + lockKey + " from lgract where acttyp = 13"; // Job Cost Expense
			CBFunctions.Dbs_Opn_Qry(HNDL, DatabaseProps.DataPath, sqlQuery, data, ref lockKey, ref bufferSize, ref fileNumbers, ref types,
			  ref recordLength);
			CBFunctions.Dbs_Cls_Qry(ref bufferSize, types);

			jobAct = data[1];
			// data[1] is cleared between the two lookups so the job account value is not carried
			// into othAct when the second query leaves the slot untouched.
			data[1] = string.Empty;
			lockKey = "recnum";
			sqlQuery = "Select " + lockKey + " from lgract where acttyp = 15"; // Other Expense
			CBFunctions.Dbs_Opn_Qry(HNDL, DatabaseProps.DataPath, sqlQuery, data, ref lockKey, ref bufferSize, ref fileNumbers, ref types,
			  ref recordLength);
			CBFunctions.Dbs_Cls_Qry(ref bufferSize, types);

			othAct = data[1];

			tableName = "paypst";
			tableFields = "paypst.recnum,paypst.pstnme,paypst.jobact,paypst.othact";
			fields = tableFields.Split(new char[] { ',' });
			// The key goes to recnum; jobAct and othAct fill the last two columns in the order the
			// lookups ran.
			fieldData = new string[] { null, fieldValue, "Unknown Position", jobAct, othAct };
			ForeignKeyManager.MigratedPayrollPositions.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Unions use uninme and are tracked as int.
		/// </summary>
		internal static void UnionsInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "payuni";
			tableFields = "payuni.recnum,payuni.uninme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Union" };
			ForeignKeyManager.MigratedUnions.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Purchase order types use typnme and are tracked as int.
		/// </summary>
		internal static void PoTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "pchtyp";
			tableFields = "pchtyp.recnum,pchtyp.typnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedPoTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Targets conlst and MigratedServiceContracts, the same table and collection as
		/// ServiceContractInitializer, with "Unknown Type" as the description.
		/// </summary>
		internal static void ContractTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "conlst";
			tableFields = "conlst.recnum,conlst.dscrpt";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedServiceContracts.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Products write dscrpt and are tracked as int.
		/// </summary>
		internal static void ProductsInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "prdlst";
			tableFields = "prdlst.recnum,prdlst.dscrpt";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Product" };
			ForeignKeyManager.MigratedProducts.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Part classes are tracked as long, like assembly classes.
		/// </summary>
		internal static void PartClassInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "prtcls";
			tableFields = "prtcls.recnum,prtcls.clsnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Class" };
			ForeignKeyManager.MigratedPartClasses.Add(long.Parse(fieldValue));
		}

		/// <summary>
		/// Reads a clnsts recnum for the client's status before building the row, so an existing
		/// client status decides that column.
		/// </summary>
		internal static void ClientInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			const int HNDL = 0;
			int bufferSize = 0, recordLength = 0;
			int[] fileNumbers = new int[2];
			string[] fieldList = new string[2], types, data;
			string clientStatus, lockKey;
			string sqlQuery;

			types = fieldList;
			data = new string[2];

			data[1] = string.Empty;
			lockKey = "recnum";
			sqlQuery = "Select " + lockKey + " from clnsts";
			CBFunctions.Dbs_Opn_Qry(HNDL, DatabaseProps.DataPath, sqlQuery, data, ref lockKey, ref bufferSize, ref fileNumbers, ref types,
			  ref recordLength);
			CBFunctions.Dbs_Cls_Qry(ref bufferSize, types);

			clientStatus = data[1];
			// billingBasis is a fixed code written to bilbas, placed between the status and the
			// inactv flag in fieldData.
			const string billingBasis = "3";

			tableName = "reccln";
			tableFields = "reccln.recnum,reccln.clnnme,reccln.shtnme,reccln.status,reccln.bilbas,reccln.inactv";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Client", "Unknown Client", clientStatus, billingBasis, "1" };
			ForeignKeyManager.MigratedClients.Add(long.Parse(fieldValue));
		}

		/// <summary>
		/// Request types use typnme and are tracked as int.
		/// </summary>
		internal static void RequestTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "reqtyp";
			tableFields = "reqtyp.recnum,reqtyp.typnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedRequestTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// RFI types use dscrpt and are tracked as int.
		/// </summary>
		internal static void RfiTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "rfityp";
			tableFields = "rfityp.recnum,rfityp.dscrpt";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedRfiTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Subcontract types use dscrpt and are tracked as int.
		/// </summary>
		internal static void SubcontractTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "sbctyp";
			tableFields = "sbctyp.recnum,sbctyp.dscrpt";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedSubcontractTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Submittal statuses use stsnme and are tracked as int.
		/// </summary>
		internal static void SubmittalStatusInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "sbmsts";
			tableFields = "sbmsts.recnum,sbmsts.stsnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Status" };
			ForeignKeyManager.MigratedSubmittalStatuses.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Fills the task's tsktyp column with a recnum read from tsktyp, so rows created by
		/// TaskTypeInitializer can supply that value.
		/// </summary>
		internal static void TaskInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			const int HNDL = 0;
			int bufferSize = 0, recordLength = 0;
			int[] fileNumbers = new int[2];
			string[] fieldList = new string[2], types, data;
			string tskTyp, lockKey;
			string sqlQuery;

			types = fieldList;
			data = new string[2];

			data[1] = string.Empty;
			lockKey = "recnum";
			sqlQuery = "Select " + lockKey + " from tsktyp";
			CBFunctions.Dbs_Opn_Qry(HNDL, DatabaseProps.DataPath, sqlQuery, data, ref lockKey, ref bufferSize, ref fileNumbers, ref types,
			  ref recordLength);
			CBFunctions.Dbs_Cls_Qry(ref bufferSize, types);

			tskTyp = data[1];

			tableName = "schtsk";
			tableFields = "schtsk.recnum,schtsk.tsknme,schtsk.tsktyp";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Task", tskTyp };
			// Task keys are parsed as decimal, like cost codes, so this collection receives
			// decimal values.
			ForeignKeyManager.MigratedTasks.Add(decimal.Parse(fieldValue));
		}

		/// <summary>
		/// Submittal types use typnme and are tracked as int.
		/// </summary>
		internal static void SubmittalTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "smttyp";
			tableFields = "smttyp.recnum,smttyp.typnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedSubmittalTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// geoclr takes the color as four pipe-separated numbers in one string.
		/// </summary>
		internal static void ServiceAreaInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			const string color = "0|0|0|255"; // Black
			tableName = "srvgeo";
			tableFields = "srvgeo.recnum,srvgeo.dscrpt,srvgeo.geoclr";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Area", color };
			ForeignKeyManager.MigratedServiceAreas.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// fieldValue carries two tab-separated parts: the first fills recnum and the second fills
		/// locnum, while locnme gets "Unknown Location". Example: "7\tA1" gives recnum "7" and
		/// locnum "A1", and the tab string is recorded whole.
		/// </summary>
		internal static void ServiceLocationInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			string[] fieldValues = fieldValue.Split('\t');
			string locnum = fieldValues[0];
			string locnme = fieldValues[1];

			tableName = "srvloc";
			tableFields = "srvloc.recnum,srvloc.locnum,srvloc.locnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, locnum, locnme, "Unknown Location" };
			ForeignKeyManager.MigratedServiceLocations.Add(fieldValue);
		}

		/// <summary>
		/// Service routes use rtenme and are tracked as int.
		/// </summary>
		internal static void ServiceRouteInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "srvrte";
			tableFields = "srvrte.recnum,srvrte.rtenme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Route" };
			ForeignKeyManager.MigratedServiceRoutes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Runs four lookups in sequence over one data array, ledger accounts of acttyp 1, 11 and
		/// 13 and then a cstcde recnum, and places each result in the service type's account and
		/// cost code columns.
		/// </summary>
		internal static void ServiceTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			const int HNDL = 0;
			int bufferSize = 0, recordLength = 0;
			int[] fileNumbers = new int[2];
			string[] fieldList = new string[2], types, data;
			string fstActv, scndActv, othActv, costCode, lockKey;
			string sqlQuery;

			types = fieldList;
			data = new string[2];

			// Each lookup clears data[1] and resets lockKey first, so every result starts from an
			// empty slot and a fresh key name.
			data[1] = string.Empty;
			lockKey = "recnum";
			sqlQuery = "Select " + lockKey + " from lgract where acttyp = 1";
			CBFunctions.Dbs_Opn_Qry(HNDL, DatabaseProps.DataPath, sqlQuery, data, ref lockKey, ref bufferSize, ref fileNumbers, ref types,
			  ref recordLength);
			CBFunctions.Dbs_Cls_Qry(ref bufferSize, types);

			fstActv = data[1];
			data[1] = string.Empty;
			lockKey = "recnum";
			sqlQuery = "Select " + lockKey + " from lgract where acttyp = 11"; // Service Revenue
			CBFunctions.Dbs_Opn_Qry(HNDL, DatabaseProps.DataPath, sqlQuery, data, ref lockKey, ref bufferSize, ref fileNumbers, ref types,
			  ref recordLength);
			CBFunctions.Dbs_Cls_Qry(ref bufferSize, types);

			scndActv = data[1];
			data[1] = string.Empty;
			lockKey = "recnum";
			sqlQuery = "Select " + lockKey + " from lgract where acttyp = 13"; // Job Cost Expense
			CBFunctions.Dbs_Opn_Qry(HNDL, DatabaseProps.DataPath, sqlQuery, data, ref lockKey, ref bufferSize, ref fileNumbers, ref types,
			  ref recordLength);
			CBFunctions.Dbs_Cls_Qry(ref bufferSize, types);

			othActv = data[1];
			// The fourth lookup has no acttyp filter and reads from cstcde, so its result fills
			// the cost code column rather than an account column.
			data[1] = string.Empty;
			lockKey = "recnum";
			sqlQuery = "Select " + lockKey + " from cstcde";
			CBFunctions.Dbs_Opn_Qry(HNDL, DatabaseProps.DataPath, sqlQuery, data, ref lockKey, ref bufferSize, ref fileNumbers, ref types,
			  ref recordLength);
			CBFunctions.Dbs_Cls_Qry(ref bufferSize, types);

			costCode = data[1];

			const string color = "0|0|0|255"; // Black
			const string costCodeType = "5"; // Service

			tableName = "srvtyp";
			// The column list is split across two literals; the concatenation has no space at the
			// join, so the split yields "srvtyp.dscgvn" and "srvtyp.invexp" as separate clean
			// names.
			tableFields = "srvtyp.recnum,srvtyp.typnme,srvtyp.typclr,srvtyp.cshact,srvtyp.taxinc,srvtyp.ntxinc,srvtyp.dscgvn," +
			  "srvtyp.invexp,srvtyp.cstcde,srvtyp.csttyp";
			fields = tableFields.Split(new char[] { ',' });
			// The acttyp 11 result fills three columns, taxinc, ntxinc and dscgvn, and fieldData
			// holds 11 slots for the 10 columns.
			fieldData = new string[] { null, fieldValue, "Unknown Type", color, fstActv, scndActv, scndActv, scndActv, othActv, costCode, costCodeType };
			ForeignKeyManager.MigratedServiceTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Client sizes write dscrpt and are tracked as int.
		/// </summary>
		internal static void ClientSizeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "szelst";
			tableFields = "szelst.recnum,szelst.dscrpt";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Size" };
			ForeignKeyManager.MigratedClientSizes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Tax districts use dstnme and are tracked as int.
		/// </summary>
		internal static void TaxDistrictInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "taxdst";
			tableFields = "taxdst.recnum,taxdst.dstnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Tax District" };
			ForeignKeyManager.MigratedTaxDistricts.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Tax entities use entnme and are tracked as int.
		/// </summary>
		internal static void TaxEntityInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "taxent";
			tableFields = "taxent.recnum,taxent.entnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Tax Entity" };
			ForeignKeyManager.MigratedTaxEntities.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Employee rate tables put the placeholder in tbldsc and are tracked as int.
		/// </summary>
		internal static void EmployeeRateTableInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "timemp";
			tableFields = "timemp.recnum,timemp.tbldsc";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Rate Table" };
			ForeignKeyManager.MigratedEmployeeRateTables.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Same layout as the employee rate table placeholder, writing timeqp instead.
		/// </summary>
		internal static void EquipmentRateTableInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "timeqp";
			tableFields = "timeqp.recnum,timeqp.tbldsc";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Rate Table" };
			ForeignKeyManager.MigratedEquipmentRateTables.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Parts are tracked as long, and prtunt gets the plain "Unknown" as AssemblyInitializer
		/// does for asmunt.
		/// </summary>
		internal static void PartInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "tkfprt";
			tableFields = "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,tkfprt.inactv";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Part", "Unknown", "1" };
			ForeignKeyManager.MigratedParts.Add(long.Parse(fieldValue));
		}

		/// <summary>
		/// Transmittal types use typnme and are tracked as int.
		/// </summary>
		internal static void TransmittalTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "trmtyp";
			tableFields = "trmtyp.recnum,trmtyp.typnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedTransmittalTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Training types use typnme and are tracked as int.
		/// </summary>
		internal static void TrainingTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "trntyp";
			tableFields = "trntyp.recnum,trntyp.typnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedTrainingTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// tskclr takes the same four-part color string that the service area and service type
		/// placeholders use.
		/// </summary>
		internal static void TaskTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			const string color = "0|0|0|255"; // Black
			tableName = "tsktyp";
			tableFields = "tsktyp.recnum,tsktyp.tsknme,tsktyp.tskclr";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type", color };
			ForeignKeyManager.MigratedTaskTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Vendor types use typnme and are tracked as int.
		/// </summary>
		internal static void VendorTypeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "vndtyp";
			tableFields = "vndtyp.recnum,vndtyp.typnme";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Type" };
			ForeignKeyManager.MigratedVendorTypes.Add(int.Parse(fieldValue));
		}

		/// <summary>
		/// Comp codes are the rows EmployeeInitializer reads from wkrcmp, and their inactv gets "Y"
		/// like paygroups and cost codes.
		/// </summary>
		internal static void CompCodeInitializer(string fieldValue, out string tableName, out string tableFields, out string[] fields, out string[] fieldData)
		{
			tableName = "wkrcmp";
			tableFields = "wkrcmp.recnum,wkrcmp.cdenme,wkrcmp.inactv";
			fields = tableFields.Split(new char[] { ',' });
			fieldData = new string[] { null, fieldValue, "Unknown Comp Code", "Y" };
			ForeignKeyManager.MigratedCompCodes.Add(int.Parse(fieldValue));
		}
	}
}
