using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;
using ZalsaRen;

namespace obmevel.Tests
{
	public class Installer1Tests
	{
		const string Run = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

		// The install context as the setup gives it: parameter names and values in turn.
		static Installer1 Installer(params string[] parameters)
		{
			Installer1 installer = new Installer1 { Context = new InstallContext() };
			for(int i = 0; i < parameters.Length; i += 2)
				installer.Context.Parameters[parameters[i]] = parameters[i + 1];
			return installer;
		}

		// Installs and commits as the setup does and returns the startup entry.
		static object Setup(params string[] parameters)
		{
			Installer1 installer = Installer(parameters);
			Hashtable state = new Hashtable();
			installer.Install(state);
			installer.Commit(state);
			return Registry.CurrentUser.OpenSubKey(Run).GetValue("ObmevelManager");
		}

		// A copy of sleep under a name of the tests' own, so that no other process is closed.
		static Process StartSleep()
		{
			string copy = Path.Combine(Path.GetTempPath(), "zalsaSleepTest");
			if(!File.Exists(copy))
				File.Copy("/bin/sleep", copy);
			return Process.Start(copy, "30");
		}

		public Installer1Tests()
		{
			Registry.CurrentUser.CreateSubKey(Run).DeleteValue("ObmevelManager", false);
		}

		[Fact]
		public void InstallClosesTheNamedProcess()
		{
			Process sleep = StartSleep();
			Setup("ProcessToKill", "zalsaSleepTest");
			Assert.True(sleep.WaitForExit(5000));
		}

		[Fact]
		public void CommitAddsKeepsAndStartsAndUninstallRemovesTheStartupEntry()
		{
			string started = Path.Combine(Path.GetTempPath(), "zalsaStarted");
			File.Delete(started);

			Assert.Equal("/usr/bin/touch.exe", Setup("FileToRun", "/usr/bin/touch", "FileToRunArgs", started));
			Assert.Equal("/usr/bin/touch.exe", Setup("FileToRun", "/bin/true"));
			for(int i = 0; i < 50 && !File.Exists(started); i++)
				System.Threading.Thread.Sleep(100);
			Assert.True(File.Exists(started));

			Installer().Uninstall(new Hashtable());
			Assert.Null(Registry.CurrentUser.OpenSubKey(Run).GetValue("ObmevelManager"));
		}

		[Fact]
		public void WithNoParametersInstallAndCommitCloseAndStartNothing()
		{
			Process sleep = StartSleep();
			Assert.Null(Setup());
			Assert.False(sleep.WaitForExit(500));
			sleep.Kill();
		}
	}
}
