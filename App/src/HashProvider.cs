// Stand-in for the device's native hash call (the crypto API of the handheld's system library,
// not available here): ComputeHash gives the SHA-1 of the data, as the licence code asks for.
using System;
using System.Security.Cryptography;

namespace App
{
    internal static partial class HashProvider
    {
        /// <summary>
        /// Puts the SHA-1 hash of data's first length bytes into hash (20 bytes) and its length
        /// into hashLength. algorithm 1 is SHA-1, the only one the code asks for. Returns 0 on
        /// success, -1 when the arguments do not allow it.
        /// </summary>
        public static int ComputeHash(byte[] data, int length, int algorithm, byte[] hash, out uint hashLength)
        {
            hashLength = 0;
            if (data == null || hash == null || algorithm != 1 || length < 0 || length > data.Length || hash.Length < 20)
            {
                return -1;
            }
            byte[] result;
            using (SHA1 sha = SHA1.Create())
            {
                result = sha.ComputeHash(data, 0, length);
            }
            Buffer.BlockCopy(result, 0, hash, 0, result.Length);
            hashLength = (uint)result.Length;
            return 0;
        }
    }
}
