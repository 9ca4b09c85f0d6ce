namespace ZalriRix.NumberUtilities
{
    /// <summary>
    ///   The MBNumber methods that callers also call on the value itself (amount.Rnd_Num(2)).
    /// </summary>
    public static class MBNumberExtensions
    {
        public static decimal Rnd_Num(this decimal Num, int Rdd) => MBNumber.Rnd_Num(Num, Rdd);
    }
}
