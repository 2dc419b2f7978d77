using System;

namespace Jalvavans
{
	/// <summary>
	/// The base of every Jalvavan device: holds the native handle and wraps the calls that all devices share.
	/// A derived class creates the handle and calls setNativeEvents.
	/// </summary>
	public class Jalvavan
	{
		/// <summary>
		/// Device IDs as the library reports them.
		/// </summary>
		public enum JalvavanID
		{
			/// <summary>A device in firmware upgrade mode.</summary>
			MEZZANINE_FULL = 129
		}

		public IntPtr jalvavanDeviceHandle = IntPtr.Zero;
		// Set when a device manager owns the handle; the finalizer then leaves it alone.
		internal bool managerJalvavan = false;
		internal bool initialized = false;

		// Kept here so that the delegate the library calls is not collected.
		private ObmevelImports.AttachHandler attachHandler;

		public Jalvavan()
		{
		}

		/// <summary>
		/// Register the attach handler with the library.
		/// </summary>
		protected void setNativeEvents()
		{
			attachHandler = new ObmevelImports.AttachHandler(nativeAttachEvent);
			check(ObmevelImports.CJalvavan_set_OnAttach_Handler(jalvavanDeviceHandle, attachHandler, IntPtr.Zero));
		}

		private int nativeAttachEvent(IntPtr phidA, IntPtr userPtr)
		{
			AttachEvent(this, new Events.AttachEventArgs(this));
			return 0;
		}

		/// <summary>
		/// Attach callback handler.
		/// </summary>
		protected virtual void AttachEvent(object sender, Events.AttachEventArgs e)
		{
		}

		/// <summary>
		/// Open the device with this serial number, or any device for -1.
		/// </summary>
		public void open(int serial)
		{
			check(ObmevelImports.CJalvavan_open(jalvavanDeviceHandle, serial));
		}

		/// <summary>
		/// Close the device. Closing a handle that was never opened, or already closed, is allowed.
		/// </summary>
		public void close()
		{
			check(ObmevelImports.CJalvavan_close(jalvavanDeviceHandle));
		}

		/// <summary>
		/// Wait up to milliseconds for the device to attach; throws when it hasn't.
		/// </summary>
		public void waitForAttachment(int milliseconds)
		{
			check(ObmevelImports.CJalvavan_waitForAttachment(jalvavanDeviceHandle, milliseconds));
		}

		public bool Attached
		{
			get
			{
				int status;
				check(ObmevelImports.CJalvavan_getDeviceStatus(jalvavanDeviceHandle, out status));
				return status == 1;
			}
		}

		public int SerialNumber
		{
			get
			{
				int serial;
				check(ObmevelImports.CJalvavan_getSerialNumber(jalvavanDeviceHandle, out serial));
				return serial;
			}
		}

		public int Version
		{
			get
			{
				int version;
				check(ObmevelImports.CJalvavan_getDeviceVersion(jalvavanDeviceHandle, out version));
				return version;
			}
		}

		public JalvavanID ID
		{
			get
			{
				int id;
				check(ObmevelImports.CJalvavan_getDeviceID(jalvavanDeviceHandle, out id));
				return (JalvavanID)id;
			}
		}

		private static void check(int result)
		{
			if(result != 0)
				throw new JalvavanException(GPPJalvavan.GetErrorDesc(result), result);
		}
	}
}
