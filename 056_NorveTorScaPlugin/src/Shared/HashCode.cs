/*
 * Builds a numeric fingerprint for arrays of integration data-contract objects by adding up the
 * hashes of their contents. GenerateHashCode walks the array and hands each element to the object
 * overload of GetHashCode. That overload tests the element's runtime type and forwards it to a
 * typed overload, which sums the hashes of that type's fields. Collections held inside an item,
 * such as a company contact's trades or a report's parameters, go back through GenerateHashCode,
 * so the work recurses. The class keeps no state, so its methods can be called in any order.
 */
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using System.Linq;

namespace NorveTor.ScaPlugin.Shared
{
    internal static class HashCode
    {
        /// <summary>
        /// Adds the per-element hashes of itemArray into a long, and a null or empty array gives 0.
        /// Because addition is commutative, the same elements in a different order give the same
        /// total, and a repeated element counts twice: [a, b, a] gives 2·h(a) + h(b). Each addend
        /// fits in an int, so the long sum can only overflow after more than about four billion
        /// elements.
        /// </summary>
        internal static long GenerateHashCode(object[] itemArray)
        {
            long Hash = 0;

            if (itemArray != null)
            {
                foreach (object item in itemArray)
                {
                    // A null element matches none of the type tests in the object overload and
                    // reaches item.GetHashCode(), which throws NullReferenceException.
                    Hash = Hash + GetHashCode(item);
                }
            }
            return Hash;
        }

        /// <summary>
        /// Routes an element to the field-based overload for its runtime type. Each `as` cast gives
        /// the argument a static contract type, so overload resolution picks that typed method
        /// instead of calling this object overload again. The first matching test wins, which
        /// matters for an item that matches more than one test; EmployeeV2 is tested ahead of
        /// Employee.
        /// </summary>
        private static int GetHashCode(object item)
        {
            if (item is CompanyContact)
                return GetHashCode(item as CompanyContact);

            if (item is Job)
                return GetHashCode(item as Job);

            if (item is SubJob)
                return GetHashCode(item as SubJob);

            if (item is CostCode)
                return GetHashCode(item as CostCode);

            if (item is Category)
                return GetHashCode(item as Category);

            if (item is Vendor)
                return GetHashCode(item as Vendor);

            if (item is ReportDescriptor)
                return GetHashCode(item as ReportDescriptor);

            if (item is ReportParam)
                return GetHashCode(item as ReportParam);

            if (item is SingleValueSystemFilterParam)
                return GetHashCode(item as SingleValueSystemFilterParam);

            if (item is PersonContact)
                return GetHashCode(item as PersonContact);

            if (item is Certification)
                return GetHashCode(item as Certification);

            if (item is EmployeeV2)
                return GetHashCode(item as EmployeeV2);

            if (item is Employee)
                return GetHashCode(item as Employee);

            if (item is PayPeriod)
                return GetHashCode(item as PayPeriod);

            if (item is PayType)
                return GetHashCode(item as PayType);

            if (item is Equipment)
                return GetHashCode(item as Equipment);

            if (item is EquipmentCostCode)
                return GetHashCode(item as EquipmentCostCode);

            // Any type without a typed overload uses its own GetHashCode, for example the elements
            // of a nested collection whose type is not listed above.
            return item.GetHashCode();
        }

