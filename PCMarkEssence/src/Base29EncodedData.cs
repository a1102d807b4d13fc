using System;
using System.Numerics;

namespace Minotec
{
    /// <summary> Class representing Base29 encoding for arbitrary byte data </summary>
    internal sealed class Base29EncodedData
    {
        /// <summary> Returns instance that contains the byte data and its encoded representation </summary>
        public static Base29EncodedData valueOf(byte[] data)
        {
            // The encoded length depends only on the byte count, so leading zero bytes are kept as
            // leading first-alphabet characters.
            string encoded = encode(data);
            
            var result = new Base29EncodedData(data, encoded);

            return result;
        }

        /// <summary> Returns instance that contains encoded representation of data and optionally the byte data </summary>
        public static Base29EncodedData valueOfEncoded(string encoded, int expectedBytes)
        {
            // A non-positive expectedBytes means the byte count is derived from the encoded length
            // alone.
            var data = decode(encoded, expectedBytes);

            var result = new Base29EncodedData(data, encoded);

            return result;
        }

        /// <summary>
        /// Twenty-nine characters; a character's index in this string is its digit value, so
        /// reordering it changes every encoding.
        /// </summary>
        public static readonly string alphabet = "2345679ACDEFHJKLMNPQRSTUVWXYZ";
        public static readonly int alphabetSize = alphabet.Length;

        // Left-side byte data and encoded data are stored here
        private readonly byte[] data;
        private readonly string encoded;

        private static string encode(byte[] data)
        {
            var asBigInt = bytesToBigInteger(data);

            // Example: 16 bytes are 128 bits, and 128 / log2(29) ≈ 26.35 rounds up to 27
            // characters.
            var encodedByteSize = computeEncodedByteCount(data.Length);

            var encodedChars = new char[encodedByteSize];

            // Digits are filled from the right, least significant first, so the string reads most
            // significant digit first.
            for (int i = encodedByteSize - 1; i >= 0; --i)
            {
                BigInteger remainder;
                // After the loop the value is zero, since 29^n is at least 256^bytes for the
                // computed n.
                asBigInt = BigInteger.DivRem(asBigInt, bigIntegerAlphabetSize, out remainder);
                // The remainder is always below 29, so the byte cast cannot truncate it.
                encodedChars[i] = alphabet[(byte)remainder];
            }

            return new string(encodedChars);
        }

        private static byte[] decode(string encoded, int expectedBytes)
        {
            // Example: 27 characters give 27 × log2(29) / 8 ≈ 16.4, rounded up to 17, one more
            // than the 16 bytes that were encoded.
            int decodedByteCount = computeDecodedByteCount(encoded.Length);

            int outputByteCount;
            if (expectedBytes > 0)
            {
                // A count above what the characters can hold is rejected before any decoding work.
                if (decodedByteCount < expectedBytes)
                {
                    throw new ArgumentException("Message of given length can't produce expected number of bytes");
                }

                outputByteCount = expectedBytes;
            }
            else
            {
                outputByteCount = decodedByteCount;
            }

            BigInteger asBigInt = 0;
            BigInteger base29Coefficient = 1;

            // Walks from the rightmost character so each step multiplies the place value by 29.
            for (int i = encoded.Length - 1; i >= 0; --i)
            {
                // Lookup is case-sensitive and any character outside the alphabet fails the whole
                // decode.
                int base29Integer = alphabet.IndexOf(encoded[i]);
                if (base29Integer == -1)
                    throw new ArgumentException("Not in alphabet");

                asBigInt += base29Coefficient * base29Integer;
                base29Coefficient *= bigIntegerAlphabetSize;
            }

            return bigIntegerToBytes(asBigInt, outputByteCount);
        }

        private static readonly double bitsPerAlphabet = Math.Log(alphabetSize) / Math.Log(2);
        private static readonly int byteBits = 8;
        private static readonly BigInteger bigIntegerAlphabetSize = new BigInteger(alphabetSize);

        private static int computeEncodedByteCount(int byteCount)
        {
            // Example: 16 bytes give 128 / 4.858 ≈ 26.35.
            var bitFraction = byteCount * byteBits / bitsPerAlphabet;

            var actualBits = Math.Ceiling(bitFraction);

            return (int)actualBits;
        }

        private static int computeDecodedByteCount(int byteCount)
        {
            var bitFraction = byteCount * bitsPerAlphabet / byteBits;

            var actualBits = Math.Ceiling(bitFraction);

            return (int)actualBits;
        }

        private Base29EncodedData(byte[] data, string encoded)
        {
            // Assume data and encoded are in sync. There is no way to look up encoded data from binary or other way around.
            this.data = data;
            this.encoded = encoded;
        }

        public int ByteCount
        {
            get { return data.Length; }
        }

        public int EncodedByteCount
        {
            get { return encoded.Length; }
        }

        public byte[] Data
        {
            get { return (byte[])(data.Clone()); }
        }

        public string Encoded
        {
            get { return encoded; }
        }

        /// <summary>
        /// Treats the array as a big-endian unsigned number.
        /// </summary>
        private static BigInteger bytesToBigInteger(byte[] data)
        {
            // Copy the data to BigInteger supported form. 
            // Sign bit and least significat byte to first tab.
            // Keep original data least significat byte to lowest index byte.
            byte[] bigIntBytes = new byte[data.Length + 1];
            // Index 0 stays zero; after the reverse it becomes the most significant byte, which
            // keeps the value non-negative when the high bit of the first input byte is set.
            data.CopyTo(bigIntBytes, 1);
            // BigInteger reads little-endian, so the reversal makes the first input byte the most
            // significant.
            Array.Reverse(bigIntBytes);

            return new BigInteger(bigIntBytes);
        }

        private static byte[] bigIntegerToBytes(BigInteger input, int size)
        {
            var raw = input.ToByteArray();
            // Back to big-endian so the result lines up with the byte order of bytesToBigInteger.
            Array.Reverse(raw);

            var data = new byte[size];

            // Remove the sign bit if the size is correct
            if (raw.Length - 1 == size && raw[0] == 0)
            {
                Array.Copy(raw, 1, data, 0, size);
            }
            else
            {
                if (raw.Length > size)
                {
                    throw new ArgumentException("Parameter input wont fit in size bytes");
                }

                // Shorter results are right-aligned, leaving leading zero bytes.
                Array.Copy(raw, 0, data, size - raw.Length, raw.Length);
            }
            return data;
        }
    }
}
