/*
 * Lets managed code drive a native registration library. The constructor switches the working
 * directory to the given application folder and loads Registration.dll from it. Each public method
 * then binds one export to a matching delegate and calls it, and the finalizer restores the
 * directory and frees the library. All methods share the module handle _pDll, so none can work
 * unless the constructor succeeded. Exports that return integers treat zero or below as failure
 * and turn the code into text through the GetErrorMessage export; exports that return booleans
 * either throw a fixed message or fall back to an empty or default result.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace ZalriRix.IxteDex
{
    /// <summary>
    /// Wraps a native DLL loaded at run time. Each method looks up its export by name on every call
    /// and rewraps any failure as BratalinRegException.
    /// </summary>
    public class Registration
    {
        /// <summary>
        /// Handle returned by LoadLibrary, zero until loading succeeds; every export lookup uses
        /// it, and the finalizer frees it.
        /// </summary>
        IntPtr _pDll = IntPtr.Zero;
        /// <summary>
        /// Working directory saved before the switch; empty means no switch happened, and both the
        /// finalizer and the load-failure path test this before restoring it.
        /// </summary>
        string _originalDirectory = String.Empty;

        public Registration(string BratalinAppDirectory)
        {
            try
            {
                // Before attempting to load the demo DLL, we need to ensure we are in the application directory
                if (BratalinAppDirectory != String.Empty)
                {
                    _originalDirectory = Directory.GetCurrentDirectory();
                    // The working directory belongs to the whole process, not to this object, so
                    // the change lasts for all code until it is restored.
                    Directory.SetCurrentDirectory(BratalinAppDirectory);
                }
                LoadLibrary(BratalinAppDirectory + @"\Registration.dll");
            }
            catch (Exception e)
            {
                // The rethrow keeps only the message text; the original exception type and stack
                // trace are not carried along.
                throw new BratalinRegException(e.Message);
            }
        }

        /// <summary>
        /// Runs when the garbage collector finalizes the object, so the directory restore and
        /// library release happen at no fixed time after last use. Exceptions are swallowed because
        /// one escaping a finalizer would end the process.
        /// </summary>
        ~Registration()
        {
            try
            {
                // Restore the original directory
                if (_originalDirectory != String.Empty)
                {
                    Directory.SetCurrentDirectory(_originalDirectory);
                }
                // The result of FreeLibrary is ignored, including when _pDll is still zero after a
                // failed load.
                RegCodeDll.FreeLibrary(_pDll);
            }
            catch (Exception)
            {
                // We don't need to inform the user of errors here, since registratino errors would only occur
                // after a registration.
                // Unmanaged resources should clean themselves up automaically, even if things break in here.
            }
        }

        private void LoadLibrary(string regDllPath)
        {
            try
            {
                _pDll = RegCodeDll.LoadLibrary(regDllPath);
                // LoadLibrary reports failure with a zero handle rather than an exception, so
                // without this check the failure would show only later, when an export lookup
                // fails.
                if (_pDll == IntPtr.Zero)
                {
                    /* No chance of continuing if this can't find the Registration DLL.  Just restore the
                    // current directory and bail. */
                    if (_originalDirectory != String.Empty)
                    {
                        // Restored here so that a failed load does not leave the process in the
                        // application folder until finalization.
                        Directory.SetCurrentDirectory(_originalDirectory);
                    }
                    // Caught just below and rewrapped with the same text, so callers see this
                    // message unchanged.
                    throw new BratalinRegException("Could not load registration dll");
                }
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }
        /// <summary>
        /// Passes a settings path and a vendor code to the native Initialize. A positive return
        /// means success; zero or a negative code is turned into the library's own text for that
        /// code, thrown, then rewrapped by the catch with the same text.
        /// </summary>
        public void Initialize(string settingsPath, string vendorCode)
        {
            try
            {
                // GetProcAddress returns zero for a missing export. GetDelegateForFunctionPointer
                // then throws, and that exception is rewrapped as BratalinRegException.
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "Initialize");
                mInitialize fptr = (mInitialize)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mInitialize));
                int errCode = fptr(settingsPath, vendorCode);
                if (errCode <= 0)
                {
                    throw new BratalinRegException(GetErrorMessage(errCode));
                }
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }
        /// <summary>
        /// Returns the fields the native side decodes from a registration code for the given EIN
        /// and vendor. When the export returns false, it returns a default UserRegCode instead:
        /// every number zero, the chars zero, CompanyTier Single and EmployeeTier Unlimited.
        /// </summary>
        public UserRegCode GetRegCodeInfo(string registrationCode, string Ein, string vendorCode)
        {
            UserRegCode userRegCode = new UserRegCode();
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "GetRegCodeInfo");
                mGetRegCodeInfo fptr = (mGetRegCodeInfo)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mGetRegCodeInfo));
                userRegCode = new UserRegCode();
                // The out struct is filled by native marshaling in declaration order, so the
                // fields of UserRegCode must stay in the same order and of the same types as the
                // native structure.
                if (fptr(registrationCode, Ein, vendorCode, out userRegCode))
                {
                    return userRegCode;
                }
                else
                {
                    return new UserRegCode();
                }
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }

        /// <summary>
        /// Stores one registration code through the native library; a positive return is success,
        /// and any other value is turned into its message text and thrown.
        /// </summary>
        public void AddRegCode(string registrationCode)
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "AddRegCode");
                mAddRegCode fptr = (mAddRegCode)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mAddRegCode));
                int errCode = fptr(registrationCode);
                if (errCode <= 0)
                {
                    throw new BratalinRegException(GetErrorMessage(errCode));
                }
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }

        /// <summary>
        /// A false return becomes an exception whose message includes the code text.
        /// </summary>
        public void RemoveRegCode(string registrationCode)
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "RemoveRegCode");
                mRemoveRegCode fptr = (mRemoveRegCode)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mRemoveRegCode));
                if (!fptr(registrationCode))
                {
                    throw new BratalinRegException("Unable to remove registration code " + registrationCode);
                }
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }

        /// <summary>
        /// Clears every stored code through a single native call; a false return is thrown as a
        /// fixed message.
        /// </summary>
        public void RemoveAllRegistrationCodes()
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "RemoveAllRegistrationCodes");
                mRemoveAllRegistrationCodes fptr = (mRemoveAllRegistrationCodes)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mRemoveAllRegistrationCodes));
                if (!fptr())
                {
                    throw new BratalinRegException("Unable to remove all registration codes");
                }
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }

        /// <summary>
        /// Starts a walk over the stored codes, and GetNextRegCode continues it; no cursor is
        /// passed, so the position is kept inside the native library. An empty return from either
        /// method marks that there is no code. The builder's capacity of 12 sets the size of the
        /// buffer handed to the native call.
        /// </summary>
        public string GetFirstRegCode()
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "GetFirstRegCode");
                mGetFirstRegCode fptr = (mGetFirstRegCode)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mGetFirstRegCode));
                StringBuilder s = new StringBuilder(12);
                if (fptr(s))
                {
                    return s.ToString();
                }
                else
                {
                    return String.Empty;
                }
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }

        /// <summary>
        /// Uses the same buffer handling as GetFirstRegCode and returns empty once the export
        /// reports false.
        /// </summary>
        public string GetNextRegCode()
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "GetNextRegCode");
                mGetNextRegCode fptr = (mGetNextRegCode)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mGetNextRegCode));
                StringBuilder s = new StringBuilder(12);
                if (fptr(s))
                {
                    return s.ToString();
                }
                else
                {
                    return String.Empty;
                }
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }

        /// <summary>
        /// Follows the same rule as Initialize: a positive return is success, and zero or below is
        /// looked up as text and thrown.
        /// </summary>
        public void SetMasterEin(string ein)
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "SetMasterEin");
                mSetMasterEin fptr = (mSetMasterEin)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mSetMasterEin));
                int errCode = fptr(ein);
                if (errCode <= 0)
                {
                    throw new BratalinRegException(GetErrorMessage(errCode));
                }
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }

        /// <summary>
        /// The out string is built by the marshaler from the native result; on false the method
        /// returns empty instead of that value.
        /// </summary>
        public string GetMasterEin()
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "GetMasterEin");
                mGetMasterEin fptr = (mGetMasterEin)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mGetMasterEin));
                string ein = string.Empty;
                if (fptr(out ein))
                {
                    return ein;
                }
                return string.Empty;
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }

        /// <summary>
        /// Takes no arguments; the answer comes from state held by the native library and is
        /// returned unchanged.
        /// </summary>
        public bool HasUserRegistered()
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "HasUserRegistered");
                mHasUserRegistered fptr = (mHasUserRegistered)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mHasUserRegistered));
                return fptr();
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }

        /// <summary>
        /// Returns true if the given EIN has a valid registration code for the current year or future years.
        /// </summary>
        /// <param name="ein"></param>
        /// <returns></returns>
        public bool HasValidRegCode(string ein)
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "HasValidRegCode");
                mHasValidRegCode fptr = (mHasValidRegCode)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mHasValidRegCode));

                int errCode = fptr(ein);

                // Only an exact 1 counts as true; 0, negative values and values such as 2 all give
                // false.
                if (errCode == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }

        /// <summary>
        /// The category crosses to the native side as its integer value, and the year and month
        /// choose the period checked; the native boolean is returned as is.
        /// </summary>
        public bool IsCategoryRegistered(string ein, string vendorCode, CategoryEnum cCategory, string state, int year, int month)
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "IsCategoryRegistered");
                mIsCategoryRegistered fptr = (mIsCategoryRegistered)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mIsCategoryRegistered));
                return fptr(ein, vendorCode, cCategory, state, year, month);
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }

        /// <summary>
        /// Same argument pattern as IsCategoryRegistered, without the category and state.
        /// </summary>
        public bool IsPrintFilingOption(string ein, string vendorCode, int year, int month)
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "IsPrintFilingOption");
                mIsPrintFilingOption fptr = (mIsPrintFilingOption)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mIsPrintFilingOption));
                return fptr(ein, vendorCode, year, month);
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }

        /// <summary>
        /// Same argument pattern as IsPrintFilingOption, calling its own export by name.
        /// </summary>
        public bool IsCalvitroFilingOption(string ein, string vendorCode, int year, int month)
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "IsCalvitroFilingOption");
                mIsCalvitroFilingOption fptr = (mIsCalvitroFilingOption)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mIsCalvitroFilingOption));
                return fptr(ein, vendorCode, year, month);
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }

        /// <summary>
        /// Returns the name marshaled from the native out string, or empty when the export reports
        /// false.
        /// </summary>
        public string GetCategoryName(CategoryEnum category)
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "GetCategoryName");
                mGetCategoryName fptr = (mGetCategoryName)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mGetCategoryName));
                string categoryName = string.Empty;
                if (fptr(category, out categoryName))
                {
                    return categoryName;
                }
                return string.Empty;
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }
        /// <summary>
        /// Returns whatever string the export produces; this method makes no separate success
        /// check.
        /// </summary>
        public string ConvertRegCode(string oldKey, string ein, string vendorCode)
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "ConvertRegCode");
                mConvertRegCode fptr = (mConvertRegCode)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mConvertRegCode));
                return fptr(oldKey, ein, vendorCode);
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }
        /// <summary>
        /// Passes a year and month to the native SetVirtualDate; a false return becomes an
        /// exception.
        /// </summary>
        public void SetVirtualDate(int year, int month)
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "SetVirtualDate");
                mSetVirtualDate fptr = (mSetVirtualDate)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mSetVirtualDate));
                if (!fptr(year, month))
                {
                    throw new BratalinRegException("Unable to set the date");
                }
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }
        public void GetVirtualDate(out int year, out int month)
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "GetVirtualDate");
                mGetVirtualDate fptr = (mGetVirtualDate)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mGetVirtualDate));
                // On false, both outputs are reset to 0, so a year of 0 means no date was returned
                // rather than leaving whatever values the native side wrote.
                if (!fptr(out year, out month))
                {
                    year = 0;
                    month = 0;
                }
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }
        /// <summary>
        /// Returns the states text marshaled from the native out string, or empty when the export
        /// reports false.
        /// </summary>
        public string GetRegCatStates(string ein, string vendorCode, int bufferSize)
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "GetRegCatStates");
                mGetRegCatStates fptr = (mGetRegCatStates)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mGetRegCatStates));

                string states = string.Empty;
                if (fptr(ein, vendorCode, out states, 256))
                {
                    return states;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }

        /// <summary>
        /// Sends the user's details by value; a positive return is success, and any other value is
        /// looked up as text and thrown.
        /// </summary>
        public void RegisterUser(UserInfo userInfo)
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "RegisterUser");
                mRegisterUser fptr = (mRegisterUser)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mRegisterUser));
                int errCode = fptr(userInfo);
                if (errCode <= 0)
                {
                    throw new BratalinRegException(GetErrorMessage(errCode));
                }
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }

        }

        /// <summary>
        /// Sends both structs by reference and applies the same rule as RegisterUser: a positive
        /// return is success, and zero or below is looked up and thrown.
        /// </summary>
        public void RegisterUserEx(UserInfo userInfo, UserRegCode userRegCode)
        {
            try
            {
                IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "RegisterUserEx");
                mRegisterUserEx fptr = (mRegisterUserEx)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mRegisterUserEx));
                int errCode = fptr(ref userInfo, ref userRegCode);
                if (errCode <= 0)
                {
                    throw new BratalinRegException(GetErrorMessage(errCode));
                }
            }
            catch (Exception e)
            {
                throw new BratalinRegException(e.Message);
            }
        }

        /// <summary>
        /// Has no try block, so a failure here propagates into the caller's catch, where it is
        /// rewrapped and replaces the message for the original code. The buffer allows up to 1000
        /// characters. When the export reports false, this returns empty, and the exception thrown
        /// by the caller then has an empty message.
        /// </summary>
        private string GetErrorMessage(int errorCode)
        {
            IntPtr pProc = RegCodeDll.GetProcAddress(_pDll, "GetErrorMessage");
            mGetErrorMessage fptr = (mGetErrorMessage)Marshal.GetDelegateForFunctionPointer(pProc, typeof(mGetErrorMessage));
            StringBuilder s = new StringBuilder(1000);
            if (fptr(errorCode, s))
            {
                return s.ToString();
            }
            else
            {
                return String.Empty;
            }
        }

        // Function declarations //////////////////////////////////////////////////////////
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        delegate int mInitialize(string lpszAppPath, string lpszVendorCode);
        /// <summary>
        /// Each delegate mirrors the signature of one native export and follows the default
        /// delegate marshaling, so strings go as ANSI and bool as a 4-byte value. If a native
        /// signature changes, the matching delegate must change too, or calls will read wrong
        /// values.
        /// </summary>
        delegate bool mGetRegCodeInfo(string lpszRegCode, string lpszEin, string lpszVendorCode, out UserRegCode pUSerReg);
        delegate int mAddRegCode(string lpszRegCode);
        delegate bool mRemoveRegCode(string lpszRegCode);
        delegate bool mRemoveAllRegistrationCodes();
        delegate bool mGetFirstRegCode(StringBuilder lpszRegCode);
        delegate bool mGetNextRegCode(StringBuilder lpszRegCode);
        delegate int mSetMasterEin(string lpszEin);
        delegate bool mGetMasterEin(out string lpszEin);
        delegate bool mHasUserRegistered();
        delegate int mHasValidRegCode(string lpszEin);
        delegate bool mIsCategoryRegistered(string lpszEin, string lpszVendorCode, CategoryEnum nCategory, string lpszState, int nYear, int nMonth);
        delegate bool mIsPrintFilingOption(string lpszEin, string lpszVendorCode, int nYear, int nMonth);
        delegate bool mIsCalvitroFilingOption(string lpszEin, string lpszVendorCode, int nYear, int nMonth);
        delegate bool mGetCategoryName(CategoryEnum nCategory, out string lpszCategoryName);
        delegate string mConvertRegCode(string lpszOldKey, string lpszEin, string lpszVendorCode);
        delegate bool mSetVirtualDate(int nYear, int nMonth);
        delegate bool mGetVirtualDate(out int pYear, out int pMonth);
        delegate bool mGetRegCatStates(string lpszEin, string lpszVendorCode, out string lpszBuff, int nBuffSize);
        delegate int mRegisterUser(UserInfo pUserInfo);
        delegate bool mGetErrorMessage(int nErrorCode, StringBuilder lpszErrMsg);
        delegate int mRegisterUserEx(ref UserInfo pUserInfo, ref UserRegCode pUserRegCode);
    }
}