        /// <summary>
        /// Sums the hashes of the company's address, contact, location and status fields, and a
        /// null field adds 0. BusinessEnterpriseTypes and Trades are copied with LINQ's ToArray and
        /// summed through GenerateHashCode, whose long result is added directly, so the order of
        /// their elements does not affect the total.
        /// </summary>
        private static int GetHashCode(CompanyContact item)
        {
            long Hash = 0;
            Hash = Hash + (item.Address1 != null ? item.Address1.GetHashCode() : 0);
            Hash = Hash + (item.Address2 != null ? item.Address2.GetHashCode() : 0);
            Hash = Hash + (item.Address3 != null ? item.Address3.GetHashCode() : 0);
            Hash = Hash + (item.Address4 != null ? item.Address4.GetHashCode() : 0);
            Hash = Hash + (item.BusinessEnterpriseTypes != null ? GenerateHashCode(item.BusinessEnterpriseTypes.ToArray()) : 0);
            Hash = Hash + (item.City != null ? item.City.GetHashCode() : 0);
            Hash = Hash + (item.Country != null ? item.Country.GetHashCode() : 0);
            Hash = Hash + (item.Email != null ? item.Email.GetHashCode() : 0);
            Hash = Hash + (item.ExtensionData != null ? item.ExtensionData.GetHashCode() : 0);
            Hash = Hash + (item.Fax != null ? item.Fax.GetHashCode() : 0);
            Hash = Hash + (item.Location != null ? item.Location.GetHashCode() : 0);
            Hash = Hash + (item.Name != null ? item.Name.GetHashCode() : 0);
            Hash = Hash + (item.Phone != null ? item.Phone.GetHashCode() : 0);
            Hash = Hash + (item.Region != null ? item.Region.GetHashCode() : 0);
            Hash = Hash + (item.State != null ? item.State.GetHashCode() : 0);
            Hash = Hash + (item.Status != null ? item.Status.GetHashCode() : 0);
            Hash = Hash + (item.Trades != null ? GenerateHashCode(item.Trades.ToArray()) : 0);
            Hash = Hash + (item.UniqueIdentifier != null ? item.UniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.WebAddress != null ? item.WebAddress.GetHashCode() : 0);
            Hash = Hash + (item.Zip != null ? item.Zip.GetHashCode() : 0);

            // Folds the long total into int range by taking the remainder with int.MaxValue - 1
            // (2147483646). A total of 3,000,000,000 becomes 852,516,354. C# keeps the sign of the
            // dividend, so -3,000,000,000 becomes -852,516,354, and results lie between
            // -2147483645 and 2147483645. Every typed overload below ends with the same fold.
            return (int)(Hash % (int.MaxValue - 1));
        }

        /// <summary>
        /// Covers the job's address and contact fields plus Description, Status and
        /// UniqueIdentifier; a job field not listed here can change without changing the hash.
        /// </summary>
        private static int GetHashCode(Job item)
        {
            long Hash = 0;
            Hash = Hash + (item.Address1 != null ? item.Address1.GetHashCode() : 0);
            Hash = Hash + (item.Address2 != null ? item.Address2.GetHashCode() : 0);
            Hash = Hash + (item.City != null ? item.City.GetHashCode() : 0);
            Hash = Hash + (item.Country != null ? item.Country.GetHashCode() : 0);
            Hash = Hash + (item.Description != null ? item.Description.GetHashCode() : 0);
            Hash = Hash + (item.ExtensionData != null ? item.ExtensionData.GetHashCode() : 0);
            Hash = Hash + (item.Fax != null ? item.Fax.GetHashCode() : 0);
            Hash = Hash + (item.Mobile != null ? item.Mobile.GetHashCode() : 0);
            Hash = Hash + (item.Name != null ? item.Name.GetHashCode() : 0);
            Hash = Hash + (item.Phone != null ? item.Phone.GetHashCode() : 0);
            Hash = Hash + (item.State != null ? item.State.GetHashCode() : 0);
            Hash = Hash + (item.Status != null ? item.Status.GetHashCode() : 0);
            Hash = Hash + (item.UniqueIdentifier != null ? item.UniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.Zip != null ? item.Zip.GetHashCode() : 0);

            return (int)(Hash % (int.MaxValue - 1));
        }

