/*
 * Routes one API request, identified by object name and verb, to one of four handlers and drives
 * it through create, load, validate and execute, in that order. create records the object and verb
 * and sets mHandlerType, which every later call uses to pick the handler field that create filled.
 * GL objects always go to mbGLObjHandler; other objects go to a data handler for Add, AddNext,
 * Mod, Del and Qry, a query handler for Run, and a list handler for Get. Errors come back as
 * numeric codes and are also recorded on the caller's mbAPIErrorHandler.
 */
using System.Windows.Forms;
using System.Xml;
using ZalriRix.StringUtilities;

namespace ZalriRix.API
{
    internal class mbAPIRequestHandler
    {

        /// <summary>
        /// Creates an mbAPIGlobal instance when the class is first used; the instance is not kept.
        /// </summary>
        static mbAPIRequestHandler()
        {
            mbAPIGlobal mbAPIGbl = new mbAPIGlobal();
        }

        private string mStrVerb = string.Empty;
        private string mStrObj = string.Empty;

        /// <summary>
        /// Chosen by create, this selects which one of mDh, mQH, mListH or mGLH the later calls
        /// use; the other three stay unset.
        /// </summary>
        private enumMBHandlerType mHandlerType;

        private mbAPIDataHandler mDh;
        private mbXMLSQLQryRequestHandler mQH;
        private mbListRequestHandler mListH;
        private mbGLObjHandler mGLH;

        /// <summary>
        /// Returns true when a handler was chosen. For GL objects the result is whatever
        /// mGLH.create returns. An unknown verb on a non-GL object returns false and leaves
        /// mHandlerType and all handler fields unset.
        /// </summary>
        public bool create(string strObjName, string strVerb)
        {
            bool bRetval = false;

            mStrVerb = strVerb;
            mStrObj = strObjName;
            // The GL check comes before the verb switch, so a GL object never reaches the data,
            // query or list handlers, whatever its verb.
            if (mbAPIGlobal.isGLObj(strObjName))
            {
                mGLH = new mbGLObjHandler();
                mHandlerType = enumMBHandlerType.eMBGLHandler;
                bRetval = mGLH.create(strObjName, strVerb);
            }
            else
            {
                switch (strVerb)
                {
                    case "Add":
                    case "AddNext":
                    case "Mod":
                    case "Del":
                    case "Qry":
                        {
                            // Look for the class that is a subclass of mbAPIDataHandler
                            mDh = mbAPIGlobal.GetController().DHFactory.getInstance(strObjName, strVerb);
                            // Only the data-handler branch builds its handler through the
                            // controller's factory, which picks the class from the object name and
                            // verb.
                            mHandlerType = enumMBHandlerType.eMBDataHandler;
                            bRetval = true;
                            return bRetval;
                        }
                    case "Run":
                        {
                            mQH = new mbXMLSQLQryRequestHandler();
                            mHandlerType = enumMBHandlerType.eMBQryHandler;
                            bRetval = true;
                            return bRetval;
                        }
                    case "Get":
                        {
                            mListH = new mbListRequestHandler();
                            mHandlerType = enumMBHandlerType.eMBListHandler;
                            bRetval = true;
                            return bRetval;
                        }
                    default:
                        bRetval = false;
                        return bRetval;
                }
            }
            return bRetval;
        }

        /// <summary>
        /// Fills the chosen handler from the request XML node and returns 0 on success. Data
        /// handlers and most GL objects first need the session to have access to the object and
        /// verb, or the result is 12801.
        /// </summary>
        public int load(XmlNode node, mbAPIErrorHandler eh)
        {
            int nRetval = 0;
            mbXMLDataRequestHelper XDH = null;

            if (mHandlerType == enumMBHandlerType.eMBDataHandler)
            {
                if (!mbAPIGlobal.hasObjAccess(mbAPIGlobal.GetSession(), mStrObj, mStrVerb))
                {
                    nRetval = 12801;
                }
                if (nRetval == 0)
                {
                    XDH = new mbXMLDataRequestHelper();
                    // mDh is passed by ref, so processRqObj may replace the handler that validate
                    // and execute will use later.
                    nRetval = XDH.processRqObj(node, mStrObj, mStrVerb, ref mDh, eh);
                }
            }
            else
            {
                if (mHandlerType == enumMBHandlerType.eMBQryHandler)
                {
                    nRetval = mQH.load(node, eh);
                }
                else
                {
                    if (mHandlerType == enumMBHandlerType.eMBListHandler)
                    {
                        nRetval = mListH.load(node, eh);
                    }
                    else if (mHandlerType == enumMBHandlerType.eMBGLHandler)
                    {
                        // Cash-receipt GL objects skip the object access check.
                        if (!mbAPIGlobal.isCashReceiptObj(mStrObj))
                        {
                            if (!mbAPIGlobal.hasObjAccess(mbAPIGlobal.GetSession(), mStrObj, mStrVerb))
                            {
                                nRetval = 12801;
                            }
                        }
                        if (nRetval == 0)
                        {
                            // mStrObj is passed by ref, so the GL handler may change the object
                            // name that later error text uses.
                            nRetval = mGLH.load(node, ref mStrObj, mStrVerb, eh);
                        }
                    }
                    else
                    {
                        mod_log.logMsg("Error in load mbAPIRequestHandler mHandlerType not standard");
                        nRetval = 10000;
                        eh.SetError(nRetval);
                    }
                }
            }

            // A nonzero code is recorded with "object verb" text only if nothing has recorded an
            // error yet, so a more specific error set earlier is kept.
            if (nRetval != 0 && !eh.IsError())
            {
                eh.SetError(nRetval, mStrObj + " " + mStrVerb);
            }
            return nRetval;
        }

