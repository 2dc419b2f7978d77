using System;

namespace Jalvavans
{
	/// <summary>
	/// Thrown when the native library returns a nonzero status: carries its description and code.
	/// </summary>
	public class JalvavanException : Exception
	{
		public readonly int Code;

		public JalvavanException(string description, int code)
			: base(description)
		{
			this.Code = code;
		}
	}
}
