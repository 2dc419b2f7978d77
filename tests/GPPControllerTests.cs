using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalvavans;
using obmevelManager;
using Xunit;

namespace obmevel.Tests
{
	public class GPPControllerTests
	{
		static byte[] Placeholder()
		{
			var assembly = typeof(GPPController).Assembly;
			// Single throws unless exactly one resource name ends this way.
			string name = assembly.GetManifestResourceNames().Single(n => n.EndsWith(".1019v200.bin.rc4"));
			using(var stream = new MemoryStream())
			{
				assembly.GetManifestResourceStream(name).CopyTo(stream);
				return stream.ToArray();
			}
		}

		[Theory]
		[InlineData(30)]
		[InlineData((int)Jalvavan.JalvavanID.MEZZANINE_FULL)]
		public void UpgradesOrRestoresTheBoardWithTheEmbeddedFile(int id)
		{
			string firmware = Board.Describe("4242", id);
			GPPJalvavan phid = Board.Open();

			new GPPController().upgradeFirmware(phid);

			// The written bytes equal the resource exactly as embedded.
			Assert.Equal(Placeholder(), File.ReadAllBytes(firmware));
			// A board opened afterwards is out of upgrade mode, so erasing throws.
			Assert.Throws<JalvavanException>(() => Board.Open().GPPeraseFirmware());
			File.Delete(firmware);
		}

		[Theory]
		[InlineData(200, "1019")]
		[InlineData(100, "1020")]
		public void NoUpgradeForABoardThatIsNotOlderOrHasNoFile(int version, string product)
		{
			string firmware = Board.Describe("4242", 30, version, product);
			GPPJalvavan phid = Board.Open();

			// Assert.Throws matches only that exact type, not a subclass such as
			// JalvavanException.
			Exception e = Assert.Throws<Exception>(() => new GPPController().upgradeFirmware(phid));
			Assert.Equal("No upgrades are available for this device", e.Message);
			// The refused upgrade leaves no firmware file.
			Assert.False(File.Exists(firmware));
		}

		[Fact]
		public void TheRestoreDialogShowsTheRestoreWording()
		{
			using(UpgradeProgressDialog dialog = new UpgradeProgressDialog(true))
			{
				Assert.Equal("Firmware Restore", dialog.Text);
				Assert.Contains(dialog.Controls.Cast<Control>(), c => c.Text == "Restoring Firmware, Please Wait...");
			}
		}
	}
}
