namespace ZalriRix.Sara
{
    /// <summary>
    /// Date-time layout of the time-zone dates, field for field as the 075 copy of Sara has it.
    /// </summary>
    public struct SYSTEMTIME
    {
        public int wYear;
        public int wMonth;
        public int wDayOfWeek;
        public int wDay;
        public int wHour;
        public int wMinute;
        public int wSecond;
        public int wMilliseconds;
    }
}
