/*
 * Selects the company the API works on and runs batches of request messages against their response
 * handlers. mbAPICompany accepts a company either by opening its SQL Server database, when a data
 * source is configured, or by finding fldlib.dbf in its folder under the data root, and then
 * publishes the folder path to mbAPIGlobal.DtaPth. mbAPIController creates the company and field
 * library and hands the library to the database layer before it starts the rules engine and data
 * handler factory. It then pairs each request in a message set with a response handler by key and
 * validates and executes it. mbAPIConst holds the request verbs and the XML tag and attribute
 * names.
 */
namespace ZalriRix.API
{
	using System.Xml.XPath;
	
	
	using ZalriRix.DB;
	
	using ZalriRix.DateUtilities;
	using ZalriRix.FileUtilities;
	using ZalriRix.NumberUtilities;
	using ZalriRix.RefreshManager;
	using ZalriRix.StringUtilities;
	
	using System.Windows.Forms;
	using System.IO;
	
	using ZalriRix.PathUtilities;
	
	
	
	
	
	
	
	#region mbAPICompany
	internal class mbAPICompany
	{
		
		private const string OBJECT_NAME = "Company";
		
		private string mvarName = "";
		private string mvarPath = "";
		
		static mbAPICompany()
		{
			new mbAPIGlobal();
		}
		public string name
		{
			get
			{
				return mvarName;
			}
		}
		
		public string path
		{
			get
			{
				return mvarPath;
			}
		}
		
