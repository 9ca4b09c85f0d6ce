// Stand-in (see Interfaces.cs): the records a plug-in hands its host and the entries the host posts to it.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PelraRo.CloudConnector.Integration.Interfaces.DataContracts
{
    public abstract class EntityBase
    {
        public string UniqueIdentifier { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    public class Job : EntityBase
    {
        public Job(string uniqueIdentifier, string name, string address1, string address2, string city, string state, string zip, string jobCode, string modifiedOn, string name2, string address3, string address4, string status)
        {
            UniqueIdentifier = uniqueIdentifier; Name = name; Address1 = address1; Address2 = address2; City = city; State = state; Zip = zip;
            Description = jobCode; ModifiedOn = modifiedOn; Name2 = name2; Address3 = address3; Address4 = address4; Status = status;
        }

        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Mobile { get; set; }
        public string ModifiedOn { get; set; }
        public string Name2 { get; set; }
    }

    public class Vendor : EntityBase
    {
        public Vendor(string uniqueIdentifier, string taxNumber, string name, string description, string vendorType, string address1, string address2, string city, string state, string phone, string zip, string country, string fax, string email, string webAddress)
        {
            UniqueIdentifier = uniqueIdentifier; TaxNumber = taxNumber; Name = name; Description = description; VendorType = vendorType; Address1 = address1; Address2 = address2;
            City = city; State = state; Phone = phone; Zip = zip; Country = country; Fax = fax; Email = email; WebAddress = webAddress;
        }

        public string TaxNumber { get; set; }
        public string VendorType { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string WebAddress { get; set; }
        public string CompanyContactIdentifier { get; set; }
    }

    public class Employee : EntityBase
    {
        public Employee(string uniqueIdentifier, string sortAs, string title, string firstName, string middleName, string lastName, string suffix, string email, string phone, string mobile, string jobTitle, string department, string group, bool active)
        {
            UniqueIdentifier = uniqueIdentifier; SortAs = sortAs; Name = sortAs; Title = title; FirstName = firstName; MiddleName = middleName; LastName = lastName; Suffix = suffix;
            Email = email; Phone = phone; Mobile = mobile; JobTitle = jobTitle; Department = department; Group = group; Active = active;
        }

        public string SortAs { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Suffix { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string JobTitle { get; set; }
        public string Department { get; set; }
        public string Group { get; set; }
        public bool Active { get; set; }
    }

    public class EmployeeV2 : Employee
    {
        public EmployeeV2(string uniqueIdentifier, string sortAs, string title, string firstName, string middleName, string lastName, string suffix, string email, string phone, string mobile, string jobTitle, string department, string group, bool active,
            string defaultUnionUniqueIdentifier, string defaultUnionLocalUniqueIdentifier, string defaultUnionClassUniqueIdentifier, string defaultCertificationUniqueIdentifier)
            : base(uniqueIdentifier, sortAs, title, firstName, middleName, lastName, suffix, email, phone, mobile, jobTitle, department, group, active)
        {
            DefaultUnionUniqueIdentifier = defaultUnionUniqueIdentifier; DefaultUnionLocalUniqueIdentifier = defaultUnionLocalUniqueIdentifier;
            DefaultUnionClassUniqueIdentifier = defaultUnionClassUniqueIdentifier; DefaultCertificationUniqueIdentifier = defaultCertificationUniqueIdentifier;
        }

        public string DefaultUnionUniqueIdentifier { get; set; }
        public string DefaultUnionLocalUniqueIdentifier { get; set; }
        public string DefaultUnionClassUniqueIdentifier { get; set; }
        public string DefaultCertificationUniqueIdentifier { get; set; }
    }

    public class CostCode : EntityBase
    {
        public CostCode(string jobUniqueIdentifier, string subJobUniqueIdentifier, string uniqueIdentifier, string name, string description, string group, bool isCustom, bool isLabor, bool isMaterial, bool isSubcontract, bool isEquipment, bool isOverhead, bool isOther)
        {
            JobUniqueIdentifier = jobUniqueIdentifier; SubJobUniqueIdentifier = subJobUniqueIdentifier; UniqueIdentifier = uniqueIdentifier; Name = name; Description = description; Group = group;
            IsCustom = isCustom; IsLabor = isLabor; IsMaterial = isMaterial; IsSubcontract = isSubcontract; IsEquipment = isEquipment; IsOverhead = isOverhead; IsOther = isOther;
        }

        public string JobUniqueIdentifier { get; set; }
        public string SubJobUniqueIdentifier { get; set; }
        public string Group { get; set; }
        public bool IsCustom { get; set; }
        public bool IsLabor { get; set; }
        public bool IsMaterial { get; set; }
        public bool IsSubcontract { get; set; }
        public bool IsEquipment { get; set; }
        public bool IsOverhead { get; set; }
        public bool IsOther { get; set; }
    }

    public class SubJob : EntityBase
    {
        public SubJob(string jobUniqueIdentifier, string uniqueIdentifier, string name, string description, string typeIdentifier)
        {
            JobUniqueIdentifier = jobUniqueIdentifier; UniqueIdentifier = uniqueIdentifier; Name = name; Description = description; TypeIdentifier = typeIdentifier;
        }

        public string JobUniqueIdentifier { get; set; }
        public string TypeIdentifier { get; set; }
    }

    public class Equipment : EntityBase
    {
        public Equipment(string uniqueIdentifier, string name, string description) { UniqueIdentifier = uniqueIdentifier; Name = name; Description = description; }
    }

    public class EquipmentCostCode : EntityBase
    {
        public EquipmentCostCode(string uniqueIdentifier, string name, string description) { UniqueIdentifier = uniqueIdentifier; Name = name; Description = description; }
    }

    public class Certification : EntityBase
    {
        public Certification(string uniqueIdentifier, string name, string description) { UniqueIdentifier = uniqueIdentifier; Name = name; Description = description; }
    }

    public class PayType : EntityBase
    {
        public PayType(string uniqueIdentifier, string name, string description, string categoryUniqueIdentifier)
        {
            UniqueIdentifier = uniqueIdentifier; Name = name; Description = description; CategoryUniqueIdentifier = categoryUniqueIdentifier;
        }

        public string CategoryUniqueIdentifier { get; set; }
    }

    public class Category : EntityBase
    {
        public string JobUniqueIdentifier { get; set; }
        public string SubJobUniqueIdentifier { get; set; }
        public string CostCodeUniqueIdentifier { get; set; }
        public string Type { get; set; }
    }

    public class PayPeriod : EntityBase
    {
        public DateTime? StartPeriod { get; set; }
        public DateTime? EndPeriod { get; set; }
    }

    public class Union : EntityBase
    {
    }

    public class CompanyContact : EntityBase
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string Region { get; set; }
        public string Location { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string WebAddress { get; set; }
        public List<string> Trades { get; set; }
        public List<string> BusinessEnterpriseTypes { get; set; }
        public string CompanyContactIdentifier { get; set; }
    }

    public class PersonContact : EntityBase
    {
        public string CompanyUniqueIdentifier { get; set; }
        public string Phone { get; set; }
        public string Extension { get; set; }
        public string Mobile { get; set; }
        public string Pager { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string WebAddress { get; set; }
    }

    public class Connection
    {
        public Connection(string description, string connectionInformation, string applicationData) { Description = description; ConnectionInformation = connectionInformation; ApplicationData = applicationData; }
        public string Description { get; }
        public string ConnectionInformation { get; }
        public string ApplicationData { get; }
    }

    public class Note
    {
        public string Content { get; set; }
    }

    /// <summary>One person's hours on a day, as the field time-entry application posts them.</summary>
    public class TimeEntry
    {
        public string EmployeeUniqueIdentifier { get; set; }
        public string JobUniqueIdentifier { get; set; }
        public string SubJobUniqueIdentifier { get; set; }
        public string CostCodeUniqueIdentifier { get; set; }
        public string PayTypeUniqueIdentifier { get; set; }
        public DateTime WorkDate { get; set; }
        public decimal? Hours { get; set; }
        public List<Note> Notes { get; set; } = new List<Note>();
        public bool Certified { get; set; }
        public string CertificationUniqueIdentifier { get; set; }
    }

    public class TimeEntryV2 : TimeEntry
    {
        public string UnionUniqueIdentifier { get; set; }
        public string UnionLocalUniqueIdentifier { get; set; }
        public string UnionClassUniqueIdentifier { get; set; }
    }

    public class EquipmentCost
    {
        public string EquipmentUniqueIdentifier { get; set; }
        public string JobUniqueIdentifier { get; set; }
        public DateTime WorkDate { get; set; }
        public decimal? Hours { get; set; }
    }

    public class ProductionUnit
    {
        public string JobUniqueIdentifier { get; set; }
        public string CostCodeUniqueIdentifier { get; set; }
        public DateTime WorkDate { get; set; }
        public decimal? Units { get; set; }
    }
}
