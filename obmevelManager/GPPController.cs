using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace obmevelManager
{
	public class GPPController
	{	
		//Available firmware upgrades, found in the embedded resources
		private static List<FirmwareUpgrade> firmwareUpgradesList = null;

		/// <summary>
		/// Set only when the list is first built; getFirmware reads resource streams through it.
		/// </summary>
		private static Assembly _assembly;

		//
		//Load the list of firmware upgrade files embedded as manifest resources
		//
		public GPPController()
		{
			//firmware upgrades
			if(firmwareUpgradesList == null)
			{
				// The list is static and built once, by the first constructor call; later
				// instances share it.
				firmwareUpgradesList = new List<FirmwareUpgrade>();
				_assembly = Assembly.GetExecutingAssembly();

				foreach(string s in _assembly.GetManifestResourceNames())
				{
					// Only names ending in .bin.rc4 count; FirmwareUpgrade parses the segment just
					// before "bin".
					if(s.EndsWith(".bin.rc4"))
					{
						try
						{
							// Names with no 'v' or a non-numeric version throw here, so those
							// resources are left out.
							FirmwareUpgrade fwup = new FirmwareUpgrade(s);
							firmwareUpgradesList.Add(fwup);
						}
						catch //We just won't add it to the list if the file name was wrong
						{ }
					}
				}
			}
		}

		//
		//Check for any GPP firmware updates
		//
		public bool firmwareUpgradeAvailable(Jalvavans.Jalvavan phid, out int version)
		{
			//Check each upgrade - if we find one that matches the current GPP, and has a higher version number
			foreach(FirmwareUpgrade fw in firmwareUpgradesList)
			{
				//Does Product String match?
				if(fw.partNumber.Equals(Jalvavans.GPPJalvavan.USBProductString(phid.jalvavanDeviceHandle)))
				{
					//Does the version of the upgrade exceed the current version?
					if(phid.ID == Jalvavans.Jalvavan.JalvavanID.MEZZANINE_FULL)
					{
						//Weird case for 1019, 1030 - just trust that any 1019 fwup should be applied
						version = fw.version;
						// Returns the first matching entry in list order, whatever its version,
						// while getFirmware flashes the highest matching version.
						return true;
					}
					else if(fw.version > phid.Version)
					{
						version = fw.version;
						// The first match above the installed version wins, so the reported
						// version need not be the highest one.
						return true;
					}
				}
			}

			version = 0;
			return false;
		}

		//
		//Returns the contents of the GPP firmware upgrade file for a given device
		//
		private byte[] getFirmware(Jalvavans.Jalvavan phid)
		{
			//What's the latest version available
			FirmwareUpgrade fwup = null;
			foreach(FirmwareUpgrade fw in firmwareUpgradesList)
			{
				//Does Product String match?
				if(fw.partNumber.Equals(Jalvavans.GPPJalvavan.USBProductString(phid.jalvavanDeviceHandle)))
				{
					// Keeps the highest version among matching entries; on a tie the earlier entry
					// stays.
					if((fwup == null) || (fwup.version < fw.version))
					{
						fwup = fw;
					}
				}
			}

			//Load up the file
			if(fwup != null)
			{
				using(Stream s = _assembly.GetManifestResourceStream(fwup.filename))
				{
					byte[] fwdata = new byte[s.Length];
					s.Read(fwdata, 0, Convert.ToInt32(s.Length));

					return fwdata;
				}
			}

			return null;
		}

		public void upgradeFirmware(Jalvavans.Jalvavan phid)
		{
			int fwVersion;
			// Throws before the device is touched when nothing newer matches.
			if(!firmwareUpgradeAvailable(phid, out fwVersion))
			{
				throw new Exception("No upgrades are available for this device");
			}

			byte[] fwdata = getFirmware(phid);

			if(fwdata == null)
			{
				throw new Exception("Error reading in firmware file - try again.");
			}

			//Create a new instance of the device for reuse
			Jalvavans.Jalvavan alias = (Jalvavans.Jalvavan)Activator.CreateInstance(phid.GetType());

			// Declared outside the try so the outer finally can close it if an exception leaves it
			// open.
			Jalvavans.GPPJalvavan gpp = null;

			try
			{
				//Store the serial number
				int serial = phid.SerialNumber;

				//Reboot into firmware upgrade mode if we're not already
				if(phid.ID != Jalvavans.Jalvavan.JalvavanID.MEZZANINE_FULL)
				{
					// MEZZANINE_FULL devices skip this reboot step and are reopened directly
					// below.
					try
					{
						alias.open(phid.SerialNumber);
						alias.waitForAttachment(500);
					}
					catch(Jalvavans.JalvavanException)
					{
						throw new Exception("Problem during firmware upgrade: Couldn't reboot into firmware upgrade mode.");
					}

					try
					{
						// The device detaches while rebooting, so an exception here is expected
						// and leads into the detach poll.
						Jalvavans.GPPJalvavan.GPPrebootFirmwareUpgrade(alias.jalvavanDeviceHandle);
					}
					catch(Jalvavans.JalvavanException)
					{
						//This one is expected... we don't have an attachment callback
						//Wait up to 1.5s for the device to detach
						int timeout = 1500;
						// 1500 ms in 10 ms steps gives at most 150 polls, about 1.5 s.
						while(alias.Attached)
						{
							timeout -= 10;
							Thread.Sleep(10);

							if(timeout <= 0)
							{
								throw new Exception("Problem during firmware upgrade: Couldn't reboot into firmware upgrade mode.");
							}
						}
					}

					//close and allow reboot...
					alias.close();
					// Gives the device 500 ms to reboot before the reopen loop.
					Thread.Sleep(500);
				}

				//GPP is rebooting - lets reopen it.
				//try a few times..
				for(int i = 3; i-- > 0; )
				{
					//get an instance

					gpp = new Jalvavans.GPPJalvavan();
					// The body runs with i = 2, 1, 0: three attempts. A failure in open, erase or
					// flash closes, waits 1 s and starts over; on the third attempt it throws.
					try
					{
						gpp.open(serial);
						// Allows up to 7.5 s for the rebooted device to attach in upgrade mode.
						gpp.waitForAttachment(7500);
					}
					catch(Jalvavans.JalvavanException)
					{
						//Didn't get it - close and loop around again
						if(i > 0)
						{
							Thread.Sleep(1000);
							gpp.close();
							gpp = null;
							continue;
						}

						throw new Exception("Problem during firmware upgrade: Timeout opening device in firmware upgrade mode.");
					}

					//saftey delay
					Thread.Sleep(500);

					//erase the current firmware
					try
					{
						gpp.GPPeraseFirmware();
					}
					catch(Jalvavans.JalvavanException e)
					{
						//Didn't get it - close and loop around again
						if(i > 0)
						{
							Thread.Sleep(1000);
							gpp.close();
							gpp = null;
							continue;
						}

						throw new Exception("Problem during firmware upgrade: Error while erasing firmware: " + e.Message);
					}
					Thread.Sleep(1000);

					//apply the firmware upgrade
					try
					{
						gpp.GPPupgradeFirmware(fwdata);
						// The loop leaves only through this break or a throw, so gpp is open after
						// it.
						break;
					}
					catch(Jalvavans.JalvavanException e)
					{
						//Didn't get it - close and loop around again
						if(i > 0)
						{
							Thread.Sleep(1000);
							gpp.close();
							gpp = null;
							continue;
						}

						throw new Exception("Problem during firmware upgrade: Error while flashing firmware: " + e.Message);
					}
				}

				//safety delay & reboot
				Thread.Sleep(500);

				try
				{
					try
					{
						// Reboots out of upgrade mode, with the same expected exception and 1.5 s
						// detach poll.
						gpp.GPPrebootFirmwareUpgrade();
					}
					catch(Jalvavans.JalvavanException)
					{
						//This one is expected... we don't have an attachment callback
						//Wait up to 1.5s for the device to detach
						int timeout = 1500;
						while(gpp.Attached)
						{
							timeout -= 10;
							Thread.Sleep(10);

							if(timeout <= 0)
							{
								throw new Exception("Problem during firmware upgrade: Couldn't reboot out of firmware upgrade mode.");
							}
						}
					}
				}
				finally
				{
					gpp.close();
					// Nulled so the outer finally does not close it a second time.
					gpp = null;
				}

				//Finally, we're done
			}
			finally
			{
				//done with the Jalvavan object
				alias.close();
				// Non-null only when an exception escaped before the inner finally ran.
				if(gpp != null)
					gpp.close();
			}
		}
	}

	//Used internally to store a set of Firmware upgrade files
	class FirmwareUpgrade
	{
		public string filename;
		public string partNumber;
		public int version;

		public FirmwareUpgrade(string filename)
		{
			this.filename = filename;
			string[] splitstring = filename.Split(".".ToCharArray());
			// Counted from the end, so extra dots earlier in the name are fine. Example:
			// "Ns.ABCv12.bin.rc4" gives partNumber "ABC" and version 12; the part number ends at
			// the first 'v'.
			partNumber = splitstring[splitstring.Length - 3].Substring(0, splitstring[splitstring.Length - 3].IndexOf('v'));
			version = int.Parse(splitstring[splitstring.Length - 3].Substring(splitstring[splitstring.Length - 3].IndexOf('v') + 1));
		}
	}
}
