/*
 * Decodes Base64 text into bytes, then reads those bytes as UTF-16 little-endian characters.
 */
using System;
using System.Text;

namespace App.StringDecoding
{
    internal partial class Base64Decoder
    {
        internal static string DecodeBase64(string e)
        {
            // Throws FormatException when the input is not valid Base64.
            byte[] s = Convert.FromBase64String(e);
            return Encoding.Unicode.GetString(s, 0, s.Length);
        }
    }
}
