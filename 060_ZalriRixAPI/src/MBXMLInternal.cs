using System;
using System.Runtime.InteropServices;

using ZalriRix.PathUtilities;

namespace ZalriRix.API
{
    /// <summary>
    /// The COM dispatch ids are part of the contract with COM clients, so existing ids must not be
    /// renumbered or reused.
    /// </summary>
    [ComVisible(true)]
    [Guid("8FF9599B-F47E-4693-AA69-9C27046B2C2A")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IIMBXML
    {
       [DispId(1)]
       string submitXML(string strRQXML, string strPassword);
       [DispId(2)]
       string apiVersion();
       /// <summary>
       /// Initializes the API (populates the caches, etc.)
       /// </summary>
       /// <returns>0 is success, non-zero is failure</returns>
       [DispId(3)]
       int IntializeAPI();
       /// <summary>
       /// The overload has its own dispatch id, so late-bound clients can still reach it.
       /// </summary>
       [DispId(4)]
       [Obsolete("This is equivalent to calling InitailizeAPI with no argument: the 'disableTransactionProcessing' argument is no longer used.")]
       int IntializeAPI(bool disableTransactionProcessing);
       /// <summary>
       /// Sets the data drive (where SMB data sits).
       /// </summary>
       /// <param name="dataDrive">The data drive</param>
       /// <returns>0 is success, non-zero is failure</returns>
       [DispId(5)]
       int SetDataDrive(string dataDrive);
       /// <summary>
       /// Gets the data drive (where SMB data sits).
       /// </summary>
       [DispId(6)]
       string GetDataDrive();
       /// <returns>0 is success, 15032 is network problem, anything else is failure</returns>
       [DispId(7)]
       int EnableRequests();

       [DispId(8)]
       void DisableRequests();
       /// <summary>
       /// Deintializes the API (disconnects from Maps database, etc.)  This should 
       /// be called after all requests are serviced.
       /// </summary>
       [DispId(9)]
       void DeIntializeAPI();

       [DispId(10)]
        bool IsValidUser(
            [In, MarshalAs(UnmanagedType.BStr)] string companyName,
            [In, MarshalAs(UnmanagedType.BStr)] string userName,
            [In, MarshalAs(UnmanagedType.BStr)] string password);

       /// <summary>
       /// The result matches the ProductEdition values: 0 for USA, 1 for Canada.
       /// </summary>
       [DispId(11)]
       int GetProductEdition();
    }

    internal interface GLObjStateHandler
    {
        void setbase(mbAPIDataHandler dh);
        int postTrans();
        enumErrorNumber postCalcs();
    }
}
