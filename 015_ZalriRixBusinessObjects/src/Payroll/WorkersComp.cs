/*
 * Holds one workers' comp code's rates, tax state, liability, experience modifiers and maximum
 * wage.
 */
using System;

namespace ZalriRix.BusinessObjects.Payroll
{
    public class WorkersComp
    {
        public Int32 CompCodeNumber { get; set; }
        /// <summary>The comp code number under the name the payroll screens use.</summary>
        public Int32 CodeNumber { get { return CompCodeNumber; } set { CompCodeNumber = value; } }
        public string Description { get; set; }
        public string TaxState { get; set; }
        /// <summary>
        /// The rates and modifiers are stored as given, with no range checks; the class does no
        /// premium calculation.
        /// </summary>
        public Decimal EmployerPercentage { get; set; }
        public Decimal EmployeeHourly { get; set; }
        public Decimal EmployerHourly { get; set; }
        public Decimal Liability { get; set; }
        public Decimal ExperienceModifier { get; set; }
        public Decimal AdditionalExperienceModifier { get; set; }
        public Decimal MaximumWage { get; set; }
    }
}