        /// <summary>
        /// Runs the chosen handler's validation; data and GL handlers also receive the verb. Must
        /// follow a successful load.
        /// </summary>
        public int validate(mbAPIErrorHandler eh)
        {
            int nRetval = 0;

            if (mHandlerType == enumMBHandlerType.eMBDataHandler)
            {
                nRetval = mDh.validateObject(mStrVerb, eh);
            }
            else
            {
                if (mHandlerType == enumMBHandlerType.eMBQryHandler)
                {
                    nRetval = mQH.validate(eh);
                }
                else
                {
                    if (mHandlerType == enumMBHandlerType.eMBListHandler)
                    {
                        nRetval = mListH.validate(eh);
                    }
                    else if (mHandlerType == enumMBHandlerType.eMBGLHandler)
                    {
                        nRetval = mGLH.validate(mStrVerb, eh);
                    }
                    else
                    {
                        mod_log.logMsg("Error in validate mbAPIRequestHandler mHandlerType not standard");
                        nRetval = 10000;
                        eh.SetError(nRetval);
                    }
                }
            }
            return nRetval;
        }

        /// <summary>
        /// Performs the request and writes its result into the response element taken from rsh.
        /// Errors go to the response's error handler, and 10000 marks a failure in this class.
        /// </summary>
        public int execute(mbAPIResponseHandler rsh)
        {
            // A null response handler returns 10000 without recording an error, because there is
            // no error handler to record it on.
            if (rsh == null)
            {
                mod_log.logMsg("Error in execute mbAPIRequestHandler response handler is null");
                return 10000;
            }
            XmlElement rsNode;
            int nRetval = 0;
            bool bRetval = false;
            mbXMLDataRequestHelper XDH = null;

            rsNode = rsh.getNode();

            if (mHandlerType == enumMBHandlerType.eMBDataHandler)
            {
                XDH = new mbXMLDataRequestHelper();
                switch (mStrVerb)
                {
                    // Qry writes the loaded data into the response node and always returns 0.
                    case "Qry":
                        {
                            XDH.getXMLFromDatahandler(mDh, rsNode);
                            nRetval = 0;
                            break;
                        }
                    case "Del":
                        {
                            bRetval = mDh.deleteData();
                            if (bRetval)
                            {
                                nRetval = 0;
                            }
                            else
                            {
                                mod_log.logMsg("Error in execute mbAPIRequestHandler failure in delete request");
                                nRetval = 10000;
                                rsh.getErrH().SetError(nRetval);
                            }
                            break;
                        }
                    // Add, AddNext and Mod all come here: calculated fields first, then the write.
                    // The object reference goes into the response only after WriteData succeeds.
                    default:
                        {
                            mbAPIErrorHandler eh = rsh.getErrH();
                            // If field calculation returns nonzero, nothing is written and that
                            // code is returned as it is.
                            nRetval = mDh.calculateFields(eh);
                            if (nRetval == 0)
                            {
                                bRetval = mDh.WriteData();
                                if (bRetval)
                                {
                                    XDH.addObjRefResp(rsNode, mDh);
                                }
                                else
                                {
                                    mod_log.logMsg("Error in execute mbAPIRequestHandler failure in write request ");
                                    nRetval = 10000;
                                    rsh.getErrH().SetError(nRetval);
                                }
                            }
                            break;
                        }
                }
            }
            else if (mHandlerType == enumMBHandlerType.eMBQryHandler)
            {
                nRetval = mQH.execute(rsNode, rsh.getErrH());
            }
            else
            {
                if (mHandlerType == enumMBHandlerType.eMBListHandler)
                {
                    nRetval = mListH.execute(ref rsNode, rsh.getErrH());
                }
                else if (mHandlerType == enumMBHandlerType.eMBGLHandler)
                {
                    nRetval = mGLH.execute(rsNode, rsh.getErrH());
                }
                else
                {
                    mod_log.logMsg("Error in execute mbAPIRequestHandler we should never get here wrong handler type");
                    nRetval = 10000;
                    rsh.getErrH().SetError(nRetval);
                }
            }
            return nRetval;
        }

        /// <summary>
        /// The finalizer does nothing.
        /// </summary>
        ~mbAPIRequestHandler()
        {
        }

    }
}
