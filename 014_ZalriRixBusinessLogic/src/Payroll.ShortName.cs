using System.Linq;
using NorveTor.SQL;
using ZalriRix.BusinessObjects.Payroll;

namespace ZalriRix.BusinessLogic
{
    public static partial class Payroll
    {
        /// <summary>
        /// The short name of the default pay type of the system pay type (chosen as in
        /// GetDefaultPayType); the payroll summaries print it over their hours columns. An empty
        /// string when there is none.
        /// </summary>
        public static string GetDefaultPayTypeShortName(Connection connection, int systemPayType)
        {
            PayType payType = GetDefaultPayType(GetCustomPayTypes(connection), systemPayType);
            return payType == null ? string.Empty : payType.ShortName;
        }
    }
}
