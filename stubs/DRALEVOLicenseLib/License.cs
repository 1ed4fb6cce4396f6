// Stand-in for the maker's licence library, which can't be had: it refuses every licence code.
// No key exists for it.
using System;
using System.Security.Cryptography;
using System.Text;

namespace DRALEVOLicenseLib
{
    public static class License
    {
        public static bool VerifyLicense(string sLicenseCode, string sLicenseID)
        {
            return false;
        }

        public static string GenerateLicenseID(string sProduct)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(sProduct + "|" + Environment.MachineName));
                return BitConverter.ToString(hash, 0, 8).Replace("-", "");
            }
        }
    }
}
