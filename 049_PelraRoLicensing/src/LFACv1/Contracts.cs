// The v1 (LFAC) data contracts: the form in which the first licensing library stored its data
// stores. Only the v1 data store upgraders read them (LFACv1DataStoreUpgrader turns each into its
// current type), so they hold the stored members and nothing more.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace Sage.LS2.LFAC.Interfaces
{
    public static class LFACv1
    {
        /// <summary>
        /// Every contract here uses this namespace, and DataContractSerializer matches stored XML
        /// by namespace and name, so changing it stops existing data from being read.
        /// </summary>
        public const string Namespace = "http://Sage.LS2.LFAC.com";
    }

    /// <summary>
    /// DataContractSerializer reads and writes the private DataMember fields, not the get-only
    /// properties, and does not run constructors or field initializers when reading, so the
    /// constructors only serve code that builds new instances.
    /// </summary>
    [DataContract(Namespace = LFACv1.Namespace)]
    public sealed class Product
    {
        /// <summary>
        /// With no Name set, the element name is the field name itself, so renaming a field changes
        /// the stored name and existing data no longer fills it.
        /// </summary>
        [DataMember] private string _productId;
        [DataMember] private Version _version;
        public Product(string productId, Version version) { _productId = productId; _version = version; }
        public string ProductId { get { return _productId; } }
        public Version Version { get { return _version; } }
    }

    [DataContract(Namespace = LFACv1.Namespace)]
    public sealed class License
    {
        /// <summary>
        /// A License nests its whole Product, so each stored license repeats the product ID and
        /// version.
        /// </summary>
        [DataMember] private Product _product;
        [DataMember] private string _licenseId;
        [DataMember] private DateTime _expirationDate;
        [DataMember] private int _useCount;
        public License(Product product, string licenseId, DateTime expirationDate, int useCount) { _product = product; _licenseId = licenseId; _expirationDate = expirationDate; _useCount = useCount; }
        public Product Product { get { return _product; } }
        public string LicenseId { get { return _licenseId; } }
        public DateTime ExpirationDate { get { return _expirationDate; } }
        public int UseCount { get { return _useCount; } }
    }

    [DataContract(Namespace = LFACv1.Namespace)]
    public sealed class LicenseInfo
    {
        /// <summary>
        /// The counts are stored as given; no relation between total, allocated-to-other-servers
        /// and requested counts is checked here.
        /// </summary>
        [DataMember] private License _license;
        [DataMember] private int _totalUseCount;
        [DataMember] private int _allocatedToOtherServersUseCount;
        [DataMember] private int _requestedUseCountAllocation;
        [DataMember] private bool _enabled;
        public LicenseInfo(License license, int totalUseCount, int allocatedToOtherServersUseCount, int requestedUseCountAllocation, bool enabled)
        {
            _license = license; _totalUseCount = totalUseCount; _allocatedToOtherServersUseCount = allocatedToOtherServersUseCount;
            _requestedUseCountAllocation = requestedUseCountAllocation; _enabled = enabled;
        }
        public License License { get { return _license; } }
        public int TotalUseCount { get { return _totalUseCount; } }
        public int AllocatedToOtherServersUseCount { get { return _allocatedToOtherServersUseCount; } }
        public int RequestedUseCountAllocation { get { return _requestedUseCountAllocation; } }
        public bool Enabled { get { return _enabled; } }
    }

    [DataContract(Namespace = LFACv1.Namespace)]
    public sealed class RegistrationInfo
    {
        [DataMember] private string _clientId;
        [DataMember] private string _registrationName;
        public RegistrationInfo(string clientId, string registrationName) { _clientId = clientId; _registrationName = registrationName; }
        public string ClientId { get { return _clientId; } }
        public string RegistrationName { get { return _registrationName; } }
    }

    /// <summary>
    /// The fields have no accessors, so their values are only carried through serialization; a
    /// member missing from stored data is left at its default.
    /// </summary>
    [DataContract(Namespace = LFACv1.Namespace)]
    public sealed class CpuProfileData
    {
        [DataMember] private short _addressWidth;
        [DataMember] private short _architecture;
        [DataMember] private string _caption;
        [DataMember] private int _currentClockSpeed;
        [DataMember] private short _dataWidth;
        [DataMember] private int _extClock;
        [DataMember] private short _family;
        [DataMember] private short _level;
        [DataMember] private short _loadPercentage;
        [DataMember] private string _manufacturer;
        [DataMember] private int _maxClockSpeed;
        [DataMember] private string _name;
        [DataMember] private int _numberOfCores;
        [DataMember] private int _numberOfLogicalProcessors;
    }

    [DataContract(Namespace = LFACv1.Namespace)]
    public sealed class ProfileData
    {
        /// <summary>
        /// Members are written in alphabetical order of their names unless Order is set, so the
        /// order of declarations here does not change the XML.
        /// </summary>
        [DataMember] private DateTime _dateTime;
        [DataMember] private string _machineName;
        [DataMember] private string _osVersion;
        [DataMember] private string _osVersionString;
        [DataMember] private TimeSpan _upTime;
        [DataMember] private bool _terminalServerSession;
        [DataMember] private byte _monitorCount;
        [DataMember] private Size _primaryMonitorSize;
        [DataMember] private Rectangle _virtualScreen;
        [DataMember] private int _memoryLoadInPercent;
        [DataMember] private long _totalPhysMemoryInMB;
        [DataMember] private long _availPhysMemoryInMB;
        [DataMember] private long _totalPageFileMemoryInMB;
        [DataMember] private long _availPageFileMemoryInMB;
        [DataMember] private long _totalVirtualMemoryInMB;
        [DataMember] private long _availVirtualMemoryInMB;
        [DataMember] private long _availExtendedVirtualMemoryInMB;
        /// <summary>
        /// The initializer does not run when reading, so the field is null when the stored data has
        /// no such element.
        /// </summary>
        [DataMember] private List<CpuProfileData> _cpuProfileData = new List<CpuProfileData>();
        public string MachineName { get { return _machineName; } }
        public string OSVersion { get { return _osVersion; } }
        public string OSVersionString { get { return _osVersionString; } }
        /// <summary>
        /// The getter substitutes a new empty list for null, so callers can enumerate without a
        /// null check.
        /// </summary>
        public IEnumerable<CpuProfileData> CpuProfileData { get { return _cpuProfileData ?? new List<CpuProfileData>(); } }
    }

    [DataContract(Namespace = LFACv1.Namespace)]
    public sealed class ClientRequestContext
    {
        [DataMember] private ClientType _clientType;
        [DataMember] private ProfileData _profileData;
        /// <summary>
        /// The constructor stores both arguments as given, including null.
        /// </summary>
        public ClientRequestContext(ClientType clientType, ProfileData profileData) { _clientType = clientType; _profileData = profileData; }
        public ClientType ClientType { get { return _clientType; } }
        public ProfileData ProfileData { get { return _profileData; } }
    }

    [DataContract(Namespace = LFACv1.Namespace)]
    public sealed class UseInfo
    {
        [DataMember] private License _license;
        [DataMember] private ClientRequestContext _clientRequestContext;
        [DataMember] private string _requestId;
        [DataMember] private DateTime _lastRenewal;
        public UseInfo(License license, ClientRequestContext clientRequestContext, string requestId, DateTime lastRenewal)
        {
            _license = license; _clientRequestContext = clientRequestContext; _requestId = requestId; _lastRenewal = lastRenewal;
        }
        public License License { get { return _license; } }
        public ClientRequestContext ClientRequestContext { get { return _clientRequestContext; } }
        public string RequestId { get { return _requestId; } }
        public DateTime LastRenewal { get { return _lastRenewal; } }
    }

    [DataContract(Namespace = LFACv1.Namespace)]
    public sealed class SiteInfo
    {
        [DataMember] private RegistrationInfo _registrationInfo;
        [DataMember] private List<LicenseInfo> _licenseInfo;
        [DataMember] private List<UseInfo> _useInfo;
        public SiteInfo(RegistrationInfo registrationInfo, IEnumerable<LicenseInfo> licenseInfo, IEnumerable<UseInfo> useInfo)
        {
            // The constructor copies the incoming sequences into new lists, so later changes to
            // the caller's collections do not show here; a null sequence makes the List
            // constructor throw ArgumentNullException.
            _registrationInfo = registrationInfo; _licenseInfo = new List<LicenseInfo>(licenseInfo); _useInfo = new List<UseInfo>(useInfo);
        }
        public RegistrationInfo RegistrationInfo { get { return _registrationInfo; } }
        /// <summary>
        /// The getters hand out the stored list itself typed as IEnumerable; after reading it is
        /// null if the stored data lacked the element.
        /// </summary>
        public IEnumerable<LicenseInfo> LicenseInfo { get { return _licenseInfo; } }
        public IEnumerable<UseInfo> UseInfo { get { return _useInfo; } }
    }

    [DataContract(Namespace = LFACv1.Namespace)]
    public sealed class EventLogEntry
    {
        [DataMember] private DateTime _timeStamp;
        [DataMember] private EventLogEntryMessage _message;
        /// <summary>
        /// Elements typed object are written with their runtime type; types other than primitives
        /// must be known to the serializer for the data to read back.
        /// </summary>
        [DataMember] private object[] _data;
        public DateTime TimeStamp { get { return _timeStamp; } }
        public EventLogEntryMessage Message { get { return _message; } }
        public object[] Data { get { return _data; } }
    }

    [DataContract(Namespace = LFACv1.Namespace)]
    public sealed class ServerStatusInfo
    {
        [DataMember] private Product _product;
        [DataMember] private Guid _serverGuid;
        [DataMember] private LicenseAllocationMode _licenseAllocationMode;
        [DataMember] private DateTime _lastUpdate;
        [DataMember] private DateTime _nextScheduledUpdate;
        [DataMember] private DateTime _supportPlanExpiration;
        [DataMember] private List<DateTime> _useCountExceededOccurrences;
        public Product Product { get { return _product; } }
        public Guid ServerGuid { get { return _serverGuid; } }
        public LicenseAllocationMode LicenseAllocationMode { get { return _licenseAllocationMode; } }
        public DateTime LastUpdate { get { return _lastUpdate; } }
        public DateTime NextScheduledUpdate { get { return _nextScheduledUpdate; } }
        public DateTime SupportPlanExpiration { get { return _supportPlanExpiration; } }
        /// <summary>
        /// As in ProfileData, null becomes a new empty list, since the field is not initialized
        /// when read.
        /// </summary>
        public IEnumerable<DateTime> UseCountExceededOccurrences { get { return _useCountExceededOccurrences ?? new List<DateTime>(); } }
    }
}

