/*
 * Builds device-bound key bytes and checks them against the stored key held by LicenseBase.
 * BuildKeyBytes picks an identifier source from DisplayMetrics.Mode: the hardware id, the phone
 * IMEI, or a serial read over COM1 or a Bluetooth port on a worker thread. It hashes a reversed
 * seed, sometimes with that identifier appended, and lays out the hash, the identifier and a
 * per-install code kept in the registry. VerifyKey compares that layout with StoredKey, and the
 * parsing methods read the '#'-separated fields of LicenseText. CheckTrial and ValidateVersion
 * turn those fields into prompts and open ActivationForm.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using Microsoft.Win32;
using Resco.Phone;

namespace App
{
    public sealed class SerialLicense : LicenseBase
    {
        /// <summary>
        /// Cached identifiers start as empty strings, so the Length checks in BuildKeyBytes work
        /// before any load has happened.
        /// </summary>
        private string deviceId = "";
        private string phoneImei = "";
        private string serialNumber = "";
        public  SerialLicense()
        {

        }

        /// <summary>
        /// Load flags make each identifier source be queried at most once per instance.
        /// serialLoaded is set only on a successful read, so a failed modem or Bluetooth read is
        /// retried on the next call.
        /// </summary>
        private bool deviceIdLoaded;
        private bool phoneImeiLoaded;
        private bool serialLoaded;
        /// <summary>
        /// Every non-null result has the same layout: 20 hash bytes, then the ASCII identifier when
        /// the mode has one, then the "=code=" install bytes. For example, a 15-character id and
        /// install code "AB" give 20 + 15 + 4 = 39 bytes. The result is null when the selected
        /// identifier is empty, except in PhoneImei mode.
        /// </summary>
        public  override byte[] BuildKeyBytes()
        {
            string seed = DisplayMetrics.HashSeed;
            int index = 0;
            byte[] data = new byte[seed.Length];
            
            // Copies the seed in reverse character order, so seed "abc" becomes bytes 'c','b','a'.
            // Each char is truncated to one byte.
            for (int i = seed.Length - 1; i >= 0; i--)
            {
                data[index] = (byte)seed[i];
                index++;
            }

            int dataLength = data.Length;

            // The install id is read, or created and stored, on every call, whatever the mode.
            byte[] installId = GetInstallId();

            // In this mode only the reversed seed is hashed. The device id is appended after the
            // hash but does not feed into it.
            if (DisplayMetrics.Mode == DeviceModel.HardwareId)
            {
                if (!deviceIdLoaded)
                {
                    deviceId = HardwareInfo.GetDeviceId();
                    deviceIdLoaded = true;
                }
                if (deviceId.Length > 0)
                {
                    byte[] idBytes = System.Text.Encoding.ASCII.GetBytes(deviceId);

                    byte[] hash = new byte[20];
                    uint hashLength = 20; int nRT = HashProvider.ComputeHash(data, dataLength, 1, hash, out hashLength);

                    byte[] result = new byte[20 + idBytes.Length + installId.Length];

                    Buffer.BlockCopy(hash, 0, result, 0, 20);                    

                    if (idBytes.Length > 0)
                    {
                        Buffer.BlockCopy(idBytes, 0, result, 20, idBytes.Length);
                    }
                    if (installId.Length > 0)
                    {
                        Buffer.BlockCopy(installId, 0, result, 20 + idBytes.Length, installId.Length);
                    }
                    return result;
                }
                else
                {
                    return null;
                }
            }
            else if (DisplayMetrics.Mode == DeviceModel.PhoneImei)
            {
                // With an empty IMEI this mode falls back to the bare 20-byte hash, without
                // identifier or install bytes, instead of returning null.
                LoadPhoneImei();
                if (phoneImei.Length > 0)
                {
                    byte[] idBytes = System.Text.Encoding.ASCII.GetBytes(phoneImei);
                                        
                    byte[] hash = new byte[20];
                    uint hashLength = 20; int nRT = HashProvider.ComputeHash(data, dataLength, 1, hash, out hashLength);

                    byte[] result = new byte[20 + idBytes.Length + installId.Length];
                    Buffer.BlockCopy(hash, 0, result, 0, 20);

                    if (idBytes.Length > 0)
                    {
                        Buffer.BlockCopy(idBytes, 0, result, 20, idBytes.Length);
                    }
                    if (installId.Length > 0)
                    {
                        Buffer.BlockCopy(installId, 0, result, 20 + idBytes.Length, installId.Length);
                    }
                    return result;
                }
                else
                {
                    byte[] hash = new byte[20];
                    uint hashLength = 20; int nRT = HashProvider.ComputeHash(data, dataLength, 1, hash, out hashLength);
                    return hash;
                }
            }
            else if (DisplayMetrics.Mode == DeviceModel.ModemImei)
            {
                // The read runs on a separate thread and the caller waits at most 15 seconds.
                // After a timeout serialNumber may still be empty, which gives null. The worker
                // may also keep running and write the shared fields later.
                if (!serialLoaded)
                {
                    System.Threading.Thread worker = new System.Threading.Thread(ReadModemImei);
                    worker.Start();
                    bool joined = worker.Join(15000);
                }

                if (serialNumber.Length > 0)
                {
                    byte[] idBytes = System.Text.Encoding.ASCII.GetBytes(serialNumber);

                    int offset = data.Length;
                    
                    // In the serial modes the identifier is appended to the reversed seed before
                    // hashing, so the hash depends on the device as well.
                    Array.Resize(ref data, data.Length + serialNumber.Length);
                    dataLength=data.Length;

                    System.Buffer.BlockCopy(idBytes, 0, data, offset, idBytes.Length);

                    byte[] hash = new byte[20];
                    uint hashLength = 20; int nRT = HashProvider.ComputeHash(data, dataLength, 1, hash, out hashLength);

                    byte[] result = new byte[20 + idBytes.Length + installId.Length];

                    Buffer.BlockCopy(hash, 0, result, 0, 20);

                    if (idBytes.Length > 0)
                    {
                        Buffer.BlockCopy(idBytes, 0, result, 20, idBytes.Length);
                    }
                    if (installId.Length > 0)
                    {
                        Buffer.BlockCopy(installId, 0, result, 20 + idBytes.Length, installId.Length);
                    }
                    return result;
                }
                else
                {
                    return null;
                }
            }
            else if (DisplayMetrics.Mode == DeviceModel.DeviceIdHashed || DisplayMetrics.Mode == DeviceModel.DeviceIdHashedV2)
            {
                // The characters are stripped only when this branch performs the first load.
                // Afterwards the id bytes can never contain the '##' pair that VerifyKey scans
                // for.
                if (!deviceIdLoaded)
                {
                    deviceId = HardwareInfo.GetDeviceId();
                    deviceIdLoaded = true;

                    deviceId = deviceId.Replace("#", "");
                    deviceId = deviceId.Replace(";", "");
                    deviceId = deviceId.Replace(":", "");
                }
                if (deviceId.Length > 0)
                {
                    byte[] idBytes = System.Text.Encoding.ASCII.GetBytes(deviceId);
                    int offset = data.Length;

                    Array.Resize(ref data, data.Length + deviceId.Length);
                    dataLength=data.Length;

                    System.Buffer.BlockCopy(idBytes, 0, data, offset, deviceId.Length);

                    byte[] hash = new byte[20];
                    uint hashLength = 20; int nRT = HashProvider.ComputeHash(data, dataLength, 1, hash, out hashLength);

                    // ASCII encoding yields one byte per char, so deviceId.Length equals
                    // idBytes.Length in these sizes and offsets.
                    byte[] result = new byte[20 + deviceId.Length + installId.Length];

                    Buffer.BlockCopy(hash, 0, result, 0, 20);

                    if (idBytes.Length > 0)
                    {
                        Buffer.BlockCopy(idBytes, 0, result, 20, deviceId.Length);
                    }
                    if (installId.Length > 0)
                    {
                        Buffer.BlockCopy(installId, 0, result, 20 + idBytes.Length, installId.Length);
                    }
                    return result;
                }
                else
                {
                    return null;
                }
            }
            else if (DisplayMetrics.Mode == DeviceModel.BluetoothSerial || DisplayMetrics.Mode == DeviceModel.BluetoothSerialV2)
            {
                // Same timeout, append-then-hash and null-on-empty rules as the modem branch, but
                // the serial is read over Bluetooth.
                if (!serialLoaded)
                {
                    System.Threading.Thread worker = new System.Threading.Thread(ReadBluetoothSerial);
                    worker.Start();
                    bool joined = worker.Join(15000);
                }

                if (serialNumber.Length > 0)
                {
                    byte[] idBytes = System.Text.Encoding.ASCII.GetBytes(serialNumber);
                    int offset = data.Length;

                    Array.Resize(ref data, data.Length + serialNumber.Length);
                    dataLength=data.Length;

                    System.Buffer.BlockCopy(idBytes, 0, data, offset, idBytes.Length);


                    byte[] hash = new byte[20];
                    uint hashLength = 20; int nRT = HashProvider.ComputeHash(data, dataLength, 1, hash, out hashLength);
                    byte[] result = new byte[20 + idBytes.Length + installId.Length];

                    Buffer.BlockCopy(hash, 0, result, 0, 20);

                    if (idBytes.Length > 0)
                    {
                        Buffer.BlockCopy(idBytes, 0, result, 20, idBytes.Length);
                    }
                    if (installId.Length > 0)
                    {
                        Buffer.BlockCopy(installId, 0, result, 20 + idBytes.Length, installId.Length);
                    }
                    return result;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // Any other mode writes the hash straight into the first 20 bytes and follows it
                // only with the install bytes.
                byte[] result = new byte[20 + installId.Length];
                uint hashLength = 20; int nRT = HashProvider.ComputeHash(data, dataLength, 1, result, out hashLength);

                if (installId.Length > 0)
                {
                    Buffer.BlockCopy(installId, 0, result, 20, installId.Length);
                }
                return result;
            }
        }

        /// <summary>
        /// Returns the per-install code wrapped in '=' on both sides as ASCII. For example, code
        /// "AB" gives the four bytes "=AB=".
        /// </summary>
        private byte[] GetInstallId()
        {
            string installId = "";
            // Opens HKLM\SOFTWARE for writing. The first call creates the code and stores it
            // there, and later calls reuse it, so the key stays stable until ClearRegistration
            // removes the value.
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);            
            if (key != null)
            {
                string stored = (string)key.GetValue("c78c56b54e23eb65bc88c06f6c16b37b", "");
                if(stored.Length>0)
                {
                    installId=stored;
                }
                else
                {
                    RegistrationRecord record = new RegistrationRecord();
                    record.ProductName = "simpleGisCeMC";
                    // The current tick count is the salt, so each newly generated code differs
                    // from earlier ones.
                    record.Salt = System.DateTime.Now.Ticks.ToString();
                    record.Generate();
                    installId = record.Code;
                    key.SetValue("c78c56b54e23eb65bc88c06f6c16b37b", installId);
                }

                key.Close();
            }
            else
            {
                // When SOFTWARE could not be opened, this opens it again and writes the generated
                // code under a subkey rather than under SOFTWARE itself.
                key = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
                key = key.CreateSubKey("LanroNix");

                RegistrationRecord record=new RegistrationRecord();
                record.ProductName = "simpleGisCeMC";
                record.Salt = System.DateTime.Now.Ticks.ToString();
                record.Generate();
                installId = record.Code;

                key.SetValue("c78c56b54e23eb65bc88c06f6c16b37b", installId);

                key.Close();
                key.Flush();
            }
            return System.Text.Encoding.ASCII.GetBytes("=" + installId + "=");
        }
        /// <summary>
        /// Runs on the worker thread started by BuildKeyBytes and talks to the modem on COM1 at
        /// 19200 baud. Any exception is swallowed, which leaves serialNumber empty and serialLoaded
        /// false.
        /// </summary>
        private void ReadModemImei()
        {            
            PortConnection port = new PortConnection();
            try
            {
                // Clearing at the start means a retry never reuses a serial from an earlier
                // attempt.
                serialNumber = "";

                bool opened = port.Open("COM1", 19200, 0x08, 0x00, 0x01, "", "", "", Handshake.None, 0, null);

                if (opened)
                {
                    string response;
                    bool gsnSent = port.SendCommand("AT+GSN" + DisplayMetrics.NewLine, out response);

                    // Only the AT+CGSN response is used. The result of the earlier AT+GSN send is
                    // never read.
                    if (port.SendCommand("AT+CGSN" + DisplayMetrics.NewLine, out response))
                    {
                        serialNumber = response.Trim();
                        // Keeps the text that starts two characters after the last
                        // DisplayMetrics.NewLine. For example, with a two-character NewLine,
                        // trimmed "ECHO" + NewLine + "123" becomes "123".
                        int j = serialNumber.LastIndexOf(DisplayMetrics.NewLine);
                        if (j >= 0)
                        {
                            serialNumber = serialNumber.Substring(j + 2, serialNumber.Length - (j + 2));
                        }

                        serialLoaded = true;
                    }

                    port.Close();
                }
            }
            catch
            {
                
            }
            finally
            {
                port.Release(false);
            }
        }
        /// <summary>
        /// Tries to open the Bluetooth port up to 10 times, sleeping 250 ms after each failure,
        /// about 2.5 seconds at most. It stops after the first successful open, whether or not a
        /// serial was read.
        /// </summary>
        private void ReadBluetoothSerial()
        {            
            PortConnection port = new PortConnection();
            try
            {
                serialNumber = "";

                for (int attempt = 0; attempt < 10; attempt++)
                {
                    bool opened = port.Open("BLUETOOTH_BTN_MFG_SSP", 0, 0x00, 0x00, 0x00, "", "9e7f58e194464391ab65022ba09d01d8", "QN<0z", Handshake.None, 0, null);

                    if (opened)
                    {
                        {
                            string response;
                            for (int i = 0; i < 2; i++)
                            {
                                if (port.SendCommand("AT+CGSN" + DisplayMetrics.NewLine, out response))
                                {
                                    // The serial is taken from the fourth comma-separated field of
                                    // the response. Shorter responses are ignored, and the command
                                    // is sent at most twice.
                                    string[] fields = response.Split(new char[] { ',' });
                                    if (fields.Length > 3)
                                    {
                                        serialNumber = fields[3].Trim();
                                        int j = serialNumber.LastIndexOf(DisplayMetrics.NewLine);
                                        if (j >= 0)
                                        {
                                            serialNumber = serialNumber.Substring(j + 2, serialNumber.Length - (j + 2));
                                        }

                                        serialLoaded = true;

                                        break;
                                    }
                                }
                            }
                        }

                        port.Close();
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(250);
                    }
                }
            }
            catch
            {

            }
            finally
            {
                port.Release(false);
            }
        }

        /// <summary>
        /// Reads Phone.IMEI only once. Later calls reuse the cached value, even when it was empty.
        /// </summary>
        private void LoadPhoneImei()
        {
            if (!phoneImeiLoaded)
            {
                phoneImei = Phone.IMEI;
                phoneImeiLoaded = true;
            }
        }

        /// <summary>
        /// String.Split always returns at least one element, so for any text this returns the part
        /// before the first '#', or the whole text when there is no '#'.
        /// </summary>
        public  string GetProductCode()
        {
            string text = LicenseText;
            string[] parts = text.Split(new char[] { '#' });
            if (parts.Length > 0)
            {
                return parts[0];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the second '#'-field, for example "Name" from "P#Name#...", or an empty string
        /// when there is no '#'.
        /// </summary>
        public  string GetLicensee()
        {
            string text = LicenseText;
            string[] parts = text.Split(new char[] { '#' });
            if (parts.Length > 1)
            {
                return parts[1];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Reads the third '#'-field and drops any prefix up to and including '=' when that '=' is
        /// not the first character. The remainder must be exactly 8 characters. Characters 0-3 go
        /// to the year argument, 4-5 to the month and 6-7 to the day. Out-of-range numbers make the
        /// DateTime constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public  DateTime GetExpiryDate()
        {
            string text = LicenseText;
            string[] parts = text.Split(new char[] { '#' });
            if (parts.Length > 2)
            {
                int j = parts[2].IndexOf('=');
                string s;

                if (j > 0)
                {
                    s = parts[2].Substring(j + 1);
                }
                else
                {
                    s = parts[2];
                }

                if (s.Length == 8)
                {
                    string d = s.Substring(0, 4);
                    string m = s.Substring(4, 2);
                    string y = s.Substring(6, 2);

                    return new DateTime(DisplayMetrics.ToInt(d), DisplayMetrics.ToInt(m), DisplayMetrics.ToInt(y));
                }
                else
                {
                    return new DateTime(2000, 1, 1);
                }
            }
            else
            {
                return new DateTime(2000, 1, 1);
            }
        }
        /// <summary>
        /// Reads the fourth '#'-field with the same '=' prefix rule. Only a 3-character value is
        /// converted through DisplayMetrics.ToInt; a missing or wrongly sized field yields 999. For
        /// example, "v=120" yields ToInt("120").
        /// </summary>
        public int GetVersionCode()
        {
            string text = LicenseText;
            string[] parts = text.Split(new char[] { '#' });
            if (parts.Length > 3)
            {
                int j = parts[3].IndexOf('=');
                string s;

                if (j > 0)
                {
                    s = parts[3].Substring(j + 1);
                }
                else
                {
                    s = parts[3];
                }

                if (s.Length == 3)
                {
                    return DisplayMetrics.ToInt(s);
                }
                else
                {
                    return 999;
                }
            }
            else
            {
                return 999;
            }
        }
        /// <summary>
        /// Finds the first "##" pair in StoredKey. When it lies past index 0, the check goes to
        /// base.VerifyKey. In the serial and Bluetooth modes, an equal-length key also passes when
        /// every byte from index 20, right after the hash, up to the separator matches the freshly
        /// built key. Without such a separator, the built key is cut at its own first "##" and must
        /// equal StoredKey exactly.
        /// </summary>
        public override bool VerifyKey()
        {
            byte[] stored = StoredKey;
            byte[] computed = BuildKeyBytes();

            // -1 means no separator was found. A pair at index 0 also takes the exact-comparison
            // branch, because the test below requires a position greater than 0.
            int separator = -1;
            for (int i = 0; i < stored.Length; i++)
            {
                if (i < stored.Length - 1 && stored[i] == '#' && stored[i + 1] == '#')
                {
                    separator = i;
                    break;
                }
            }

            if (separator > 0)
            {
                if (DisplayMetrics.Mode == DeviceModel.ModemImei || DisplayMetrics.Mode == DeviceModel.BluetoothSerial || DisplayMetrics.Mode == DeviceModel.BluetoothSerialV2)
                {
                    if (stored.Length == computed.Length)
                    {
                        bool baseResult = base.VerifyKey();

                        if (!baseResult)
                        {
                            int j = 0;

                            for (int i = 20; i < separator; i++)
                            {
                                if (stored[i] == computed[i])
                                {
                                    j++;
                                }
                            }

                            // separator - 20 is the number of bytes compared. For example, with
                            // the separator at 35, all 15 bytes from index 20 to 34 must match.
                            if (separator - 20 == j)
                            {
                                return true;
                            }
                            else
                            {
                                return base.VerifyKey();
                            }
                        }
                        else
                        {
                            return baseResult;
                        }
                    }
                }
                return base.VerifyKey();
            }
            else
            {
                for (int i = 0; i < computed.Length; i++)
                {
                    if (i < computed.Length - 1 && computed[i] == '#' && computed[i + 1] == '#')
                    {
                        separator = i;
                        break;
                    }
                }
                // Array.Resize keeps only the bytes before the first "##" of the built key, so the
                // comparison covers just that prefix.
                Array.Resize(ref computed, separator);

                if (BytesEqual(computed, stored))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Compares length first, then byte by byte. Any exception, such as a null argument, is
        /// caught and yields false.
        /// </summary>
        private bool BytesEqual(byte[] first, byte[] second)
        {
            try
            {
                if (first.Length != second.Length)
                {
                    return false;
                }

                for (int i = 0; i < first.Length; i++)
                {
                    if (first[i] != second[i])
                    {
                        return false;
                    }
                }

                return true;
            }
            catch
            {

            }

            return false;
        }

        /// <summary>
        /// Deleting the stored install code makes the next GetInstallId generate a new one, which
        /// changes the trailing bytes of every built key. RegistryKey.DeleteValue throws when the
        /// value is absent.
        /// </summary>
        public void ClearRegistration()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
            if (key != null)
            {
                key.DeleteValue("c78c56b54e23eb65bc88c06f6c16b37b");
                key.Close();
                key.Flush();
            }
        }

        /// <summary>
        /// Returns true when the application may continue. Within 30 days of expiry, a Yes to the
        /// question opens ActivationForm and returns false, whatever the dialog result. After
        /// expiry, the activation dialog always follows unless the SkipTrialPrompt option is set.
        /// </summary>
        public bool CheckTrial()
        {
            DateTime expiry = GetExpiryDate();
            if (NavigationForm.CurrentDate < expiry)
            {
                // The expiry test uses NavigationForm.CurrentDate, but the remaining days are
                // counted from DateTime.Today. The two can disagree, which is why a negative Days
                // value can be reached inside this branch.
                TimeSpan remaining = expiry.Subtract(DateTime.Today);

                if (remaining.Days <= 30)
                {
                    string message = "MSG41_WARNING#" + DisplayMetrics.ErrorSeparator;

                    // The message keys are joined with DisplayMetrics.ErrorSeparator. The day
                    // count is inserted only when it is not negative.
                    if (remaining.Days >= 0)
                    {
                        message += "MSG41_";

                        message += DisplayMetrics.ErrorSeparator + "MSG42_" + remaining.Days.ToString() + DisplayMetrics.ErrorSeparator + "MSG43_";
                    }
                    else
                    {
                        message += "MSG44_" + DisplayMetrics.ErrorSeparator + "MSG45_";
                    }

                    if (HasOption((int)AppHost.SkipTrialPrompt) == false)
                    {
                        if (Logger.ShowQuestion(message) == DialogResult.Yes)
                        {
                            ActivationForm form = new ActivationForm();

                            bool cancelled = form.ShowDialog() == DialogResult.Cancel;

                            form.Dispose();

                            return false;
                        }
                    }

                    return true;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // Past expiry, the warning and the activation dialog are shown only when the skip
                // option is off. Either way, the dialog path returns false.
                if (HasOption((int)AppHost.SkipTrialPrompt) == false)
                {
                    string message = "MSG49_" + DisplayMetrics.ErrorSeparator;
                    message += "MSG50_" + DisplayMetrics.NewLine;
                    message += "MSG51_";

                    Logger.ShowWarning(message);

                    ActivationForm form = new ActivationForm();

                    bool cancelled = form.ShowDialog() == DialogResult.Cancel;

                    form.Dispose();

                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// version is always assigned. shown and cancelled change only on a mismatch with
        /// showMessage true; otherwise they keep the caller's values.
        /// </summary>
        public void ValidateVersion(bool showMessage, out int version, ref bool shown, ref bool cancelled)
        {
            version = GetVersionCode();
            // Convert.ToByte turns the option flag into 1 or 0. For example, license code 120
            // gives 120 when the option is set and 0 when it is not, and 0 mismatches any non-zero
            // product version.
            version = Math.Abs((short)Convert.ToByte(HasOption((int)AppHost.VersionFactor))) * version;
            // Both sides are multiplied by 100 before comparing. On a mismatch the warning names
            // the licensee, and cancelled records whether ActivationForm was closed with Cancel.
            if (version * 100 != NavigationForm.ProductVersion * 100)
            {
                if (showMessage)
                {
                    string message = "MSG52_" + DisplayMetrics.ErrorSeparator;
                    message += "MSG53_" + DisplayMetrics.ErrorSeparator;
                    message += "MSG54_" + GetLicensee();

                    Logger.ShowWarning(message);

                    ActivationForm form = new ActivationForm();

                    cancelled = form.ShowDialog() == DialogResult.Cancel;

                    form.Dispose();

                    shown = true;
                }
            }
        }
    }

}