        /// <summary>
        /// Includes the parent JobUniqueIdentifier alongside the sub-job's own fields, so in the
        /// usual case a sub-job that moves to another job gets a different hash.
        /// </summary>
        private static int GetHashCode(SubJob item)
        {
            long Hash = 0;
            Hash = Hash + (item.Description != null ? item.Description.GetHashCode() : 0);
            Hash = Hash + (item.ExtensionData != null ? item.ExtensionData.GetHashCode() : 0);
            Hash = Hash + (item.JobUniqueIdentifier != null ? item.JobUniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.Name != null ? item.Name.GetHashCode() : 0);
            Hash = Hash + (item.UniqueIdentifier != null ? item.UniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.Status != null ? item.Status.GetHashCode() : 0);

            return (int)(Hash % (int.MaxValue - 1));
        }

        /// <summary>
        /// Hashes the cost code's text fields and its job and sub-job links, then adds Group and
        /// the six Is flags.
        /// </summary>
        private static int GetHashCode(CostCode item)
        {
            long Hash = 0;
            Hash = Hash + (item.Description != null ? item.Description.GetHashCode() : 0);
            Hash = Hash + (item.ExtensionData != null ? item.ExtensionData.GetHashCode() : 0);
            Hash = Hash + (item.JobUniqueIdentifier != null ? item.JobUniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.Name != null ? item.Name.GetHashCode() : 0);
            Hash = Hash + (item.UniqueIdentifier != null ? item.UniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.SubJobUniqueIdentifier != null ? item.SubJobUniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.Status != null ? item.Status.GetHashCode() : 0);
            // Group and the flags are added without a null test. A bool hashes to 1 for true and 0
            // for false, so the six flags add the number of flags that are set: with IsLabor and
            // IsOverhead true they add 2.
            Hash = Hash + (item.Group.GetHashCode());
            Hash = Hash + (item.IsMaterial.GetHashCode());
            Hash = Hash + (item.IsLabor.GetHashCode());
            Hash = Hash + (item.IsEquipment.GetHashCode());
            Hash = Hash + (item.IsSubcontract.GetHashCode());
            Hash = Hash + (item.IsOther.GetHashCode());
            Hash = Hash + (item.IsOverhead.GetHashCode());

            return (int)(Hash % (int.MaxValue - 1));
        }

        /// <summary>
        /// Besides the category's own fields, folds in the job, sub-job and cost-code identifiers
        /// it is linked to, plus Type.
        /// </summary>
        private static int GetHashCode(Category item)
        {
            long Hash = 0;
            Hash = Hash + (item.CostCodeUniqueIdentifier != null ? item.CostCodeUniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.Description != null ? item.Description.GetHashCode() : 0);
            Hash = Hash + (item.ExtensionData != null ? item.ExtensionData.GetHashCode() : 0);
            Hash = Hash + (item.JobUniqueIdentifier != null ? item.JobUniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.Name != null ? item.Name.GetHashCode() : 0);
            Hash = Hash + (item.UniqueIdentifier != null ? item.UniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.SubJobUniqueIdentifier != null ? item.SubJobUniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.Status != null ? item.Status.GetHashCode() : 0);
            Hash = Hash + (item.Type != null ? item.Type.GetHashCode() : 0);

            return (int)(Hash % (int.MaxValue - 1));
        }

        /// <summary>
        /// Covers the vendor's address, contact, type and identifier fields, including the linked
        /// CompanyContactIdentifier.
        /// </summary>
        private static int GetHashCode(Vendor item)
        {
            long Hash = 0;
            Hash = Hash + (item.Address1 != null ? item.Address1.GetHashCode() : 0);
            Hash = Hash + (item.Address2 != null ? item.Address2.GetHashCode() : 0);
            Hash = Hash + (item.City != null ? item.City.GetHashCode() : 0);
            Hash = Hash + (item.CompanyContactIdentifier != null ? item.CompanyContactIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.Country != null ? item.Country.GetHashCode() : 0);
            Hash = Hash + (item.Description != null ? item.Description.GetHashCode() : 0);
            Hash = Hash + (item.ExtensionData != null ? item.ExtensionData.GetHashCode() : 0);
            Hash = Hash + (item.Fax != null ? item.Fax.GetHashCode() : 0);
            Hash = Hash + (item.Mobile != null ? item.Mobile.GetHashCode() : 0);
            Hash = Hash + (item.Name != null ? item.Name.GetHashCode() : 0);
            Hash = Hash + (item.Phone != null ? item.Phone.GetHashCode() : 0);
            Hash = Hash + (item.State != null ? item.State.GetHashCode() : 0);
            Hash = Hash + (item.Status != null ? item.Status.GetHashCode() : 0);
            Hash = Hash + (item.UniqueIdentifier != null ? item.UniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.VendorType != null ? item.VendorType.GetHashCode() : 0);
            Hash = Hash + (item.Zip != null ? item.Zip.GetHashCode() : 0);

            return (int)(Hash % (int.MaxValue - 1));
        }

