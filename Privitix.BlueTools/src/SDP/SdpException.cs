namespace Privitix.BlueTools.SDP {

	/// <summary>
	/// Raised when a SDP error occurs.
	/// </summary>
	public class SdpException : BlueToolsException 
	{
		/// <summary>
		/// Creates a new SDP exception...
		/// </summary>
		/// <param name="errorCode">Error code such as E_FAIL</param>
		/// <param name="message">Error description</param>
		public SdpException(ErrorCode errorCode, string message) 
		: base(errorCode, message) {}
	}
}
