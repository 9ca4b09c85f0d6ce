using System;

namespace ZalriRix.BusinessLogic
{
    /// <summary>
    /// Thrown by the payroll audit when it stops on an unexpected error; the message is the
    /// error's. Callers log it and carry on.
    /// </summary>
    public class PayrollAuditInternalException : Exception
    {
        public PayrollAuditInternalException(string message) : base(message)
        {
        }
    }
}