        /// <summary>
        /// Combines the report's UniqueIdentifier with the summed hashes of its two parameter
        /// arrays. Both arrays go straight to GenerateHashCode, which takes object[], so they
        /// convert by array covariance. Each element is then dispatched to the ReportParam or
        /// SingleValueSystemFilterParam overload, or falls back to its own GetHashCode.
        /// </summary>
        private static int GetHashCode(ReportDescriptor item)
        {
            long Hash = 0;
            Hash = Hash + (item.UniqueIdentifier != null ? item.UniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.SystemFilterParams != null ? GenerateHashCode(item.SystemFilterParams) : 0);
            Hash = Hash + (item.ReportParams != null ? GenerateHashCode(item.ReportParams) : 0);

            return (int)(Hash % (int.MaxValue - 1));
        }

        /// <summary>
        /// Adds DisplayText, Name, the IsRequired flag (1 or 0) and the hash of the parameter's
        /// ToString() result.
        /// </summary>
        private static int GetHashCode(ReportParam parameter)
        {
            long Hash = 0;
            Hash = Hash + (parameter.DisplayText != null ? parameter.DisplayText.GetHashCode() : 0);
            Hash = Hash + (parameter.IsRequired.GetHashCode());
            Hash = Hash + (parameter.Name != null ? parameter.Name.GetHashCode() : 0);
            // ToString is called without a condition, so whatever text it returns for this
            // parameter type becomes part of the hash.
            Hash = Hash + (parameter.ToString().GetHashCode());

            return (int)(Hash % (int.MaxValue - 1));
        }

        /// <summary>
        /// Contributes only the hash of the parameter's runtime type name, and only when
        /// SingleFilterParam.EntityType is set; otherwise it returns 0. No filter value enters the
        /// hash, so two parameters of the same type with EntityType set give the same number
        /// whatever their values. SingleFilterParam itself is read without a null test.
        /// </summary>
        private static int GetHashCode(SingleValueSystemFilterParam parameter)
        {
            long Hash = 0;
            if (parameter.SingleFilterParam.EntityType != null)
                Hash = Hash + (parameter.GetType().ToString().GetHashCode());

            return (int)(Hash % (int.MaxValue - 1));
        }

        /// <summary>
        /// Covers the person's contact fields together with the owning CompanyUniqueIdentifier and
        /// the pager, extension and mobile numbers.
        /// </summary>
        private static int GetHashCode(PersonContact item)
        {
            long Hash = 0;
            Hash = Hash + (item.Email != null ? item.Email.GetHashCode() : 0);
            Hash = Hash + (item.ExtensionData != null ? item.ExtensionData.GetHashCode() : 0);
            Hash = Hash + (item.Fax != null ? item.Fax.GetHashCode() : 0);
            Hash = Hash + (item.Name != null ? item.Name.GetHashCode() : 0);
            Hash = Hash + (item.Phone != null ? item.Phone.GetHashCode() : 0);
            Hash = Hash + (item.Status != null ? item.Status.GetHashCode() : 0);
            Hash = Hash + (item.UniqueIdentifier != null ? item.UniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.WebAddress != null ? item.WebAddress.GetHashCode() : 0);
            Hash = Hash + (item.CompanyUniqueIdentifier != null ? item.CompanyUniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.Description != null ? item.Description.GetHashCode() : 0);
            Hash = Hash + (item.Extension != null ? item.Extension.GetHashCode() : 0);
            Hash = Hash + (item.Mobile != null ? item.Mobile.GetHashCode() : 0);
            Hash = Hash + (item.Pager != null ? item.Pager.GetHashCode() : 0);

            return (int)(Hash % (int.MaxValue - 1));
        }

