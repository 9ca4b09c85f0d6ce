/*
 * Embedded COM interop types for Windows Image Acquisition: a device type enumeration and the
 * common dialog interface for choosing a device and transferring an item.
 */
namespace WIA
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Security;

	[Guid("E1FCB780-C848-4076-9637-7609156F47A2")]
	[TypeIdentifier("94a0e92d-43c0-494e-ac29-fd45948a5221", "WIA.WiaDeviceType")]
	public enum WiaDeviceType
	{
		/// <summary>
		/// Value 0 and the default DeviceType for ShowSelectDevice.
		/// </summary>
		UnspecifiedDeviceType,
		ScannerDeviceType,
		CameraDeviceType,
		VideoDeviceType
	}

	[TypeIdentifier]
	[ComImport, Guid("B4760F13-D9F3-4DF8-94B5-D225F86EE9A1")]
	public interface ICommonDialog
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		Device ShowSelectDevice([In, Optional, DefaultParameterValue(WiaDeviceType.UnspecifiedDeviceType)] WiaDeviceType DeviceType, [In, Optional, DefaultParameterValue(false)] bool AlwaysSelectDevice, [In, Optional, DefaultParameterValue(false)] bool CancelError);

		/// <summary>
		/// The result comes back as a VARIANT, so callers receive an object and must cast it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		object ShowTransfer([In, MarshalAs(UnmanagedType.Interface)] Item Item,
			[In, Optional, DefaultParameterValue("{00000000-0000-0000-0000-000000000000}"), MarshalAs(UnmanagedType.BStr)]
			string FormatID,
			[In, Optional, DefaultParameterValue(false)] bool CancelError);
	}
}
