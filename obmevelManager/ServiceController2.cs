/*
 * Adds a ServiceStart property to ServiceController that reads and writes the Start value under
 * the service's key in HKLM\SYSTEM\CurrentControlSet\Services.
 */
using System.ServiceProcess;
using Microsoft.Win32;

namespace obmevelManager
{
	//ServiceController with access to the service's start mode in the registry.
	public class ServiceController2 : ServiceController
	{
		public ServiceController2(string service)
			: base(service)
		{

		}

		public ServiceStart ServiceStart
		{
			set
			{
				// The key is opened writable, so setting needs write access to HKEY_LOCAL_MACHINE.
				RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + ServiceName, true);
				rk.SetValue("Start", (int)value);
				rk.Close();
			}
			get
			{
				// A missing key and a missing Start value both give ServiceStart.Error, not an
				// exception.
				ServiceStart ret = ServiceStart.Error;
				RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + ServiceName);
				if(rk == null)
				{
					ret = ServiceStart.Error;
				}
				else
				{
					object o = rk.GetValue("Start");
					if(o == null)
					{
						ret = ServiceStart.Error;
					}
					else
					{
						ret = (ServiceStart)o;
					}
					rk.Close();
				}
				return ret;
			}
		}
	}
}
