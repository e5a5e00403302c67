/*
 * Builds a device-bound key once and caches it as UTF-8 bytes. The characters of
 * DisplayMetrics.Source are reversed and hashed, and the hash is written as hex. A device
 * identifier chosen by DisplayMetrics.Mode is appended, then Prefix, Suffix, the creation times of
 * FilePath's parent directory and of FilePath itself, and Tail. RegistrationRecord then turns that
 * string into the final value. The public fields must be set before the first GetKeyBytes call,
 * because later changes are not seen.
 */
namespace App
{
    public sealed class LicenseKeyGenerator : LicenseBase
    {
        public string Prefix;
        public string Suffix;
        public string FilePath;
        public string Tail;
        /// <summary>
        /// Cached result; it stays null until the first GetKeyBytes call finishes.
        /// </summary>
        byte[] keyBytes;
        /// <summary>
        /// These flags make each device identifier be read at most once per instance.
        /// </summary>
        bool hardwareIdLoaded;
        bool imeiLoaded;
        string
            hardwareId = "";
        string
            imei = "";
        public LicenseKeyGenerator()
        {
        }

        public override byte[] GetKeyBytes()
        {
            if (keyBytes == null)
            {
                string source = DisplayMetrics.Source;
                int index = 0;
                byte[]
                    reversed = new byte[source.Length];
                // Each char is cast to a byte, so only its low 8 bits are kept; "abc" becomes the
                // bytes of "cba".
                for (int position = source.Length - 1; position >= 0; position--)
                {
                    reversed[index] = (byte)source[position]; index++;
                }
                int length =
                    reversed.Length;

                byte[] hash = new byte[20];
                uint hashLength = 20;
                int hashResult = HashProvider.ComputeHash(
                    reversed, length, 1, hash, out hashLength);

                // Gives upper-case hex pairs joined by hyphens, such as "0A-FF-…", for the 20 hash
                // bytes.
                string key = System.BitConverter.ToString(hash);
                // Any other mode adds no device identifier.
                if (DisplayMetrics.Mode == DeviceModel.PocketPC) {
                    if (!hardwareIdLoaded) {
                        hardwareId = HardwareInfo.GetDeviceId();
                        hardwareIdLoaded = true;
                    }
                    key += hardwareId;
                }
                else
                    if (DisplayMetrics.Mode == DeviceModel.Phone) {
                    LoadImei();
                    key += imei;
                }
                key +=
                    Prefix +
                    Suffix;
                // The date parts are not zero-padded, so 2009-03-05 09:07:02 adds "200935972".
                System.IO.DirectoryInfo parentDir = new System.IO.DirectoryInfo(
                    System.IO.Path.GetDirectoryName(FilePath));
                System.IO.DirectoryInfo dir;
                key = string.Concat(new string[] {
                    key,
                    parentDir.CreationTime.Year.ToString(),
                    parentDir.CreationTime.Month.ToString(),
                    parentDir.CreationTime.Day.ToString(),
                    parentDir.CreationTime.Hour.ToString(),
                    parentDir.CreationTime.Minute.ToString(),
                    parentDir.CreationTime.Second.ToString()
                });
                dir = new System.IO.DirectoryInfo(FilePath);
                key =
                    string.Concat(new string[] {
                    key,
                    dir.CreationTime.Year.ToString(),
                    dir.CreationTime.Month.ToString(),
                    dir.CreationTime.Day.ToString(),
                    dir.CreationTime.Hour.ToString(),
                    dir.CreationTime.Minute.ToString(),
                    dir.CreationTime.Second.ToString()
                });
                key += Tail;

                RegistrationRecord record = new RegistrationRecord();
                record.Seed = DisplayMetrics.Source;
                record.Data = key;
                bool computed = record.Compute();

                // The key string goes in as Data, and the returned bytes come from Result.
                keyBytes = System.Text.Encoding.UTF8.GetBytes(
                    record.Result);
            }
            return keyBytes;
        }
        void LoadImei()
        {
            if (!imeiLoaded) {
                imei = Resco.Phone.Phone.IMEI;
                imeiLoaded = true;
            }
        }
    }
}
