/*
 * Collects named values for a command in a ConcurrentDictionary, so several threads can set them
 * at once. Unsigned 64-bit values are stored as signed Int64.
 */
using System;
using System.Collections.Concurrent;

namespace NorveTor.WebApi.Infrastructure.Repositories
{
    public class CommandParameters
    {
        public ConcurrentDictionary<string, object> _CommandParameters
        {
            get;
        } = new ConcurrentDictionary<string, object>();
        public void SetParameter(string name, object value)
        {
            _CommandParameters[name] = value;
        }
        /// <summary>
        /// In an unchecked context, values above Int64.MaxValue wrap to negative, e.g.
        /// 18446744073709551615 is stored as -1.
        /// </summary>
        public void SetParameter(string name, UInt64 value)
        {
            _CommandParameters[name] = (Int64)value;
        }
        public void SetParameter(string name, UInt64? value)
        {
            if (value.HasValue)
            {
                _CommandParameters[name] = (Int64)value.Value;
            }
            else
                _CommandParameters[name] = null;
        }
    }
}
