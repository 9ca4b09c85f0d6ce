using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Collections;
using System.Collections.Generic;
using ZalriRix.PathUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.API
{
	[ComVisible(true), Guid("4708D6B1-4BFC-463c-B5F6-2E1C66A54FC8"), ProgId("IMBXML_NET.IMBXML"),
	ClassInterface(ClassInterfaceType.None)]
	
	public class IMBXML : MarshalByRefObject, IIMBXML
	{
		#region CONSTRUCTOR
		
		public IMBXML()
		{
			if (!mbAPIGlobal.IsAcceptingRq()) // Check to see if we are currently processing a request
			{
				return;
			}
			if (Setup())
			{
				bSetupDone = true;
			}
		}

		private string fixNameSpaceInRequestXML(string strOrignalRequestXML)
		{
			string strFixedRequestXML = string.Empty;
			strFixedRequestXML = strOrignalRequestXML.Replace("masterbuilder.intuit.com", "ralvizo.com");
			strFixedRequestXML = strFixedRequestXML.Replace("sagemasterbuilder.com", "ralvizo.com");
			return strFixedRequestXML;
		}


		#endregion
		#region MEMBERS and METHODS
		
		private bool ClientServerCompanyFileExists(string strPath)
		{
			return mbAPIdbs.Dbs_CB_FileExists(strPath, @"cmpany");
		}
		#endregion
		#region IIMBXML Members
		
		public string submitXML(string strRQXML, string strPassword)
		{

			string resultXML = string.Empty;

			if (strPassword == null)
				strPassword = "";

			XmlElement theMBXMLRsElem = null;
			XmlElement errorNode = null;
			try
			{
				enumErrorNumber retst = enumErrorNumber.eSuccess;
				bool bRets = false;
				XmlDocument tmpXmlDoc = null;
				string strFixedXml = string.Empty;
				if (!mbAPIGlobal.IsAppInit)// Check for the app is init
				{

					tmpXmlDoc = new XmlDocument();
					theMBXMLRsElem = tmpXmlDoc.CreateElement("api", "MBXML", "http://ralvizo.com/api");
					mbAPIGlobal.addStatusAttributes(theMBXMLRsElem, enumErrorNumber.eAPINotIntialized, "Error");

					resultXML = theMBXMLRsElem.OuterXml;
					theMBXMLRsElem = null;
					tmpXmlDoc = null;
					return resultXML;
				}

				if (mbAPIGlobal.strDataDrive == string.Empty && mbAPIGlobal.DataSource == string.Empty)  // Check for they data drive set
				{

					tmpXmlDoc = new XmlDocument();
					theMBXMLRsElem = tmpXmlDoc.CreateElement("api", "MBXML", "http://ralvizo.com/api");
					mbAPIGlobal.addStatusAttributes(theMBXMLRsElem, enumErrorNumber.eDataDriveNotSet, "Error");

					resultXML = theMBXMLRsElem.OuterXml;
					theMBXMLRsElem = null;
					tmpXmlDoc = null;
					return resultXML;
				}

				if (!mbAPIGlobal.IsAcceptingRq()) // Check to see if we are currently processing a request
				{

					tmpXmlDoc = new XmlDocument();
					theMBXMLRsElem = tmpXmlDoc.CreateElement("api", "MBXML", "http://ralvizo.com/api");
					mbAPIGlobal.addStatusAttributes(theMBXMLRsElem, enumErrorNumber.eAPIIsNotAcceptingRequests, "Error");

					resultXML = theMBXMLRsElem.OuterXml;
					theMBXMLRsElem = null;
					tmpXmlDoc = null;
					return resultXML;
				}

				
				if (bSetupDone == false)
				{
					bSetupDone = Setup();
					if (bSetupDone == false)
					{

						tmpXmlDoc = new XmlDocument();
						theMBXMLRsElem = tmpXmlDoc.CreateElement("api", "MBXML", "http://ralvizo.com/api");
						mbAPIGlobal.addStatusAttributes(theMBXMLRsElem, enumErrorNumber.eInternalError, "Error");
						mod_log.logMsg("Error in submitXML mbxmlapi Setup did not complete");
						resultXML = theMBXMLRsElem.OuterXml;
						theMBXMLRsElem = null;
						tmpXmlDoc = null;
						return resultXML;

					}
				}


				theErrH.ClearError();

				theMBXMLRsElem = document.CreateElement("api", "MBXML", "http://ralvizo.com/api");

				strFixedXml = fixNameSpaceInRequestXML(strRQXML);
				string strErr = string.Empty;
				bRets = validateRqXML(strFixedXml, ref retst, ref strErr);
				if (retst != (int)enumErrorNumber.eSuccess)
				{
					mbAPIGlobal.addStatusAttributes(theMBXMLRsElem, retst, "Error", strErr);
					return theMBXMLRsElem.OuterXml;
				}

			
				// Get and process the Main Msg Request Session Node
				XmlElement MBMXLRqSessionNode = null;
				// look from top to get down to this node
				MBMXLRqSessionNode = (XmlElement)document.DocumentElement.SelectSingleNode(@"./MBXMLSessionRq");

				//  if theres no Session node or if theres no Login node that should be it for processing. Return an error
				mbAPIFieldLibrary fldLib = null;
				if (MBMXLRqSessionNode == null) // if there is no Session in RQ then get out with exception
				{
					processRqWithoutSession(document.DocumentElement, ref theMBXMLRsElem);
				}
				else
				{
					// local var
					bRets = processLoginNode(MBMXLRqSessionNode, "", strPassword, ref errorNode);
					if (bRets == false)
					{
						theMBXMLRsElem.AppendChild(errorNode);
						return theMBXMLRsElem.OuterXml;
					}
					else
					{
					    fldLib = mbAPIGlobal.GetFldLib();
					    if (mbAPIGlobal.GetSession().company != mbAPIGlobal.GetController().aCompany.name)
					    {
					        bRets = mbAPIGlobal.GetController().aCompany.Init(mbAPIGlobal.GetSession().company);
					        if (bRets == false)
					        {
					            errorNode = createErrorNode(document, "MBXMLSessionRs", enumErrorNumber.eInvalidCompanyName, "Error");
					            theMBXMLRsElem.AppendChild(errorNode);
					            return theMBXMLRsElem.OuterXml;
					        }

					        if (fldLib.LoadCompanySpecific(mbAPIGlobal.GetSession().company) == false)
					        {
					            mod_log.logMsg("Error in submitXML in mbxmlapi Loading Company Specific Field Library");
					            // A fresh company object, so the next request loads this company again.
					            mbAPIGlobal.GetController().aCompany = new mbAPICompany();
					            errorNode = createErrorNode(document, "MBXMLSessionRs", enumErrorNumber.eInternalError, "Error");
					            theMBXMLRsElem.AppendChild(errorNode);
					            return theMBXMLRsElem.OuterXml;
					        }
					    }
						bRets = mbAPIGlobal.GetController().aCompany.Attach();
						if (bRets == false)
						{
							mbAPIGlobal.GetController().aCompany.Release();
							errorNode = createErrorNode(document, "MBXMLSessionRs", enumErrorNumber.eCompanyExclusiveAccess, "Error");
							theMBXMLRsElem.AppendChild(errorNode);
							return theMBXMLRsElem.OuterXml;
						}
					}

					//Check if user is Subject to joblevel security
					//NOTE: The user will have a soft seat license consumed if user is subject to job level security.                  
					if (DataFunctions.IsUserSubjectToJobLevelSecurity(mbAPIGlobal.DtaPth, mbAPIGlobal.GetSession().userName))
					{
						mbAPIGlobal.UserSubjectToJobLevelSecurity = true;
						//Set the current user into DataFunctions
						DataFunctions.CurrentUser = mbAPIGlobal.GetSession().userName;
						//Populate the tables required for job list
						DataFunctions.PopulateTablesRelatedToJobList();

						//Populate the User job list
						DataFunctions.PopulateUserJobList();
					}
					else
					{
						mbAPIGlobal.UserSubjectToJobLevelSecurity = false;
					}

					XmlNodeList MBMXLRqList = null;
					int MBMXLRqCount = 0;
					// grab a node list of MBXMLMsgsRq
					MBMXLRqList = document.DocumentElement.SelectNodes(@"./MBXMLMsgsRq");
					MBMXLRqCount = MBMXLRqList.Count;
					if (MBMXLRqCount < 1)
					{
						mbAPIGlobal.addStatusAttributes(theMBXMLRsElem, enumErrorNumber.eNoMBXMLRequests, "Info");
						return theMBXMLRsElem.OuterXml;
					}

					XmlNode theNode = null;
					XmlElement theOutputNode = null;
					System.Collections.IEnumerator enumerator;
					enumerator = MBMXLRqList.GetEnumerator();
					enumerator.Reset();
					while (enumerator.MoveNext())
					{

						theNode = (XmlNode)enumerator.Current;
						theOutputNode = document.CreateElement("MBXMLMsgsRs");

						theMBXMLRsElem.AppendChild(theOutputNode);
						processMsgSet(theNode, ref theOutputNode);

					}



					mbAPIdbs.Dbs_Cls_All();
					mbAPIGlobal.GetController().aCompany.Release();
				}
				
				resultXML = theMBXMLRsElem.OuterXml;
				theMBXMLRsElem = null;
			}
			catch (Exception e)
			{
				clearSubmitState();
				mod_log.logMsg("Error in submitXML in mbxmlapi outer try catch statement - " + e.Message);
				errorNode = document.CreateElement("Error");
				theErrH.SetError(10000);
				mbAPIGlobal.errHandlerToXml(theErrH, errorNode);
				theMBXMLRsElem.AppendChild(errorNode);
				return theMBXMLRsElem.OuterXml;
			}
			return resultXML;
		}

		public string apiVersion()
		{
			return mbAPIGlobal.AppMajorVersion.ToString() + "." + mbAPIGlobal.AppMinorVersion.ToString()
				+ "." + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString();
		}
		

		public int IntializeAPI()
		{
			bool initAppStatus = false;
			int retState = 0;

			try
			{

				mbGlobals.CrtLnf = "\r\n";
		
				mbAPIGlobal.AppMajorVersion = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileMajorPart;
				mbAPIGlobal.AppMinorVersion = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileMinorPart;
				string logFilePath = Path.Combine(PathHelper.UserAppDataRoot, @"ApiError.log");
				mod_log.setLogName(logFilePath);
				mod_log.startLog();
                mbAPIGlobal.IsAppInit = false;
				// Determine in which drive this program was installed
				bool isVersionMisMatch = false;
				string programDrive = GetProgramDrive(ref isVersionMisMatch);
				if (programDrive.Length == 0 && !isVersionMisMatch)
				{
					mod_log.logMsg("Error in IntializeAPI in mbxmlapi the Program drive does not exist");
					DeIntializeAPI();
					return 5000;
				}

				if (isVersionMisMatch)
				{
		  			DeIntializeAPI();

					return 5002;
				}

				mbAPIGlobal.strPrgDrive = programDrive;

				mbAPIGlobal.SuperUsrName = "SUPERVISOR";

				mbAPIGlobal.UseSchemaValidation = true;

				PathHelper.EnsureAppDataPathsExist();

				// get objkey from body of SCAB for use in os mods
				UACManager.CopyFoxProTableToTempLocation(PathHelper.RalviZoRootInstallationFolder, "OBJKEY",
					PathHelper.ApiTempFileFolder);

				UACManager.CopyFoxProTableToTempLocation(PathHelper.RalviZoRootInstallationFolder, "OBJLIB",
					PathHelper.ApiTempFileFolder);
				UACManager.CopyFoxProTableToTempLocation(PathHelper.RalviZoRootInstallationFolder, "OBJRUL",
					PathHelper.ApiTempFileFolder);
				UACManager.CopyFoxProTableToTempLocation(PathHelper.RalviZoRootInstallationFolder, "CONSTR",
					PathHelper.ApiTempFileFolder);
				UACManager.CopyFoxProTableToTempLocation(PathHelper.RalviZoRootInstallationFolder, "CONDTN",
					PathHelper.ApiTempFileFolder);
				UACManager.CopyFoxProTableToTempLocation(PathHelper.RalviZoRootInstallationFolder, "VENUMS",
					PathHelper.ApiTempFileFolder);

				UACManager.CopyFoxProTableToTempLocation(PathHelper.DatabaseFolder, "FLDLIB", PathHelper.ApiTempFileFolder);

				if (mbAPIGlobal.IsAppInit == false)
				{
					initAppStatus = mbAPIGlobal.InitApp();

					if (initAppStatus == false)
					{
						mod_log.logMsg("Error in IntializeAPI in mbxmlapi mbAPIGlobal.InitApp()");
						retState = 5000;
						DeIntializeAPI();
					}
				}

				return retState;
			}
			catch (DllNotFoundException)
			{
				// any go to machines already have this installed because thir SAM will
                // this is more or less for the dev machines.
				return 5001;
			}
			catch (TypeInitializationException te )
			{
				mod_log.logMsg("Type intialization error in IntializeAPI in mbxmlapi outer try catch - " + te.Message);
     				mod_log.logMsg("Inner exception for Type intialization error in IntializeAPI in mbxmlapi outer try catch -   " + te.InnerException.Message);
				DeIntializeAPI();
				
				return 5000;

		  }
			catch (Exception e)
			{
				mod_log.logMsg("Error in IntialAPI in mbxmlapi outer try catch - " + e.Message);
				DeIntializeAPI();
				return 5000;
			}


		}

		[System.Obsolete("This is equivalent to calling InitailizeAPI with no argument: the 'disableTransactionProcessing' argument is no longer used.")]
		public int IntializeAPI(bool disableTransactionProcessing)
		{
			return IntializeAPI();
		}

		public void DeIntializeAPI()
		{
			if (mod_log.IsLogging())
				mod_log.endLog();
		  
			mbAPIGlobal.EndApp();

		}


		// check to see if this setup is US or UK/CA
		public int GetProductEdition()
		{

			string edition = string.Empty;

            edition = ZalriRix.StringUtilities.RegistryIO.GetProductValueFromRegistry(ZalriRix.StringUtilities.RegistryIO.RegistryItems.ProductRegion);

            if (edition == "UnitedStates")
                return 0;

            if (edition == "Canada")
                return 1;

			return -1;

		}

		// The SQL Server whose company databases the requests use, as the data drive was for the
		// file generation. It is set while requests are disabled, before EnableRequests.
		public string GetDataSource()
		{
			return mbAPIGlobal.DataSource;
		}

		public int SetDataSource(string serverName)
		{
			if (mbAPIGlobal.IsAcceptingRq() == true)
				return (int)enumAPIInitErrors.eCannotSetDrvyWhileProcessing;
			mbAPIGlobal.DataSource = serverName ?? string.Empty;
			return 0;
		}

		// Comment: This need to be called before EnableRequests.  Call after calling IntializeAPI.
		public string GetDataDrive()
		{

			return DataDrive;
		}

		// Input: DataDrvie
		// Output: None
		// Comment: Set the DataDrive.  This needs to be done prior to calling EanbleRequest.  Call after calling IntializeAPI.
		// Comment: You cannot set the DataDrive once the requests are being accepted.
		public int SetDataDrive(string dataDrive)
		{

			int retErrorNum = 0;

			// You cannot set the data drive once we started accepting request.
			if (mbAPIGlobal.IsAcceptingRq() == true)
			{
				return retErrorNum = (int)enumAPIInitErrors.eCannotSetDrvyWhileProcessing;  // 5004; 
			}

			bool resValidate = DriveExists(dataDrive);
			if (resValidate)
			{
				DataDrive = dataDrive; // the accessor makes sure ":" is part of it.
			}
			else
			{
				// Driver Does not Exists
				retErrorNum = (int)enumAPIInitErrors.eDriveDoesNotExist; // 5003;
			}

			return retErrorNum;
	  }

	   // Return zero value means successful
	   // Comment: This need to be called before EnableRequests.  Call after calling IntializeAPI.
		public int EnableRequests()
		{
			int retErrorNum = 0;

			if (HostedEnvironmentManager.IsHosted)
				return 15036;

			if (mbAPIGlobal.IsAppInit)
			{
				if (DataDrive.Length > 0 || mbAPIGlobal.DataSource.Length > 0)
				{
					mbAPIGlobal.SetRqDataDrive(DataDrive);
					mbAPIGlobal.EnableAcceptRq(true);
				}
				else
				{
					retErrorNum = (int)enumAPIInitErrors.ecNoDataDrive; // 5006
					// Need to call DeIntialize API 
				}
			}
			else
			{
				// Not Initilize, need to call Intialize Call HRESULT IntializeAPI();
				retErrorNum = (int)enumAPIInitErrors.eAPInotInit ; // 5005;
			}

			return retErrorNum;

		}


		// This will shutdown any requests that we have in progress.
		public void DisableRequests()
		{
			mbAPIGlobal.EnableAcceptRq(false);
			mbAPIGlobal.ResetRqAcceptState();
			mbAPIdbs.Dbs_Cls_All();
		}


		public bool IsValidUser(String companyName, String userName, String password)
		{
			if (mbAPIGlobal.IsAppInit == false || (mbAPIGlobal.strDataDrive == string.Empty && mbAPIGlobal.DataSource == string.Empty) || mbAPIGlobal.IsAcceptingRq() == false)
				return false;

			mbAPIdbs.Dbs_Cls_All();

			string dtaPath = string.Empty;
			dtaPath = PathHelper.DataRoot + companyName + @"\";
			bool result = false;
			result = mbAPIGlobal.FileExists(dtaPath);

			if (result == false)
				return false;

			int retState = 0;
			retState = ModuleVfy.Vfy_Vrs_Internal(dtaPath);
			if (retState != -1)
			{
				return false;
			}
			string[] GroupNames = new string[6];
			retState = ModuleVfy.Dbs_Vfy_Usr_Internal(ref userName, ref password, dtaPath, GroupNames);
			mbAPIdbs.Dbs_Cls_All();
			if (retState != -1)
				return false;
			return true;
		}
		#endregion
		#region PRIVATE MEMBERS and METHODS
		private int processRqWithoutSession(XmlElement inputElem, ref XmlElement outputXmlElem)
		{
			try
			{

				XmlElement theRQ = null;
				string strRqObj = string.Empty;
				string strRqVerb = string.Empty;
				string strRqId = string.Empty;
				mbAPIRequestHandler aRQH = null;
				mbAPIResponseHandler aRSH = null;
				XmlElement aRSNode = null;
				for (int i = 0; i <= inputElem.ChildNodes.Count - 1; i++)
				{
					// only look at Element nodes
					if (inputElem.ChildNodes[i].NodeType == XmlNodeType.Element)
					{
						theRQ = (XmlElement)inputElem.ChildNodes[i];
						mbAPIGlobal.parseRqNode(theRQ, ref strRqObj, ref strRqVerb, ref strRqId);
						aRQH = null;
						aRQH = new mbAPIRequestHandler();
						aRSNode = inputElem.OwnerDocument.CreateElement(strRqObj + strRqVerb + "Rs");
						aRSH = null;
						aRSH = createResponseHandler(strRqObj, strRqVerb, strRqId, ref aRSNode);
						aRQH.create(strRqObj, strRqVerb);
						aRQH.load(theRQ, aRSH.getErrH());
						aRQH.validate(aRSH.getErrH());
						aRQH.execute(aRSH);
						aRSH.ProcessState = enumInputProcessStatus.enumInputProcessed;
						outputXmlElem.AppendChild(aRSH.getFormatedNode());
					}
				}
				aRQH = null;
				aRSH = null;
				return (int)enumErrorNumber.eSuccess;
			}
			catch (Exception e)
			{
				mod_log.logMsg("Error in processRqWithoutSession in mbxmlapi " + e.Message);
				theErrH.SetError(10000);
				mbAPIGlobal.errHandlerToXml(theErrH, outputXmlElem);
				return 10000;

			}
		}


		private void clearSubmitState()
		{
			if (mbAPIGlobal.GetController() != null)
			{
				mbAPIGlobal.GetController().clearSubmitState();
			}
		}

		private XmlElement createErrorNode(XmlDocument xmlDoc, string strNodeName, enumErrorNumber id, string severity, string strAdditionalMessage)
		{
			XmlElement errResult = xmlDoc.CreateElement(strNodeName);
			mbAPIGlobal.addStatusAttributes(errResult, id, severity, strAdditionalMessage);
			return errResult;
		}

		private XmlElement createErrorNode(XmlDocument xmlDoc, string strNodeName, enumErrorNumber id, string severity)
		{
			return createErrorNode(xmlDoc, strNodeName, id, severity, "");
		}
		
		private bool isMemberOfApiGroup(string[] groupNames)
		{
			string lclGroup = string.Empty;

			for (int i = 1; i <= 5; ++i)
			{
				lclGroup = groupNames[i];
				lclGroup = MBString.Str_Nxt_Str(1, ref lclGroup, "|");
				if (string.Compare(lclGroup.ToLower(), "api".ToLower()) == 0)
				{
					return true;
				}
			}
			return false;
		}

		private bool processLoginNode(XmlElement nodeLogin, string strRootPath, string strPassword, ref XmlElement errorXmlElem)
		{
			try
			{
				bool loginNodeResult = false;
				XmlNode aNode = null;
				int status = 0;
				bool bNeedToSwitchBackCompany = false;
				
				string reqCompanyName = string.Empty;
				string reqUserName = string.Empty;
				bool companyChanged = false;

				if (nodeLogin == null)
				{
					errorXmlElem = createErrorNode(document, "MBXMLSessionRs", enumErrorNumber.eMissingMBXMLSessionRqNode, "Error");
					return loginNodeResult;
				}
				// get the attributes of the Login node
				// get the company name, get the username, password, session timeout tbd
				// get childnode company
				aNode = nodeLogin.SelectSingleNode(@"./Company");
				if (aNode == null)
				{
					errorXmlElem = createErrorNode(document, "MBXMLSessionRs", enumErrorNumber.eMissingCompanyNode, "Error");
					return loginNodeResult;
				}
				reqCompanyName = aNode.InnerText;
				if (reqCompanyName == "")
				{
					errorXmlElem = createErrorNode(document, "MBXMLSessionRs", enumErrorNumber.eMissingCompany, "Error");
					return loginNodeResult;
				}
				// have we changed companies
				if (string.Compare(mbAPIGlobal.GetSession().company.ToLower(), reqCompanyName.ToLower()) != 0)
				{
					companyChanged = true;
					mbAPIdbs.Dbs_Cls_All();
				}
				else
				{
					companyChanged = false;
				}
				// create the full path0
				string tmpPath = string.Empty;
				tmpPath = Path.Combine(PathHelper.DataRoot, reqCompanyName) + @"\";
				// check if the company exists
				if (!mbAPIdbs.IsClientServer())
				{
					bNeedToSwitchBackCompany = mbAPIGlobal.FileExists(tmpPath);
					if (bNeedToSwitchBackCompany == false)
					{
						errorXmlElem = createErrorNode(document, "MBXMLSessionRs", enumErrorNumber.eInvalidCompanyName, "Error");
						return loginNodeResult;
					}
				}
				else if ((mbAPIGlobal.DataSource.Length > 0 && !mbAPICompany.OpenDatabase(reqCompanyName)) || !ClientServerCompanyFileExists(tmpPath))
				{
					errorXmlElem = createErrorNode(document, "MBXMLSessionRs", enumErrorNumber.eInvalidCompanyName, "Error");
					return loginNodeResult;
				}
				// check that the versions match
				status = ModuleVfy.Vfy_Vrs_Internal(tmpPath);
				if (status != -1)
				{
					errorXmlElem = createErrorNode(document, "MBXMLSessionRs", enumErrorNumber.eVersionMismatch, "Error");
					return loginNodeResult;
				}
				// get the user name and password
				aNode = nodeLogin.SelectSingleNode(@"./User");
				if (aNode == null)
				{
					errorXmlElem = createErrorNode(document, "MBXMLSessionRs", enumErrorNumber.eMissingUsernameNode, "Error");
					return loginNodeResult;
				}

				reqUserName = aNode.InnerText;
				if (reqUserName == "")
				{
					errorXmlElem = createErrorNode(document, "MBXMLSessionRs", enumErrorNumber.eMissingUsername, "Error");
					return loginNodeResult;
				}
				if (string.Compare(reqUserName.ToUpper(), mbAPIGlobal.SuperUsrName) == 0)
				{
					errorXmlElem = createErrorNode(document, "MBXMLSessionRs", enumErrorNumber.eUserIsSupervisor, "Error");
					return loginNodeResult;
				}


				mbAPISessionData theSession = null;
				theSession = new mbAPISessionData();
				string[] tmpGroupNames = new string[theSession.maxGroups + 1];
				status = ModuleVfy.Dbs_Vfy_Usr_Internal(ref reqUserName, ref strPassword, tmpPath, tmpGroupNames);

				
				// try finding this in the company directory
				if (status != -1)
				{
					errorXmlElem = createErrorNode(document, "MBXMLSessionRs", enumErrorNumber.eInvalidUserNamePassword, "Error");
					if (companyChanged)
					{
						mbAPIdbs.Dbs_Cls_All();
					}
					return loginNodeResult;
				}

				if (!isMemberOfApiGroup(tmpGroupNames))
				{
					errorXmlElem = createErrorNode(document, "MBXMLSessionRs", enumErrorNumber.eUserIsNotAMemberOfAPIGroup, "Error");
					return loginNodeResult;
				}
				// if were here fill out the global session structure 
				theSession.Init(reqCompanyName, reqUserName, strPassword, ref tmpGroupNames, mbAPIGlobal.GetFldLib());
				mbAPIGlobal.GetController().Session = theSession;
				return true;
			}
			catch (Exception e)
			{
				string strErrDesc = string.Empty;
				strErrDesc = "Desc -- " + e.Message;
				mod_log.logMsg("Error in processLoginNode in mbxmlapi " + strErrDesc);
				errorXmlElem = createErrorNode(document, "MBXMLSessionRs", enumErrorNumber.eInternalError, "Error", strErrDesc);
				return false;
			}
		}
		
		private int processMsgSet(XmlNode aNode, ref XmlElement outputXmlRsElem)
		{
			string msgID = string.Empty;
			int retState = 0;
			bool bDup = false;
	 
			XmlNode theChildNode = null;
			bool bContOnErr = false;
			string strOnErr = string.Empty;
			XmlNodeList theChildNodes = null;
			string rqObj = string.Empty;
			string rqVerb = string.Empty;
			string rqId = string.Empty;
			string rqFormat = string.Empty;


			mbAPIRequestHandler aRQH = null;
			mbAPIResponseHandler aRSH = null;
			XmlElement aRSNode = null;
			System.Collections.IEnumerator theChildNodeEnumerator;
			int rsCount = 0;
			XmlElement outputNode = null;
			string key = string.Empty;
			try
			{

				retState = 0; // default status no error
				bDup = false;
				theChildNode = null;
				// get message set attributes
				msgID = getAttrValue(aNode, "messageSetID");
				outputXmlRsElem.SetAttribute("messageSetID", msgID);



				// is process control
				bContOnErr = false;
				strOnErr = string.Empty;
				strOnErr = getAttrValue(aNode, "onError");
				bContOnErr = (strOnErr == "continueOnError") ? true : false;
				// get all the child nodes as a NodeList

				theChildNodes = null;
				theChildNodes = aNode.ChildNodes;
				// loop thru all the children for processing
				// but first build response header node
				rqObj = string.Empty;
				rqVerb = string.Empty;
				rqId = string.Empty;
  				rqFormat = string.Empty;
				aRQH = null;
				aRSH = null;
				aRSNode = null;
				theChildNodeEnumerator = theChildNodes.GetEnumerator();
				theChildNodeEnumerator.Reset();
				while (theChildNodeEnumerator.MoveNext())
				{
					theChildNode = (XmlNode)theChildNodeEnumerator.Current;
					// only look at Element nodes
					if (theChildNode.NodeType == XmlNodeType.Element)
					{
						retState = mbAPIGlobal.parseRqNode(theChildNode, ref rqObj, ref rqVerb, ref rqId);
						aRSNode = theChildNode.OwnerDocument.CreateElement(rqObj + rqVerb + "Rs");
						aRSH = createResponseHandler(rqObj, rqVerb, rqId, ref aRSNode);
						if (retState != (int)enumErrorNumber.eSuccess && !bContOnErr)
						{
							mbAPIGlobal.GetController().RsHandlers.addObj(aRSH, mbAPIGlobal.fmtMsgRqKey(msgID, rqId));
							retState = 12800;
							aRSH.getErrH().SetError(retState);
							break;
						}

						bDup = isDuplicateRqID(msgID, rqId);

						mbAPIGlobal.GetController().RsHandlers.addObj(aRSH, mbAPIGlobal.fmtMsgRqKey(msgID, rqId));

						if (bDup)
						{
							retState = 11001;
							aRSH.getErrH().SetError(retState, msgID + "\t" + rqId);
							if (bContOnErr)
							{
								continue;
							}
							else
							{
								break;
							}
						}
						aRQH = null;

						// get a request handler
						aRQH = new mbAPIRequestHandler();
						aRQH.create(rqObj, rqVerb);
						// load that parse the Request node
	   					retState = aRQH.load(theChildNode, aRSH.getErrH());

						// if this is ok add  it to request map, otherwise fail if that is ok
						if (retState == (int)enumErrorNumber.eSuccess)
						{
							mbAPIGlobal.GetController().RqHandlers.addObj(aRQH, mbAPIGlobal.fmtMsgRqKey(msgID, rqId));
						}
						else
						{
							if (!bContOnErr)
							{
		  						break;
							}
						}

					}
				}
				// validate and execute all the request in this Msg Set
				if (retState == (int)enumErrorNumber.eSuccess || bContOnErr)
				{
					mbAPIGlobal.GetController().processMsgRqSet(msgID, bContOnErr);
					mbAPIGlobal.GetController().clearRqSet(msgID);
				}

				// write out all response messages
				rsCount = 0;
				outputNode = null;
				key = string.Empty;
				key = mbAPIGlobal.fmtMsgIDKey(msgID);
  				rsCount = mbAPIGlobal.GetController().RsHandlers.findObjInSet(key);
				while (rsCount >= 0)
				{
					aRSH = mbAPIGlobal.GetController().RsHandlers.getItem(rsCount);
					outputNode = aRSH.getFormatedNode();

					outputXmlRsElem.AppendChild(outputNode);
					// aould we stop
					if (aRSH.getErrH().IsError() && !bContOnErr)
					{
						break;
					}
					else
					{
						rsCount = mbAPIGlobal.GetController().RsHandlers.findNextObjInSet(key, ++rsCount);
					}

				}
				// clear out all request and response handlers in this Msg Set and then dissolve the set
				mbAPIGlobal.GetController().clearRsSet(msgID);
  				return retState;
			}
			catch (Exception e)
			{
				string strErrDesc = string.Empty;

				strErrDesc = "Desc -- " + e.Message;
				mod_log.logMsg("Error in processMsgSet in mbxmlapi " + strErrDesc);
				mbAPIGlobal.GetController().clearRqSet(msgID);
				mbAPIGlobal.GetController().clearRsSet(msgID);
				theErrH.SetError(10000);
				mbAPIGlobal.errHandlerToXml(theErrH, outputXmlRsElem);
				return 10000;
			}

		}

		private mbAPIResponseHandler createResponseHandler(string strObj, string strVerb, string strRqID, ref XmlElement rNode)
		{
			mbAPIResponseHandler result = new mbAPIResponseHandler();
			result.Init(strObj, strVerb, strRqID, rNode);
			return result;
		}

		private string getAttrValue(XmlNode aNode, string strAttrName)
		{
			// i dont like this next line but it is to be safe
			string strAttrValue = string.Empty;
			strAttrValue = "";
			if (aNode.Attributes == null)
			{
				return strAttrValue;
			}
			// get the attrib value from the name passed in
			XmlNode attrNode = aNode.Attributes.GetNamedItem(strAttrName);
			if (attrNode != null)
			{
				strAttrValue = attrNode.InnerText;
			}
			return strAttrValue;
		}

		private bool isDuplicateRqID(string strMsgID, string strRqID)
		{
			int foundIdx = mbAPIGlobal.GetController().RsHandlers.findObj(mbAPIGlobal.fmtMsgRqKey(strMsgID, strRqID));
			return foundIdx >= 0;
		}


		private bool validateRqXML(string strRq, ref enumErrorNumber outputStatus, ref string xmlOrSchemaException)
		{

			bool theResult = false;

			// Remove everthing that may have been loaded from a previous document; this needed in case
			// XML document did not pass schema validation, but still has XML markup that wasn't loaded.
			document.RemoveAll();

			bool useSchemaValidation = mbAPIGlobal.UseSchemaValidation;

			// first we check to see if XML is well formed and can load into a document
			bool loadStatus = true;
			try
			{
				document.LoadXml(strRq);
			}
			catch (XmlException xe)
			{
				xmlOrSchemaException = xe.Message;
				loadStatus = false;
			}
			catch
			{
				loadStatus = false;
			}

			if (!loadStatus)
			{
				outputStatus = enumErrorNumber.eInvalidXml;
				return theResult;
			}

			// it loaded fine but if were not using schema
			if (!useSchemaValidation)
			{
				outputStatus = enumErrorNumber.eSuccess;
				return true;
			}

			string exceptionMessage = string.Empty;
			ValidationEventHandler eventHandler = (sender, e) =>
			{
				if (e.Exception != null)
				{
					exceptionMessage = e.Message;
					theResult = false;
				}
			};
			// now try validation whcih may or may not give us an exception when were done
			outputStatus = enumErrorNumber.eSuccess;
			theResult = true;
			try
			{
				document.Validate(eventHandler);
				// Add's a check and fail if the namespace is not correct
				string ns = document.DocumentElement.NamespaceURI.ToLower();
				if (ns.CompareTo("http://ralvizo.com/api") != 0)
				{
					theResult = false;
				}
			}
			catch (XmlSchemaValidationException xsve)
			{
				xmlOrSchemaException = xsve.Message;
			}
			catch
			{
				// I dont know what just happened here so were not going to log it
			}

			if (exceptionMessage.Length > 0)
			{
				xmlOrSchemaException = exceptionMessage;
			}

			if (!theResult)
			{
				outputStatus = enumErrorNumber.eSchemaFail;
			}

			return theResult;
		}

		private bool Setup()
		{
			try
			{
				if (document == null)
				{
					document = new XmlDocument();
					document.XmlResolver = null;
					theSchemaCache= new XmlSchemaSet();
					theSchemaCache.Add("http://ralvizo.com/api", Path.Combine(PathHelper.ProgramsFolder, @"mbxml.xsd"));
					document.Schemas = theSchemaCache;
				}
				if (theErrH == null)
				{
					theErrH = new mbAPIErrorHandler();
				}
				return true;
			}		
			catch (Exception e)
			{
				if (theErrH != null)
				{
					theErrH = null;
				}
				if (theSchemaCache != null)
				{
					theSchemaCache = null;
				}
				if (document != null)
				{
					document = null;
				}
				mod_log.logMsg("Exception in Setup mbxmlapi creating new XmlDocument with Schema " + e.Message);
			} 
			return false;
			
		}

		private XmlDocument document;
		private XmlSchemaSet theSchemaCache;
		private mbAPIErrorHandler theErrH;
		private bool bSetupDone = false;
		#endregion

		#region APIInitialize members and Methods

		// SAM is already validated us or UK/CA
		private bool DriveExists(string sourceDrive)
		{

			bool isFound = false;
			try
			{
				sourceDrive = sourceDrive.Substring(0, 1); //trim it to just the Drive name like C etc...

				System.IO.DriveInfo[] driveInfo = System.IO.DriveInfo.GetDrives();
				String drive;
				foreach (System.IO.DriveInfo d in driveInfo)
				{
					drive = d.Name.Substring(0, d.Name.IndexOf(":"));
					if (drive.ToUpper() == sourceDrive.ToUpper())
					{
						isFound = true;

						//Exit the function.
						break;
					}
				
				}
			}
			catch
			{
					// something wrong trying to check for driver
					isFound = false;
			}

			return isFound;
		}


		private string DataDrive
		{
			get { return _DataDrive; }
			set
			{
				if (value.IndexOf(@":") == -1)
					value += ":";

				_DataDrive = value;
			}
		}

		private string _DataDrive
		{
			get { return _dataDrive; }
			set
			{
				_dataDrive = value;
				PathHelper.DataDrive = _dataDrive;
			}
		}

		private string _dataDrive = string.Empty;


		private string GetProgramDrive(ref bool isVersionMisMatch)
		{
			int tmpMajorVer = 0;
			int tmpMinorVer = 0;
			try
			{
				string strPathToExeCheck = System.IO.Path.Combine(PathHelper.ProgramsFolder, @"RalviZo.exe");
				if (File.Exists(strPathToExeCheck))
				{

					tmpMajorVer = FileVersionInfo.GetVersionInfo(strPathToExeCheck).FileMajorPart;
					tmpMinorVer = FileVersionInfo.GetVersionInfo(strPathToExeCheck).FileMinorPart;

					if (tmpMajorVer == mbAPIGlobal.AppMajorVersion && tmpMinorVer == mbAPIGlobal.AppMinorVersion)
					{
						isVersionMisMatch = false;
						return PathHelper.ApplicationDrive;
					}
					else
					{

						isVersionMisMatch = true;
					}
				}

				return string.Empty;
			}
			catch (Exception e)
			{
				mod_log.logMsg("Error in GetProgramDrive in mbxmlapi the Program drive does not exist - "+e.Message);
				isVersionMisMatch = false;
				return string.Empty;
			}
		   

		}

		#endregion
	}




}
