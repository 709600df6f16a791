/*
 * Unpacks GZip bytes in memory: the input array is read through a decompressing stream, copied
 * whole into a growing buffer, and that buffer's contents are returned as a new array.
 */
using System.IO;
using System.IO.Compression;

namespace DBUtility
{
    public static class CompressHelper
    {
        /// <summary>
        /// Unpacks GZip data.
        /// </summary>
        public static byte[] DecompressBytes(byte[] data)
        {
            using (MemoryStream input = new MemoryStream(data))
            using (GZipStream gzip = new GZipStream(input, CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                gzip.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
