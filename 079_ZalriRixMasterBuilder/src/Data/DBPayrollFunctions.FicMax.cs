namespace ZalriRix.MasterBuilder.Data
{
    using NorveTor.SQL;
    using ZalriRix.DataAccess;
    using ZalriRix.Messaging;

    partial class DBPayrollFunctions
    {
        /// <summary>
        /// Reads the employee Social Security and Medicare calculations of the open company: their
        /// rates and record numbers. Returns the Social Security maximum; when there is none and
        /// messages are not skipped, says so.
        /// </summary>
        public static decimal Fic_Max(ref decimal ficaRate, ref decimal medicareRate, ref int ficaCalc, ref int medicareCalc, bool skipMessages)
        {
            decimal ficaMaximum;
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                ficaMaximum = BusinessLogic.Payroll.Fic_Max(connection, ref ficaRate, ref medicareRate, ref ficaCalc, ref medicareCalc);
            }
            if (ficaMaximum == 0 && !skipMessages)
            {
                MBMessageBox.mbMsgBox("No maximum found on Employee Social Security calculation!", 48);
            }
            return ficaMaximum;
        }

        /// <summary>
        /// Reads the employee Canada Pension Plan and Employment Insurance calculations of the open
        /// company: rate, maximum and record number of each. When a maximum is missing and messages
        /// are not skipped, says so.
        /// </summary>
        public static void Fic_Max(ref decimal cppRate, ref decimal eiRate, ref decimal cppMaximum, ref decimal eiMaximum, ref int cppCalc, ref int eiCalc, bool skipMessages)
        {
            decimal secondRate = 0, secondMaximum = 0;
            int secondCalc = 0;
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                BusinessLogic.Payroll.Fic_Max(connection, ref cppRate, ref eiRate, ref cppMaximum, ref eiMaximum, ref cppCalc, ref eiCalc,
                    ref secondRate, ref secondMaximum, ref secondCalc);
            }
            if (!skipMessages)
            {
                if (cppMaximum == 0)
                {
                    MBMessageBox.mbMsgBox("No maximum found on Employee Canada Pension Plan calculation!", 48);
                }
                if (eiMaximum == 0)
                {
                    MBMessageBox.mbMsgBox("No maximum found on Employee Employment Insurance calculation!", 48);
                }
            }
        }

        /// <summary>
        /// Reads the employer Social Security (CPP) and Medicare (EI) calculations of the open
        /// company: rate and record number of each.
        /// </summary>
        public static void Fic_Emr(out decimal employerFicaRate, ref decimal employerMedicareRate, out int employerFicaCalc, out int employerMedicareCalc)
        {
            decimal employerSecondRate = 0;
            int employerSecondCalc;
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                BusinessLogic.Payroll.Fic_Emr(connection, out employerFicaRate, ref employerMedicareRate, out employerFicaCalc,
                    out employerMedicareCalc, ref employerSecondRate, out employerSecondCalc);
            }
        }
    }
}
