/*
 * Checks ServiceController2's Start value: one set through an instance is read back by another,
 * and a service without a registry key reads as Error.
 */
using Microsoft.Win32;
using obmevelManager;
using Xunit;

namespace obmevel.Tests
{
	public class ServiceController2Tests
	{
		const string Services = @"SYSTEM\CurrentControlSet\Services\";

		[Fact]
		public void SetsAndReadsTheStartMode()
		{
			Registry.LocalMachine.CreateSubKey(Services + "obmevelTestService").Close();
			try
			{
				ServiceController2 service = new ServiceController2("obmevelTestService");
				service.ServiceStart = ServiceStart.Disabled;
				// A new instance reads it back, so the value went through the registry.
				Assert.Equal(ServiceStart.Disabled, new ServiceController2("obmevelTestService").ServiceStart);
			}
			finally
			{
				Registry.LocalMachine.DeleteSubKeyTree(Services + "obmevelTestService");
			}
		}

		[Fact]
		public void ReadsErrorForAServiceWithNoKey()
		{
			Assert.Equal(ServiceStart.Error, new ServiceController2("obmevelNoSuchService").ServiceStart);
		}
	}
}
