using System;
using System.Xml.Serialization;

namespace ZalriRix.MasterBuilder
{
/// <summary>
/// Explicit values are kept so callers passing these as integers still match; StartBuffer and
/// EndBuffer bracket a buffered run.
/// </summary>
public enum SetBuffer
{
	NoChange = 0,
	StartBuffer = 1,
	EndBuffer = 2
}//SetBuffer
/// <summary>
/// NoBuffering is zero, so a default-initialised flag means no buffering.
/// </summary>
public enum ReadBufferFlags
{
	NoBuffering = 0,
	Recordsonly = 1,
	RecordsMemos = 2

}//ReadBufferFlags

/// <summary>
/// Members take implicit values from zero, so reordering changes the stored number of every later
/// icon type.
/// </summary>
public enum IconTypes
{
	itForm,
	itReport,
	itQuery,
	itCalculator,
	itCalendar,
	itHelp,
	itMaintainSchedule,
	itJobDesktop
}

/// <summary>
/// Enum to describe valid system icons.
/// </summary>
public enum SysIconKeys
{
	/// <summary>
	/// The values are explicit and not in declaration order, so lookups must go by value, not by
	/// position.
	/// </summary>
	sikCalculator = 2,
	sikCalendar = 1,
	sikHelp = 3,
	sikMaintainSchedule = 4,
	sikJobDesktop = 5
}//SysIconKeys

}//MasterBuilder
