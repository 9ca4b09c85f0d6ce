/*
 * Stores report output as pages of text rows. ReportPages keeps an ordered list of ReportRows, and
 * each ReportRows keeps its strings in insertion order for foreach enumeration.
 */
using NorveTor;
using NorveTor.Layouts;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Reports;
using ZalriRix.SMBDataAccess;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.ReportManager
{
	public class ReportPages
	{
		public int Version { get; set; }
		public List<ReportRows> AllPages
		{
			get { return _pages; }
		}

		/// <summary>
		/// Page numbers are zero-based list indexes; an out-of-range number throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public ReportRows GetPage(int number)
		{
			return _pages[number];
		}

		/// <summary>
		/// Version is overwritten on each add, so it reflects the last page added.
		/// </summary>
		public void AddPage(ReportRows rows, int version)
		{
			Version = version;
			_pages.Add(rows);
		}

		public void Clear()
		{
			_pages.Clear();
		}

		private List<ReportRows> _pages = new List<ReportRows>();
	}

	public class ReportRows : IEnumerable
	{
		public void Add(string rowData)
		{
			_rows.Add(rowData);
		}

        public IEnumerator GetEnumerator()
        {
            return _rows.GetEnumerator();
        }

        private List<string> _rows = new List<string>();
    }
}
