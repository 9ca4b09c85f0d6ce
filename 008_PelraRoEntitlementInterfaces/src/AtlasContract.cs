/*
 * Carries one contract row as settable strings only; its start and end dates stay as unparsed
 * text, so any date comparison needs parsing by the caller, and unset fields are null.
 */
using System;

namespace PelraRo.Entitlement.Interfaces
{
    [Serializable]
    public sealed class AtlasContract
    {
        public string CONTRACT_ID { get; set; }

        public string CONTRACT_GUID { get; set; }

        public string NUMBER_INT { get; set; }

        public string CONT_START_DT { get; set; }

        public string CONT_END_DT { get; set; }

        public string PRODHIER { get; set; }

        public string CONTRACT_PROD { get; set; }

        public string USER_STATUS { get; set; }

        public string SYSTEM_STATUS { get; set; }
    }
}
