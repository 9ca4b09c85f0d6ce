using System;
using System.Collections.Generic;
using System.Linq;

namespace Sage.ExtensionMethods
{
    public static class System_Collections_Generic_IEnumerable
    {
        /// <summary>
        /// Runs the action on each item of a snapshot of the sequence, so the action may change
        /// the collection the sequence is drawn from.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source.ToList())
            {
                action(item);
            }
        }

        /// <summary>
        /// The items' own string forms in brackets, e.g. "[[P1:1.0]:[P2:1.0]]" ("null" for none),
        /// for trace lines.
        /// </summary>
        public static string AsStringRepresentation<T>(this IEnumerable<T> source)
        {
            return source == null ? "null" : "[" + string.Join(":", source.Select(x => x == null ? "null" : x.ToString())) + "]";
        }
    }
}
