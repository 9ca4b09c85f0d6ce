/*
 * EJWMap stores string values through the AssemblerMap base, keyed by the names of eEJW members,
 * each member once per instance.
 */
using ZalriRix.IxteDex;

namespace ZalriRix.IxteDex.Assemblers
{
    public class EJWMap : AssemblerMap
    {
        public void SetData(eEJW fieldName, string value)
        {
            this.SetData(fieldName.ToString(), value);
        }
    }
}
