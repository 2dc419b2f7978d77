using System;
using System.IO;
using Jalvavans;
using Xunit;

// The stand-in board is described by the process's environment, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace obmevel.Tests
{
	static class Board
	{
		/// <summary>
		/// Describes the stand-in board (null serial: none attaches) and returns the file that an upgrade writes.
		/// </summary>
		public static string Describe(string serial, int id = 30, int version = 100, string product = "1019")
		{
			string firmware = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
			Environment.SetEnvironmentVariable("OBMEVEL_SERIAL", serial);
			Environment.SetEnvironmentVariable("OBMEVEL_ID", id.ToString());
			Environment.SetEnvironmentVariable("OBMEVEL_VERSION", version.ToString());
			Environment.SetEnvironmentVariable("OBMEVEL_PRODUCT", product);
			Environment.SetEnvironmentVariable("OBMEVEL_FIRMWARE", firmware);
			return firmware;
		}

		/// <summary>
		/// Opens the board with this serial as obmevelManager does.
		/// </summary>
		public static GPPJalvavan Open(int serial = 4242)
		{
			GPPJalvavan gpp = new GPPJalvavan();
			gpp.open(serial);
			gpp.waitForAttachment(100);
			return gpp;
		}
	}
}
