/*
 * Checks Addin.Decode in two ways: it must recover a password from text made by this test's own
 * Encode, which appends Addin.saltLength random bytes to the UTF-8 password and encrypts the
 * result with TripleDES; and it must return an empty string for input that is not Base64.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using GlobalCustomerEditAddin;
using Xunit;

namespace GlobalCustomerEdit.Tests
{
    public class AddinTests
    {
        /// <summary>Encodes as the README says: TripleDES-ECB-PKCS7 over the UTF-8 password and 32 salt bytes.</summary>
        public static string Encode(string sPassword)
        {
            byte[] salt = new byte[Addin.saltLength];
            new Random().NextBytes(salt);
            byte[] msg = Encoding.UTF8.GetBytes(sPassword).Concat(salt).ToArray();
            using (TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider())
            {
                tdes.Key = new byte[] { 0x0B, 0xB0, 0x28, 0xED, 0x42, 0xAF, 0x10, 0x45, 0xF9, 0x29, 0xAD, 0x4D, 0x97, 0x2C, 0x20, 0xE4 };
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;
                return Convert.ToBase64String(tdes.CreateEncryptor().TransformFinalBlock(msg, 0, msg.Length));
            }
        }

        [Fact]
        public void DecodeReadsAStoredPassword()
        {
            // The quote, space and ö make sure that punctuation and multi-byte UTF-8 characters
            // survive the round trip, even though the salt differs on every run.
            Assert.Equal("Pa'ss wörd", Addin.Decode(Encode("Pa'ss wörd")));
        }

        [Fact]
        public void DecodeOfNonBase64IsEmpty()
        {
            Assert.Equal("", Addin.Decode("not base64!"));
        }
    }
}
