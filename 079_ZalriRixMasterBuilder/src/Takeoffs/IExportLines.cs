/*
 * Contract for filling one row of exported line data, plus export grouping modes.
 */
namespace ZalriRix.MasterBuilder.Takeoffs
{
	internal interface IExportLines
	{
		void CreateLineItem(ExportLineItems[] udtLines, ref string[,] astrLineData, int lngIndex, int lngRow);
	}

	public enum enumExportMode
	{
		eByJob = 0,
		eByPhase = 1,
		eByChangeOrder = 2,
		eByTask = 3
	}
}
