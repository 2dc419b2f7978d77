/*
 * Checks that native failures reach the caller as JalvavanException: erasing outside upgrade mode,
 * and waiting for a serial that is not attached.
 */
using Jalvavans;
using Xunit;

namespace obmevel.Tests
{
	public class JalvavanTests
	{
		[Fact]
		public void EraseOutsideUpgradeModeThrowsTheLibrarysDescription()
		{
			Board.Describe("4242");
			GPPJalvavan gpp = Board.Open();

			JalvavanException e = Assert.Throws<JalvavanException>(() => gpp.GPPeraseFirmware());
			// The message is the library's description, fetched through GetErrorDesc.
			Assert.Equal("Not supported outside firmware upgrade mode.", e.Message);
			gpp.close();
		}

		[Fact]
		public void WaitingForASerialThatIsNotAttachedThrows()
		{
			Board.Describe("4242");
			GPPJalvavan gpp = new GPPJalvavan();
			gpp.open(1111);

			Assert.Throws<JalvavanException>(() => gpp.waitForAttachment(100));
			Assert.False(gpp.Attached);
		}
	}
}
