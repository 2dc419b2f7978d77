/*
 * Shows a fixed, topmost marquee dialog during a firmware upgrade; with restore set to true, its
 * text and title say restore instead.
 */
using System;
using System.Windows.Forms;

namespace obmevelManager
{
	public partial class UpgradeProgressDialog : Form
	{
		public UpgradeProgressDialog()
		{
			InitializeComponent();
		}

		public UpgradeProgressDialog(bool restore)
		{
			InitializeComponent();

			if(restore)
			{
				upgradeTxt.Text = "Restoring Firmware, Please Wait...";
				this.Text = "Firmware Restore";
			}
		}

		private void UpgradeProgressDialog_Load(object sender, EventArgs e)
		{

		}
	}
}
