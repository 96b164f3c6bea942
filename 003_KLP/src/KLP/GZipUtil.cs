/*
 * Compresses byte arrays to gzip and back using in-memory streams, and checks whether gzip
 * compression works on the running platform. IsSupported runs a trial compression on the first
 * call, stores the answer in a nullable static, and returns the stored answer on later calls.
 * Decompression reads the inflated data as text and returns that text's UTF-8 bytes.
 */
using System;
using System.IO.Compression;
using System.IO;

namespace KLP
{
    internal class GZipUtil
    {
        /// <summary>
        /// Null means the trial has not run yet. After the first IsSupported call it holds the
        /// cached answer.
        /// </summary>
        private static bool? isSupport = null;

        public static bool IsSupported()
        {
            if (isSupport == null)
            {
                isSupport = IsSuportedGZip();
            }
            return isSupport.Value;
        }

        /// <summary>
        /// Compresses a short known string and accepts the result only if it starts with the two
        /// gzip magic bytes 0x1f 0x8b. Any exception during the trial gives false.
        /// </summary>
        private static bool IsSuportedGZip()
        {
            bool isSuported = false;
            byte[] dummy = System.Text.Encoding.UTF8.GetBytes("helloworld");

            try
            {
                byte[] zipped = CompressGZip(dummy);
                if (zipped.Length > 2)
                {
                    if (zipped[0] == 0x1f && zipped[1] == 0x8b)
                    {
                        isSuported = true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return isSuported;
        }

        public static byte[] CompressGZip(byte[] src)
        {
            using (MemoryStream zipped = new MemoryStream())
            {
                using (GZipStream zipper = new GZipStream(zipped, CompressionMode.Compress))
                {
                    // BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix, so
                    // the gzip payload is exactly the source bytes.
                    using (BinaryWriter writer = new BinaryWriter(zipper))
                    {
                        writer.Write(src);
                    }
                }

                // This runs after the writer and GZipStream are disposed, because disposing is
                // what flushes the gzip trailer into the memory stream. Reading earlier would
                // return truncated output.
                return zipped.ToArray();
            }
        }

        public static byte[] DecompressGZip(byte[] src)
        {
            using (MemoryStream zipped = new MemoryStream(src))
            {
                using (GZipStream unzip = new GZipStream(zipped, CompressionMode.Decompress))
                {
                    using (StreamReader stream = new StreamReader(unzip))
                    {
                        // The bytes come back through a text decode and a UTF-8 re-encode, so the
                        // output equals the original input only when the compressed bytes were
                        // UTF-8 text.
                        string unziped = stream.ReadToEnd();
                        byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(unziped);
                        return byteArray;
                    }
                }
            }

        }
    }
}
