using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace Reporting
{
    /// <summary>
    ///   埋め込みリソースから文字列を取り出すクラスです。
    /// </summary>
    internal sealed class EmbeddedStrings
    {
        /// <summary>
        ///   復号済みの文字列テーブル
        /// </summary>
        internal static readonly byte[] StringTable;

        static EmbeddedStrings()
        {
            if (StringTable == null)
            {
                string resourceName = "TFNFRXh0JA==";
                byte[] nameBytes = Convert.FromBase64String(resourceName);
                resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                StringTable = ResourceDecryptor.DecryptWithLength(97L, stream);
            }
        }

        /// <summary>
        ///   指定位置の文字列を取得します。
        /// </summary>
        internal static string GetString(int offset)
        {
            int length = 0;

            // 先頭バイトの上位ビットで長さの格納形式を判定する
            if ((StringTable[offset] & 0x80) == 0)
            {
                length = StringTable[offset];
                offset++;
            }
            else if ((StringTable[offset] & 0x40) == 0)
            {
                length = (StringTable[offset] & ~0x80) << 8;
                length |= StringTable[offset + 1];
                offset += 2;
            }
            else
            {
                length = (StringTable[offset] & ~0xC0) << 24;
                length |= StringTable[offset + 1] << 16;
                length |= StringTable[offset + 2] << 8;
                length |= StringTable[offset + 3];
                offset += 4;
            }

            if (length < 1)
            {
                return string.Empty;
            }

            string value = Encoding.Unicode.GetString(StringTable, offset, length);
            return string.Intern(value);
        }
    }
}
