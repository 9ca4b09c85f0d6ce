using System;
using System.Runtime.InteropServices;

namespace ZalriRix.TaskWriter
{
	/// <summary>
	/// Holds the hand-written interop declarations for the classic task scheduler. Every layout,
	/// enum value, GUID and method order here must match the native definitions exactly, because
	/// nothing checks them at compile time.
	/// </summary>
	internal class MSTask
	{
		#region Structures from original MSTASK.h ported to C#

		/// <summary>
		/// The values are fixed by the native header and are stored in TASK_TRIGGER.TriggerType, so
		/// they must not be renumbered.
		/// </summary>
		public enum _TASK_TRIGGER_TYPE
		{
			TASK_TIME_TRIGGER_ONCE                 = 0,
			TASK_TIME_TRIGGER_DAILY                = 1,
			TASK_TIME_TRIGGER_WEEKLY               = 2,
			TASK_TIME_TRIGGER_MONTHLYDATE            = 3,
			TASK_TIME_TRIGGER_MONTHLYDOW           = 4,
			TASK_EVENT_TRIGGER_ON_IDLE             = 5,
			TASK_EVENT_TRIGGER_AT_SYSTEMSTART      = 6,
			TASK_EVENT_TRIGGER_AT_LOGON            = 7

		} ;

		#endregion

		#region Structures from original MSSTK.h ported to C#

		public struct DAILY
		{
			public UInt16 DaysInterval;
		};

		public struct WEEKLY
		{
			public UInt16 WeeksInterval;
			/// <summary>
			/// This is a bit mask with one bit per weekday, so several days can be set at once.
			/// </summary>
			public UInt16 rgfDaysOfTheWeek;
		};


		public struct MONTHLY
		{
			/// <summary>
			/// This is a bit mask with one bit per day of the month, beside a separate 16-bit month
			/// mask.
			/// </summary>
			public UInt32 rgfDays;
			public UInt16 rgfMonths;
		};

		public struct MONTHLYDOW
		{
			/// <summary>
			/// This selects which week of the month the day-of-week mask applies to.
			/// </summary>
			public UInt16 wWhichWeek;
			public UInt16 rgfDaysOfTheWeek;
			public UInt16 rgfMonths;
		};

		/// <summary>
		/// All four schedule shapes share offset 0, as in the native union, so the struct's size is
		/// that of the largest member. Only the member that matches TriggerType is meaningful;
		/// writing one overwrites the others.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public struct TRIGGER_TYPE_UNION
		{
			[ FieldOffset(0) ]        public DAILY        Daily;
			[ FieldOffset(0) ]        public WEEKLY       Weekly;
			[ FieldOffset(0) ]        public MONTHLY      MonthlyDate;
			[ FieldOffset(0) ]        public MONTHLYDOW   MonthlyDOW;
		};

		/// <summary>
		/// Field order and widths must mirror the native trigger struct, since it is marshalled by
		/// value through ITaskTrigger.
		/// </summary>
		public struct TASK_TRIGGER
		{
			/// <summary>
			/// This is expected to hold the struct's marshalled size, so it should be computed
			/// rather than hard-coded if any field changes.
			/// </summary>
			public UInt16 cbTriggerSize;        // Structure size.
			public UInt16 Reserved1;            // Reserved. Must be zero.
			public UInt16 wBeginYear;           // Trigger beginning date year.
			public UInt16 wBeginMonth;          // Trigger beginning date month.
			public UInt16 wBeginDay;            // Trigger beginning date day.
			public UInt16 wEndYear;             // Optional trigger ending date year.
			public UInt16 wEndMonth;            // Optional trigger ending date month.
			public UInt16 wEndDay;              // Optional trigger ending date day.
			public UInt16 wStartHour;           // Run bracket start time hour.
			public UInt16 wStartMinute;         // Run bracket start time minute.
			public UInt32 MinutesDuration;      // Duration of run bracket.
			public UInt32 MinutesInterval;      // Run bracket repetition interval.
			public UInt32 rgFlags;              // Trigger flags                      
			/// <summary>
			/// This decides which member of Type is read. The event triggers (idle, start-up,
			/// logon) use none of them.
			/// </summary>
			public _TASK_TRIGGER_TYPE TriggerType;        // Trigger type.
			public TRIGGER_TYPE_UNION Type;				// Trigger Schedule Union.
			public UInt16 Reserved2;            // Reserved. Must be zero.
			public UInt16 wRandomMinutesInterval; // Maximum number of random minutes after trigger start time. 
		};

