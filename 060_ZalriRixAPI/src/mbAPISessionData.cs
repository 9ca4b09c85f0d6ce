/*
 * Holds the login data for one API session: company, user name, password, field library and up to
 * five user groups. Groups are kept in a six-slot array that is numbered from 1; slot 0 is always
 * "" and the slots after the last group given are cleared. The userGroups getter returns a copy,
 * so changing the array it returns does not change the session.
 */
using System;
using System.Windows.Forms;

namespace ZalriRix.API
{

    internal class mbAPISessionData
    {

        /// <summary>
        /// The group array has nMaxGroups + 1 slots because groups occupy slots 1 through 5.
        /// </summary>
        private const int nMaxGroups = 5;
        private string mStrUserName = "";
        private string mStrUserPassword = "";
        private string[] mStrUserGroups = new string[6];
        private string mStrCurrCompany = "";
        private mbAPIFieldLibrary mObjCurrFieldLibrary;

        static mbAPISessionData()
        {
            mbAPIGlobal mbAPIGbl = new mbAPIGlobal();
        }

        /// <summary>
        /// Stores all the login values and then the groups. If setGroupData throws, for example on
        /// a null array, the values already stored stay set and the method still returns normally.
        /// </summary>
        public void Init(string strCompanyName, string strUserName, string strPassword, ref string[] strUsergroups, mbAPIFieldLibrary currFldLib)
        {
            try
            {
                mStrCurrCompany = strCompanyName;
                mStrUserName = strUserName;
                mStrUserPassword = strPassword;
                mObjCurrFieldLibrary = null;
                mObjCurrFieldLibrary = currFldLib;
                setGroupData(strUsergroups);
                return;
            }
            catch
            {
                return;
            }
        }

        public int maxGroups
        {
            get
            {
                return nMaxGroups;
            }
        }

        public string userPassword
        {
            get
            {
                return mStrUserPassword;
            }
            set
            {
                mStrUserPassword = value;
            }
        }

        public string userName
        {
            get
            {
                return mStrUserName;
            }
            set
            {
                mStrUserName = value;
            }
        }

        public mbAPIFieldLibrary FieldLibrary
        {
            get
            {
                return mObjCurrFieldLibrary;
            }
            set
            {
                mObjCurrFieldLibrary = null;
                mObjCurrFieldLibrary = value;
            }
        }

        public string company
        {
            get
            {
                return mStrCurrCompany;
            }
            set
            {
                mStrCurrCompany = value;
            }
        }

        public string[] userGroups
        {
            get
            {
                string[] outData = new string[mStrUserGroups.Length];
                mStrUserGroups.CopyTo(outData, 0);
                return outData;
            }
            set
            {
                setGroupData(value);
            }
        }

        /// <summary>
        /// Copies groups[1] up to groups[min(upper bound, 5)] and sets the remaining slots to "".
        /// For example, an array of length 3 fills slots 1 and 2 and clears 3 to 5; groups[0] is
        /// never read.
        /// </summary>
        private void setGroupData(string[] groups)
        {
            int maxSize = groups.GetUpperBound(0);
            if (maxSize > mbAPISessionData.nMaxGroups)
            {
                maxSize = mbAPISessionData.nMaxGroups;
            }

            for (int i = 1; i <= maxSize; i++)
            {
                mStrUserGroups[i] = groups[i];
            }
            for (int i = maxSize + 1; i <= nMaxGroups; i++)
            {
                mStrUserGroups[i] = "";
            }
        }

        /// <summary>
        /// Every slot starts as "", so slot 0 and any slot without a group is "" and never null.
        /// </summary>
        public mbAPISessionData()
        {
            mStrUserGroups = new String[nMaxGroups + 1];
            for (int i = 0; i <= nMaxGroups; i++)
            {
                mStrUserGroups[i] = "";
            }
        }

        /// <summary>
        /// The finalizer drops the field library reference and sets every group slot to "".
        /// </summary>
        ~mbAPISessionData()
        {
            mObjCurrFieldLibrary = null;
            for (int i = 0; i <= nMaxGroups; i++)
            {
                mStrUserGroups[i] = "";
            }
        }
    }
}
