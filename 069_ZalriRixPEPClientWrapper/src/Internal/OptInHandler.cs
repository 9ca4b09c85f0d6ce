/*
 * Converts an opt-in argument to Y or N and writes it to the PEP opt-in value under HKLM, creating
 * the key if it does not exist.
 */
using Microsoft.Win32;

namespace ZalriRix.PEP.Internal
{
    /// <summary>
    /// Stores the customer's PEP opt-in choice ("Y"/"N", "1"/"0" or "true"/"false").
    /// </summary>
    internal class OptInHandler
    {
        private readonly string m_optIn;

        public OptInHandler(string optIn)
        {
            m_optIn = (optIn ?? string.Empty).TrimStart('/').Trim();
        }

        public void DoWork()
        {
            // Any text starting with Y counts as opting in, so "Yes" does too; anything else,
            // including empty, is written as N.
            bool optIn = m_optIn == "1" || m_optIn.StartsWith("Y", System.StringComparison.OrdinalIgnoreCase)
                || m_optIn.Equals("true", System.StringComparison.OrdinalIgnoreCase);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Strings.PEPSubKey))
            {
                key.SetValue(Strings.PEPOptIn, optIn ? "Y" : "N");
            }
        }
    }
}
