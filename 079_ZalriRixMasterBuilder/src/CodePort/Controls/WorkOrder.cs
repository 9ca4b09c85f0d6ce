using System.Collections.Generic;

using NorveTor.SQL;

using ZalriRix.DateUtilities;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	//---------------------------------------------------------------------
	// public class WorkOrder
	//---------------------------------------------------------------------
	public class WorkOrder
	{
		private string _id = string.Empty;
		public string ID
			{
				get { return _id; }
				private set { _id = value; }
			} // End of ID

		private System.Drawing.Color _areaColor;
		private System.Drawing.Color _typeColor;
		private decimal _duration;
		private decimal _time;
		private int _travelTime;
		private int _overbookingIndex = -1;
		private bool _isInvalid;
		private string _emailTech;
		private string _customerPO;
		private string _serviceAreaName;
		private string _locationNotes;
		private string _priorityName;
		private List<WorkOrderEquipmentItem> _workOrderEquipmentItems = new List<WorkOrderEquipmentItem>();
		private const bool SKIPJOBSECURITY = true;
		private int _totalNumberOverbooked;
		private string _overbookedTechnician;
		private string _overbookedDate;

        public int Record { get; private set; }

        public string OrderNumber { get; private set; }

		public System.Drawing.Color AreaColor
			{
				get { return _areaColor; }
				private set { _areaColor = value; }
			} // End of AreaColor

		public System.Drawing.Color TypeColor
			{
				get { return _typeColor; }
				private set { _typeColor = value; }
			} // End of TypeColor

		public string ClientName { get; private set; }
		public string ClientNumber { get; private set; }
		public string Contact { get; private set; }
		public string Location { get; private set; }
		public string LocationNumber { get; private set; }
		public string Address { get; private set; }
		public string Address2 { get; private set; }
		public string Phone { get; private set; }
		public string Description { get; private set; }
		public string City { get; private set; }
		public string CrossStreet { get; private set; }
		public int Priority { get; private set; }
		public string Type { get; private set; }
		public string Reason { get; private set; }

		public int LineNumber { get; set; }

		public decimal Duration
			{
				get { return _duration; }
				set { _duration = value; }
			} // End of Duration

		public string Note { get; set; }

		public decimal Time
			{
				get { return _time; }
				set { _time = value; }
			} // End of Time

		public int TravelTime
			{
				get { return _travelTime; }
				set { _travelTime = value; }
			} // End of TravelTime

		public string Technician { get; set; }
		public int Status { get; set; }
		public string Date { get; set; }
		public bool IsSent { get; set; }

		public bool IsInvalid
			{
				get { return _isInvalid; }
				set { _isInvalid = value; }
			} // End of IsInvalid

		public string EmailTech
			{
				get { return _emailTech; }
				set { _emailTech = value; }
			} // End of EmailTech

		public string ZipCode { get; set; }

		public string CustomerPO
			{
				get { return _customerPO; }
				set { _customerPO = value; }
			} // End of CustomerPO

		public string ServiceAreaName
			{
				get { return _serviceAreaName; }
				set { _serviceAreaName = value; }
			} // End of ServiceAreaName

		public string PriorityName
			{
				get { return _priorityName; }
				set { _priorityName = value; }
			} // End of PriorityName

		public string LocationNotes
			{
				get { return _locationNotes; }
				set { _locationNotes = value; }
			} // End of LocationNotes

		public int OverbookingIndex
			{
				get { return _overbookingIndex; }
				set { _overbookingIndex = value; }
			} // End of OverbookingIndex

		public int TotalNumberOverbooked
			{
				get { return _totalNumberOverbooked; }
				set { _totalNumberOverbooked = value; }
			} // End of TotalNumberOverbooked

		public string OverbookedTechnician
			{
				get { return _overbookedTechnician; }
				set { _overbookedTechnician = value; }
			} // End of OverbookedTechnician

		public string OverbookedDate
			{
				get { return _overbookedDate; }
				set { _overbookedDate = value; }
			} // End of OverbookedDate

		public bool IsInvoiceOrCompleted
			{
				get
					{
						// Statuses 1, 2, 3, 4 and 8 count as invoiced or completed. Unassigned
						// orders store their status plus 10, so they never fall in this set.
						return (Status == 1 || Status == 2 || Status == 3 || Status == 4 || Status == 8);
					} // End of Get
			} // End of IsInvoiceOrCompleted

		public List<WorkOrderEquipmentItem> WorkOrderEquipmentItems
			{
				get { return _workOrderEquipmentItems; }
				set { _workOrderEquipmentItems = value; }
			} // End of WorkOrderEquipmentItems

        /// <summary>
        /// This rebuilds the equipment list from scratch. It stays empty when there is no client
        /// number, no line equipment, or a client number that is not an integer.
        /// </summary>
        public void PopulateEquipmentItems()
        {
            WorkOrderEquipmentItems.Clear();
            if (ClientNumber == null || ClientNumber.Trim().Length == 0)
            {
                return;
            }

            List<int> eqpnums = new List<int>();

            {
                // Get the equipment numbers that are associated with the work order.

                string sql = string.Format("Select srvlin.eqpnum From srvlin Where srvlin.recnum ={0}", Record);
                // Column 1 of each converted row holds the first selected field, so index 0 is not
                // data here.
                string[] recordData = new string[2];
                RENBEREN.SQL.Database database = DatabaseConnection.singleton.Database;
                RowData rows = database.ReadData(sql, true);
                List<string> fields = rows.GetFieldData();
                foreach (string f in fields)
                {
                    recordData = f.ConvertToStringArray();
                    int eqpnum = -1;
                    // Blank or non-numeric equipment numbers are skipped, and repeats across lines
                    // are kept once.
                    if (int.TryParse(recordData[1], out eqpnum))
                    {
                        if (!eqpnums.Contains(eqpnum))
                        {
                            eqpnums.Add(eqpnum);
                        }
                    }
                }
            }

            if (eqpnums.Count <= 0)
            {
                return;
            }
            {
                // Get the equipment values from the srveqp table.

                int clientNumber;
                // srveqp is keyed by the client record number, so a non-numeric client number
                // cannot match any row.
                if (!int.TryParse(ClientNumber.Trim(), out clientNumber))
                {
                    return;
                }
                string sql = string.Format("Select srveqp.recnum,srveqp.eqpnum,srveqp.eqpnme,srveqp.manfct,srveqp.eqpmdl,srveqp.sernum,srveqp.ntetxt From srveqp Where srveqp.recnum={0} order by srveqp.eqpnum", clientNumber);
                string[] recordData = new string[8];
                RENBEREN.SQL.Database database = DatabaseConnection.singleton.Database;
                RowData rows = database.ReadData(sql, true);
                List<string> fields = rows.GetFieldData();
                foreach (string f in fields)
                {
                    recordData = f.ConvertToStringArray();
                    int eqpnum = -1;
                    // With the same offset, index 2 is eqpnum and 3 to 7 are name, maker, model,
                    // serial and note. Index 1, recnum, is not used.
                    if (int.TryParse(recordData[2], out eqpnum))
                    {
                        if (eqpnums.Contains(eqpnum))
                        {
                            // Items come out in eqpnum order because of the query's order by
                            // clause.
                            WorkOrderEquipmentItem item = new WorkOrderEquipmentItem();
                            item.Description = recordData[3];
                            item.Manufacturer = recordData[4];
                            item.ManufacturerPartNumber = recordData[5];
                            item.Notes = recordData[7];
                            item.SerialNumber = recordData[6];
                            WorkOrderEquipmentItems.Add(item);
                        }
                    }
                }
            }
        }

		//---------------------------------------------------------------------
		// public WorkOrder	Constructor
		//---------------------------------------------------------------------
		public WorkOrder(string[] recordData, bool isAssigned, bool isShowType)
		{
			// int.Parse throws on a non-numeric record number, while the other fields are taken
			// as-is.
			Record = int.Parse(recordData[1]);
			OrderNumber = recordData[2];

			using(Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					ClientNumber = recordData[4];
					ClientName = MiddleMan.GetField(conn, "reccln", "clnnme", recordData[4], "recnum");
					Contact = recordData[5];
					Address = recordData[6];
					Address2 = recordData[7];
					Phone = recordData[8];
					Description = recordData[9];
					City = recordData[10];
					CrossStreet = recordData[11];

					Dictionary<string, string> indices = new Dictionary<string, string>();
					string type = string.Empty;
					// Assigned and unassigned rows have different column layouts, so each branch
					// reads its own indices for the same fields.
					if(isAssigned)
						{
							/////////////////////////////////////////////////////
							// Assigned work orders
							/////////////////////////////////////////////////////

							// Location
							if(!string.IsNullOrEmpty(recordData[21]))
								{
									LocationNumber = recordData[21];
									indices.Add("locnum", recordData[21]);
									indices.Add("recnum", recordData[4]);
									string location = MiddleMan.GetField(conn, "srvloc", "locnme,ntetxt", indices);
									// The lookup returns tab-joined fields. Str_Nxt_Stx takes the
									// first field and leaves the rest in the ref string, so
									// Location is locnme and what remains is the notes.
									Location = MBString.Str_Nxt_Stx(ref location, "\t");
									LocationNotes = location;
								} // End of if we have a location number
							///////////////////////////////////////////////////
							// Service area name need not be computed
							///////////////////////////////////////////////////

							// Line Number
							LineNumber = (int) recordData[12].Str_Num_Val();
							// Priority
							Priority = (int) recordData[13].Str_Num_Val();
							// Time
							Time = MBDate.Dte_Tim_Val(recordData[14], true);
							// Duration
							if((recordData[14].Length==0) || (recordData[15].Length==0))
								{
									// Without both a start and an end time, an assigned order is
									// given 0.75 hours.
									Duration = .75M;
								} // End of if there is no start and end time
							else
								{
									Duration = this.CalcDuration(recordData[14], recordData[15]);
								} // End of if we have a start and end time
							// Status
							Status = (int)recordData[18].Str_Num_Val();
							// Miscellaneous
							TravelTime = (int)recordData[16].Str_Num_Val();
							type = recordData[19];
							Note = recordData[20];
							Date = recordData[22];
							IsSent = (recordData[23]=="Y");
							IsInvalid = (recordData[24]=="Y");
							// The email target is built the same way as ScheduleLine.EmailTech:
							// column 29 followed by column 25.
							EmailTech = recordData[29] + recordData[25];
							ZipCode = recordData[26];
							CustomerPO = recordData[27];
							// An employee number takes precedence. Only when it is empty is the
							// vendor column used, keyed with "V". These prefixes must match
							// DispatchTech.Number.
							if(!string.IsNullOrEmpty(recordData[17]))
								{
									// Employee column
									Technician = "E" + recordData[17];
								} // End of if technician is not empty
							else
								{
									// Vendor column
									Technician = "V" + recordData[28];
								} // End of if technician is empty

							// Type when we're an assigned work order
							string typeString = MiddleMan.GetField(conn, "srvtyp", "typnme,typclr", type, "recnum");
							Type = MBString.Str_Nxt_Stx(ref typeString, "\t");
							// The type color is whatever follows the tab after typnme. When no
							// color is stored, the fallback is PeachPuff.
							if(!string.IsNullOrEmpty(typeString))
								{
									TypeColor = POConvert.ToColorFromARGB(typeString, '|');
								} // End of if we have a type color
							else
								{
									TypeColor = System.Drawing.Color.PeachPuff;
								} // End of if we don't have a type color
							PriorityName = MiddleMan.GetField(conn, "priort", "Title_", Priority.ToString(), "recnum");
						} // End of if the work order is Assigned
					else
						{
							/////////////////////////////////////////////////////
							// Unassigned work orders
							/////////////////////////////////////////////////////

							// Location
							if(!string.IsNullOrEmpty(recordData[15]))
								{
									LocationNumber = recordData[15];
									indices.Add("locnum", recordData[15]);
									indices.Add("recnum", recordData[4]);
									string location = MiddleMan.GetField(conn, "srvloc", "locnme,ntetxt", indices);
									Location = MBString.Str_Nxt_Stx(ref location, "\t");
									LocationNotes = location;
								} // End of if we have a location number
							// Technician
							Technician = "0";
							// Priority
							if(recordData[16].Str_Num_Val() > 0)
								{
									Priority = int.Parse(recordData[16]);
								} // End of if the priority has been set
							else
								{
									Priority = 3;
								} // End of if the priority hasn't been set
							// Time
							Time = MBDate.Dte_Tim_Val(recordData[25], true);
							// Duration
							Duration = .1M;
							// Status
							Status = (int)(recordData[12].Str_Num_Val() + 10);
							// Miscellaneous
							type = recordData[13];
							Note = recordData[14];
							Date = recordData[17];
							IsSent = (recordData[18]=="Y");
							IsInvalid = (recordData[19]=="Y");
							EmailTech = recordData[23] + recordData[20];
							ZipCode = recordData[21];
							CustomerPO = recordData[22];
							// The Type will only be present if we're showing it
							if(isShowType)
								{
									Type = MiddleMan.GetField(conn, "srvtyp", "typnme", type, "recnum");
								} // End of if we're showing the type
						} // End of if the work order is NOT assigned

					// Fix the note
					Note = Note.Replace("|", GlobalConstants.CrtLnf);

					///////////////////////////////////////////////////////
					// Both Assigned and Unassigned work orders
					///////////////////////////////////////////////////////

					// ID
					ID = LineNumber.ToString() + "-" + Technician + "-" + Record.ToString() + "-" + OrderNumber;

					// Service area color
					if(!string.IsNullOrEmpty(recordData[3]))
						{
							string servicearea = MiddleMan.GetField(conn, "srvgeo", "geoclr,dscrpt", recordData[3], "recnum");
							// System.Drawing.Color
							AreaColor = POConvert.ToColorFromARGB(MBString.Str_Nxt_Stx(ref servicearea, "\t"), '|');
							// Just the name field from the tab delimited data
							ServiceAreaName = servicearea;
						} // End of if we have a service area color
				} // End of using
		} // End of WorkOrder	Constructor

	  //---------------------------------------------------------------------
	  // private decimal CalcDuration
	  //---------------------------------------------------------------------
		private decimal CalcDuration(string startTime, string endTime)
			{
				// Deal with 12:00 AM
				if(startTime.StartsWith("12") && startTime.EndsWith("AM") &&
					endTime.StartsWith("12") && endTime.EndsWith("AM"))
						{
							decimal start = decimal.Parse(startTime.Substring(3,2));
							decimal end = decimal.Parse(endTime.Substring(3,2));
							return ((end - start) / 60);
						} // End of if 12:00 AM is used
				// Just take the difference
				return MBDate.Dte_Tim_Val(endTime, false) - MBDate.Dte_Tim_Val(startTime, true);
			} // End of private decimal CalcDuration

		//---------------------------------------------------------------------
		// public WorkOrder	Constructor
		//---------------------------------------------------------------------
		public WorkOrder(string recNum, string startTime, string endTime,
										string reason,
										string technician, string date)
		{
			// Populate the work order based on the new time off record data
			Time = MBDate.Dte_Tim_Val(startTime);
			// Adjust to 24 hour clock
			if((Time > 0) && (Time < 12)		// Not 12:00 AM and before Noon
				&& (startTime.ToUpper().EndsWith("PM")))
					{
						Time += 12;
					} // End of if we have to adjust for PM
			else if(startTime.ToUpper() == "12:00 AM") 
					{
						Time = 0;
					} // End of if 12:00 AM
			// Times with AM or PM go through Dte_Tim_Val. Times without them are taken as plain
			// numbers, so for example "17" - "13" gives 4.
			if(startTime.ToUpper().EndsWith("M"))
					{
						Duration = MBDate.Dte_Tim_Val(endTime, false) - MBDate.Dte_Tim_Val(startTime, true);
					} // End of if the Time has meridiem designation
				else
					{
						// Handle Military Time here
						Duration = endTime.Str_Num_Val() - startTime.Str_Num_Val();
					} // End of if the Time does not have meridiem designation

			Reason = reason;
			Technician = technician;
			// A status of -1 marks time off, apart from every work order status.
			Status = -1;
			Date = date;

			int recNumVal = 0;
			// A non-numeric recNum leaves Record at 0. The ID still uses the raw text.
			if(int.TryParse(recNum, out recNumVal))
				{
					Record = recNumVal;
				} // End of if we could parse the record number
			ID = recNum + "-" + Technician + "-" + startTime + "-" + reason;
		} // End of WorkOrder	Constructor

		//---------------------------------------------------------------------
		// public WorkOrder	Copy Constructor
		//---------------------------------------------------------------------
		public WorkOrder(WorkOrder copy)
			{
				Record = copy.Record;
				OrderNumber = copy.OrderNumber;
				AreaColor = copy.AreaColor;
				ClientName = copy.ClientName;
				ClientNumber  = copy.ClientNumber;
				Location = copy.Location;
				LocationNumber = copy.LocationNumber;
				Contact = copy.Contact;
				Address = copy.Address;
				Address2 = copy.Address2;
				Phone = copy.Phone;
				Description = copy.Description;
				City = copy.City;
				CrossStreet = copy.CrossStreet;
				LineNumber = copy.LineNumber;
				Time = copy.Time;
				Duration = copy.Duration;
				Status = copy.Status;
				Priority = copy.Priority;
				TravelTime = copy.TravelTime;
				Technician = copy.Technician;
				Type = copy.Type;
				TypeColor = copy.TypeColor;
				CustomerPO = copy.CustomerPO;
				ServiceAreaName = copy.ServiceAreaName;
				PriorityName = copy.PriorityName;
				LocationNotes  = copy.LocationNotes;
				Note = copy.Note;
				Date = copy.Date;
				ZipCode = copy.ZipCode;
				ID = copy.ID;
				Reason = copy.Reason;
				IsSent = copy.IsSent;
				IsInvalid = copy.IsInvalid;
				EmailTech = copy.EmailTech;
				OverbookingIndex = copy.OverbookingIndex;
				TotalNumberOverbooked = copy.TotalNumberOverbooked;
				OverbookedTechnician = copy.OverbookedTechnician;
				OverbookedDate = copy.OverbookedDate;
			} // End of WorkOrder	Copy Constructor
	}	// End of class WorkOrder

	#region public class WorkOrderHeader
	//---------------------------------------------------------------------
	// public class WorkOrderHeader
	//---------------------------------------------------------------------
	public class WorkOrderHeader
	{
		public string Recnum { get; set; }
		public string Ordernum { get; set; }
		public string ClientNumber { get; set; }
		public string Contact { get; set; }
		public string Address { get; set; }
		public string Address2 { get; set; }
		public string Phone { get; set; }
		public string Description { get; set; }
		public string City { get; set; }
		public string LocationNumber { get; set; }
		public string Notes { get; set; }
		public string Priority { get; set; }
		public decimal Time { get; set; }
		public string Type { get; set; }
		public string ZipCode { get; set; }

		public WorkOrderHeader(WorkOrder wo)
			{
				Recnum = wo.Record.ToString();
				Ordernum = wo.OrderNumber;
				ClientNumber = wo.ClientNumber;
				Contact = wo.Contact;
				Address = wo.Address;
				Address2 = wo.Address2;
				Phone = wo.Phone;
				Description = wo.Description;
				City = wo.City;
				LocationNumber = wo.LocationNumber;
				Notes = wo.Note;
				Priority = wo.Priority.ToString();
				Time = wo.Time;
				Type = wo.Type;
				ZipCode = wo.ZipCode;
			} // End of WorkOrderHeader	Constructor
	}	// End of class WorkOrderHeader
	#endregion

	#region	public class ScheduleLine
	//---------------------------------------------------------------------
	// public class ScheduleLine
	//---------------------------------------------------------------------
	public class ScheduleLine
	{
		public string Linenum { get; set; }
		public string Technum { get; set; }
		public string StartTime { get; set; }
		public string FinishTime { get; set; }
		public string SchedDate { get; set; }
		public string EmailSent { get; set; }
		public string EmailTech { get; set; }

		/// <summary>
		/// These indices follow the schedule line layout. Column 0 is not used, and the technician
		/// key uses the same E/V rule as WorkOrder.
		/// </summary>
		public ScheduleLine(string[] fields)
			{
					Linenum = fields[1];
					StartTime = fields[3];
					FinishTime = fields[4];
					SchedDate = fields[5];
					EmailSent = fields[6];
					EmailTech = fields[9] + fields[7];
					if(!string.IsNullOrEmpty(fields[2]))
						{
							// Employee column
							Technum = "E" + fields[2];
						} // End of if technician is not empty
					else
						{
							// Vendor column
							Technum = "V" + fields[8];
						} // End of if technician is empty
			} // End of ScheduleLine	Constructor
	} // End of public class ScheduleLine
	#endregion

	#region public class WorkOrderComparer
	//---------------------------------------------------------------------
	// public class WorkOrderComparer
	//---------------------------------------------------------------------
	public class WorkOrderComparer : IComparer<WorkOrder>
	{
		#region public int Compare	WorkOrder
		//---------------------------------------------------------------------
		// public int Compare	WorkOrder
		//---------------------------------------------------------------------
		public int Compare(WorkOrder order1, WorkOrder order2)
		{
			// If either order number is null, the pair is treated as time off, and ties are broken
			// by technician (descending) instead.
			if (order1.OrderNumber != null && order2.OrderNumber != null)
			{
				int result = order1.Time.CompareTo(order2.Time);
				if (result != 0)
				{
					return result;
				} // End of if the two values are not equal

				result = order2.OrderNumber.CompareTo(order1.OrderNumber);
				if (result != 0)
				{
					return result;
				} // End of if the two values are not equal

				return order2.Duration.CompareTo(order1.Duration);
			} // End of if the work orders have an order number

			// We're comparing Time Off Type work orders
			{
				int result = order1.Time.CompareTo(order2.Time);
				if (result != 0)
				{
					return result;
				} // End of if the two values are not equal

				result = order2.Technician.CompareTo(order1.Technician);
				if (result != 0)
				{
					return result;
				} // End of if the two values are not equal

				return order2.Duration.CompareTo(order1.Duration);
			} // End of if the work orders are time off type
		}
		#endregion
	}
	#endregion

	#region public class WorkOrderRecordNumberComparer
	public class WorkOrderRecordNumberComparer : IComparer<WorkOrder>
	{
		#region public int Compare	WorkOrder
		//---------------------------------------------------------------------
		// public int Compare	WorkOrder
		//---------------------------------------------------------------------
		public int Compare(WorkOrder order1, WorkOrder order2)
		{
			// Sorting by record number makes the overbooking index stable, no matter what order
			// the list comes in.
			return order1.Record.CompareTo(order2.Record);
		}
		#endregion
	}
	#endregion

	#region public class WorkOrderEquipmentItem
	///--------------------------------------------------------------------
	/// public class WorkOrderEquipmentItem
	///--------------------------------------------------------------------
	public class WorkOrderEquipmentItem
	{
		#region private variables
		private string _description;
		private string _manufacturer;
		private string _manufacturerPartNumber;
		private string _serialNumber;
		private string _notes;
		#endregion

		#region public WorkOrderEquipmentItem
		public WorkOrderEquipmentItem()
		{
		}
		#endregion

		#region public properties
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public string Manufacturer
		{
			get { return _manufacturer; }
			set { _manufacturer = value; }
		}

		public string ManufacturerPartNumber
		{
			get { return _manufacturerPartNumber; }
			set { _manufacturerPartNumber = value; }
		}

		public string SerialNumber
		{
			get { return _serialNumber; }
			set { _serialNumber = value; }
		}

		public string Notes
		{
			get { return _notes; }
			set { _notes = value; }
		}
		#endregion
	}
	#endregion
}
