/*
 * Sets the keyboard indicator lights through the Windows keyboard class driver. The static
 * constructor maps a DOS device name to the first keyboard class device, opens it for writing,
 * allocates an unmanaged buffer sized for Parameters, and seeds the cached state from the current
 * lock keys. Each setter changes the cached LED bitmask and sends it with DeviceIoControl under a
 * lock. The getters read only that cache, never the device.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sage.Environment
{
	public static class PS2Keyboard
	{
		[Flags]
		public enum LED : ushort
		{
			/// <summary>
			/// Each value is one bit, so states combine with |; for example NumLock | CapsLock is
			/// 6.
			/// </summary>
			None = 0, ScrollLock = 1, NumLock = 2, CapsLock = 4,
		};

		/// <summary>
		/// Marshalled in field order into parameterBuffer, so its size and layout decide what the
		/// driver receives.
		/// </summary>
		private struct Parameters
		{
			public ushort UnitId;                      // Unused at present.
			public LED LedFlags; // ScrollLock, NumLock, CapsLock bitmask
		};

		[DllImport("kernel32.dll")]
		private static extern bool DefineDosDevice(uint dwFlags,
			string lpDeviceName,
			string lpTargetPath);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern IntPtr CreateFile([MarshalAs(UnmanagedType.LPTStr)] string filename,
			[MarshalAs(UnmanagedType.U4)] FileAccess access, [MarshalAs(UnmanagedType.U4)] FileShare share,
			IntPtr securityAttributes, [MarshalAs(UnmanagedType.U4)] FileMode creationDisposition,
			[MarshalAs(UnmanagedType.U4)] FileAttributes flagsAndAttributes, IntPtr templateFile);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern bool DeviceIoControl(
			IntPtr hDevice,
			uint dwIoControlCode,
			IntPtr lpInBuffer,
			uint nInBufferSize,
			IntPtr lpOutBuffer,
			uint nOutBufferSize,
			out uint lpBytesReturned,
			IntPtr lpOverlapped);

		private static IntPtr hKeybd = IntPtr.Zero; // handle to low-level keyboard
		private static IntPtr parameterBuffer = IntPtr.Zero;
		private static Int32 parameterSize;
		private static object setterLock = new object();

		/// <summary>
		/// Cached bitmask behind every getter; it is written before each send and never read back
		/// from the keyboard.
		/// </summary>
		private static LED currentState = LED.None;

		public static bool IsInstalled()
		{
			// A null default means no matching WMI row yields false.
			return (!string.IsNullOrEmpty(WMI.GetValue<string>("Win32_Keyboard", "Description", null, @"WHERE Description = ""Standard PS/2 Keyboard"""))) ;
		}

		static PS2Keyboard()
		{
			DefineDosDevice(1, @"keyboard", @"\Device\KeyboardClass0");
			hKeybd = CreateFile(@"\\.\keyboard", FileAccess.Write, FileShare.None,
				IntPtr.Zero, FileMode.Open, 0, IntPtr.Zero);

			parameterSize = Marshal.SizeOf(typeof(Parameters));
			parameterBuffer = Marshal.AllocCoTaskMem(parameterSize);
			// Sends all-off first; each lock setter then ORs in its bit and sends again. For
			// example, with only NumLock locked the final state is 2.
			LEDState = LED.None;
			NumLock = Control.IsKeyLocked(Keys.NumLock);
			CapsLock = Control.IsKeyLocked(Keys.Capital);
			ScrollLock = Control.IsKeyLocked(Keys.Scroll);
			SetLEDs(LEDState);
		}

		private static void SetLEDs(LED locks)
		{
			lock (setterLock)
			{
				// Prepare the parameter buffer
				Parameters inparam = new Parameters();
				inparam.UnitId = 0;
				inparam.LedFlags = locks;
				// false is passed because the struct holds no references that would need freeing.
				Marshal.StructureToPtr(inparam, parameterBuffer, false);

				// IO command to send the parameterBuffer to the keyboard driver
				UInt32 IOCTL_KEYBOARD_SET_INDICATORS = 0x0B0008; // Keyboard control code
				DeviceIoControl(hKeybd, IOCTL_KEYBOARD_SET_INDICATORS, parameterBuffer, (UInt32)parameterSize,
					IntPtr.Zero, 0, out UInt32 tmp, IntPtr.Zero);
			}
		}

		/// <summary>
		/// Gets/Sets the LED state
		/// </summary>
		public static LED LEDState
		{
			get { return currentState; }
			set {
				currentState = value;
				SetLEDs(currentState);
			}
		}

		/// <summary>
		/// Gets/Sets the CapsLock LED state
		/// </summary>
		public static bool CapsLock
		{
			// Tests one bit of the cached mask; with state 6, CapsLock (4) gives true.
			get { return (LEDState & LED.CapsLock) == LED.CapsLock; }
			set {
				if (value)
					LEDState |= PS2Keyboard.LED.CapsLock;
				else
					LEDState &= ~PS2Keyboard.LED.CapsLock;
				SetLEDs(LEDState);
			}
		}

		/// <summary>
		/// Gets/Sets the ScrollLock LED state
		/// </summary>
		public static bool ScrollLock
		{
			get { return (LEDState & LED.ScrollLock) == LED.ScrollLock; }
			set
			{
				if (value)
					LEDState |= PS2Keyboard.LED.ScrollLock;
				else
					LEDState &= ~PS2Keyboard.LED.ScrollLock;
				SetLEDs(LEDState);
			}
		}

		/// <summary>
		/// Gets/Sets the NumLock LED state
		/// </summary>
		public static bool NumLock
		{
			get { return (LEDState & LED.NumLock) == LED.NumLock; }
			set
			{
				if (value)
					LEDState |= PS2Keyboard.LED.NumLock;
				else
					LEDState &= ~PS2Keyboard.LED.NumLock;
				SetLEDs(LEDState);
			}
		}
	}
}
