// Example host for Installer1: does the setup's part where no setup runs it (Mono's installutil sets no
// install context). ZalsaRenSetup.exe [/u] ProcessToKill=name FileToRun=path FileToRunArgs=arguments
using System.Collections;
using System.Configuration.Install;
using Microsoft.Win32;

namespace ZalsaRen
{
	static class Setup
	{
		static void Main(string[] args)
		{
			// The user's Run key exists on Windows; Mono's registry starts without it.
			Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run").Close();

			Installer1 installer = new Installer1();
			// Mono's InstallContext(logFile, args) lowercases the values, so the parameters are set here.
			installer.Context = new InstallContext();
			foreach(string arg in args)
			{
				string[] parameter = arg.Split(new char[] { '=' }, 2);
				if(parameter.Length == 2)
					installer.Context.Parameters[parameter[0]] = parameter[1];
			}
			Hashtable state = new Hashtable();
			if(args.Length > 0 && args[0] == "/u")
			{
				installer.Uninstall(state);
			}
			else
			{
				installer.Install(state);
				installer.Commit(state);
			}
		}
	}
}
