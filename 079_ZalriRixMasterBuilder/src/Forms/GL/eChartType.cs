/*
 * Four chart kinds numbered 0 to 3; GeneralContractor is the default.
 */
namespace ZalriRix.MasterBuilder.Forms.GL
{
    public enum eChartType
    {
        GeneralContractor,
        Subcontractor,
        HomeBuilder,
        Remodeler
    }
}
