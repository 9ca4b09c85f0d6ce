using System;

namespace ZalriRix.IxteDex
{
    /// <summary>
    /// Values follow declaration order starting at 0, so Single = 0 and Level6 = 7.
    /// </summary>
    public enum CompanyTierEnum
    {
        Single,
        Unlimited,
        Level1,
        Level2,
        Level3,
        Level4,
        Level5,
        Level6
    }

    /// <summary>
    /// Values follow declaration order starting at 0, so Unlimited = 0 and Level7 = 7.
    /// </summary>
    public enum EmployeeTierEnum
    {
        Unlimited,
        Level1,
        Level2,
        Level3,
        Level4,
        Level5,
        Level6,
        Level7
    }

    /// <summary>
    /// Passed to the DLL by out and by ref, so the declaration order and types define the native
    /// layout. Reordering or adding members breaks interop.
    /// </summary>
    public struct UserRegCode
    {
        public int Month { get; set; }

        public int Year { get; set; }

        public char State1 { get; set; }

        public char State2 { get; set; }

        public char State3 { get; set; }

        public CompanyTierEnum CompanyTier { get; set; }

        public EmployeeTierEnum EmployeeTier { get; set; }

        /// <summary>Defines whether the user has access to print filing option this month.
        /// -1 = Has print filing option.
        /// 1 = Print filing option will be available in the future.
        /// 0 = Print filing option is unavailable.</summary>
        public int FileOptPrint { get; set; }

        /// <summary>Defines whether the user has access to electronic filing option this month.
        /// -1 = Has electronic filing option.
        /// 1 = Electronic filing option will be available in the future.
        /// 0 = Electronic filing option is unavailable.</summary>
        public int FileOptCalvitro { get; set; }
        public int CatFederal { get; set; }
        public int CatState { get; set; }
        public int CatSalesTax { get; set; }
        public int CatIncomeTax { get; set; }
        public int CatHumanResources { get; set; }
        public int CatCafeteriaFlex { get; set; }
        public int CatPension { get; set; }
        public int CatW2 { get; set; }
        public int Cat1099 { get; set; }

        /// <summary>Tells us if the user can print forms that require a special plain paper form.
        /// -1 = Registered for plaper paper.
        /// 1 = Data has not been entered for this month.
        /// 0 = Not registered for plain paper.</summary>
        public int PlainPaper { get; set; }
        /// <summary>
        /// The reserved members keep the struct the same size as its native counterpart.
        /// </summary>
        public int Reserved1 { get; set; }
        public int Reserved2 { get; set; }
        public int Reserved3 { get; set; }
        public int Reserved4 { get; set; }
        public int Reserved5 { get; set; }
    }
}
