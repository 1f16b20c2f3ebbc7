using System.Security.Cryptography;
using System.Text;

namespace DalteLix.Classes
{
    public static class HashGenerator
    {
        /// <summary>
        /// Computes the SHA256 hash of the value and returns it as an upper-case hex string.
        /// </summary>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        public static string ComputeHash(string rawValue)
        {
            // Unsalted SHA-256 of the UTF-8 bytes. The output is always 64 hex characters, for
            // example "ABC" becomes 64 upper-case digits.
            byte[] hashBuffer = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(rawValue));
            var builder = new StringBuilder();
            for (int i = 0; i < hashBuffer.Length; i++)
            {
                builder.Append(hashBuffer[i].ToString("x2"));
            }
            // Upper case, so stored hashes such as those set in the V3 upgrade must be compared in
            // the same case.
            return builder.ToString().ToUpper();
        }
    }
}
