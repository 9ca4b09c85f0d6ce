/*
 * Captures a fixed snapshot of one processor's properties for transfer. The constructor takes
 * every value at once and the properties only read them back, so an instance cannot change after
 * creation. Both binary serialization and the data contract serializer carry the private fields;
 * the latter fills them directly without running the constructor.
 */
using System;
using System.Runtime.Serialization;

namespace PelraRo.Entitlement.Interfaces
{
    [Serializable]
    [DataContract(Namespace = @"http://PelraRo.Entitlement.com")]
    public sealed class CpuProfileData
    {
        #region Member Variables

        /// <summary>
        /// Every field is readonly and marked DataMember, so the constructor and the data contract
        /// serializer are the only writers; widths, architecture, family and level are 16-bit,
        /// while clocks and counts are 32-bit.
        /// </summary>
        [DataMember]
        private readonly Int16 _addressWidth;
        [DataMember]
        private readonly Int16 _architecture;
        [DataMember]
        private readonly String _caption;
        [DataMember]
        private readonly Int16 _dataWidth;
        [DataMember]
        private readonly Int32 _extClock;
        [DataMember]
        private readonly Int16 _family;
        [DataMember]
        private readonly Int16 _level;
        [DataMember]
        private readonly String _manufacturer;
        [DataMember]
        private readonly Int32 _maxClockSpeed;
        [DataMember]
        private readonly String _name;
        [DataMember]
        private readonly Int32 _numberOfCores;
        [DataMember]
        private readonly Int32 _numberOfLogicalProcessors;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Stores each argument unchanged with no range or null checks, so null strings and zero or
        /// negative counts pass through as given.
        /// </summary>
        public CpuProfileData(Int16 addressWidth, Int16 architecture, String caption, Int16 dataWidth, Int32 extClock,
            Int16 family, Int16 level, String manufacturer, Int32 maxClockSpeed, String name, Int32 numberOfCores,
            Int32 numberOfLogicalProcessors)
        {
            _addressWidth = addressWidth;
            _architecture = architecture;
            _caption = caption;
            _dataWidth = dataWidth;
            _extClock = extClock;
            _family = family;
            _level = level;
            _manufacturer = manufacturer;
            _maxClockSpeed = maxClockSpeed;
            _name = name;
            _numberOfCores = numberOfCores;
            _numberOfLogicalProcessors = numberOfLogicalProcessors;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Read-only accessors with no setters, so a changed snapshot needs a new call to the
        /// constructor.
        /// </summary>
        public Int16 AddressWidth { get { return _addressWidth; } }

        public Int16 Architecture { get { return _architecture; } }

        public String Caption { get { return _caption; } }

        public Int16 DataWidth { get { return _dataWidth; } }

        public Int32 ExtClock { get { return _extClock; } }

        public Int16 Family { get { return _family; } }

        public Int16 Level { get { return _level; } }

        public String Manufacturer { get { return _manufacturer; } }

        public Int32 MaxClockSpeed { get { return _maxClockSpeed; } }
        
        public String Name { get { return _name; } }

        public Int32 NumberOfCores { get { return _numberOfCores; } }

        public Int32 NumberOfLogicalProcessors { get { return _numberOfLogicalProcessors; } }

        #endregion Public Properties
    }
}
