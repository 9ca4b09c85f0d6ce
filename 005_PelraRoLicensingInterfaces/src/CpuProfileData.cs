/*
 * Captures processor properties from a WMI ManagementObject into a serializable data contract. The
 * constructor reads each property in its own try block, so one missing or unconvertible value
 * leaves only that field at its default (0 or null) while the rest are still read. Properties
 * expose the stored values, and ToString builds and caches a caption-and-name label.
 */
using System;
using System.Management;
using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
	[DataContract(Namespace = "http://PelraRo.Licensing.com")]
	public sealed class CpuProfileData
	{
		[DataMember]
		private readonly Int16 _addressWidth;

		[DataMember]
		private readonly Int16 _architecture;

		[DataMember]
		private readonly String _caption;

		[DataMember]
		private readonly Int32 _currentClockSpeed;

		[DataMember]
		private readonly Int16 _dataWidth;

		[DataMember]
		private readonly Int32 _extClock;

		[DataMember]
		private readonly Int16 _family;

		[DataMember]
		private readonly Int16 _level;

		[DataMember]
		private readonly Int16  _loadPercentage;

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

		/// <summary>
		/// ToString cache; not a data member, so a deserialized instance rebuilds it on first call.
		/// </summary>
		private String _stringRepresentation;

		/// <summary>
		/// Leaves every field at its default: zero for numbers, null for strings.
		/// </summary>
		public CpuProfileData()
		{
		}
		/// <summary>
		/// A null managementObject does not throw; every read fails inside its own try block and
		/// the instance ends up with all defaults.
		/// </summary>
		public CpuProfileData(ManagementObject managementObject)
		{
			try
			{
				// Convert.ToInt16 returns 0 for a null property value and throws for values
				// outside the Int16 range; the empty catch turns a value such as 40000 into 0.
				_addressWidth = Convert.ToInt16(managementObject["AddressWidth"]);
			}
			catch (Exception)
			{ }

			try
			{
				_architecture = Convert.ToInt16(managementObject["Architecture"]);
			}
			catch (Exception)
			{ }

			try
			{
				// ToString on a null property value throws, so an absent caption leaves _caption
				// null rather than empty.
				_caption = managementObject["Caption"].ToString();
			}
			catch (Exception)
			{ }

			try
			{
				_currentClockSpeed = Convert.ToInt32(managementObject["CurrentClockSpeed"]);
			}
			catch (Exception)
			{ }

			try
			{
				_dataWidth = Convert.ToInt16(managementObject["DataWidth"]);
			}
			catch (Exception)
			{ }

			try
			{
				_extClock = Convert.ToInt32(managementObject["ExtClock"]);
			}
			catch (Exception)
			{ }

			try
			{
				_family = Convert.ToInt16(managementObject["Family"]);
			}
			catch (Exception)
			{ }

			try
			{
				_level = Convert.ToInt16(managementObject["Level"]);
			}
			catch (Exception)
			{ }

			try
			{
				_loadPercentage = Convert.ToInt16(managementObject["LoadPercentage"]);
			}
			catch (Exception)
			{ }

			try
			{
				_manufacturer = managementObject["Manufacturer"].ToString();
			}
			catch (Exception)
			{ }

			try
			{
				_maxClockSpeed = Convert.ToInt32(managementObject["MaxClockSpeed"]);
			}
			catch (Exception)
			{ }

			try
			{
				_name = managementObject["Name"].ToString();
			}
			catch (Exception)
			{ }

			try
			{
				_numberOfCores = Convert.ToInt32(managementObject["NumberOfCores"]);
			}
			catch (Exception)
			{ }

			try
			{
				_numberOfLogicalProcessors = Convert.ToInt32(managementObject["NumberOfLogicalProcessors"]);
			}
			catch (Exception)
			{ }
		}

		public Int16 AddressWidth
		{
			get { return this._addressWidth; }
		}
		public Int16 Architecture
		{
			get { return this._architecture; }
		}
		public String Caption
		{
			get { return this._caption; }
		}
		public Int16 DataWidth
		{
			get { return this._dataWidth; }
		}
		public Int32 ExtClock
		{
			get { return this._extClock; }
		}
		public Int16 Family
		{
			get { return this._family; }
		}
		public Int16 Level
		{
			get { return this._level; }
		}
		public String Manufacturer
		{
			get { return this._manufacturer; }
		}
		public Int32 MaxClockSpeed
		{
			get { return this._maxClockSpeed; }
		}
		public String Name
		{
			get { return this._name; }
		}
		public Int32 NumberOfCores
		{
			get { return this._numberOfCores; }
		}
		public Int32 NumberOfLogicalProcessors
		{
			get { return this._numberOfLogicalProcessors; }
		}

		public override String ToString()
		{
			// The brackets and colon make the result non-empty, so it is cached on the first call
			// even when caption and name are null, giving "[:]".
			if (String.IsNullOrEmpty(this._stringRepresentation))
			{
				this._stringRepresentation = String.Format("[{0}:{1}]", this._caption, this._name);
			}

			return this._stringRepresentation;
		}
	}
}
