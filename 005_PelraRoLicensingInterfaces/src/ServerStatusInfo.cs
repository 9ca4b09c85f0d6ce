using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Runtime.Serialization;

using Sage.Diagnostics;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// An instance of the <see cref="ServerStatusInfo"/> class provides
    /// the status of the license server.
    /// </summary>
    [DataContract(
        Namespace = Constants.SERVICE_NAMESPACE)]
    public sealed class ServerStatusInfo
    {
        /// <summary>
        /// These fields are not readonly because deserialization and the internal setters below
        /// assign them after construction.
        /// </summary>
        [DataMember]
        private Product _product;
        [DataMember]
        private Guid _serverGuid;
        [DataMember]
        private LicenseAllocationMode _licenseAllocationMode;
        /// <summary>
        /// Only set by SetServerTimeInternal; until then it is DateTime.MinValue, which makes the
        /// 90-day window in RecentUseCountExceededCount start at MinValue and so counts nearly
        /// every occurrence.
        /// </summary>
        [DataMember]
        private DateTime _serverTime;
        [DataMember]
        private readonly DateTime _lastUpdate;
        [DataMember]
        private readonly DateTime _nextScheduledUpdate;
        [DataMember]
        private readonly DateTime _supportPlanExpiration;
        [DataMember] 
        private List<DateTime> _useCountExceededOccurrences;
        [DataMember]
        private Int32 _recentUseCountExceededCount;
        private String _stringRepresentation;
        
        /// <summary>
        /// Constructs a new instance of the <see cref="ServerStatusInfo"/> class using an
        /// associated <see cref="XElement"/>.
        /// </summary>
        /// <param name="xElement"></param>
        public ServerStatusInfo(
            XElement xElement)
        {
            // Every attribute must be present and parseable; Version, Guid, Enum.Parse and
            // DateTime.Parse each throw on bad input.
            _product = new Product(
                xElement.Attribute("ProductId").Value,
                new Version(xElement.Attribute("Version").Value));
            _serverGuid = new Guid(xElement.Attribute("ServerGuid").Value);
            _licenseAllocationMode = (LicenseAllocationMode)Enum.Parse(
                typeof(LicenseAllocationMode),
                xElement.Attribute("LicenseAllocationMode").Value);
            // SpecifyKind only relabels the parsed value as UTC without converting it, so the XML
            // times are taken to be written in UTC.
            _lastUpdate = DateTime.SpecifyKind(
                DateTime.Parse(
                    xElement.Attribute("LastUpdate").Value),
                DateTimeKind.Utc);
            _nextScheduledUpdate = DateTime.SpecifyKind(
                DateTime.Parse(
                    xElement.Attribute("NextScheduledUpdate").Value),
                DateTimeKind.Utc);
            _supportPlanExpiration = DateTime.SpecifyKind(
                DateTime.Parse(
                    xElement.Attribute("SupportPlanExpiration").Value),
                DateTimeKind.Utc);
            // The XML form carries no occurrence list, so it starts empty.
            _useCountExceededOccurrences = new List<DateTime>();
            // -1 means not yet computed; RecentUseCountExceededCount fills it lazily.
            _recentUseCountExceededCount = -1;
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="ServerStatusInfo"/> class.
        /// </summary>
        /// <param name="product"></param>
        /// <param name="serverGuid"></param>
        /// <param name="licenseAllocationMode"></param>
        /// <param name="lastUpdate"></param>
        /// <param name="nextScheduledUpdate"></param>
        /// <param name="supportPlanExpiration"></param>
        /// <param name="useCountExceededOccurrences"></param>
        public ServerStatusInfo(
            Product product,
            Guid serverGuid,
            LicenseAllocationMode licenseAllocationMode,
            DateTime lastUpdate,
            DateTime nextScheduledUpdate,
            DateTime supportPlanExpiration,
            IEnumerable<DateTime> useCountExceededOccurrences)
        {
            ArgumentValidator.ValidateNonNullReference(product, "product", typeof(ServerStatusInfo).Name + ".ctor()");
            _product = product;
            _serverGuid = serverGuid;
            _licenseAllocationMode = licenseAllocationMode;
            _lastUpdate = lastUpdate;
            _nextScheduledUpdate = nextScheduledUpdate;
            _supportPlanExpiration = supportPlanExpiration;
            // A null sequence makes ToList throw here; the list is copied so later changes to the
            // caller's sequence do not show through.
            _useCountExceededOccurrences = useCountExceededOccurrences.ToList();
            _recentUseCountExceededCount = -1;
        }

        /// <summary>
        /// Returns the licensed product.
        /// </summary>
        public Product Product
        {
            get { return _product; }
        }

        /// <summary>
        /// Returns the server guid.
        /// </summary>
        public Guid ServerGuid
        {
            get { return _serverGuid; }
        }

        /// <summary>
        /// Returns the license allocation mode.
        /// </summary>
        public LicenseAllocationMode LicenseAllocationMode
        {
            get { return _licenseAllocationMode; }
        }
        
        /// <summary>
        /// Returns the server time.
        /// </summary>
        public DateTime ServerTime
        {
            get { return _serverTime; }
        }

        /// <summary>
        /// Returns the last update time.
        /// </summary>
        public DateTime LastUpdate
        {
            get { return _lastUpdate; }
        }

        /// <summary>
        /// Returns the next scheduled update time.
        /// </summary>
        public DateTime NextScheduledUpdate
        {
            get { return _nextScheduledUpdate; }
        }

        /// <summary>
        /// Returns the support plan expiration time.
        /// </summary>
        public DateTime SupportPlanExpiration
        {
            get { return _supportPlanExpiration; }
        }

        /// <summary>
        /// Returns the times when license use count was exceeded.
        /// </summary>
        public IEnumerable<DateTime> UseCountExceededOccurrences
        {
            // Exposes the internal list itself, so a caller casting back to List can modify it.
            get { return _useCountExceededOccurrences; }
        }
        
        /// <summary>
        /// Returns the number of recent use count exceeded occurrences.
        /// </summary>
        public Int32 RecentUseCountExceededCount
        {
            get
            {
                // Computed once and then cached, so setting ServerTime afterwards does not change
                // the count unless the internal setter resets it.
                if (_recentUseCountExceededCount == -1)
                {
                    // Counts occurrences strictly after ServerTime minus 90 days; e.g. with
                    // ServerTime 2020-04-30 the threshold is 2020-01-31 and an occurrence exactly
                    // on it is excluded.
                    DateTime thresholdDateTime = this.ServerTime.Subtract(new TimeSpan(90, 0, 0, 0));
                    IEnumerable<DateTime> recentUseCountExceededOccurrences = this.UseCountExceededOccurrences.Where(x => x > thresholdDateTime);
                    _recentUseCountExceededCount = recentUseCountExceededOccurrences.Count();
                }
                return _recentUseCountExceededCount;
            }
        }

        /// <summary>
        /// Returns the string representation of the server status info.
        /// </summary>
        /// <returns>The string representation.</returns>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(_stringRepresentation))
            {
                // Uses the raw field, so the string shows -1 if the count has not been computed
                // yet, and it stays cached even after the count is later set.
                _stringRepresentation = String.Format("[{0}:{1}:{2}:{3}]",
                    _lastUpdate.ToString(), _nextScheduledUpdate.ToString(), _supportPlanExpiration.ToString(), _recentUseCountExceededCount);
            }
            return _stringRepresentation;
        }

        internal void SetServerTimeInternal()
        {
            _serverTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Lets the server override the computed count, bypassing the 90-day calculation.
        /// </summary>
        internal void SetRecentUseCountExceededCountInternal(
            Int32 count)
        {
            _recentUseCountExceededCount = count;
        }
    }
}
