using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace Minotec
{
    /// <summary>
    /// Parses 3DMark license key to get the software edition, it's number of activations and
    /// checks that the key has not been modified. 
    /// The key looks like 3DMP-BAAC-VAAA-BAAC-VAAA, where "VAAA" is data and "BAAC" is checksums.
    /// Three "fake" ascii digits are stored into single byte, so 3 chars equals to one byte. 
    /// Type contains 2-bit edition identifier in low bits and 2-bit activation license(1,2,5 or 10) identifier in high bits.
    /// </summary>
    internal sealed class LicenseKey
    {
        private readonly long id;
        private readonly string productCode;
        private readonly string typeCode;
        private readonly string providedChecksum;
        private readonly string checksumSecret;

        /// <summary>
        /// Number of bytes in the encoded id
        /// </summary>
        public static readonly int idByteCount = 8;

        /// <summary>
        /// Number of characters in the ID section of the key.
        /// </summary>
        public static readonly int idCharacterCount = 14;

        /// <summary>
        /// Number of bytes in the encoded checksum
        /// </summary>
        public static readonly int checksumBytes = 4;
        public static readonly int checksumBits = 29;

        /// <summary>
        /// Number of characters in the checksum key section.
        /// </summary>
        public static readonly int checksumCharacterCount = 6;

        /// <summary>
        /// Regex snippet which matches the prefix key section separated by dashes, like "3DMP" (without the quotes).
        /// </summary>
        private static readonly string prefixPartRegex = "[A-Z0-9]{1,5}";

        /// <summary>
        /// Regex snippet which matches the data key section separated by dashes, like "ABCDE" (without the quotes).
        /// </summary>
        private static readonly string dataPartRegex = "[" + Base29EncodedData.alphabet + "]{5}";

        private static readonly Regex whiteSpacePattern = new Regex("\\s+");

        /// <summary>
        /// The key has two prefix groups of 1 to 5 characters and four data groups of exactly 5,
        /// giving 20 data characters. The first 14 are the id and the last 6 the checksum, so the
        /// fourth group holds 4 id characters followed by the first checksum character.
        /// </summary>
        private static readonly Regex licenseKeyPattern = new Regex("^(" + prefixPartRegex + ")-(" + prefixPartRegex +")-"
                                                     + "(" + dataPartRegex + ")-(" + dataPartRegex + ")-(" + dataPartRegex + ")-(" + dataPartRegex + ")$");

        /// <summary>
        /// Returns a LicenseKey object for the given key.
        /// </summary>
        /// <returns>a LicenseKey object</returns>
        public static LicenseKey ValueOf(string input, string checksumSecret)
        {
            // Whitespace is removed and letters upper-cased before matching, because the pattern
            // is anchored and only accepts upper-case prefixes.
            input = whiteSpacePattern.Replace(input, "");
            input = input.ToUpper();//Some people don't read instructions and type that 3dmark is 3dmARK etc. This just makes us human again.

            //Double check that we don't accidentally match partial strings.
            Match licenseKeyMatcher = licenseKeyPattern.Match(input);
            if (!licenseKeyMatcher.Success)
            {
                throw new ArgumentException("Input does not look like license key: " + input);
            }

            // Joining groups 3 to 6 gives the 20 data characters. The dashes inside the data do
            // not mark the id/checksum boundary.
            string data = licenseKeyMatcher.Groups[3].Value + licenseKeyMatcher.Groups[4].Value + 
                                            licenseKeyMatcher.Groups[5].Value + licenseKeyMatcher.Groups[6].Value;

            string encodedId = data.Substring(0, idCharacterCount);
            string encodedChecksum = data.Substring(idCharacterCount, checksumCharacterCount);

            string productCode = licenseKeyMatcher.Groups[1].Value;
            string typeCode = licenseKeyMatcher.Groups[2].Value;

            // The 14 id characters become idByteCount (8) bytes, which are read as a big-endian
            // long.
            Base29EncodedData base29Id = Base29EncodedData.valueOfEncoded(encodedId, idByteCount);
            long id = bytesToLong(base29Id.Data);

            return new LicenseKey(id, productCode, typeCode, checksumSecret, encodedChecksum);
        }

        /// <summary>
        /// Constructs the license key from given ID, type and checksum.
        /// </summary>
        private LicenseKey(long id, string productCode, string typeCode, string checksumSecret, string encodedChecksum)
        {
            // A null secret throws NullReferenceException here rather than ArgumentException.
            if (checksumSecret.Length == 0)
            {
                throw new ArgumentException();
            }

            this.id = id;
            this.productCode = productCode;
            this.typeCode = typeCode;
            this.providedChecksum = encodedChecksum;
            this.checksumSecret = checksumSecret;
        }

        /// <summary>
        /// Keeps the checksum as it was typed, so for an altered key this differs from
        /// GetValidKeyString.
        /// </summary>
        public string GetKeyString()
        {
            string checksumString;
            if (providedChecksum.Length == 0)
            {
                checksumString = computeChecksum();
            }
            else
            {
                checksumString = providedChecksum; 
            }
            return (getPartWithoutChecksum() + getChecksumPart(checksumString));
        }

        public string GetValidKeyString()
        {
            string checksumString = computeChecksum();
            return (getPartWithoutChecksum() + getChecksumPart(checksumString));
        }

        public string TypeCode
        {
            get
            {
                return typeCode;
            }
        }

        public string ProductCode
        {
            get
            {
                return productCode;
            }
        }

        public long Id
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// Compares against a checksum recomputed from the secret and the re-encoded key. The
        /// result depends on using the same secret that produced the key.
        /// </summary>
        public bool GetIsValid()
        {
            if (providedChecksum.Length == 0)
            {
                return true; // Key did not contain a checksum, so it's valid.
            }

            return computeChecksum().Equals(providedChecksum);
        }

        /// <summary>
        /// Needs at least 6 characters. The first one follows the 4 id characters in the fourth
        /// data group, and the other 5 form the last group.
        /// </summary>
        private string getChecksumPart(string checksum)
        {
            return checksum.Substring(0, 1) + "-" + checksum.Substring(1, 5);
        }

        /// <summary>
        /// Rebuilt from Id rather than from the typed text, so the output is normalised. The
        /// encoded id is split 5 + 5 + 4 and must have at least 14 characters.
        /// </summary>
        private string getPartWithoutChecksum()
        {
            Base29EncodedData Base29Id = Base29EncodedData.valueOf(longToBytes(Id));
            string id = Base29Id.Encoded;

            string partWithoutChecksum = ProductCode + "-" + TypeCode + "-" +
                                                id.Substring(0, 5) + "-" + id.Substring(5, 5) + "-" + id.Substring(10, 4);
            return partWithoutChecksum;
        }

        private string computeChecksum()
        {
            // Because the secret is prefixed, a matching checksum can only be produced by someone
            // who knows the secret.
            string checksumData = checksumSecret + "-" + getPartWithoutChecksum();
       
            byte[] checksumHash = HashStringToBytes(checksumData, checksumBytes);

            // With 29 bits, 29 % 8 = 5, so the mask is 0xFF >> 3 = 0x1F. The first hash byte keeps
            // 5 bits, and the four bytes carry 5 + 24 = 29 bits.
            int bitsOnFirstByte = checksumBits % 8;
            if (bitsOnFirstByte != 0)
            {
                checksumHash[0] &= (byte)(0xFF >> 8 - checksumBits % 8 );
            }

            Base29EncodedData encodedChecksum = Base29EncodedData.valueOf(checksumHash);
           
            string encodedChecksumString = encodedChecksum.Encoded;

            // When the top byte is partial, the leading encoded character is dropped. What remains
            // must still have at least 6 characters for getChecksumPart.
            if (bitsOnFirstByte != 0)
            {
                encodedChecksumString = encodedChecksumString.Substring(1);
            }

            return(encodedChecksumString);
        }

        /// <summary>
        /// Returns the first bytesRequired bytes of the 64-byte SHA-512 digest. Asking for more
        /// than 64 makes Array.Copy throw.
        /// </summary>
        public static byte[] HashStringToBytes(string secret, int bytesRequired)
        {
            SHA512 sha512ro = SHA512.Create();
            byte[] secretHash = new byte[bytesRequired];

            byte[] digest = HashStringToBytes(secret);

            Array.Copy(digest, 0, secretHash, 0, bytesRequired);
            return secretHash;
        }

        public static byte[] HashStringToBytes(string secret)
        {
            SHA512 sha512 = SHA512.Create();

            // ASCII encoding turns any non-ASCII character into '?', so such strings hash the same
            // as their '?' forms.
            Encoding encoding = Encoding.ASCII;
            byte[] data = encoding.GetBytes(secret.ToCharArray());

            sha512.TransformFinalBlock(data, 0, data.Length);
            return sha512.Hash;
        }

        private static byte[] longToBytes(long value)
        {
            byte[] bytes = BitConverter.GetBytes(value); 
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        /// <summary>
        /// On little-endian machines this reverses the given array in place, leaving the caller's
        /// array reordered. The array needs at least 8 bytes.
        /// </summary>
        private static long bytesToLong(byte[] bytes)
        {
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            long value = BitConverter.ToInt64(bytes, 0);
            return value; 
        }

        /// <summary>
        /// Only for debugging
        /// </summary>
        public string Text()
        {
            return "LicenseKey [" + "id=" + id + ", productCode=" +
                    productCode + ", typeCode=" + typeCode + "]";
        }

        /// <summary>
        /// Hashes the key string with its provided checksum, not a recomputed one.
        /// </summary>
        public string GetSha512Base64Hash()
        {
            string keyString = this.GetKeyString();
            byte[] hash = HashStringToBytes(keyString);
            string hashString = Convert.ToBase64String(hash);

            hashString = whiteSpacePattern.Replace(hashString, ""); // Trim white spaces
            return hashString;
        }
    }
}
