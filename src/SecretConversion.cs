using System.Security.Cryptography;
using System.Text;

namespace ImageAcquisition
{
    public class SecretConversion
    {
        /// <summary>
        /// The one-way form of a password in which the licence list holds it: the lowercase hex
        /// SHA-256 of its UTF-8 bytes.
        /// </summary>
        public string PassConvert(string pass)
        {
            StringBuilder hex = new StringBuilder();
            using (SHA256 sha = SHA256.Create())
            {
                foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(pass))) hex.Append(b.ToString("x2"));
            }
            return hex.ToString();
        }
    }
}
