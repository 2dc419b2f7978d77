// Stand-in for System.ServiceProcess.ServiceController, built in place of it where the build is not on
// Windows: there is no service control manager here, and Mono's ServiceController throws from ServiceName.
// It holds only the members that obmevelManager.ServiceController2 calls.
namespace System.ServiceProcess
{
	public class ServiceController
	{
		public ServiceController(string name)
		{
			ServiceName = name;
		}

		public string ServiceName { get; }
	}
}
