using System;
using System.Security.Cryptography;
using System.Text;

namespace App
{
    /// <summary>
    /// The registration record: Compute gives the keyed hash (HMAC-SHA1) of Data under Seed as
    /// Result, the form a licence key takes; Generate gives a new install code (Code) from the
    /// product name and a salt.
    /// </summary>
    internal sealed class RegistrationRecord
    {
        public string Seed = "";
        public string Data = "";
        public string Result = "";
        public string ProductName = "";
        public string Salt = "";
        public string Code = "";

        public bool Compute()
        {
            if (string.IsNullOrEmpty(this.Seed) || this.Data == null)
            {
                this.Result = "";
                return false;
            }
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(this.Seed)))
            {
                this.Result = ToHex(hmac.ComputeHash(Encoding.UTF8.GetBytes(this.Data)));
            }
            return true;
        }

        public void Generate()
        {
            using (SHA1 sha = SHA1.Create())
            {
                this.Code = ToHex(sha.ComputeHash(Encoding.UTF8.GetBytes(this.ProductName + "#" + this.Salt))).Substring(0, 16);
            }
        }

        private static string ToHex(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", "");
        }
    }
}
