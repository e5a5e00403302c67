namespace Privitix.BlueTools 
{
	/// <summary>
	/// Receives an event taken from the native BlueTools event queue.
	/// </summary>
	internal delegate void NativeEventDelegate(Event e);
}
