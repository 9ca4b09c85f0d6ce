/*
 * Describes one installed-base entry as a bag of settable properties with no logic, validation or
 * defaults. All values are strings except IBASE_HANDLE, so counts such as QTY and USER_COUNT and
 * the purchase, install, activation and warranty dates arrive as raw text that callers must parse
 * themselves.
 */
using System;

namespace PelraRo.Entitlement.Interfaces
{
    [Serializable]
    public sealed class AtlasIBase
    {
        public string PRODUCT_ID { get; set; }

        public string DESCR { get; set; }

        /// <summary>
        /// The only numeric property; as an int it defaults to 0 rather than null when the source
        /// leaves it unset, so 0 cannot be told apart from a missing value.
        /// </summary>
        public int IBASE_HANDLE { get; set; }

        public string IBASE { get; set; }

        public string IBTYPE { get; set; }

        public string PAR_INST { get; set; }

        public string INSTANCE { get; set; }

        public string DEVICE_ID { get; set; }

        public string SERIAL_NO { get; set; }

        public string IBASE_KEY { get; set; }

        public string PROD_REL { get; set; }

        public string PROD_VER { get; set; }

        public string PRODHIER { get; set; }

        public string PLATFORM { get; set; }

        public string APPL_MOD { get; set; }

        public string TAX_YEAR { get; set; }

        public string STATUS { get; set; }

        public string USER_COUNT { get; set; }

        public string EMP_COUNT { get; set; }

        public string PURDATE { get; set; }

        public string INSTDATE { get; set; }

        public string ACTIVADATE { get; set; }

        public string LICDEADATE { get; set; }

        public string LICMODE { get; set; }

        public string ACTIV_KEY { get; set; }

        public string UNLOCK_KEY { get; set; }

        public string SYNCKEY { get; set; }

        public string REGIST { get; set; }

        public string REGCOMPNAME { get; set; }

        public string MAINCOMP { get; set; }

        public string QTY { get; set; }

        public string EXTID { get; set; }

        public string WARR { get; set; }

        public string WARR_START { get; set; }

        public string WARR_END { get; set; }

        public string PAR_KMAT { get; set; }
    }
}
