// Stand-in for the handheld's device id call (its unique hardware id, not available here): the
// id is this machine's machine id, or "" where it has none.
using System.IO;

namespace App
{
    internal static class HardwareInfo
    {
        public static string GetDeviceId()
        {
            foreach (string path in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
            {
                if (File.Exists(path))
                {
                    return File.ReadAllText(path).Trim();
                }
            }
            return "";
        }
    }
}
