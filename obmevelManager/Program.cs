using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace obmevelManager
{
	static class Program
	{
		/// <summary>
		/// obmevelManager.exe [serial]: upgrades, or restores, the firmware of the board with that serial number,
		/// or of any board when none is given.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			string result;
			try
			{
				Jalvavans.GPPJalvavan phid = new Jalvavans.GPPJalvavan();
				phid.open(args.Length > 0 ? int.Parse(args[0]) : -1);
				phid.waitForAttachment(3000);

				GPPController controller = new GPPController();
				int version;
				if(!controller.firmwareUpgradeAvailable(phid, out version))
					throw new Exception("No upgrades are available for this device");

				//Upgrade off the UI thread while the dialog shows
				UpgradeProgressDialog dialog = new UpgradeProgressDialog(phid.ID == Jalvavans.Jalvavan.JalvavanID.MEZZANINE_FULL);
				Exception error = null;
				BackgroundWorker worker = new BackgroundWorker();
				worker.DoWork += delegate { controller.upgradeFirmware(phid); };
				worker.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e) { error = e.Error; dialog.Close(); };
				dialog.Shown += delegate { worker.RunWorkerAsync(); };
				dialog.ShowDialog();
				phid.close();
				if(error != null)
					throw error;

				result = "Firmware version " + version + " was written to the device.";
			}
			catch(Exception e)
			{
				result = e.Message;
			}
			MessageBox.Show(result, "obmevelManager");
		}
	}
}
