using System;
using System.Runtime.InteropServices;

namespace Jalvavans
{
	/// <summary>
	/// Entry points in the native obmevel library that every Jalvavan uses. Each returns an int status,
	/// which is success only when it is 0.
	/// </summary>
	internal class ObmevelImports
	{
		/// <summary>
		/// Tag options as the library reports them for an RFID tag.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct CJalvavanRFID_TagOptions
		{
			public Int32 writable;
			public Int32 encrypted;
			public UInt32 memSize;
		}

		/// <summary>
		/// Called by the library when a device attaches to the handle.
		/// </summary>
		public delegate int AttachHandler(IntPtr phidA, IntPtr userPtr);

		[DllImport("obmevel")]
		public static extern int CJalvavan_set_OnAttach_Handler(IntPtr phidA, AttachHandler fptr, IntPtr userPtr);

		[DllImport("obmevel")]
		public static extern int CJalvavan_open(IntPtr phidA, int serial);

		[DllImport("obmevel")]
		public static extern int CJalvavan_close(IntPtr phidA);

		[DllImport("obmevel")]
		public static extern int CJalvavan_waitForAttachment(IntPtr phidA, int milliseconds);

		[DllImport("obmevel")]
		public static extern int CJalvavan_getDeviceStatus(IntPtr phidA, out int status);

		[DllImport("obmevel")]
		public static extern int CJalvavan_getSerialNumber(IntPtr phidA, out int serialNumber);

		[DllImport("obmevel")]
		public static extern int CJalvavan_getDeviceVersion(IntPtr phidA, out int version);

		[DllImport("obmevel")]
		public static extern int CJalvavan_getDeviceID(IntPtr phidA, out int id);

		/// <summary>
		/// Get the error description for a specific error code.
		/// </summary>
		[DllImport("obmevel")]
		public static extern int CJalvavan_getErrorDescription(int ErrorCode, out IntPtr buf);
	}
}
