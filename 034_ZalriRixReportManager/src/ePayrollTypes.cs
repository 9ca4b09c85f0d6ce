namespace ZalriRix.ReportManager
{
    /// <summary>
    /// Slots of the payroll summary total arrays after the three hours-by-pay-type slots
    /// (1 regular, 2 overtime, 3 premium): the worked-hours total and the gross pay, in the
    /// order the summaries print their columns.
    /// </summary>
    public enum ePayrollTypes
    {
        Grswge = 4,
        Gpravl = 5
    }
}