		/// <summary>
		/// Returns false, leaving name and path unchanged, when the company is locked, when its
		/// database cannot be opened, or when its folder has no fldlib.dbf.
		/// </summary>
		public bool Init(string strCompanyName)
		{
			bool functionReturnValue = false;
			string strTmp = string.Empty;
			
			if (mbAPIdbs.IsCompanyLocked())
			{
				return functionReturnValue;
			}
			// For example, a DataRoot of C:\Data and the company Acme give C:\Data\Acme\ with a
			// trailing backslash; this value becomes both path and DtaPth.
			strTmp = Path.Combine(PathHelper.DataRoot, strCompanyName) + @"\";
			// A non-empty DataSource selects SQL Server mode, and in that mode the folder is not
			// checked for fldlib.dbf.
			if (mbAPIGlobal.DataSource.Length > 0)
			{
				if (!OpenDatabase(strCompanyName))
				{
					return functionReturnValue;
				}
			}
			else if (!Mod_fil.Exist(strTmp + @"\" + "fldlib.dbf"))
			{
				return functionReturnValue;
			}
			// These fields are assigned only after the checks pass, so a failed Init keeps any
			// company selected earlier.
			mvarName = strCompanyName;
			mvarPath = strTmp;
			
			
			// Stored in the shared global, so the selected path outlives this instance.
			mbAPIGlobal.DtaPth = mvarPath;
			
			
			// The company date format is applied only for the Canada edition.
			if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
			{
				ZalriRix.DB.DataFunctions.SetCompanyCanadaDateFormat(mbAPIGlobal.DtaPth);
			}
			
			functionReturnValue = true;
			return functionReturnValue;
		}
		
		/// <summary>
		/// On a SQL Server data source the company is its database there, opened as the open
		/// company that CBFunctions reads. False when the server holds no such database.
		/// </summary>
		public static bool OpenDatabase(string strCompanyName)
		{
			var server = ZalriRix.DataAccess.DatabaseConnection.Server;
			if (server == null || string.IsNullOrEmpty(strCompanyName) || !server.DoesDatabaseExist(strCompanyName))
			{
				return false;
			}
			// Replaces the database on the shared connection singleton, so every user of that
			// singleton now works against this company.
			ZalriRix.DataAccess.DatabaseConnection.singleton.Database = server.GetDatabase(strCompanyName);
			return true;
		}

		public bool Release()
		{
			return mbAPIdbs.Dbs_Unlock_Cmp();
		}
		/// <summary>
		/// Any nonzero result from Dbs_Lck_Cmp counts as a successful lock.
		/// </summary>
		public bool Attach()
		{
			return (mbAPIdbs.Dbs_Lck_Cmp() != 0);
		}
	}
	#endregion mbAPICompany
	#region mbAPIConst
	internal class mbAPIConst
	{
		
		public const string strRqVerbAdd = "Add";
		public const string strRqVerbAddNext = "AddNext";
		public const string strRqVerbMod = "Mod";
		public const string strRqVerbDel = "Del";
		public const string strRqVerbQry = "Qry";
		public const string strRqVerbRun = "Run";
		public const string strRqVerbGet = "Get";
		
		public const string strMsgSetAttrName = "messageSetID";
		public const string strRqIDAttrName = "requestID";
		public const string strMsgSetOnErrorAttrName = "onError";
		public const string strMsgSetOnErrorAttrContinueValue = "continueOnError";
		
		public const int nMBAPI_OK = 0;
		public const string strMsgError = "Error";
		public const string strMsgOK = "OK";
		public const string strSuperUserAcctName = "SUPERVISOR";
		public const string strMBRootName = "MBXML";
		public const string strMsgRqTagName = "MBXMLMsgsRq";
		public const string strMsgRsTagName = "MBXMLMsgsRs";
		public const string strMsgLoginTagName = "MBXMLSessionRq";
		public const string strMsgRsLoginTagName = "MBXMLSessionRs";
		public const string strMsgErrorTagName = "Error";
		public const string strMsgCompanyTagName = "Company";
		public const string strMsgUserTagName = "User";
		public const string strMsgPasswordTagName = "Password";
		public const string strMsgSQLRun = "SQLRun";
		public const string strMsgSQLRunRq = "SQLRunRq";
		public const string strMsgSQLTagName = "SQL";
		public const string strMsgCompanyNamesGet = "CompanyNamesGet";
		public const string strMsgCompanyNamesGetRq = "CompanyNamesGetRq";
		
		public const string strMBXMLRefIDTag = "ObjectID";
		public const string strMBXMLObjRefTag = "ObjectRef";
		
		public const string strStatusCodeAttrName = "statusCode";
		public const string strStatusSeverityAttrName = "statusSeverity";
		public const string strStatusMessageAttrName = "statusMessage";
		
		public const string strAttrXmlns = "xmlns:xs";
		public const string strAttrXmlnsApi = "xmlns:api";
		public const string strAttrTargetNameSpace = "targetNamespace";
		public const string strAttrXmlnsValue = "http://www.w3.org/2001/XMLSchema";
		public const string strAttrTargetNameSpaceValue = "http://buildersuite.example/api";
		public const string strPrefixApinms = "api";
		
		public const string strARInvoiceName = "ARInvoice";
		public const string strCashReceiptName = "CashReceipt";
		static mbAPIConst()
		{
			new mbAPIGlobal();
		}
	}
	#endregion mbAPIConst
	#region mbAPIController
	internal class mbAPIController
	{
		private const string OBJECT_NAME = "Controller";
		
		private const int RC_NOTIMPLEMENTED = - 666;
		
		public mbAPICompany aCompany = null;
		
		private mbAPIFieldLibrary theFieldLib = null;
		
		/// <summary>
		/// Requests and responses are paired by item key, and a message set is found by the key
		/// built from its message set ID.
		/// </summary>
		public mbObjMap RqHandlers = new mbObjMap();
		public mbObjMap RsHandlers = new mbObjMap();
		public DataHandlerFactory DHFactory = null;
		public bool Init()
		{
			aCompany = new mbAPICompany();
			theFieldLib = new mbAPIFieldLibrary();
			// The field library must be ready and handed to the database layer before the rules
			// engine and data handlers are created. It is read from a company database
			// (CBFunctions); with none open yet it loads with the first company
			// (LoadCompanySpecific).
			if (ZalriRix.DataAccess.DatabaseConnection.singleton.Database != null && !theFieldLib.InitCommon())
			{
				mod_log.logMsg("Error in Init mbAPIcontroller theFieldLib.InitCommon()");
				return false;
			}
			mbAPIdbs.Dbs_SetApiFldLib(theFieldLib);
			Mod_RulesEngine.initRulesEngine();
			DHFactory = new DataHandlerFactory();
			return true;
		}
		
		
		/// <summary>
		/// Returns -1 as soon as a request has no response handler with its key. In every other
		/// case it returns nMBAPI_OK, whatever the individual requests returned.
		/// </summary>
		public int processMsgRqSet(string strMsgID, bool bContinue)
		{
			int functionReturnValue = 0;
			
			//init/clear output varaible
			functionReturnValue = mbAPIConst.nMBAPI_OK;
			
			int ret = 0;
			string strKey = string.Empty;
			int nIndx = 0;
			mbAPIRequestHandler theRq = null;
			mbAPIResponseHandler theRs = null;
			string strMsgIDKey = mbAPIGlobal.fmtMsgIDKey(strMsgID);
			int nRqObjIndx = RqHandlers.findObjInSet(strMsgIDKey);
			while (nRqObjIndx >= 0)
			{
				theRq = RqHandlers.getRequestItem(nRqObjIndx);
				strKey = RqHandlers.getItemKey(nRqObjIndx);
				nIndx = RsHandlers.findObj(strKey);
				if (nIndx == - 1)
				{
					return - 1;
				}
				theRs = RsHandlers.getItem(nIndx);
				
				// Skips response handlers whose error handler already reports an error and moves
				// to the next one with the same key. If every such handler is in error, nIndx ends
				// at -1 and the request is neither validated nor executed.
				while (theRs.getErrH().IsError() && nIndx > - 1)
				{
					nIndx = RsHandlers.findNextObj(strKey, nIndx + 1);
					if (nIndx > - 1)
					{
						theRs = null;
						theRs = RsHandlers.getItem(nIndx);
					}
				}
				if (nIndx > - 1)
				{
					// The response is marked as processed before validation, so it stays marked
					// even if validate or execute fails.
					theRs.ProcessState = enumInputProcessStatus.enumInputProcessed;
					mbAPIErrorHandler theErrH = theRs.getErrH();
					
					// execute runs only when validate returns nMBAPI_OK.
					ret = theRq.validate(theErrH);
					if (ret == mbAPIConst.nMBAPI_OK)
					{
						ret = theRq.execute(theRs);
					}
				}
				// When bContinue is false, the first non-OK result stops the loop and the rest of
				// the set is not run.
				if (ret != mbAPIConst.nMBAPI_OK && ! bContinue)
				{
					break;
				}
				nRqObjIndx = RqHandlers.findNextObjInSet(strMsgIDKey, nRqObjIndx + 1);
				
			}
			return functionReturnValue;
		}
		
		public int processMsgRqSet(string strMsgID)
		{
			// By default a failed request does not stop the rest of the set.
			return processMsgRqSet(strMsgID, true);
		}
		public void clearRqSet(string strMsgID)
		{
			clearMsgSet(strMsgID, RqHandlers);
		}
		public void clearRsSet(string strMsgID)
		{
			clearMsgSet(strMsgID, RsHandlers);
		}
		/// <summary>
		/// Removes every entry of the message set from the given map. Each new search resumes at
		/// the position just removed.
		/// </summary>
		public void clearMsgSet(string strMsgID, mbObjMap objMap)
		{
			string strMsgIDKey = mbAPIGlobal.fmtMsgIDKey(strMsgID);
			int nIndx = objMap.findObjInSet(strMsgIDKey);
			while (nIndx >= 0)
			{
				objMap.removeObj(nIndx, true);
				nIndx = objMap.findNextObjInSet(strMsgIDKey, nIndx);
			}
		}
		
		
		#region Mobility 5 Support
		
		//---- mb_int external API support
		
		public mbAPIFieldLibrary mb7FieldLib
		{
			get
			{
				return theFieldLib;
			}
		}
		
		#endregion Mobility 5 Support
		
		private mbAPISessionData mSession = new mbAPISessionData();
		public mbAPISessionData Session
		{
			get
			{
				return mSession;
			}
			set
			{
				mSession = null;
				mSession = value;
			}
		}
		/// <summary>
		/// Unlocks the company, empties both handler maps and drops the session. After this,
		/// Session returns null until a new one is assigned.
		/// </summary>
		public void clearSubmitState()
		{
			aCompany.Release();
			RqHandlers.clear();
			RsHandlers.clear();
			clearSession();
		}
		
		public void clearSession()
		{
			mSession = null;
		}
		
		
		#region Release Resources
		/// <summary>
		/// Empties both handler maps when the controller is collected.
		/// </summary>
		~mbAPIController()
		{
			aCompany = null;
			theFieldLib = null;
			mSession = null;
			RqHandlers.clear();
			RsHandlers.clear();
		}
		#endregion Release Resources
		static mbAPIController()
		{
			new mbAPIGlobal();
		}
	}
	#endregion mbAPIController
}
