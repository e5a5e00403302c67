using System;

namespace Privitix.BlueTools 
{
	/// <summary>
	/// Error codes the Bluetooth stack reports (HRESULT values).
	/// </summary>
	public enum ErrorCode
	{
		/// <summary>Unspecified failure.</summary>
		E_FAIL = unchecked((int)0x80004005)
	}

	/// <summary>
	/// Raised when a BlueTools operation fails; carries the stack's error code.
	/// </summary>
	public class BlueToolsException : Exception
	{
		private ErrorCode errorCode;

		/// <summary>
		/// Creates a new BlueTools exception...
		/// </summary>
		/// <param name="errorCode">Error code such as E_FAIL</param>
		/// <param name="message">Error description</param>
		public BlueToolsException(ErrorCode errorCode, string message) : base(message)
		{
			this.errorCode = errorCode;
		}
	}
}
