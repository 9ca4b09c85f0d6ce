// Stand-in (see Interfaces.cs): the reports a plug-in offers its host, their parameters, and the values the
// host sends back when it asks for one.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelraRo.CloudConnector.Integration.Interfaces.DataContracts
{
    public enum ReportParameterIntegerTypes
    {
        Any,
        Positive
    }

    public class KeyName
    {
        public KeyName(string key, string name) { Key = key; Name = name; }
        public string Key { get; }
        public string Name { get; }
    }

    /// <summary>The kind of entity a parameter's value names (a job, a vendor).</summary>
    public abstract class EntityTypeTag { }
    public class JobEntityTypeTag : EntityTypeTag { }
    public class VendorEntityTypeTag : EntityTypeTag { }

    public abstract class ReportParam
    {
        protected ReportParam(string name, string displayText, bool isRequired, string description)
        {
            Name = name; DisplayText = displayText; IsRequired = isRequired; Description = description;
        }

        public string Name { get; }
        public string DisplayText { get; }
        public bool IsRequired { get; }
        public string Description { get; }
        public EntityTypeTag EntityType { get; protected set; }
    }

    public class StringReportParam : ReportParam
    {
        public StringReportParam(string name, string displayText, bool isRequired, string description, string defaultValue, int maxLength)
            : base(name, displayText, isRequired, description) { DefaultValue = defaultValue; MaxLength = maxLength; }

        public StringReportParam(string name, string displayText, bool isRequired, string description, EntityTypeTag entityType, string defaultValue, int maxLength)
            : this(name, displayText, isRequired, description, defaultValue, maxLength) { EntityType = entityType; }

        public string DefaultValue { get; }
        public int MaxLength { get; }
    }

    public class BooleanReportParam : ReportParam
    {
        public BooleanReportParam(string name, string displayText, bool isRequired, string description, bool? defaultValue)
            : base(name, displayText, isRequired, description) { DefaultValue = defaultValue; }

        public bool? DefaultValue { get; }
    }

    public class DateReportParam : ReportParam
    {
        public DateReportParam(string name, string displayText, bool isRequired, string description, DateTime? earliest, DateTime? latest, DateTime? defaultValue, string format)
            : base(name, displayText, isRequired, description) { Earliest = earliest; Latest = latest; DefaultValue = defaultValue; Format = format; }

        public DateTime? Earliest { get; }
        public DateTime? Latest { get; }
        public DateTime? DefaultValue { get; }
        public string Format { get; }
    }

    public class DecimalReportParam : ReportParam
    {
        public DecimalReportParam(string name, string displayText, bool isRequired, string description, EntityTypeTag entityType, decimal? defaultValue, int? precision, int? totalDigits,
            decimal? lowerLimit, decimal? upperLimit, ReportParameterIntegerTypes validateSize, bool? isAccountNumber, bool? allowWhiteSpace, bool? allowLeadingZeroes)
            : base(name, displayText, isRequired, description)
        {
            EntityType = entityType; DefaultValue = defaultValue; Precision = precision; TotalDigits = totalDigits; LowerLimit = lowerLimit; UpperLimit = upperLimit;
            ValidateSize = validateSize; IsAccountNumber = isAccountNumber; AllowWhiteSpace = allowWhiteSpace; AllowLeadingZeroes = allowLeadingZeroes;
        }

        public decimal? DefaultValue { get; }
        public int? Precision { get; }
        public int? TotalDigits { get; }
        public decimal? LowerLimit { get; }
        public decimal? UpperLimit { get; }
        public ReportParameterIntegerTypes ValidateSize { get; }
        public bool? IsAccountNumber { get; }
        public bool? AllowWhiteSpace { get; }
        public bool? AllowLeadingZeroes { get; }
    }

    public class SingleSelectReportParam : ReportParam
    {
        public SingleSelectReportParam(string name, string displayText, bool isRequired, string description, string defaultValue, IEnumerable<KeyName> options, bool localizeDisplayText)
            : base(name, displayText, isRequired, description)
        {
            DefaultValue = defaultValue; Options = (options ?? Enumerable.Empty<KeyName>()).ToList(); LocalizeDisplayText = localizeDisplayText;
        }

        public string DefaultValue { get; }
        public List<KeyName> Options { get; }
        public bool LocalizeDisplayText { get; }
    }

    public abstract class SystemFilterParam { }

    public class SingleValueSystemFilterParam : SystemFilterParam
    {
        public SingleValueSystemFilterParam(ReportParam singleFilterParam) { SingleFilterParam = singleFilterParam; }
        public ReportParam SingleFilterParam { get; }
    }

    public class ReportDescriptor
    {
        public ReportDescriptor(string uniqueIdentifier, string name, string displayText, string menuName, string menuCategory, string title, string path, IEnumerable<ReportParam> reportParams, IEnumerable<SystemFilterParam> systemFilterParams)
        {
            UniqueIdentifier = uniqueIdentifier; Name = name; DisplayText = displayText; MenuName = menuName; MenuCategory = menuCategory; Title = title; Path = path;
            ReportParams = (reportParams ?? Enumerable.Empty<ReportParam>()).ToArray();
            SystemFilterParams = (systemFilterParams ?? Enumerable.Empty<SystemFilterParam>()).ToArray();
        }

        public string UniqueIdentifier { get; }
        public string Name { get; }
        public string DisplayText { get; }
        public string MenuName { get; }
        public string MenuCategory { get; }
        public string Title { get; }
        public string Path { get; }
        public ReportParam[] ReportParams { get; }
        public SystemFilterParam[] SystemFilterParams { get; }
    }

    /// <summary>The value the host gives a report parameter, by the parameter's name.</summary>
    public abstract class ReportParamValue
    {
        public string Name { get; set; }
    }

    public class StringReportParamValue : ReportParamValue
    {
        public string Value { get; set; }
        public EntityTypeTag EntityType { get; set; }
    }

    public class BooleanReportParamValue : ReportParamValue { public bool? Value { get; set; } }
    public class DecimalReportParamValue : ReportParamValue { public decimal? Value { get; set; } }
    public class DateReportParamValue : ReportParamValue { public DateTime? Value { get; set; } }
    public class SingleSelectReportParamValue : ReportParamValue { public string Value { get; set; } }

    public abstract class SystemFilterParamValue { }

    public class SingleValueSystemFilterParamValue : SystemFilterParamValue
    {
        public ReportParamValue SingleFilterParamValue { get; set; }
    }
}
