/*
 * Wraps zlib data in a 4-byte prefix. Compress deflates a buffer and puts four header bytes before
 * it; UnCompress drops the first four bytes and inflates the rest. Both run the data through
 * CopyStream into a ZOutputStream that writes into a MemoryStream.
 */
using System.IO;
using System;
using zlib;
using System.Collections.Generic;

namespace FenmeTia
{
    /// <summary>
    /// 解压数据类
    /// </summary>
    public class ZlibHelp
    {
        /// <summary>
        /// 解压
        /// </summary>
        /// <param name="bin"></param>
        /// <returns></returns>
        public static byte[] UnCompress(byte[] bin)
        {
            try
            {
                List<byte> data = new List<byte>();
                data.AddRange(bin);
                // If the input is shorter than 4 bytes, RemoveRange throws, and the catch prints
                // the message and returns null.
                data.RemoveRange(0, 4);
                MemoryStream outMemoryStream = new MemoryStream();
                MemoryStream outZStream = new MemoryStream(data.ToArray());
                // Built without a compression level, this stream inflates what is written to it.
                // Compress passes a level so that it deflates.
                ZOutputStream outZStream1 = new ZOutputStream(outMemoryStream);
                try
                {
                    CopyStream(outZStream, outZStream1);
                }
                finally
                {
                    // The zlib stream is closed first so it finishes writing into outMemoryStream.
                    // ToArray still works on a MemoryStream after Close.
                    outZStream1.Close();
                    outZStream.Close();
                    outMemoryStream.Close();
                }
                byte[] outBytes = outMemoryStream.ToArray();
                return outBytes;
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="bin"></param>
        /// <returns></returns>
        public static byte[] Compress(byte[] bin)
        {
            // For a 1000-byte input, over is 3 and less is 232, so the header is 0, 0, 3, 232, and
            // 3*256+232 gives 1000.
            int over = bin.Length / 256;
            int less = bin.Length % 256;
            MemoryStream outStream = new MemoryStream();
            MemoryStream outZStream = new MemoryStream(bin);
            ZOutputStream outZStream1 = new ZOutputStream(outStream, zlibConst.Z_DEFAULT_COMPRESSION);
            try
            {
                CopyStream(outZStream, outZStream1);
            }
            finally
            {
                outZStream1.Close();
                outZStream.Close();
                outStream.Close();
            }
            byte[] outBytes = outStream.ToArray();
            List<byte> result = new List<byte>();
            result.AddRange(outBytes);
            // The four inserts go in at positions 0 to 3 in order, so the header reads 0, 0, over,
            // less ahead of the deflated bytes.
            result.Insert(0, 0);
            result.Insert(1, 0);
            result.Insert(2, (byte)over);
            result.Insert(3, (byte)less);
            return result.ToArray();
        }

        private static void CopyStream(System.IO.Stream input, System.IO.Stream output)
        {
            byte[] buffer = new byte[30000];
            int len;
            // Copies in pieces of up to 30000 bytes until Read returns 0, then flushes so buffered
            // output reaches the target.
            while ((len = input.Read(buffer, 0, 30000)) > 0)
            {
                output.Write(buffer, 0, len);
            }
            output.Flush();
        }
    }
}