		/// <summary>
		/// The fields follow the native SYSTEMTIME order: year, month, day of week, day, then time
		/// parts. Each is a 16-bit value.
		/// </summary>
		public struct SYSTEMTIME 
		{
			public Int16 Year; 
			public Int16 Month; 
			public Int16 DayOfWeek; 
			public Int16 Day; 
			public Int16 Hour; 
			public Int16 Minute; 
			public Int16 Second; 
			public Int16 Milliseconds; 
		} ;
		#endregion

		#region Interface definitions from original MSTASK.h ported to C#
		/// <summary>
		/// This interface is derived from IScheduledWorkItem, and provides additional methods for manipulating accounting information, and setting additional command-line information. 
		///
		/// </summary>
		[ComImport,
		Guid("148BD524-A2AB-11CE-B11F-00AA00530503"),
		InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface ITask : IScheduledWorkItem
		{
			/// <summary>
			/// COM interop does not carry a base interface's vtable slots into a derived interface.
			/// Every IScheduledWorkItem method is therefore declared again here, with new, in the
			/// same order, ahead of ITask's own methods. Dropping or reordering any of them would
			/// shift every later slot, so SetApplicationName would call the wrong native method.
			/// </summary>
			[PreserveSig] 
			new int CreateTrigger ( out UInt16 iTrigger, 
				[MarshalAs(UnmanagedType.IUnknown)] out object trigger ) ;
			[PreserveSig]  
			new int DeleteTrigger ( UInt16 iTrigger) ;
			[PreserveSig]  
			new int GetTriggerCount ( out UInt16 iTriggerCount );
			[PreserveSig]  
			new int GetTrigger ( UInt16 iTrigger, 
				[MarshalAs(UnmanagedType.IUnknown)] out object trigger );
			[PreserveSig]  
			new int GetTriggerString ( UInt16 iTrigger, 
				[MarshalAs(UnmanagedType.LPWStr)] out string trigger );
			[PreserveSig]  
			new int GetRunTimes ( ref SYSTEMTIME pstBegin, ref SYSTEMTIME pstEnd, 
				out UInt16 count,
				out IntPtr rgstTaskTimes );	// Native array of count SYSTEMTIMEs, to be read and then freed with Marshal.FreeCoTaskMem
			[PreserveSig]  
			new int GetNextRunTime ( ref SYSTEMTIME pstNextRun ) ;
			[PreserveSig]  
			new int SetIdleWait ( UInt16 wIdleMinutes, UInt16 wDeadlineMinutes ) ;
			[PreserveSig]  
			new int GetIdleWait ( out UInt16 wIdleMinutes, out UInt16 wDeadlineMinutes ) ;
			[PreserveSig]  
			new int Run () ;
			[PreserveSig]  
			new int Terminate () ;
			[PreserveSig]  
			new int EditWorkItem ( IntPtr hParent, uint dwReserved ) ;
			[PreserveSig]  
			new int GetMostRecentRunTime ( out SYSTEMTIME pstLastRun ) ;
			[PreserveSig]  
			new int GetStatus ( out uint hrStatus ) ;
			[PreserveSig]  
			new int GetExitCode ( out uint dwExitCode ) ;
			[PreserveSig]  
			new int SetComment ( [MarshalAs(UnmanagedType.LPWStr)] string Comment );
			[PreserveSig]  
			new int GetComment ( [MarshalAs(UnmanagedType.LPWStr)] out string Comment );
			[PreserveSig]  
			new int SetCreator ( [MarshalAs(UnmanagedType.LPWStr)] string Creator );
			[PreserveSig]  
			new int GetCreator ( [MarshalAs(UnmanagedType.LPWStr)] out string Creator );
			[PreserveSig]  
			new int SetWorkItemData ( UInt16 cbData, byte [] rgbData );
			[PreserveSig]  
			new int GetWorkItemData ( out UInt16 cbData, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out byte [] rgbData );
			[PreserveSig]  
			new int SetErrorRetryCount ( UInt16 wRetryCount );
			[PreserveSig]  
			new int GetErrorRetryCount ( out UInt16 wRetryCount );
			[PreserveSig]  
			new int SetErrorRetryInterval ( UInt16 wRetryInterval );
			[PreserveSig]  
			new int GetErrorRetryInterval ( out UInt16 wRetryInterval );
			[PreserveSig]  
			new int SetFlags ( uint dwFlags );
			[PreserveSig]  
			new int GetFlags ( out uint dwFlags );
			[PreserveSig]  
			new int SetAccountInformation ( [MarshalAs(UnmanagedType.LPWStr)] string AccountName, 
				[MarshalAs(UnmanagedType.LPWStr)] string PassUInt16 );
			[PreserveSig]  
			new int GetAccountInformation ( [MarshalAs(UnmanagedType.LPWStr)] out string AccountName );
			/// <summary>
			/// ITask's own methods start here, right after the inherited slots, and must keep this
			/// order.
			/// </summary>
			[PreserveSig]  
			int SetApplicationName (
				[MarshalAs(UnmanagedType.LPWStr)] string ApplicationName );
			[PreserveSig]  
			int GetApplicationName ( 
				[MarshalAs(UnmanagedType.LPWStr)] out string ApplicationName ) ;
			[PreserveSig]  
			int SetParameters ( 
				[MarshalAs(UnmanagedType.LPWStr)] string Parameters);
			[PreserveSig]  
			int GetParameters ( 
				[MarshalAs(UnmanagedType.LPWStr)] out string Parameters) ;
			[PreserveSig]  
			int SetWorkingDirectory ( 
				[MarshalAs(UnmanagedType.LPWStr)] string WorkingDirectory ) ;
			[PreserveSig]  
			int GetWorkingDirectory (
				[MarshalAs(UnmanagedType.LPWStr)] out string WorkingDirectory ) ;
			[PreserveSig]  
			int SetPriority ( UInt32 Priority );
			[PreserveSig]  
			int GetPriority ( out UInt32 Priority );
			[PreserveSig]  
			int SetTaskFlags ( UInt32 Flags );            
			[PreserveSig]  
			int GetTaskFlags ( out UInt32 Flags );
			[PreserveSig]  
			int SetMaxRunTime ( Int32 MaxRunTimeMS );
			[PreserveSig]  
			int GetMaxRunTime ( out Int32 MaxRunTimeMS );
		} ;

		/// <summary>
		/// This interface provides methods that manage schedule tasks.
		///
		///</summary>
		[ComImport,
		Guid("148BD527-A2AB-11CE-B11F-00AA00530503"),
		InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface ITaskScheduler
		{
			/// <summary>
			/// The slot order mirrors the native ITaskScheduler vtable, and reordering breaks every
			/// call after the change.
			/// </summary>
			[PreserveSig] 
			int SetTargetComputer (
				[MarshalAs(UnmanagedType.LPWStr)] string computer );
			[PreserveSig]
			int GetTargetComputer (
				[MarshalAs(UnmanagedType.LPWStr)] out string computer );
			[PreserveSig]
			int Enum (
				[MarshalAs(UnmanagedType.IUnknown)] out object enumworkitems  );
			/// <summary>
			/// riid picks the interface returned for an existing work item, normally IID_ITask.
			/// </summary>
			[PreserveSig]
			int Activate (
				[MarshalAs(UnmanagedType.LPWStr)] string name,
				ref System.Guid riid,
				[MarshalAs(UnmanagedType.IUnknown)] out object obj);
			[PreserveSig]
			int Delete (
				[MarshalAs(UnmanagedType.LPWStr)] string name   );
			/// <summary>
			/// rclsid is the class to create and riid the interface to return, normally CLSID_ITask
			/// and IID_ITask below.
			/// </summary>
			[PreserveSig]
			int NewWorkItem (
				[MarshalAs(UnmanagedType.LPWStr)] string name,
				ref System.Guid rclsid,
				ref System.Guid riid,
				[MarshalAs(UnmanagedType.IUnknown)] out object obj );
			[PreserveSig]
			int AddWorkItem (
				[MarshalAs(UnmanagedType.LPWStr)] string name,
				[MarshalAs(UnmanagedType.IUnknown)] object obj );
			[PreserveSig]
			int IsOfType (
				[MarshalAs(UnmanagedType.LPWStr)] string name,
				ref System.Guid riid );
		} ;


		[ComImport,
		Guid("148BD528-A2AB-11CE-B11F-00AA00530503"),
		InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IEnumWorkItems
		{
			/// <summary>
			/// Native enumeration order. names receives a native pointer to an array of string
			/// pointers rather than marshalled strings. The caller must read namecount entries from
			/// it and release the memory through COM task allocation.
			/// </summary>
			[PreserveSig] 
			int Next (
				uint celt,				// The number of work items for which to retrieve names
				out IntPtr names,				// Pointer to an array of work item names
				out uint namecount );	// Number of names in the names array
			/// <summary>
			/// The remaining enumerator slots follow Next in native order and must stay in this
			/// sequence.
			/// </summary>
			[PreserveSig] 
			int Skip (
				uint celt );			// The number of work items to skip

			[PreserveSig] 
			int Reset ();

			[PreserveSig] 
			int Clone (
				[MarshalAs(UnmanagedType.IUnknown)] out object EnumWorkItems );

		} ;


		/// <summary>
		/// Provides methods for manipulating task scheduler work items.
		///
		/// </summary>
		/// <remarks>
		/// This interface can be used directly or as the parent interface for transient and directly-created persistent tasks.
		///
		/// </remarks>
		[ComImport,
		Guid("A6B952F0-A4B1-11D0-997D-00AA006887EC"),
		InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IScheduledWorkItem
		{
			/// <summary>
			/// Slot order mirrors the native IScheduledWorkItem vtable, and ITask repeats it
			/// exactly.
			/// </summary>
			[PreserveSig] 
			int CreateTrigger ( out UInt16 iTrigger, 
				[MarshalAs(UnmanagedType.IUnknown)] out object trigger ) ;
			[PreserveSig]  
			int DeleteTrigger ( UInt16 iTrigger) ;
			[PreserveSig]  
			int GetTriggerCount ( out UInt16 iTriggerCount );
			[PreserveSig]  
			int GetTrigger ( UInt16 iTrigger, 
				[MarshalAs(UnmanagedType.IUnknown)] out object trigger );
			[PreserveSig]  
			int GetTriggerString ( UInt16 iTrigger, 
				[MarshalAs(UnmanagedType.LPWStr)] out string trigger );
			[PreserveSig]  
			int GetRunTimes ( ref SYSTEMTIME  pstBegin, ref SYSTEMTIME  pstEnd, 
				out UInt16 count,
				out IntPtr rgstTaskTimes );	// Native array of count SYSTEMTIMEs, to be read and then freed with Marshal.FreeCoTaskMem
			[PreserveSig]  
			int GetNextRunTime ( ref SYSTEMTIME pstNextRun ) ;
			[PreserveSig]  
			int SetIdleWait ( UInt16 wIdleMinutes, UInt16 wDeadlineMinutes ) ;
			[PreserveSig]  
			int GetIdleWait ( out UInt16 wIdleMinutes, out UInt16 wDeadlineMinutes ) ;
			[PreserveSig]  
			int Run () ;
			[PreserveSig]  
			int Terminate () ;
			[PreserveSig]  
			int EditWorkItem ( IntPtr hParent, uint dwReserved ) ;
			[PreserveSig]  
			int GetMostRecentRunTime ( out SYSTEMTIME pstLastRun ) ;
			[PreserveSig]  
			int GetStatus ( out uint hrStatus ) ;
			[PreserveSig]  
			int GetExitCode ( out uint dwExitCode ) ;
			[PreserveSig]  
			int SetComment ( [MarshalAs(UnmanagedType.LPWStr)] string Comment );
			[PreserveSig]  
			int GetComment ( [MarshalAs(UnmanagedType.LPWStr)] out string Comment );
			[PreserveSig]  
			int SetCreator ( [MarshalAs(UnmanagedType.LPWStr)] string Creator );
			[PreserveSig]  
			int GetCreator ( [MarshalAs(UnmanagedType.LPWStr)] out string Creator );
			[PreserveSig]  
			int SetWorkItemData ( UInt16 cbData, byte [] rgbData );
			[PreserveSig]  
			int GetWorkItemData ( out UInt16 cbData, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out byte [] rgbData );
			[PreserveSig]  
			int SetErrorRetryCount ( UInt16 wRetryCount );
			[PreserveSig]  
			int GetErrorRetryCount ( out UInt16 wRetryCount );
			[PreserveSig]  
			int SetErrorRetryInterval ( UInt16 wRetryInterval );
			[PreserveSig]  
			int GetErrorRetryInterval ( out UInt16 wRetryInterval );
			[PreserveSig]  
			int SetFlags ( uint dwFlags );
			[PreserveSig]  
			int GetFlags ( out uint dwFlags );
			[PreserveSig]  
			int SetAccountInformation ( [MarshalAs(UnmanagedType.LPWStr)] string AccountName, 
				[MarshalAs(UnmanagedType.LPWStr)] string PassUInt16 );
			[PreserveSig]  
			int GetAccountInformation ( [MarshalAs(UnmanagedType.LPWStr)] out string AccountName );

		} ;


		/// <summary>
		/// Provides methods to set and retrieve task trigger scheduling information.
		///
		///</summary>
		[ComImport,
		Guid("148BD52B-A2AB-11CE-B11F-00AA00530503"),
		InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface ITaskTrigger
		{
			/// <summary>
			/// The trigger is passed by ref so the native side reads the caller's filled-in struct.
			/// TriggerType and the matching union member need to be set together.
			/// </summary>
			[PreserveSig] 
			int SetTrigger ( ref TASK_TRIGGER pTrigger );
			[PreserveSig]
			int GetTrigger ( out TASK_TRIGGER pTrigger );
			[PreserveSig]
			int GetTriggerString ( [MarshalAs(UnmanagedType.LPWStr)] out string wszTrigger );
		};
		#endregion

		#region Various GUID's that are needed for some operations


		/// <summary>
		/// These are declared as fields rather than readonly values because the scheduler methods
		/// take them by ref. Their values must stay identical to the native identifiers.
		/// </summary>
		public static System.Guid CLSID_ITask 
			= new System.Guid("148BD520-A2AB-11CE-B11F-00AA00530503");
		/// <summary>
		/// This must equal the Guid attribute on ITask, or an Activate or NewWorkItem call that
		/// passes it would ask for a different interface.
		/// </summary>
		public static System.Guid IID_ITask
			= new System.Guid("148BD524-A2AB-11CE-B11F-00AA00530503");

		#endregion

	}
}
