using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Text.RegularExpressions;
namespace BenchmarkClient {
    internal sealed partial class LicenseKey {

        // id of the license
        private readonly long qn;

        // product code of the license
        private readonly string qo;

        // type of the license
        private readonly string qp;

        /// <summary>
        /// Checksum of the license.
        /// </summary>
        private readonly string qq;

        // Checksum secret used by the license generation algorithm.
        private readonly string qr;


        /// <summary>
        /// An id is 8 bytes, the size of a long.
        /// </summary>
        public static readonly int idByteCount = 8;
        /// <summary>
        /// ValueOf takes the first 14 key characters as the id and the next 6 as the checksum, so
        /// the key body must have at least 20 characters.
        /// </summary>
        public static readonly int idCharacterCount = 14;
        public static readonly int checksumBytes = 4;
        /// <summary>
        /// Four checksum bytes hold 32 bits; 3 of them are dropped, leaving 29.
        /// </summary>
        public static readonly int checksumBits = 29; // Number of bits of the checksum after trimming the extra bits.
        public static readonly int checksumCharacterCount = 6;


        // Regular expression for valid characters of the secret
        private static readonly string qs = StringTable.DecodeAt22310Len26();

        // Regular expression for valid characters of the supplied license.
        private static readonly string qt = StringTable.DecodeAt854Len2() + KeyEncoding.alphabet + StringTable.DecodeAt31938Len8();

        // Regular expression used for filtering unwanted characters from the license to formalize it.
        private static readonly Regex qu = new Regex(StringTable.DecodeAt14536Len6());
        /// <summary>
        /// ValueOf reads groups 1 to 6 by position: 1 is the product code, 2 the type, and 3 to 6
        /// the key body. The pattern must keep six capture groups in that order.
        /// </summary>
        private static readonly Regex qv = new Regex(StringTable.DecodeAt1662Len4() + qs + StringTable.DecodeAt1458Len6() + qs + StringTable.DecodeAt1458Len6() + qt + StringTable.DecodeAt1458Len6() + qt + StringTable.DecodeAt1458Len6() + qt + StringTable.DecodeAt1458Len6() + qt + StringTable.DecodeAt1436Len4());

        /// <summary>
        /// Parses a typed key into its parts. It does not check the checksum; GetIsValid does that.
        /// A null input throws from Regex.Replace.
        /// </summary>
        public static LicenseKey ValueOf(string input, String checksumSecret) {
            // Remove all spaces and other unused characters and change everything to uppercase.
            input = qu.Replace(input, "");
            input = input.ToUpper();

            var m = qv.Match(input);

            if (!m.Success) {
                throw new ArgumentException(StringTable.DecodeAt24702Len76() + input);
            }


            string id_product = m.Groups[3].Value + m.Groups[4].Value + m.Groups[5].Value + m.Groups[6].Value; // id + checksum
            // Despite its name, csum holds the id characters. They are decoded into idByteCount
            // bytes.
            string csum = id_product.Substring(0, idCharacterCount);  // extract id
            // Substring throws ArgumentOutOfRangeException if groups 3 to 6 together have fewer
            // than 20 characters.
            string encv = id_product.Substring(idCharacterCount, checksumCharacterCount);  // extract checksum
            string prod = m.Groups[1].Value;       // product code
            string t = m.Groups[2].Value;          // type of the license

            var decoded = KeyEncoding.valueOfEncoded(csum, idByteCount);

            long id = qz(decoded.Data);

            var lic = new LicenseKey(id, prod, t, checksumSecret, encv);


            return lic;
        }

        private LicenseKey(long id, string code, string type, string secret, string checksum) {
            // An empty secret is rejected. A null secret throws NullReferenceException here.
            if (secret.Length == 0) {
                throw new ArgumentException();
            }

            qn = id;
            qo = code;
            qp = type;
            qq = checksum;

            qr = secret;
        }

        /// <summary>
        /// Returns a string needed to build a license key using an additional secret.
        /// </summary>
        public String GetKeyString() {
            string sec;

            // A stored checksum is used as given, so this rebuilds the key as it was typed even
            // when the checksum is wrong.
            if (qq.Length == 0) {
                sec = qy();
            } else {
                sec = qq;
            }

            return qx() + qw(sec);
        }

        public String GetValidKeyString() {
            // Always uses a checksum computed from the secret, whatever checksum was stored.
            string sec = qy();

            return qx() + qw(sec);
        }

        /// <summary>
        /// Product type string.
        /// </summary>
        public string TypeCode {
            get {
                return qp;
            }
        }

        /// <summary>
        /// Product code string.
        /// </summary>
        public string ProductCode {
            get {
                return qo;
            }
        }

        /// <summary>
        /// Id as long.
        /// </summary>
        public long Id {
            get {
                return qn;
            }
        }

        /// <summary>
        /// Checks the validity of the license.
        /// </summary>
        public bool GetIsValid() {
            if (qq.Length == 0) {
                return true;
            }

            // string.Equals is ordinal and case-sensitive. ValueOf upper-cased the stored
            // checksum, so qy must return the same case for a match.
            return (qy().Equals(qq));
        }

        /// <summary>
        /// Computes SHA512 from the supplied string and returns only the number of the bytes specified.
        /// </summary>
        public static byte[] HashStringToBytes(String secret, int bytesRequired) {
            // SHA-512 gives 64 bytes, so a bytesRequired above 64 makes Array.Copy throw. For
            // example, checksumBytes 4 keeps bytes 0 to 3.
            var sha512 = SHA512.Create();
            byte[] sha512Bytes = new byte[bytesRequired];

            byte[] output = HashStringToBytes(secret);

            Array.Copy(output, 0, sha512Bytes, 0, bytesRequired);

            return sha512Bytes;
        }

        /// <summary>
        /// Computes SHA512 from the supplied string and returns the result.
        /// </summary>
        public static byte[] HashStringToBytes(String secret) {
            // Get bytes for the expression

            var sha512 = SHA512.Create();
            var asciiEncoding = System.Text.Encoding.ASCII;
            // ASCII turns every non-ASCII character into '?', so secrets that differ only in such
            // characters hash the same.
            var itemBytes = asciiEncoding.GetBytes(secret.ToCharArray());

            // Compute the hash for bytes of the expression

            sha512.TransformFinalBlock(itemBytes, 0, itemBytes.Length);
            byte[] outputBytes = sha512.Hash;

            return outputBytes;
        }

        public String Text() {
            return StringTable.DecodeAt4792Len30() + qn + StringTable.DecodeAt4284Len28() + qo + StringTable.DecodeAt3574Len22() + qp + StringTable.DecodeAt872Len2();
        }


        /// <summary>
        /// Returns the base64 representation of SHA512 hash of the key string.
        /// </summary>
        public String GetSha512Base64Hash() {
            // The 64-byte hash gives 88 base64 characters. Filtering with qu may shorten that.
            var keyString = GetKeyString();

            // Compute hash
            byte[] outputBytes = HashStringToBytes(keyString);

            // Convert hash into base64 representation
            var hash = Convert.ToBase64String(outputBytes);

            // Filter the result
            hash = qu.Replace(hash, "");

            return hash;
        }

    }
}
