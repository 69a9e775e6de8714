using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace OnDemandReader
{
    /// <summary>
    /// Simple reader wrapper for reading the current size of a word from disk. 
    /// </summary>
    public static class BinaryReaderExtension
    {
        /// <summary>
        /// Shared by every read in this class; it must be set to 4 or 8 before any header is read,
        /// since no other size is handled and it decides both byte counts and decoding.
        /// </summary>
        internal static int WordSize = 4;

        /// <summary>
        /// Computes the number of bytes needed for the given number of words and
        /// verifies that it fits in a single read and in the remaining stream.
        /// </summary>
        /// <param name="reader">current state of File handle</param>
        /// <param name="nwords">number of words to read</param>
        /// <returns>number of bytes to read</returns>
        private static int GetByteCount(BinaryReader reader, long nwords)
        {
            // The product is taken as a long so that a count of 3 * nentities near uint.MaxValue
            // cannot wrap; checked turns any overflow into an OverflowException.
            var bytes = checked(nwords * WordSize);
            // ReadBytes takes an int count, so any block above int.MaxValue bytes is rejected here
            // rather than being truncated by the cast below.
            if (bytes < 0 || bytes > int.MaxValue)
                throw new InvalidDataException("Requested block size " + bytes + " is out of range.");
            // On a non-seekable stream the length cannot be checked, and a short read then yields
            // fewer bytes than asked for.
            var stream = reader.BaseStream;
            // Rejecting a count larger than what is left in the file stops a corrupt header size
            // from allocating a huge array before the read fails.
            if (stream.CanSeek && bytes > stream.Length - stream.Position)
                throw new EndOfStreamException("Requested block size " + bytes + " exceeds the remaining file length.");
            return (int)bytes;
        }

        /// <summary>
        /// Reads a word as string
        /// </summary>
        /// <param name="reader">current state of File handle</param>
        /// <returns>word as string</returns>
        public static string ReadNewWordAsString(this BinaryReader reader)
        {
            // Concatenating the bytes one by one builds the title; each byte becomes the char with
            // the same code, so only single-byte text comes through unchanged.
            var word = "";
            // A title spans ten words, so 40 bytes with 4-byte words and 80 bytes with 8-byte
            // words.
            var chars = reader.ReadBytes(WordSize * 10);
            for (var i = 0; i < WordSize * 10; i++)
                word += (char)chars[i];
            return word;
        }

        /// <summary>
        /// Reads a word as unsigned int
        /// </summary>
        /// <param name="reader">current state of File handle</param>
        /// <returns>unsigned int decoded from word</returns>
        public static uint ReadNewWordAsUnsignedInt(this BinaryReader reader)
        {
            // With 8-byte words only the first four bytes are decoded; the rest are consumed so
            // the stream stays aligned to the next word.
            var values = reader.ReadBytes(WordSize);
            var result = BitConverter.ToUInt32(values, 0);
            return result;
        }

        /// <summary>
        /// Reads a word as float
        /// </summary>
        /// <param name="reader">current state of File handle</param>
        /// <returns>float decoded from word</returns>
        public static float ReadNewWordAsFloat(this BinaryReader reader)
        {
            var values = reader.ReadBytes(WordSize);

            float word = 0;
            // Any other word size leaves the result at 0 while still consuming the bytes.
            if (WordSize == 4)
                word = BitConverter.ToSingle(values, 0);
            else if (WordSize == 8)
                word = (float)BitConverter.ToDouble(values, 0);

            return word;
        }

        /// <summary>
        /// Reads a word as int
        /// </summary>
        /// <param name="reader">current state of File handle</param>
        /// <returns>int decoded from word</returns>
        public static int ReadNewWordAsInt(this BinaryReader reader)
        {
            // The word is read in full and its first four bytes are decoded as a signed 32-bit
            // value; with 8-byte words the rest keep the stream aligned to the next word.
            var values = reader.ReadBytes(WordSize);
            // Sign matters here: the header's integration point count uses negative values to
            // encode the deletion option.
            var word = BitConverter.ToInt32(values, 0);
            return word;
        }


        /// <summary>
        /// Reads 3D nodal coordinates
        /// </summary>
        /// <param name="reader">current state of File handle</param>
        /// <param name="nentities">total number of nodes</param>
        /// <returns>flattened array. size of 3*nentities </returns>
        public static double[] Read3DNodalList(this BinaryReader reader, uint nentities)
        {
            // The word count is multiplied as a long before the size check; e.g. 1000 nodes give
            // 3000 words, which is 12000 bytes at 4-byte words.
            var values = reader.ReadBytes(GetByteCount(reader, 3L * nentities));
            if (WordSize == 8)
            {
                // With 8-byte words the bytes map straight onto doubles, one per word.
                var buffer = new double[3 * nentities];
                Buffer.BlockCopy(values, 0, buffer, 0, values.Length);
                return buffer;
            }
            else
            {
                // With 4-byte words the bytes are laid out as floats first and then widened, so
                // callers always receive doubles whatever the word size.
                var buffer = new float[3 * nentities];
                Buffer.BlockCopy(values, 0, buffer, 0, values.Length);
                var newbuffer = new double[3 * nentities];
                Array.Copy(buffer, newbuffer, 3 * nentities);
                return newbuffer;
            }
        }


        /// <summary>
        /// Reads 2D nodal coordinates.
        /// </summary>
        /// <param name="reader">current state of File handle</param>
        /// <param name="nentities">Total number of nodes</param>
        /// <returns>flattened result. size 2*nentities</returns>
        public static double[] Read2DNodalList(this BinaryReader reader, uint nentities)
        {
            // Two coordinates per node; e.g. 500 nodes give 1000 words, which is 4000 bytes at
            // 4-byte words.
            var values = reader.ReadBytes(GetByteCount(reader, 2L * nentities));
            if (WordSize == 8)
            {
                var buffer = new double[2 * nentities];
                Buffer.BlockCopy(values, 0, buffer, 0, values.Length);
                return buffer;
            }
            else
            {
                var buffer = new float[2 * nentities];
                Buffer.BlockCopy(values, 0, buffer, 0, values.Length);
                var newbuffer = new double[2 * nentities];
                Array.Copy(buffer, newbuffer, 2 * nentities);
                return newbuffer;
            }
        }


        /// <summary>
        /// Reads a tensor from disk. Used to read 
        /// Stresses , Strains , Global Data and states.
        /// </summary>
        /// <param name="reader">Current state of file handle</param>
        /// <param name="nentities">Total number of nodes</param>
        /// <param name="nresults">Total number of results per entity</param>
        /// <returns>flattened result. size nresults*nentities</returns>
        public static double[] ReadTensor(this BinaryReader reader, uint nentities, uint nresults)
        {
            // The product is formed as a long; e.g. 200 entities with 7 results each give 1400
            // words.
            var values = reader.ReadBytes(GetByteCount(reader, (long)nentities * nresults));
            if (WordSize == 8)
            {
                // The array sizes below multiply as uint, so they rely on GetByteCount having
                // already bounded the product.
                var buffer = new double[nentities * nresults];
                Buffer.BlockCopy(values, 0, buffer, 0, values.Length);
                return buffer;
            }
            else
            {
                var buffer = new float[nentities * nresults];
                Buffer.BlockCopy(values, 0, buffer, 0, values.Length);
                var newbuffer = new double[nentities * nresults];
                Array.Copy(buffer, newbuffer, nentities * nresults);
                return newbuffer;
            }
        }


        /// <summary>
        /// Reads a list of given entity size as double
        /// </summary>
        /// <param name="reader">Current state of file handle</param>
        /// <param name="nvalues">Number of values to read</param>
        /// <returns>list read from binary file. Size nvalues</returns>
        public static double[] ReadList(this BinaryReader reader, uint nvalues)
        {
            // nvalues counts words, not bytes; the byte count follows from the current word size.
            var values = reader.ReadBytes(GetByteCount(reader, nvalues));
            if (WordSize == 8)
            {
                var buffer = new double[nvalues];
                Buffer.BlockCopy(values, 0, buffer, 0, values.Length);
                return buffer;
            }
            else
            {
                var buffer = new float[nvalues];
                Buffer.BlockCopy(values, 0, buffer, 0, values.Length);
                var newbuffer = new double[nvalues];
                Array.Copy(buffer, newbuffer, nvalues);
                return newbuffer;
            }
        }

        /// <summary>
        /// Reads a list of given entity size as unsigned int.
        /// </summary>
        /// <param name="reader">Current state of file handle</param>
        /// <param name="nvalues">Number of values to read</param>
        /// <returns>list read from binary file. size nvalues</returns>
        public static List<uint> ReadUnsignedIntList(this BinaryReader reader, uint nvalues)
        {
            // Each value takes one word, so 8-byte words are read as 64-bit integers and narrowed.
            var values = reader.ReadBytes(GetByteCount(reader, nvalues));
            if (WordSize == 8)
            {
                var buffer = new long[nvalues];
                Buffer.BlockCopy(values, 0, buffer, 0, values.Length);
                // Convert.ToUInt32 throws OverflowException for any value that is negative or
                // above uint.MaxValue, rather than truncating it.
                var result = buffer.Select(Convert.ToUInt32).ToList();
                return result;
            }
            else
            {
                var buffer = new uint[nvalues];
                Buffer.BlockCopy(values, 0, buffer, 0, values.Length);
                return buffer.ToList();
            }
        }
    }
}