namespace Sage.LS2.LFAC.ServiceLibrary.Internal
{
    using Sage.LS2.LFAC.Interfaces;

    /// <summary>
    /// The CLR namespace differs from the contracts above, but the data contract namespace is the
    /// same constant, so these types share one XML namespace with them.
    /// </summary>
    [DataContract(Namespace = LFACv1.Namespace)]
    public sealed class ServerProfileData
    {
        [DataMember] private Product _product;
        [DataMember] private List<ProfileData> _profileData;
        public Product Product { get { return _product; } }
        public IEnumerable<ProfileData> ProfileData { get { return _profileData; } }
    }

    [DataContract(Namespace = LFACv1.Namespace)]
    public sealed class LicenseDescriptor
    {
        /// <summary>
        /// Identities are kept as plain strings; nothing here checks that dependency identities
        /// refer to stored licenses.
        /// </summary>
        [DataMember] private string _licenseDomainIdentity;
        [DataMember] private List<string> _dependencyDomainIdentities;
        public string LicenseDomainIdentity { get { return _licenseDomainIdentity; } }
        public IEnumerable<string> DependencyDomainIdentities { get { return _dependencyDomainIdentities; } }
    }

    [DataContract(Namespace = LFACv1.Namespace)]
    public sealed class FeatureWithLicenses
    {
        /// <summary>
        /// FeatureWithLicenses and LicenseWithFeatures store the same link between features and
        /// licenses from opposite sides; nothing here keeps the two consistent.
        /// </summary>
        [DataMember] private string _featureId;
        [DataMember] private List<License> _licenses;
        public string FeatureId { get { return _featureId; } }
        public IEnumerable<License> Licenses { get { return _licenses; } }
    }

    [DataContract(Namespace = LFACv1.Namespace)]
    public sealed class LicenseWithFeatures
    {
        /// <summary>
        /// The feature side is held only as ID strings, while the license side nests the full
        /// License with its Product.
        /// </summary>
        [DataMember] private License _license;
        [DataMember] private List<string> _featureIds;
        public License License { get { return _license; } }
        public IEnumerable<string> FeatureIds { get { return _featureIds; } }
    }
}
