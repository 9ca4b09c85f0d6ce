/*
 * Builds the data handler for a named business object and wires an object state handler into it.
 * getInstance picks a specialised handler by exact object name and gives it a default
 * MBObjStateHandler_CoClass, bound to the same data handler, as its fallback. Handler and data
 * handler are then linked both ways, and names without a specialised handler use the default
 * directly. Some objects reset ledger globals first.
 */
namespace ZalriRix.API
{
	internal class DataHandlerFactory
	{
		public mbAPIDataHandler getInstance(string strObjName, string strVerb)
		{
			mbAPIDataHandler result = null;
			mbAPIFieldLibrary fldLib = mbAPIGlobal.GetFldLib();
			// Unknown objects (index 0) and line-table objects get no handler, and the caller
			// receives null.
			if (fldLib.getObjIndex(strObjName) == 0 || fldLib.isLineTblObj(strObjName))
			{
				return result;
			}
			mbAPIDataHandler dataHandler = new mbAPIDataHandler();
			dataHandler.Init(strObjName);
			MBObjStateHandler handler = null;
			switch (strObjName)
			{
			case "ARInvoice":
				// ARInvoice resets the globals for every verb; the other objects that call
				// ResetGLGlobals do so only for Add, AddNext and Mod.
				mbGlobals.mbGlobalReset();
				handler = new ARInvoiceHandler();
				break;
			case "Assembly":
				handler = new AssemblyHandler();
				break;
			case "Budget":
				handler = new BudgetHandler();
				break;
			case "ChangeOrder":
				DataHandlerFactory.ResetGLGlobals(strVerb);
				handler = new ChangeOrderHandler();
				break;
			case "Client":
				handler = new ClientHandler();
				break;
			case "DailyPayroll":
				handler = new DailyPayrollHandler();
				break;
			case "Employee":
				handler = new EmployeeHandler();
				break;
			case "Job":
				handler = new JobHandler();
				break;
			case "Proposal":
				handler = new ProposalHandler();
				break;
			case "PurchaseOrder":
				handler = new PurchaseOrderhandler();
				break;
			case "RequestForProposal":
				DataHandlerFactory.ResetGLGlobals(strVerb);
				handler = new RequestForProposalHandler();
				break;
			case "Schedule":
				handler = new ScheduleHandler();
				break;
			case "Subcontract":
				handler = new SubContractHandler();
				break;
			case "Takeoff":
				DataHandlerFactory.ResetGLGlobals(strVerb);
				handler = new TakeoffHandler();
				break;
			case "UnitaryProposal":
				handler = new UnitaryProposalHandler();
				break;
			case "Vendor":
				handler = new VendorHandler();
				break;
			case "WorkOrder":
				DataHandlerFactory.ResetGLGlobals(strVerb);
				handler = new WorkOrderHandler();
				break;
			}
			MBObjStateHandler defaultHandler = null;
			if (handler == null)
			{
				handler = new MBObjStateHandler_CoClass();
			}
			else
			{
				// The fallback gets the data handler before it is handed to the specialised
				// handler, so delegated validation works on the same record.
				defaultHandler = new MBObjStateHandler_CoClass();
				defaultHandler.setbase(dataHandler);
				handler.setdef(defaultHandler);
			}
			handler.setbase(dataHandler);
			dataHandler.setObjStateHandler(handler);
			return dataHandler;
		}

		private static void ResetGLGlobals(string strVerb)
		{
			string verb;
			if ((verb = strVerb) != null)
			{
				// A null verb, or any verb other than Add, AddNext or Mod, leaves the globals as
				// they are.
				if (!(verb == "Add") && !(verb == "AddNext") && !(verb == "Mod"))
				{
					return;
				}
				mbGlobals.mbGlobalReset();
				return;
			}
		}

        static DataHandlerFactory()
		{
			new mbAPIGlobal();
		}
	}
}
