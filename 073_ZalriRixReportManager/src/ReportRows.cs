/*
 * Keeps report row strings in the order added; because it implements IEnumerable and has an Add
 * method, callers can use foreach and collection-initializer syntax.
 */
using System.Collections.Generic; 
using ZalriRix.DateUtilities; 
using ZalriRix.DrillDown; 
using ZalriRix.FileUtilities; 
using ZalriRix.PathUtilities; 
using ZalriRix.PrintingUtilities; 
using ZalriRix.StringUtilities; 

namespace ZalriRix.ReportManager 
{ 
    public class ReportRows : System.Collections.IEnumerable 
    { 

        private List<string> _rows = new List<string>();

        public void Add(string rowData) 
        { 
            _rows.Add(rowData); 
        } 

        public System.Collections.IEnumerator GetEnumerator() 
        { 
            // Adding rows while an enumeration is running makes the List enumerator throw
            // InvalidOperationException.
            return (System.Collections.IEnumerator)_rows.GetEnumerator(); 
        } 

    } 

}
