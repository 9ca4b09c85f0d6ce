using System;

namespace ZalriRix.TaskWriter
{
    /// <summary>
    /// Draws the names of new tasks. The callers store and compare them in upper case.
    /// </summary>
    internal class GuidBuilder
    {
        public string GetGUID()
        {
            return Guid.NewGuid().ToString().ToUpper();
        }
    }
}
