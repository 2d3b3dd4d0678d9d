using System;
using System.Security.Cryptography;
using System.Text;

namespace PeldaNor
{
    /// <summary>
    /// Builds the validation hash of a submitted score: Sha256Hex(Obfuscate(text)).
    /// </summary>
    public static class SecurityUtils
    {
        /// <summary>
        /// SHA-256 of the UTF-8 bytes, as lowercase hex.
        /// </summary>
        public static string Sha256Hex(string value)
        {
            return Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(value)));
        }

        /// <summary>
        /// The characters in reverse order, e.g. "249769" gives "967942".
        /// </summary>
        public static string Obfuscate(string value)
        {
            char[] characters = value.ToCharArray();
            Array.Reverse(characters);
            return new string(characters);
        }
    }
}
