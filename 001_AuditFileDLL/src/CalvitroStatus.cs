/*
 * Builds a Status either from a given value or by asking a web service at checkStatusUrl for a
 * submission's status and turning its XML reply into Copy entries. The second constructor first
 * checks that the service is available. If it is not, nothing is added to the new Status.
 * Otherwise the reply is deserialized into CalvitroSubmissionStatus.SubmissionStatus, and each
 * returned copy is added to Status.Copies.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace AuditFileDLL
{
    public class CalvitroStatus
    {
        public Status Status { get; private set; }

        public CalvitroStatus(Status status)
        {
            this.Status = status;

        }
        public CalvitroStatus(String ein, String formName, int year, String checkStatusUrl)
        {       
            WebService web = new WebService(checkStatusUrl);
            Status = new Status();
            if (web.IsSystemAvailable())
            {
                // The year is sent to the service as its decimal string, so 2015 becomes "2015".
                StringReader reader = new StringReader(web.GetSubmissionStatus(ein, formName, year.ToString()));
                CalvitroSubmissionStatus.SubmissionStatus submissionStatus;
                
                using (XmlReader XSDreader = XmlReader.Create(reader, new XmlReaderSettings()))
                {
                    // Deserialization errors, such as XML that does not match SubmissionStatus,
                    // reach the caller unchanged, and no copies are added.
                    try
                    {
                        XmlSerializer deserializer = new XmlSerializer(typeof(CalvitroSubmissionStatus.SubmissionStatus));
                        submissionStatus = (CalvitroSubmissionStatus.SubmissionStatus)deserializer.Deserialize(XSDreader);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                // Efiled is set to true for every copy from the service. CopyType is cast to
                // FilingType by its numeric value.
                foreach(Copy deserializedCopy in submissionStatus.Copies.Select(subCopy => new Copy
                {
                        Afid = subCopy.Afid,
                        Type = (FilingType)subCopy.CopyType,
                        Identifier = subCopy.CopyCode,
                        Deleted = subCopy.IsDeleted,
                        Replaceable = subCopy.IsReplaceable,
                        Efiled = true
                    }))
                    Status.Copies.Add(deserializedCopy);
            }
        }
    }
}
