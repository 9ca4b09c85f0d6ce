/*
 * Finds, across seven parallel string arrays, the smallest three-part key formed from elements 1,
 * 2 and 3 of each array, and hands it back through three ref decimals. Keys are compared on
 * element 1 first, then on element 2, then on element 3. Arrays whose element 1 does not parse to
 * a positive number take no part. The method seeds the result from the earliest qualifying array
 * in a fixed order, then walks the later arrays and replaces the result whenever one holds a lower
 * key.
 */
using System;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.FileUtilities;
using ZalriRix.Reporting;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
	public partial class ProjectManagementReports
	{
		/// <summary>
		/// The three outputs are overwritten before they are read, so callers need not set them
		/// first. Element 1 of every array is read, and elements 2 and 3 are read when element 1 is
		/// positive, so each array needs at least two elements, and four when element 1 is
		/// positive.
		/// </summary>
		public static void Srt_Low_Div(string[] BdgFil, string[] ChgFil, string[] SubFil, string[] JobFil, string[] PblFil, string[] TmcFil, string[] DlyFil, ref decimal LowDiv, ref decimal LowCst, ref decimal LowJob)
		{
			try
			{
				// These zeros are the result when no array has a positive element 1, since nothing
				// later assigns them in that case.
				LowDiv = 0;
				LowCst = 0;
				LowJob = 0;
				// The seed is the first array, in the order BdgFil, ChgFil, SubFil, JobFil,
				// PblFil, TmcFil, DlyFil, whose element 1 is positive. A real key is needed here
				// because a zero LowDiv could never be beaten by the strict less-than tests that
				// follow.
				if (MBString.Str_Num_Val(BdgFil[1]) > 0)
				{
					LowDiv = MBString.Str_Num_Val(BdgFil[1]);
					LowCst = MBString.Str_Num_Val(BdgFil[2]);
					LowJob = MBString.Str_Num_Val(BdgFil[3]);
				}
				else
				{
					if (MBString.Str_Num_Val(ChgFil[1]) > 0)
					{
						LowDiv = MBString.Str_Num_Val(ChgFil[1]);
						LowCst = MBString.Str_Num_Val(ChgFil[2]);
						LowJob = MBString.Str_Num_Val(ChgFil[3]);
					}
					else
					{
						if (MBString.Str_Num_Val(SubFil[1]) > 0)
						{
							LowDiv = MBString.Str_Num_Val(SubFil[1]);
							LowCst = MBString.Str_Num_Val(SubFil[2]);
							LowJob = MBString.Str_Num_Val(SubFil[3]);
						}
						else
						{
							if (MBString.Str_Num_Val(JobFil[1]) > 0)
							{
								LowDiv = MBString.Str_Num_Val(JobFil[1]);
								LowCst = MBString.Str_Num_Val(JobFil[2]);
								LowJob = MBString.Str_Num_Val(JobFil[3]);
							}
							else
							{
								if (MBString.Str_Num_Val(PblFil[1]) > 0)
								{
									LowDiv = MBString.Str_Num_Val(PblFil[1]);
									LowCst = MBString.Str_Num_Val(PblFil[2]);
									LowJob = MBString.Str_Num_Val(PblFil[3]);
								}
								else
								{
									if (MBString.Str_Num_Val(TmcFil[1]) > 0)
									{
										LowDiv = MBString.Str_Num_Val(TmcFil[1]);
										LowCst = MBString.Str_Num_Val(TmcFil[2]);
										LowJob = MBString.Str_Num_Val(TmcFil[3]);
									}
									else
									{
										if (MBString.Str_Num_Val(DlyFil[1]) > 0)
										{
											LowDiv = MBString.Str_Num_Val(DlyFil[1]);
											LowCst = MBString.Str_Num_Val(DlyFil[2]);
											LowJob = MBString.Str_Num_Val(DlyFil[3]);
										}
									}
								}
							}
						}
					}
				}

				// The second pass compares each array after BdgFil against the running minimum.
				// BdgFil needs no test here because, when it qualifies, it is already the seed.
				// The array that became the seed meets itself here and changes nothing, because
				// every test is strict.
				if (MBString.Str_Num_Val(ChgFil[1]) > 0)
				{
					// Ties fall through to the next element. With a running minimum of 5, 20, 3, a
					// key of 5, 10, 7 wins on element 2 and becomes the result, with its larger
					// element 3 carried along. A key of 5, 20, 3 matches on all three elements and
					// changes nothing.
					if (MBString.Str_Num_Val(ChgFil[1]) < LowDiv)
					{
						LowDiv = MBString.Str_Num_Val(ChgFil[1]);
						LowCst = MBString.Str_Num_Val(ChgFil[2]);
						LowJob = MBString.Str_Num_Val(ChgFil[3]);
					}
					else if (MBString.Str_Num_Val(ChgFil[1]) == LowDiv && MBString.Str_Num_Val(ChgFil[2]) < LowCst)
					{
						LowDiv = MBString.Str_Num_Val(ChgFil[1]);
						LowCst = MBString.Str_Num_Val(ChgFil[2]);
						LowJob = MBString.Str_Num_Val(ChgFil[3]);
					}
					else if (MBString.Str_Num_Val(ChgFil[1]) == LowDiv && MBString.Str_Num_Val(ChgFil[2]) == LowCst && MBString.Str_Num_Val(ChgFil[3]) < LowJob)
					{
						LowDiv = MBString.Str_Num_Val(ChgFil[1]);
						LowCst = MBString.Str_Num_Val(ChgFil[2]);
						LowJob = MBString.Str_Num_Val(ChgFil[3]);
					}
				}
				if (MBString.Str_Num_Val(SubFil[1]) > 0)
				{
					if (MBString.Str_Num_Val(SubFil[1]) < LowDiv)
					{
						LowDiv = MBString.Str_Num_Val(SubFil[1]);
						LowCst = MBString.Str_Num_Val(SubFil[2]);
						LowJob = MBString.Str_Num_Val(SubFil[3]);
					}
					else if (MBString.Str_Num_Val(SubFil[1]) == LowDiv && MBString.Str_Num_Val(SubFil[2]) < LowCst)
					{
						LowDiv = MBString.Str_Num_Val(SubFil[1]);
						LowCst = MBString.Str_Num_Val(SubFil[2]);
						LowJob = MBString.Str_Num_Val(SubFil[3]);
					}
					else if (MBString.Str_Num_Val(SubFil[1]) == LowDiv && MBString.Str_Num_Val(SubFil[2]) == LowCst && MBString.Str_Num_Val(SubFil[3]) < LowJob)
					{
						LowDiv = MBString.Str_Num_Val(SubFil[1]);
						LowCst = MBString.Str_Num_Val(SubFil[2]);
						LowJob = MBString.Str_Num_Val(SubFil[3]);
					}
				}
				if (MBString.Str_Num_Val(JobFil[1]) > 0)
				{
					if (MBString.Str_Num_Val(JobFil[1]) < LowDiv)
					{
						LowDiv = MBString.Str_Num_Val(JobFil[1]);
						LowCst = MBString.Str_Num_Val(JobFil[2]);
						LowJob = MBString.Str_Num_Val(JobFil[3]);
					}
					else if (MBString.Str_Num_Val(JobFil[1]) == LowDiv && MBString.Str_Num_Val(JobFil[2]) < LowCst)
					{
						LowDiv = MBString.Str_Num_Val(JobFil[1]);
						LowCst = MBString.Str_Num_Val(JobFil[2]);
						LowJob = MBString.Str_Num_Val(JobFil[3]);
					}
					else if (MBString.Str_Num_Val(JobFil[1]) == LowDiv && MBString.Str_Num_Val(JobFil[2]) == LowCst && MBString.Str_Num_Val(JobFil[3]) < LowJob)
					{
						LowDiv = MBString.Str_Num_Val(JobFil[1]);
						LowCst = MBString.Str_Num_Val(JobFil[2]);
						LowJob = MBString.Str_Num_Val(JobFil[3]);
					}
				}
				if (MBString.Str_Num_Val(PblFil[1]) > 0)
				{
					if (MBString.Str_Num_Val(PblFil[1]) < LowDiv)
					{
						LowDiv = MBString.Str_Num_Val(PblFil[1]);
						LowCst = MBString.Str_Num_Val(PblFil[2]);
						LowJob = MBString.Str_Num_Val(PblFil[3]);
					}
					else if (MBString.Str_Num_Val(PblFil[1]) == LowDiv && MBString.Str_Num_Val(PblFil[2]) < LowCst)
					{
						LowDiv = MBString.Str_Num_Val(PblFil[1]);
						LowCst = MBString.Str_Num_Val(PblFil[2]);
						LowJob = MBString.Str_Num_Val(PblFil[3]);
					}
					else if (MBString.Str_Num_Val(PblFil[1]) == LowDiv && MBString.Str_Num_Val(PblFil[2]) == LowCst && MBString.Str_Num_Val(PblFil[3]) < LowJob)
					{
						LowDiv = MBString.Str_Num_Val(PblFil[1]);
						LowCst = MBString.Str_Num_Val(PblFil[2]);
						LowJob = MBString.Str_Num_Val(PblFil[3]);
					}
				}
				if (MBString.Str_Num_Val(TmcFil[1]) > 0)
				{
					if (MBString.Str_Num_Val(TmcFil[1]) < LowDiv)
					{
						LowDiv = MBString.Str_Num_Val(TmcFil[1]);
						LowCst = MBString.Str_Num_Val(TmcFil[2]);
						LowJob = MBString.Str_Num_Val(TmcFil[3]);
					}
					else if (MBString.Str_Num_Val(TmcFil[1]) == LowDiv && MBString.Str_Num_Val(TmcFil[2]) < LowCst)
					{
						LowDiv = MBString.Str_Num_Val(TmcFil[1]);
						LowCst = MBString.Str_Num_Val(TmcFil[2]);
						LowJob = MBString.Str_Num_Val(TmcFil[3]);
					}
					else if (MBString.Str_Num_Val(TmcFil[1]) == LowDiv && MBString.Str_Num_Val(TmcFil[2]) == LowCst && MBString.Str_Num_Val(TmcFil[3]) < LowJob)
					{
						LowDiv = MBString.Str_Num_Val(TmcFil[1]);
						LowCst = MBString.Str_Num_Val(TmcFil[2]);
						LowJob = MBString.Str_Num_Val(TmcFil[3]);
					}
				}
				// DlyFil is tested last and strictly, so when two arrays hold equal keys, the one
				// earlier in the order is kept.
				if (MBString.Str_Num_Val(DlyFil[1]) > 0)
				{
					if (MBString.Str_Num_Val(DlyFil[1]) < LowDiv)
					{
						LowDiv = MBString.Str_Num_Val(DlyFil[1]);
						LowCst = MBString.Str_Num_Val(DlyFil[2]);
						LowJob = MBString.Str_Num_Val(DlyFil[3]);
					}
					else if (MBString.Str_Num_Val(DlyFil[1]) == LowDiv && MBString.Str_Num_Val(DlyFil[2]) < LowCst)
					{
						LowDiv = MBString.Str_Num_Val(DlyFil[1]);
						LowCst = MBString.Str_Num_Val(DlyFil[2]);
						LowJob = MBString.Str_Num_Val(DlyFil[3]);
					}
					else if (MBString.Str_Num_Val(DlyFil[1]) == LowDiv && MBString.Str_Num_Val(DlyFil[2]) == LowCst && MBString.Str_Num_Val(DlyFil[3]) < LowJob)
					{
						LowDiv = MBString.Str_Num_Val(DlyFil[1]);
						LowCst = MBString.Str_Num_Val(DlyFil[2]);
						LowJob = MBString.Str_Num_Val(DlyFil[3]);
					}
				}
			}
			catch (CustomErrorException ex)
			{
				// These two exception types are rethrown as they are, so callers still receive
				// them under their own types rather than the wrapper below.
				throw ex;
			}
			catch (NoRecordsFoundException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				// Any other failure becomes a CustomErrorException whose message names this method
				// and then gives the original message. That includes a null array or one too short
				// for the elements read above.
				throw new CustomErrorException("Error in Srt_Low_Div. " + ex.Message);
			}
		}

		public static void Rpt06010461(string[] RptLns)
		{
            // Forwards to the two-argument overload, passing null as the second argument.
            Rpt06010461(RptLns, null);
		}
	}
}
