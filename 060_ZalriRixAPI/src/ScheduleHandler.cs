using System;
using ZalriRix.API;
using ZalriRix.StringUtilities;

/// <summary>The library of Eclipse Estimating job schedule handler functions.</summary>
namespace ZalriRix.API
{
	/// <summary>
	/// This class is used internally to perform the Job Schedule object constraints.
	/// </summary>
	internal class ScheduleHandler : MBObjStateHandler
	{
		/// <summary>The API field library object.</summary>
		private mbAPIFieldLibrary mFldLib = mbAPIGlobal.GetFldLib();
		/// <summary>The Base instance to work with.</summary> 
		private mbAPIDataHandler baseDH;
		/// <summary>The Default handler to chain.</summary> 
		private MBObjStateHandler defHandler;
		/// <summary>
		/// The static constructor builds an mbAPIGlobal before this handler is first used, so the
		/// shared globals it sets up are ready for every method below.
		/// </summary>
		static ScheduleHandler()
		{
			// This ensures the mbAPIGlobal constructor runs at the right time
			new mbAPIGlobal();
		}

		/// <summary>Provides the handler with a data-handler instance for its use later.</summary> 
		/// <param name="dh">The first parm.</param> 
		public void setbase(mbAPIDataHandler dh)
		{
			// Only the first data handler given is kept; later calls are ignored.
			if (baseDH == null)
			{
				baseDH = dh;
			}
		}

		/// <summary>Provides the handler with a default handler reference (to chain the handlers).</summary> 
		/// <param name="def">The first parm.</param> 
		public void setdef(MBObjStateHandler def)
		{
			// Only the first default handler given is kept; later calls are ignored.
			if (defHandler == null)
			{
				defHandler = def;
			}
		}

		/// <summary>Performs any calculations necessary to make the
		/// currently-loaded object verifiable.</summary> 
		/// <param name="eh">The error handler instance.</param> 
		/// <returns>An error/status value (mbAPIGlobal.SUCCESS indicates no errors).</returns>
		/// <remarks>None.</remarks>
		public int calculateFields(mbAPIErrorHandler eh)
		{
			// The job schedule derives no fields, so this always reports success.
			return 0;
		}

		/// <summary>Those validations that require data & more than one field. 
		/// </summary> 
		/// <param name="strVerb">The API command being executed.</param> 
		/// <param name="eh">The error handler instance.</param> 
		/// <returns>An error/status value (mbAPIGlobal.SUCCESS indicates no
		/// errors).</returns>
		/// <remarks>Check any modified lines before calling the default-handler.</remarks>
		public int validateObj(string strVerb, mbAPIErrorHandler eh)
		{
			int iBilinRet = 0;
			string[] strK = new string[3];
			string[] astrTables = mbAPIGlobal.getObjTables(baseDH);
			// Entry 0 of the table list is skipped. The line-modified flag for table i is read at
			// index i - 1.
			for (int i = 1; i <= astrTables.GetUpperBound(0); i++)
			{
				if (baseDH.get_LinesModified(i - 1))
				{
					switch (astrTables[i])
					{
						case "schemp":
						case "schsub":
						case "scheqp":
						case "schdte":
						{
							int j = 0;
							// Rows are counted from zero for the modified check, but CurrentLine
							// is one-based, so j + 1 is set before reading key values.
							while (j <= baseDH.getLinesRowCount(astrTables[i]) - 1)
							{
								iBilinRet = baseDH.findLineTable(astrTables[i]);
								if (baseDH.get_LinesRowModified(iBilinRet, j))
								{
									//set the current Bilinrow value
									baseDH.CurrentLine = j + 1;
									//if added or modified, then validate the FK Composite from schlin
									//get our primary keys
									strK = baseDH.getKeyVals(astrTables[i]);
									//make sure our keys are OK
									string[] strCK = new string[4];
									if (!(strK == null))
									{
										// Keys are copied into a four-slot array. Missing keys
										// stay null and any beyond four are dropped, so the
										// compound check always gets four entries.
										System.Array.Copy(strK, strCK, System.Math.Min(strK.Length, strCK.Length));
									}
									strK = strCK;
									// Each added or changed row must match an existing schlin
									// composite key. The first row that fails stops validation.
									if (!mbAPIGlobal.isValidCompoundFK("schlin", strK))
									{
										eh.SetError(14051, astrTables[i]);
										return eh.GetErrorCode();
									}
								}
								j += 1;
							}
						    break;
						}
						default:
						    // only considered schemp,schsub,scheqp, etc. in the above switch statement
						    break;
					}
				}
			}
			// The default handler is reached only when every modified schedule line has passed.
			return defHandler.validateObj(strVerb, eh);
		}
		
		/// <summary>Those validations that require data & that relate to a single
		/// field.</summary> 
		/// <param name="strVerb">The API command being executed.</param> 
		/// <param name="eh">The error handler instance.</param> 
		/// <returns>An error/status value (mbAPIGlobal.SUCCESS indicates no
		/// errors).</returns>
		public int validateFields(string strVerb, mbAPIErrorHandler eh)
		{
			return defHandler.validateFields(strVerb, eh);
		}

		/// <summary>Specifies whether this module has it's own post on
		/// save.</summary> 
		/// <returns>bool indicating whether to call an additional post-save or the
		/// standard one.</returns>
		/// <remarks>None.</remarks>
		public bool publishData()
		{
			// There is no separate post-save step for this object, so the standard one is used.
			return false;
		}
	}
}