        /// <summary>
        /// The method is declared with `this`, so inside this class it can also be called as an
        /// extension method, although the dispatcher calls it directly. It adds Active without a
        /// null test, then the name, contact, title, department and group fields.
        /// </summary>
        private static int GetHashCode(this Employee item)
        {
            long Hash = 0;
            Hash = Hash + (item.Active.GetHashCode());
            Hash = Hash + (item.Email != null ? item.Email.GetHashCode() : 0);
            Hash = Hash + (item.ExtensionData != null ? item.ExtensionData.GetHashCode() : 0);
            Hash = Hash + (item.FirstName != null ? item.FirstName.GetHashCode() : 0);
            Hash = Hash + (item.LastName != null ? item.LastName.GetHashCode() : 0);
            Hash = Hash + (item.MiddleName != null ? item.MiddleName.GetHashCode() : 0);
            Hash = Hash + (item.Mobile != null ? item.Mobile.GetHashCode() : 0);
            Hash = Hash + (item.Phone != null ? item.Phone.GetHashCode() : 0);
            Hash = Hash + (item.SortAs != null ? item.SortAs.GetHashCode() : 0);
            Hash = Hash + (item.Suffix != null ? item.Suffix.GetHashCode() : 0);
            Hash = Hash + (item.Title != null ? item.Title.GetHashCode() : 0);
            Hash = Hash + (item.UniqueIdentifier != null ? item.UniqueIdentifier.GetHashCode() : 0);

            Hash = Hash + (item.JobTitle != null ? item.JobTitle.GetHashCode() : 0);
            Hash = Hash + (item.Department != null ? item.Department.GetHashCode() : 0);
            Hash = Hash + (item.Group != null ? item.Group.GetHashCode() : 0);

            return (int)(Hash % (int.MaxValue - 1));
        }

        /// <summary>
        /// Hashes only Description, ExtensionData, Name and UniqueIdentifier. The Equipment and
        /// EquipmentCostCode overloads below use the same four fields, so equal values give equal
        /// hashes across those types.
        /// </summary>
        private static int GetHashCode(this Certification item)
        {
            long Hash = 0;
            Hash = Hash + (item.Description != null ? item.Description.GetHashCode() : 0);
            Hash = Hash + (item.ExtensionData != null ? item.ExtensionData.GetHashCode() : 0);
            Hash = Hash + (item.Name != null ? item.Name.GetHashCode() : 0);
            Hash = Hash + (item.UniqueIdentifier != null ? item.UniqueIdentifier.GetHashCode() : 0);

            return (int)(Hash % (int.MaxValue - 1));
        }

        private static int GetHashCode(this Equipment item)
        {
            long Hash = 0;
            Hash = Hash + (item.Description != null ? item.Description.GetHashCode() : 0);
            Hash = Hash + (item.ExtensionData != null ? item.ExtensionData.GetHashCode() : 0);
            Hash = Hash + (item.Name != null ? item.Name.GetHashCode() : 0);
            Hash = Hash + (item.UniqueIdentifier != null ? item.UniqueIdentifier.GetHashCode() : 0);
            return (int)(Hash % (int.MaxValue - 1));
        }

        private static int GetHashCode(this EquipmentCostCode item)
        {
            long Hash = 0;
            Hash = Hash + (item.Description != null ? item.Description.GetHashCode() : 0);
            Hash = Hash + (item.ExtensionData != null ? item.ExtensionData.GetHashCode() : 0);
            Hash = Hash + (item.Name != null ? item.Name.GetHashCode() : 0);
            Hash = Hash + (item.UniqueIdentifier != null ? item.UniqueIdentifier.GetHashCode() : 0);
            return (int)(Hash % (int.MaxValue - 1));
        }

