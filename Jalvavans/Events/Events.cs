/*
 * Declares immutable event payloads, each pairing an integer Index with one double reading (motor
 * velocity, motor current or servo position), and a matching handler delegate for each payload
 * that also receives the raising object as sender.
 */
using System;

namespace Jalvavans.Events
{
	/// <summary>
	/// Fields are readonly and set only by the constructor, so no subscriber can change a reading
	/// after it is raised.
	/// </summary>
	public class MotorVelocityChangeEventArgs:System.EventArgs 
	{
		public readonly int Index;
		public readonly Double velocity;
		public MotorVelocityChangeEventArgs(int Index, Double velocity)
		{
			this.Index = Index;
			this.velocity = velocity;
		}
	}

	public class MotorCurrentChangeEventArgs : System.EventArgs
	{
		public readonly int Index;
		public readonly Double current;
		public MotorCurrentChangeEventArgs(int Index, Double current)
		{
			this.Index = Index;
			this.current = current;
		}
	}

	public class ServoPositionChangeEventArgs : System.EventArgs
	{
		public readonly int Index;
		public readonly Double Position;
		public ServoPositionChangeEventArgs(int Index, Double Position)
		{
			this.Index = Index;
			this.Position = Position;
		}
	}

	/// <summary>
	/// Each delegate takes the usual sender-and-arguments pair and returns nothing.
	/// </summary>
	public delegate void MotorCurrentChangeEventHandler(Object sender, MotorCurrentChangeEventArgs e);
	public delegate void MotorVelocityChangeEventHandler(Object sender, MotorVelocityChangeEventArgs e);
	public delegate void ServoPositionChangeEventHandler(Object sender, ServoPositionChangeEventArgs e);
}
