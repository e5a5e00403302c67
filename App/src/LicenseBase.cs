using System;
using System.Text;

namespace App
{
    /// <summary>
    /// A licence: the key stored for this device and the licence text it carries, with the check
    /// that the key belongs to this device and to that text. The stored key is the key proper,
    /// "##", then the licence text (product#licensee#exp=YYYYMMDD#ver=NNN#opt=N, opt holding the
    /// option bits). The key proper is RegistrationRecord's result over the device's key bytes
    /// (BuildKeyBytes) and the licence text, so neither can be changed alone. No code here makes a
    /// key: the program only reads one and checks it; a run without one is unlicensed.
    /// </summary>
    public abstract class LicenseBase
    {
        private byte[] storedKey;

        /// <summary>The key as stored for this device, or null when there is none.</summary>
        public byte[] StoredKey
        {
            get { return this.storedKey; }
            set { this.storedKey = value; }
        }

        /// <summary>The licence text after the key's "##", or "" when the key has none.</summary>
        public string LicenseText
        {
            get
            {
                int separator = FindSeparator(this.storedKey);
                if (separator < 0)
                {
                    return "";
                }
                return Encoding.UTF8.GetString(this.storedKey, separator + 2, this.storedKey.Length - separator - 2);
            }
        }

        /// <summary>The device's key bytes the key is bound to.</summary>
        public virtual byte[] BuildKeyBytes()
        {
            return GetKeyBytes();
        }

        /// <summary>The key bytes of a licence whose own class does not build them: none.</summary>
        public virtual byte[] GetKeyBytes()
        {
            return new byte[0];
        }

        /// <summary>
        /// True when the key proper is the record of this device's key bytes and the licence text.
        /// No key, a key without text and any failure give false.
        /// </summary>
        public virtual bool VerifyKey()
        {
            try
            {
                int separator = FindSeparator(this.storedKey);
                byte[] device = BuildKeyBytes();
                if (separator <= 0 || device == null || device.Length == 0)
                {
                    return false;
                }
                RegistrationRecord record = new RegistrationRecord();
                record.Seed = BitConverter.ToString(device);
                record.Data = LicenseText;
                if (!record.Compute())
                {
                    return false;
                }
                byte[] expected = Encoding.UTF8.GetBytes(record.Result);
                if (expected.Length != separator)
                {
                    return false;
                }
                int difference = 0;
                for (int i = 0; i < separator; i++)
                {
                    difference |= expected[i] ^ this.storedKey[i];
                }
                return difference == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Whether the licence text's option bits hold the option; no text holds none.</summary>
        public bool HasOption(int option)
        {
            string[] parts = LicenseText.Split('#');
            if (parts.Length < 5 || option < 0 || option > 31)
            {
                return false;
            }
            string value = parts[4].Substring(parts[4].IndexOf('=') + 1);
            uint bits;
            return uint.TryParse(value, out bits) && (bits & (1u << option)) != 0;
        }

        private static int FindSeparator(byte[] key)
        {
            if (key == null)
            {
                return -1;
            }
            for (int i = 0; i < key.Length - 1; i++)
            {
                if (key[i] == '#' && key[i + 1] == '#')
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
