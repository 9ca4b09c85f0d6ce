/*
 * Holds one client profile record as plain settable properties: name, organisation and address
 * fields, a RETCODE/RETMSG pair, and two nested lists, CONTRACTLIST of AtlasContract and IBASELIST
 * of AtlasIBase. Nothing is validated or defaulted, so every property, including both lists, is
 * null until assigned.
 */
using System;
using System.Collections.Generic;

namespace PelraRo.Entitlement.Interfaces
{
    [Serializable]
    public sealed class AtlasClientProfile
    {
        public string ADDRESS1 { get; set; }

        public string ADDRESS2 { get; set; }

        public string BPNUMBER { get; set; }

        public string CENTRALBLOCK { get; set; }

        public string CITY { get; set; }

        public IEnumerable<AtlasContract> CONTRACTLIST { get; set; }

        public string COUNTRY { get; set; }

        public string EMAILADDRESS { get; set; }

        public string FIRSTNAME { get; set; }

        public IEnumerable<AtlasIBase> IBASELIST { get; set; }

        public string LASTNAME { get; set; }

        public string ORGNAME { get; set; }

        public string POSTALCODE { get; set; }

        public string RETCODE { get; set; }

        public string RETMSG { get; set; }

        public string STATE { get; set; }

        public string TELEPHONE { get; set; }
    }
}
