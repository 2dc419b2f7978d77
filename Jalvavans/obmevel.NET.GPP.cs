using System;
using System.Runtime.InteropServices;

namespace Jalvavans {
	/// <summary>
	/// Entry points in the native obmevel library. Each returns an int status, which the
	/// GPPJalvavan wrappers treat as success only when it is 0. Handles and string buffers cross as
	/// IntPtr, and the firmware length is passed as a 32-bit byte count.
	/// </summary>
	internal class ObmevelGPPImports
	{	
		/// <summary>   
		/// Get the USB Product String for the device. This isn't exposed as a property because I don't want to encourage
		/// people to use this (its really an internal thing for use in obmevelManager, but I couldn't find a way to force
		/// VS not to list it in intellisense).
		/// </summary>
		[DllImport("obmevel")]
		public static extern unsafe int CJalvavan_getUSBProductString(IntPtr phidA, out IntPtr tag);


		/// <summary> 
		/// Free a Jalvavan handle.        
		/// </summary>
		[DllImport("obmevel")]
		public static extern int CJalvavan_delete(IntPtr phidA);

		/// <summary>
		/// Create a generic Jalvavan handle
		/// </summary>
		[DllImport("obmevel")]
		public static extern unsafe int CJalvavanGeneric_create(out IntPtr phidA);

		/// <summary>
		/// Get the error description for a specific error code.
		/// </summary>
		[DllImport("obmevel")]
		public static extern unsafe int CJalvavan_getErrorDescription(int ErrorCode, out IntPtr buf);

		// 
		//GPP Methods
		//

		/// <summary>   
		/// Reboot into the firmware upgrade mode
		/// </summary>
		[DllImport("obmevel")]
		public static extern int CJalvavanGPP_reboot_firmwareUpgrade(IntPtr phidA);

		/// <summary>   
		/// Apply the firmware upgrade
		/// </summary>
		[DllImport("obmevel")]
		public static extern int CJalvavanGPP_upgradeFirmware(IntPtr phidA, IntPtr data, Int32 length);

		/// <summary>   
		/// Erase the existing firmware
		/// </summary>
		[DllImport("obmevel")]
		public static extern int CJalvavanGPP_eraseFirmware(IntPtr phidA);

	}
}
