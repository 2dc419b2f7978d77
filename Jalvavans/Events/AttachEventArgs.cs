/*
 * Event data for an attach, carrying the device that attached.
 */
using System;

namespace Jalvavans.Events
{
	public class AttachEventArgs : System.EventArgs
	{
		public readonly Jalvavan Device;
		public AttachEventArgs(Jalvavan Device)
		{
			this.Device = Device;
		}
	}
}
