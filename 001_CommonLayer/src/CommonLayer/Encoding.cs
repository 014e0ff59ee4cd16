using System;

namespace CommonLayer
{
    /// <summary>
    /// Coding of the users' passwords as they are stored (Base64 of the UTF-8 text).
    /// </summary>
    public class Encoding
    {
        public string PasswordEncoding(string password, string name)
        {
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(password));
        }

        public string CheckAnddDecodePassword(string coded, string name)
        {
            try
            {
                return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(coded));
            }
            catch (FormatException)
            {
                return coded;
            }
        }
    }
}
