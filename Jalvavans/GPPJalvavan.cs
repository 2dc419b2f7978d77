using System;
using System.Runtime.InteropServices;

namespace Jalvavans
{
	/// <summary>   
	/// This class represents a GPP device (1019).
	/// It provides the firmware upgrade functions on top of the Jalvavan base class.
	/// </summary>
	public class GPPJalvavan : Jalvavan
	{
		/// <summary>
		/// GPP Constructor.
		/// </summary>
		/// <remarks>
		/// The GPP class is used to manage the device firmware.
		/// </remarks>
		public GPPJalvavan()
			: base()
		{
			ObmevelGPPImports.CJalvavanGeneric_create(out this.jalvavanDeviceHandle);
			this.setNativeEvents();
		}

		/// <summary>
		/// GPP Destructor
		/// </summary>
		/// <remarks>
		/// Cleans up
		/// </remarks>
		~GPPJalvavan()
		{
			//To cleanup - we'll just see if this object is being
			//used in a device manager, if not then clean it up.
			//Likewise, we try to catch the exception that occurs
			//when the jalvavan is already deleted, but its easier
			//to just see if we should delete it or not here.
			if(managerJalvavan == false)
			{
				// Close errors are swallowed so the handle is still deleted; an exception escaping
				// a finalizer would end the process.
				try { base.close(); }
				catch (JalvavanException) { }

				ObmevelGPPImports.CJalvavan_delete(jalvavanDeviceHandle);
			}

			// Zeroed in both branches; handles used by a manager are left for the manager to free.
			jalvavanDeviceHandle = IntPtr.Zero;
		}

		//
		//Callbacks and Events
		//

		/// <summary>   
		/// Attach callback handler. 
		/// </summary>
		/// <param name="sender">The sender Jalvavan.</param>
		/// <param name="e">The Attach event data.</param>
		protected override void AttachEvent(object sender, Jalvavans.Events.AttachEventArgs e)
		{
			//set initialized flag only when device is atached
			this.initialized = true;
		}

		/// <summary>   
		/// Reboot into the firmware update mode
		/// </summary>
		/// <param name="handle">The handle.</param>
		public static void GPPrebootFirmwareUpgrade(IntPtr handle)
		{
			// This static overload takes a raw handle, so it also works on an opened device of
			// another Jalvavan type.
			int result = ObmevelGPPImports.CJalvavanGPP_reboot_firmwareUpgrade(handle);
			// Any nonzero status is a failure, turned into a JalvavanException with the library's
			// description.
			if (result != 0)
				throw new JalvavanException(GetErrorDesc(result), result);
		}

		/// <summary>   
		/// Reboot into the firmware update mode
		/// </summary>
		public void GPPrebootFirmwareUpgrade()
		{
			int result = ObmevelGPPImports.CJalvavanGPP_reboot_firmwareUpgrade(this.jalvavanDeviceHandle);
			if (result != 0)
				throw new JalvavanException(GetErrorDesc(result), result);
		}

		/// <summary>   
		/// Erase the existing firmware
		/// </summary>
		public void GPPeraseFirmware()
		{
			int result = ObmevelGPPImports.CJalvavanGPP_eraseFirmware(this.jalvavanDeviceHandle);
			if (result != 0)
				throw new JalvavanException(GetErrorDesc(result), result);
		}

		/// <summary>   
		/// Apply the firmware upgrade
		/// </summary>
		public void GPPupgradeFirmware(byte[] data)
		{
			int result;
			// The managed array is copied byte by byte into an unmanaged buffer whose address is
			// passed to the native call.
			IntPtr ptr = Marshal.AllocHGlobal(data.Length);

			for (int i = 0; i < data.Length; i++)
				Marshal.WriteByte(ptr, i, data[i]);

			result = ObmevelGPPImports.CJalvavanGPP_upgradeFirmware(this.jalvavanDeviceHandle, ptr, data.Length);
			// Freed before the status check, so the buffer is released on failure too.
			Marshal.FreeHGlobal(ptr);
			if (result != 0)
				throw new JalvavanException(GetErrorDesc(result), result);

		}

		/// <summary>
		/// Get the USB Product String. This isn't exposed as a regular property
		/// since I don't want people using this Jalvavan all over the place.
		/// But it is needed in GPPController for managing GPP upgrades.
		/// </summary>
		public unsafe static string USBProductString(IntPtr handle)
		{
			// GPPController compares this string with each resource's part number; a nonzero
			// status throws instead of returning.
			int result;
			IntPtr buffer;

			result = ObmevelGPPImports.CJalvavan_getUSBProductString(handle, out buffer);

			if (result != 0)
				throw new JalvavanException(GetErrorDesc(result), result);

			return Marshal.PtrToStringAnsi(buffer);
		}

		//
		//
		// override and hide inherited error handling functions, so that we can throw JalvavanExceptions if invalid handles are used.
		//
		//
		///<exclude/>
		/*
		 * Apparently blocking this from use in the widget causes
		 * Visual Studio's intellisense to completely break down
		 * and freak out. 
		 * Not sure why..
		 */
		internal unsafe static string GetErrorDesc(int code)
		{
			int result;
			IntPtr buffer;
			result = ObmevelImports.CJalvavan_getErrorDescription(code, out buffer);
			if (result != 0)
				throw new JalvavanException(GetErrorDesc(result), result);

			return Marshal.PtrToStringAnsi(buffer);
		}
	}
}
