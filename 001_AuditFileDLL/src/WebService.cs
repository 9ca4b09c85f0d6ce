using System;
using System.ServiceModel;
using AuditFileDLL.BratalinSupportServices;

namespace AuditFileDLL
{
    /// <summary>
    /// Handles all interaction with the communication webservice which consists of two steps:
    /// Step 1 :Validating access using AccessKey
    /// Step 2 :then continue to supply desired input depending on the method; see each method for a description of the input and which methods are available
    /// is using the SupportServices webservice found online at:
    /// https://w2status.bratalin.com/supportservices.asmx?WSDL
    /// </summary>
    public class WebService : IDisposable
    {
        // Api: https://w2status.bratalin.com/supportservices.asmx, also wsdl file needed
        readonly SupportServicesSoapClient service; // MyBasicHTTPSBinding

        const string AccessKey = "YOUR-ACCESS-KEY"; // used for validation of access
        const string EndpointAddress = "https://w2status.bratalin.com/supportservices.asmx";

        private bool mDisposed;

        /// <summary>
        /// Create an object of this type
        /// </summary>
        /// <param name="nonDefaultEnpointAddress">usually you will want to use the default address, but should the default address at some time become obsolete this is an alternative</param>
        public WebService(string nonDefaultEnpointAddress = "")
        {
            // Transport security mode means the endpoint must be an https address.
            BasicHttpBinding myBasicHTTPSBinding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            // Only an empty string selects the default address. A null argument is not treated as
            // empty and is passed on as the address.
            EndpointAddress myEndpoint = new EndpointAddress(nonDefaultEnpointAddress != "" ? nonDefaultEnpointAddress : EndpointAddress);

            service = new SupportServicesSoapClient(myBasicHTTPSBinding, myEndpoint);
            BasicHttpBinding binding = (BasicHttpBinding)service.Endpoint.Binding;
        }

        /// <summary>
        /// Step 3:
        /////GetSubmissionStatus polls the system to see if the server has finished processing a request.
        ///The response contains a simple XML document indicating whether the process is complete.
        ///If the process is complete, the status attribute will be set to Complete.
        ///If the process has an error, the status attribute will be set to ERROR and an error attribute will be populated with information about what caused the error
        /// </summary>
        /// <param name="ein">Federal EIN with the following characters removed:  '-'</param>
        /// <param name="formName">EFW2, EFW2C or W2CST</param>
        /// <param name="year">Submission year (e.g. 2017)</param>
        public string GetSubmissionStatus(string ein, string formName, string year)
        {
            string result = "";
            // The reply comes back through the ref argument. If the service leaves it untouched,
            // the empty string is returned.
            service.GetSubmissionStatus(AccessKey, ein, formName, year, ref result);

            return result;
        }

        /// <summary>
        /// Not used, yet
        /// </summary>
        public void GetAuditFile()
        {
        }

        /// <summary>
        /// Not used, yet
        /// </summary>
        public void GetAuditFileHash()
        {
        }

        public bool IsSystemAvailable()
        {
            string status = service.IsSystemAvailable(AccessKey);

            // Only the exact, case-sensitive reply "OK" counts as available, so any other text,
            // such as the maintenance message, gives false.
            return status == "OK"; // "The system is currently down for maintenance. Please try again later. Thank you."
        }

        /// <summary>
        /// Not used, yet
        /// </summary>
        public void StoreAuditFile() { }

        public void Dispose()
        {
            Dispose(true);
            // Cleanup is done, so the finalizer need not run.
            GC.SuppressFinalize(this);
        }

        //Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing after the first.
            if (mDisposed) return;
            // The client is disposed only on an explicit Dispose. From the finalizer it may
            // already have been finalized, so it is left alone.
            if (disposing)
            {
                ((IDisposable)service).Dispose();
            }

            mDisposed = true;
        }
        ~WebService()
        {
            Dispose(false);
        }
    }
}