        /// <summary>
        /// EndPeriod is added without a null test while StartPeriod is null-tested; ExtensionData
        /// and UniqueIdentifier complete the total.
        /// </summary>
        private static int GetHashCode(this PayPeriod item)
        {
            long Hash = 0;
            Hash = Hash + (item.EndPeriod.GetHashCode());
            Hash = Hash + (item.ExtensionData != null ? item.ExtensionData.GetHashCode() : 0);
            Hash = Hash + (item.StartPeriod != null ? item.StartPeriod.GetHashCode() : 0);
            Hash = Hash + (item.UniqueIdentifier != null ? item.UniqueIdentifier.GetHashCode() : 0);
            return (int)(Hash % (int.MaxValue - 1));
        }

        /// <summary>
        /// Uses the same four fields as Certification plus CategoryUniqueIdentifier, which ties the
        /// pay type's hash to its category.
        /// </summary>
        private static int GetHashCode(this PayType item)
        {
            long Hash = 0;
            Hash = Hash + (item.Description != null ? item.Description.GetHashCode() : 0);
            Hash = Hash + (item.ExtensionData != null ? item.ExtensionData.GetHashCode() : 0);
            Hash = Hash + (item.Name != null ? item.Name.GetHashCode() : 0);
            Hash = Hash + (item.UniqueIdentifier != null ? item.UniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.CategoryUniqueIdentifier != null ? item.CategoryUniqueIdentifier.GetHashCode() : 0);
            return (int)(Hash % (int.MaxValue - 1));
        }


        /// <summary>
        /// Extends the Employee field set with the four default certification and union
        /// identifiers. As a result, an EmployeeV2 with no defaults set hashes the same as an
        /// Employee with equal shared fields.
        /// </summary>
        private static int GetHashCode(this EmployeeV2 item)
        {
            long Hash = 0;
            Hash = Hash + (item.Active.GetHashCode());
            Hash = Hash + (item.Email != null ? item.Email.GetHashCode() : 0);
            Hash = Hash + (item.ExtensionData != null ? item.ExtensionData.GetHashCode() : 0);
            Hash = Hash + (item.FirstName != null ? item.FirstName.GetHashCode() : 0);
            Hash = Hash + (item.LastName != null ? item.LastName.GetHashCode() : 0);
            Hash = Hash + (item.MiddleName != null ? item.MiddleName.GetHashCode() : 0);
            Hash = Hash + (item.Mobile != null ? item.Mobile.GetHashCode() : 0);
            Hash = Hash + (item.Phone != null ? item.Phone.GetHashCode() : 0);
            Hash = Hash + (item.SortAs != null ? item.SortAs.GetHashCode() : 0);
            Hash = Hash + (item.Suffix != null ? item.Suffix.GetHashCode() : 0);
            Hash = Hash + (item.Title != null ? item.Title.GetHashCode() : 0);
            Hash = Hash + (item.UniqueIdentifier != null ? item.UniqueIdentifier.GetHashCode() : 0);

            Hash = Hash + (item.JobTitle != null ? item.JobTitle.GetHashCode() : 0);
            Hash = Hash + (item.Department != null ? item.Department.GetHashCode() : 0);
            Hash = Hash + (item.Group != null ? item.Group.GetHashCode() : 0);
            Hash = Hash + (item.DefaultCertificationUniqueIdentifier != null ? item.DefaultCertificationUniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.DefaultUnionClassUniqueIdentifier != null ? item.DefaultUnionClassUniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.DefaultUnionLocalUniqueIdentifier != null ? item.DefaultUnionLocalUniqueIdentifier.GetHashCode() : 0);
            Hash = Hash + (item.DefaultUnionUniqueIdentifier != null ? item.DefaultUnionUniqueIdentifier.GetHashCode() : 0);

            return (int)(Hash % (int.MaxValue - 1));
        }
    }
}
