using System;
using System.Collections.Generic;

using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.UIManagement
{
    /// <summary>
    /// Class dealing with storing and retrieving the values in the controlled UserDefinedFields.
    /// </summary>
    internal class UDFManager
	{
		public List<UDFObject> UDFData { get; set; }
		public List<string> RemovedUDFColumns { get; set; }
		public bool IsShowingFieldHistory { get; set; }
		public bool IsShowingSecurity { get; set; }

		public string ParentTable { get; set; }
		public string ParentIDNum { get; set; }

		public string UDFTable { get; set; }
		public decimal ParentRecord { get; set; }
		public bool ParentRecordExists { get; set; }
		public bool IsBoltedEntryScreen { get; set; }
		public bool IsParentMaximized { get; set; }
		public bool SkipSettingFocusToFirstControl { get; set; }
		public bool IsParentModal { get; set; }
		public DateTime ParentRecordCreationTime { get; set; }
		public decimal APInvoiceVendor { get; set; }

		public decimal EditedRecordToVoid { get; set; }
		public bool RedisplayCustomFieldEntry { get; set; }
		public bool Changes { get; set; }
		public bool ChangedDisplayOrder { get; set; }
		public bool SavedProperties { get; set; }
		public bool ResetCustomFieldsFormHeight { get; set; }
		public bool IsUnboltingFromParent { get; set; }

		/// <summary>
		/// Constructor for the UDF manager class.
		/// </summary>
		public UDFManager()
		{
			UDFData               = new List<UDFObject>();
			RemovedUDFColumns     = new List<string>();
			Changes = false;
		}
		/// <summary>
		/// Adds a UDF object for each UDF field that is displayed on the Control.
		/// </summary>
		/// <param name="tableDotFieldName">table name followed by a '.' and the field name.</param>
		/// <param name="fieldValue"> current value held in the UDF field.</param>
		/// <param name="displayPosition"> the order that the fields will be displayed.</param>
		internal void AddUDF(string tableDotFieldName, string fieldValue, int displayPosition, bool isNew)
		{
			MiddleMan.FldPrp prp = new MiddleMan.FldPrp();
			MiddleMan.Dbs_Get_Prp_New(tableDotFieldName, ref prp);
			// A field type of "X" marks a checkbox, and ClearData resets checkboxes to "0" instead
			// of an empty string.
			bool isCheckbox = (prp.FldTyp == "X");
			UDFObject udfObject = new UDFObject(tableDotFieldName, displayPosition, fieldValue, isCheckbox);
			UDFData.Add(udfObject);
		}
		/// <summary>
		/// Adds the UDFColumn name to the list.
		/// This is so that when we save, we can remove any columns that the user deleted or hid..
		/// </summary>
		/// <param name="udfColumnName">Table dot field name of the column removed.</param>
		internal void AddItemToUDFRemoveList(string udfColumnName)
		{
			RemovedUDFColumns.Add(udfColumnName);
		}
		/// <summary>
		/// Saves the UDF data, should be called after the base record has been saved.
		/// </summary>
		/// <param name="idNum">The _idnum for the base Table.</param>
		/// <exception cref="SQLException">For any database related errors.</exception>
		internal void Save(Transaction transaction, string idNum)
		{
			//Only add UDF if the parent has been saved.
			if (ParentRecord > 0 && UDFData.Count > 0 && Changes)
			{
				bool udfRecordExists = MiddleMan.RecordExists(transaction, UDFTable, idNum, "_idnum");

				List<RecordDataInfo> infoList = new List<RecordDataInfo>();
				foreach (UDFObject udf in UDFData)
				{
					// Substring(7) drops the first seven characters of the table-dot-field name,
					// so every UDF name is expected to begin with a seven-character table prefix
					// such as "CustTbl1." followed by the column name; a shorter name throws here.
					RecordDataInfo info = new RecordDataInfo(udf.TableDotField.Substring(7), udf.Value);
					infoList.Add(info);
				}
				// _idnum is supplied only on insert; on update it is used as the where key
				// instead.
				if (!udfRecordExists) infoList.Add(new RecordDataInfo("_idnum", idNum));
				// if the record is new do an insert otherwise update.
				if (udfRecordExists)
				{
					Dictionary<string, string> whereFields = new Dictionary<string, string>() { { "_idnum", idNum } };
					MiddleMan.IsUpdatedField(transaction, UDFTable, infoList, whereFields, false);
				}
				else
				{
					MiddleMan.AddNewChildRecord(transaction, UDFTable, infoList);
				}
			}

			// Need to Clear all the Values the next form maybe viewing another record with no UDF.
			ClearAll();
		}

		/// <summary>
		/// Pulls the data out of the UDF database.
		/// </summary>
		/// <param name="parentTable">Parent table of the UDF, used to create the ParentTableID and as a part of the query</param>
		/// <param name="parentRecord">This is the full _RecNum</param>
		/// 
		internal void Populate(string parentTable, decimal parentRecord)
		{
			ParentTable = parentTable;
			UpdateParentRecord(parentRecord);
			// this will get back something like CustTbl1
			UDFTable = MiddleMan.GetUDFChildTableName(ParentTable);
			string fieldList = MiddleMan.GetUDFFieldList(UDFTable);

			// An empty list, either at the start or after security filtering, leaves UDFData empty
			// and the rest of Populate is skipped.
			if (fieldList.Length > 0)
			{
				fieldList = RemoveColumnsWithRestrictedSecurityAccess(fieldList);

				if (fieldList.Length > 0)
				{
					fieldList = MiddleMan.GetUDFFieldListByDisplayOrder(fieldList);

					string[] fieldArray = fieldList.Split(new char[] { ',' });
					if (parentRecord > 0)
					{
						using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							// A parent record number that cannot be found gives an empty _idnum.
							// In that case, and when parentRecord is 0, every field is added with
							// an empty value.
							string parentIdNum = MiddleMan.GetField(connection, parentTable, "_idnum", parentRecord.ToString(), "recnum");
							if (parentIdNum.Length > 0)
							{
								ParentIDNum = parentIdNum;
								const string sqlTemplate = "Select {0}  from {1} where _idnum = '{2} '";
								// Single quotes in the _idnum are doubled before it goes into the
								// literal.
								string select = string.Format(sqlTemplate, fieldList, UDFTable, parentIdNum.Replace("'", "''"));
								string[] fieldData = new string[fieldArray.Length];
								List<string> dataList = new List<string>();
								RowData RS = MiddleMan.ReadData(connection, select);
								dataList = RS.GetFieldData();
								if (dataList.Count > 0)
								{
									// Each row that comes back adds a full set of fields, so more
									// than one row would add duplicate entries.
									foreach (string data in dataList)
									{
										fieldData = MBString.ConvertToStringArray(data);

										for (int i = 0; i < fieldArray.Length; i++)
										{
											// Add one to get past the _idnum.
											AddUDF(fieldArray[i], fieldData[i + 1], i, false);
										}
									}
								}
								else
								{
									for (int i = 0; i < fieldArray.Length; i++)
									{
										AddUDF(fieldArray[i], string.Empty, i, false);
									}
								}
							}
							else
							{
								ParentIDNum = string.Empty;
								for (int i = 0; i < fieldArray.Length; i++)
								{
									AddUDF(fieldArray[i], string.Empty, i, false);
								}
							}
						}
					}
					else
					{
						ParentIDNum = string.Empty;
						for (int i = 0; i < fieldArray.Length; i++)
						{
							AddUDF(fieldArray[i], string.Empty, i, false);
						}
					}
				}
			}
		}
		/// <summary>
		/// This is the means to call after we are sure that that the base records has been saved and there is a
		/// _RecNum associated with it so we can save the  UDF.
		/// </summary>
		/// <param name="parentRecord">Full 15 digit Record number.</param>
		internal void UpdateParentRecord(decimal parentRecord)
		{
			ParentRecord = parentRecord;
		}

		/// <summary>
		/// Unlike ClearData, this also throws away the field definitions and the removed-column
		/// list.
		/// </summary>
		internal void ClearAll()
		{
			UDFData               = new List<UDFObject>();
			RemovedUDFColumns     = new List<string>();
			IsShowingFieldHistory = false;
			ParentRecord          = 0;
			Changes = false;
		}

		/// <summary>
		/// Sets all the input fields to empty but retains all the UDF definitions.
		/// </summary>
		internal void ClearData()
		{
			foreach (var udf in UDFData)
			{
				if (udf.IsCheckbox)
					udf.Value = "0";
				else
					udf.Value = string.Empty;
			}
			IsShowingFieldHistory = false;
			ParentRecord          = 0;
			Changes = false;
		}

		internal void SaveDocking(bool isDocked = false)
		{
			string dtaNme = string.Empty;
			string[] TxnFld = new string[3];

			try 
			{
				//Form Name Delimiter
				dtaNme = "BOLT_" + UDFTable;
				// The key is "BOLT_" plus the UDF table, cut to 25 characters, then "-" and the
				// current user, with the whole string cut to 150 characters. For example,
				// "BOLT_CustTbl1" with user "ADMIN" gives "BOLT_CustTbl1-ADMIN".
				dtaNme = (dtaNme.Substring(0,System.Math.Min(dtaNme.Length,25)) + "-" + GlobalConstants.CurUsr).Substring(0,System.Math.Min((dtaNme.Substring(0,System.Math.Min(dtaNme.Length,25)) + "-" + GlobalConstants.CurUsr).Length,150));
				// The key is padded to the full 150 characters, so the same padded value must be
				// used for both the delete and the update.
				dtaNme = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(dtaNme, 150, false);
				TxnFld[1] = dtaNme;
				if (isDocked) 
				{
					IsBoltedEntryScreen = true;
					TxnFld[2] = "True";
				}
				else
				{
					IsBoltedEntryScreen = false;
					TxnFld[2] = "False";
				}

				List<RecordDataInfo> infoList = new List<RecordDataInfo>();
				infoList.Add(new RecordDataInfo("dtanme", TxnFld[1]));
				infoList.Add(new RecordDataInfo("dtalin", TxnFld[2]));

				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						using (Transaction transaction = connection.BeginTransaction())
						{
							//Delete
							MiddleMan.DeleteRecordNoFailure(transaction, "MscDta", dtaNme, "dtanme");
							MiddleMan.IsUpdatedRecord(transaction, "MscDta", infoList, TxnFld[1], "dtanme");
							transaction.Commit();
						}
					}
					catch (SQLException ex)
					{
						Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
					}
				}
			}
			catch(Exception ex) 
			{
				Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
			} 
		}

		internal string GetBlockedSecurityMessage()
		{
			System.Text.StringBuilder message = new System.Text.StringBuilder();
			message.Append("No custom fields exist for ");
			message.Append(MBString.GetSingularTableDescription(Data.DBFunctions.GetTableDescription(ParentTable)));
			message.Append(".");
			
			// The administrative-rights hint is added only when IsUserSupervisor returns true for
			// the current user.
			if (BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				message.Append(" Login with administrative rights to add custom fields.");
			}

			return message.ToString();
		}

		private string RemoveColumnsWithRestrictedSecurityAccess(string fieldList)
		{
			string fieldName  = string.Empty;
			string restricedList  = string.Empty;
			MiddleMan.FldPrp prp = new MiddleMan.FldPrp();

			while (fieldList.Length > 0)
			{
				fieldName = MBString.Str_Nxt_Str(1, ref fieldList, ",");
				MiddleMan.Dbs_Get_Prp_New(fieldName, ref prp);

				// Keep the field only if it is not screened out, not internal and the user has rights to it.
				if (((GlobalConstants.ScrLst.IndexOf(fieldName.ToLower()) == -1 ) && prp.Intrnl != 1) && 
					GateKeeper.GK_Lod_Obj(10, fieldName, 0, string.Empty))
				{
					restricedList = restricedList + fieldName + ",";
				}
			}

			if (restricedList.Length > 0)
				return restricedList.Substring(0, restricedList.Length - 1);
			else
				return string.Empty;
		}
	}

	public class UDFObject
	{
		public string TableDotField { get; set; }
		public int DisplayOrder { get; set; }
		public string Value { get; set; }
		public bool IsCheckbox { get; set; }

		/// <summary>The field part of TableDotField ("payrec.deminfl1" gives "deminfl1").</summary>
		public string Name
		{
			get { return TableDotField == null ? "" : TableDotField.Substring(TableDotField.IndexOf('.') + 1); }
		}

		public UDFObject(string tableDotField, int displayOrder, string value, bool isCheckbox)
		{
			TableDotField = tableDotField;
			DisplayOrder = displayOrder;
			Value = value;
			IsCheckbox = isCheckbox;
		}
	}
}
