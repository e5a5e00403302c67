/*
 * Delegate type taking a single string message and returning nothing.
 */
using Privitix.BlueTools;

namespace App.Resources {
    public delegate void StatusMessageHandler(string sMessage);
}
