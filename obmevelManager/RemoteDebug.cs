/*
 * Shares one StringBuilder across application domains by reference rather than by copy.
 */
using System;
using System.Text;

public class RemoteDebug : MarshalByRefObject
{
	public StringBuilder debug;

	public RemoteDebug()
	{
		debug = new StringBuilder();
	}
}
