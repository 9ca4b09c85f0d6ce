/*
 * Finds, for each technician, the work orders and time-off entries whose time spans collide on the
 * same date, and answers later queries about them. SetWorkOrders groups the input by Technician,
 * runs CalculateOverbookedWorkOrders on each group and keeps only groups with collisions in
 * _technicianOverbookings. The three Is...Overbooked queries read only that dictionary, so they
 * reflect the most recent SetWorkOrders call. The calculation also writes OverbookingIndex,
 * TotalNumberOverbooked, OverbookedTechnician and OverbookedDate onto the WorkOrder objects
 * themselves, so every holder of those objects sees the result.
 */
using System.Collections.Generic;

using ZalriRix.DateUtilities;

namespace ZalriRix.MasterBuilder.CodePort.Controls
    {
    #region public class OverbookedWorkOrders
    /// ----------------------------------------------------------------------
    /// public class OverbookedWorkOrders
    /// ----------------------------------------------------------------------
    public class OverbookedWorkOrders
        {
        #region private variables
        // List of work orders by technician
        private Dictionary<string, List<WorkOrder>> _technicianOverbookings = new Dictionary<string, List<WorkOrder>>();
        #endregion

        #region public OverbookedWorkOrders Constructor
        /// ------------------------------------------------------------------
        /// public OverbookedWorkOrders Constructor
        /// ------------------------------------------------------------------
        public OverbookedWorkOrders()
            {
            }
        #endregion

        #region public void SetWorkOrders (2) overloaded
        /// ------------------------------------------------------------------
		/// public void SetWorkOrders	
        /// ------------------------------------------------------------------
		public void SetWorkOrders(List<WorkOrder> workOrders, List<WorkOrder> timesOff)
            {
            // A new list is built so that adding the time-off entries leaves the caller's
            // workOrders list unchanged.
            List<WorkOrder> totalOrders = new List<WorkOrder>(workOrders);
            foreach (WorkOrder wo in timesOff)
                {
                totalOrders.Add(wo);
                }
			// Time-off entries are merged in so they can collide with real work orders of the same
			// technician like any other order.
			SetWorkOrders(totalOrders);
            }

		/// ------------------------------------------------------------------
		/// public void SetWorkOrders	
		/// ------------------------------------------------------------------
		public void SetWorkOrders(List<WorkOrder> workOrders)
            {
			//----------------------------------------------------------
			// The Master won't let you have a work order on more than
			// one tech, so I'm not checking for that here.
			//----------------------------------------------------------
            _technicianOverbookings.Clear();

            // Grouping uses the exact Technician string as the key, so each group only ever holds
            // orders of one technician.
            Dictionary<string, List<WorkOrder>> allWorkOrdersByTech = this.GetAllWorkOrdersByTechnician(workOrders);
            foreach (string technician in allWorkOrdersByTech.Keys)
                {
                List<WorkOrder> overbookedWorkOrders = CalculateOverbookedWorkOrders(allWorkOrdersByTech[technician]);
                // Every group built by the calculation holds at least two orders, so this test
                // keeps exactly the technicians with some collision.
                if (overbookedWorkOrders.Count > 1)
                    {
                    // Technicians without collisions get no key, which is what the queries below
                    // rely on.
                    _technicianOverbookings[technician] = overbookedWorkOrders;
                    }
                }
            }
        #endregion

        #region public bool IsTechnicianOverbooked
        /// ------------------------------------------------------------------
		/// public bool IsTechnicianOverbooked
        /// ------------------------------------------------------------------
		public bool IsTechnicianOverbooked(string technician)
            {
            // True only if the last SetWorkOrders found at least one collision for this exact
            // technician string.
            if (_technicianOverbookings.ContainsKey(technician))
                {
                return true;
                }
            return false;
            }
        #endregion

        #region public bool IsDateOverbooked
        /// ------------------------------------------------------------------
		/// public bool IsDateOverbooked
        /// ------------------------------------------------------------------
		public bool IsDateOverbooked(string technician, System.DateTime date)
            {
            if (_technicianOverbookings.ContainsKey(technician))
                {
                // Only the colliding orders are stored, so a date counts as overbooked only when
                // one of them falls on it.
                foreach (WorkOrder wo in _technicianOverbookings[technician])
                    {
                    // Entries whose Date text is not a valid date are skipped instead of failing
                    // the parse.
                    if (MBDate.MbIsDate(wo.Date))
                        {
                        // Only the calendar day is compared; the time of day in either value is
                        // ignored.
                        if (MBDate.Parse(wo.Date).Date == date.Date)
                            {
                            return true;
                            }
                        }
                    }
                }
            return false;
        }
        #endregion

        #region private Dictionary< GetAllWorkOrdersByTechnician
        /// ------------------------------------------------------------------
        /// private Dictionary< GetAllWorkOrdersByTechnician
        /// ------------------------------------------------------------------
		private Dictionary<string, List<WorkOrder>> GetAllWorkOrdersByTechnician(List<WorkOrder> workOrders)
            {
            // Orders keep their input order inside each technician's list.
            Dictionary<string, List<WorkOrder>> techWorkOrders = new Dictionary<string, List<WorkOrder>>();
            foreach (WorkOrder wo in workOrders)
                {
                // The first order seen for a technician creates that technician's list; a null
                // Technician would throw, since Dictionary rejects null keys.
                if (!techWorkOrders.ContainsKey(wo.Technician))
                    {
                    techWorkOrders[wo.Technician] = new List<WorkOrder>();
                    }
                techWorkOrders[wo.Technician].Add(wo);
                }
            return techWorkOrders;
            }
        #endregion

        #region public static bool WorkOrdersAreOverbooked
        /// ------------------------------------------------------------------
        /// public static bool WorkOrdersAreOverbooked
        /// ------------------------------------------------------------------
        public static bool WorkOrdersAreOverbooked(decimal workOrder1StartTime, decimal workOrder1EndTime, decimal workOrder1TravelTime, decimal workOrder2StartTime, decimal workOrder2EndTime, decimal workOrder2TravelTime)
            {
            // If work order #1 starts before work order #2 because of travel time, adjust the start time.
            workOrder1StartTime -= (workOrder1TravelTime / 60);
            // Travel time is divided by 60, treating it as minutes while the times are hours; it
            // moves only the start earlier, never the end. Example: order 1 runs 9 to 10 with 30
            // travel, so it starts at 8.5; order 2 runs 10 to 11 with 30 travel, so it starts at
            // 9.5.
            workOrder2StartTime -= (workOrder2TravelTime / 60);
            
			// Each span is half-open: it overlaps when one start lies at or after the other start
			// and strictly before the other's end. In the example, 9.5 is at least 8.5 and below
			// 10, so the orders collide; with no travel on order 2 its start of 10 is not below
			// 10, so back-to-back orders do not. Equal starts always collide.
			if (((workOrder1StartTime >= workOrder2StartTime) && (workOrder1StartTime < workOrder2EndTime)) ||
                ((workOrder2StartTime >= workOrder1StartTime) && (workOrder2StartTime < workOrder1EndTime)))
                {
                // Overbooked.
                return true;
                }

            // No start lies inside the other span.
            return false;
            }
        #endregion

        #region public static bool WorkOrdersAreOverbooked
        /// ------------------------------------------------------------------
        /// public static bool WorkOrdersAreOverbooked
        /// ------------------------------------------------------------------
        public static bool WorkOrdersAreOverbooked(WorkOrder workOrder1, WorkOrder workOrder2)
            {
            // Orders of different technicians never collide; the names are compared ignoring case.
            if (string.Compare(workOrder1.Technician, workOrder2.Technician, true) != 0)
                {
                return false;
                }

            // Dates are compared as text ignoring case, so the same day written in two different
            // formats counts as two days.
            if (string.Compare(workOrder1.Date, workOrder2.Date, true) != 0)
                {
                return false;
                }

            // The end is Time plus Duration; travel time is applied inside the numeric overload.
            return WorkOrdersAreOverbooked(workOrder1.Time, (workOrder1.Time + workOrder1.Duration), workOrder1.TravelTime, workOrder2.Time, (workOrder2.Time + workOrder2.Duration), workOrder2.TravelTime); 
            }
        #endregion

        #region private 
        /// ------------------------------------------------------------------
        /// private CalculateOverbookedWorkOrders
        /// ------------------------------------------------------------------
        private List<WorkOrder> CalculateOverbookedWorkOrders(List<WorkOrder> workOrders)
            {
            List<WorkOrder> overbookedWorkOrders = new List<WorkOrder>();

            // Initialize the overbooked information.
            foreach (WorkOrder wo in workOrders)
                {
                // Every order of this technician is reset first, so an order that no longer
                // collides ends with index -1 and empty markers.
                wo.OverbookingIndex = -1;
                wo.TotalNumberOverbooked = 0;
				wo.OverbookedTechnician = string.Empty;
				wo.OverbookedDate = string.Empty;
                }

            // No overbooking.
            if (workOrders.Count <= 1)
                {
                // An empty or single-order list cannot collide; it still got the reset above.
                return overbookedWorkOrders;
                }

            // Each order serves once as a seed for a cluster of orders linked to it through chains
            // of overlaps.
            foreach (WorkOrder wo in workOrders)
                {
                List<WorkOrder> overbookedList = new List<WorkOrder>(); ;
                // Holds the cluster size from before each pass; the do-while repeats until a pass
                // adds nothing.
                int currentCount = 0;
                do
                    {
                    // See if any work order equals or overlaps.
                    currentCount = overbookedList.Count;
                    // Repeated passes are needed because of list order. Example: with A 8-9, C
                    // 9.25-10 and B 8.5-9.5 in that order, seeding A skips C in the first pass,
                    // since C does not touch A and the cluster is still empty; then it adds B. The
                    // second pass adds C through B.
                    for (int i = 0; i < workOrders.Count; i++)
                        {
                        // The seed is found by position, so it is never compared with itself.
                        if (i != workOrders.IndexOf(wo))
                            {
                            // Orders already numbered by an earlier seed's cluster are left out,
                            // so each order joins at most one cluster.
                            if (workOrders[i].OverbookingIndex < 0)
                                {
                                if (!overbookedList.Contains(workOrders[i]))
                                    {
                                    // A direct overlap with the seed adds the seed once, on the
                                    // first hit, and then the other order.
                                    if (OverbookedWorkOrders.WorkOrdersAreOverbooked(workOrders[i], wo))
                                        {
                                        if (!overbookedList.Contains(wo))
                                            {
                                            overbookedList.Add(wo);
                                            }
                                        overbookedList.Add(workOrders[i]);
                                        }
                                    else if (overbookedList.Count > 0)
                                        {
                                        // See if this order overlaps anything in the overbooked list
                                        bool overlaps = false;
                                        // An order that misses the seed still joins if it overlaps
                                        // any cluster member, so clusters are transitive.
                                        foreach (WorkOrder owo in overbookedList)
                                            {
                                            if (OverbookedWorkOrders.WorkOrdersAreOverbooked(workOrders[i], owo))
                                                {
                                                overlaps = true;
                                                break;
                                                }
                                            }
                                        if (overlaps)
                                            {
                                            overbookedList.Add(workOrders[i]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                while (currentCount != overbookedList.Count);

                // Set the indices on the overlapped work orders.
                WorkOrderRecordNumberComparer comparer = new WorkOrderRecordNumberComparer();
                // Sorting by Record makes the indices depend on record numbers, not on input
                // order.
                overbookedList.Sort(comparer);
                int k = 0;
                foreach (WorkOrder owo in overbookedList)
                    {
                    // Indices run 0 to n-1 inside each cluster, and every member stores the
                    // cluster size; in the example A, B and C get 0 to 2 and a total of 3.
                    owo.OverbookingIndex = k++;
                    owo.TotalNumberOverbooked = overbookedList.Count;
					owo.OverbookedTechnician = owo.Technician;
					owo.OverbookedDate = owo.Date;
                    // Guards against adding the same object twice to the result across seeds.
                    if (!overbookedWorkOrders.Contains(owo))
                        {
                        overbookedWorkOrders.Add(owo);
                        }
                    }
                }

            // Holds every order that belongs to some cluster, or is empty when nothing collides.
            return overbookedWorkOrders;
            }
        #endregion

        #region public bool IsWorkOrderOverbooked
        /// ------------------------------------------------------------------
        /// public bool IsWorkOrderOverbooked
        /// ------------------------------------------------------------------
        public bool IsWorkOrderOverbooked(WorkOrder workOrder)
            {
            if (_technicianOverbookings.ContainsKey(workOrder.Technician))
                {
                foreach (WorkOrder owo in _technicianOverbookings[workOrder.Technician])
                    {
                    // Matching by Record, Technician, Time and Date lets a separate object, such
                    // as one built with the copy constructor, match a stored order. Technician is
                    // compared case-sensitively here, but Date ignores case.
                    if (owo.Record == workOrder.Record)
                        {
                        if (owo.Technician == workOrder.Technician)
                            {
                            if (owo.Time == workOrder.Time)
                                {
                                if (string.Compare(owo.Date, workOrder.Date, true) == 0)
                                    {
                                    return true;
                                    }
                                }
                            }
                        }
                    }
                }
            return false;
            }
        #endregion
        } // End of class OverbookedWorkOrders
    #endregion
    } // End of namespace ZalriRix.MasterBuilder.CodePort.Controls
