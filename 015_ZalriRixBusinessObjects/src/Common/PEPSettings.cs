/*
 * Holds settings under the PEP name; a new instance counts as a participant, with IsStopped and
 * IsDisabled false.
 */
using System;

namespace ZalriRix.BusinessObjects.Common
{
    public class PEPSettings
    {
        public string ApplicationId = "YOUR_PEP_APPLICATION_ID";
        public bool IsParticipant = true;
        public string LastReportedVersion;
        public bool IsStopped;
        public bool IsDisabled;
    }
}
