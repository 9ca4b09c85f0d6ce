/*
 * Declares two exception types that each have only a parameterless constructor and add no members
 * of their own.
 */
using System;


namespace ZalriRix.MasterBuilder.SPS
{
    public class SDKNotInstalledException : Exception
    {
        public SDKNotInstalledException()
        {
        }
    }
    public class SageExchangeNotInstalledException : Exception
    {
        public SageExchangeNotInstalledException()
        {
        }
    }

}
