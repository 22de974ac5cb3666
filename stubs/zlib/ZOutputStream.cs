// Stand-in for the zlib library's ZOutputStream/zlibConst (namespace zlib), which no registry
// serves. Only what ZlibHelp calls is here; the work is handed to DotNetZip's Ionic.Zlib.ZlibStream
// (RFC 1950 zlib streams).
using System.IO;
using Ionic.Zlib;

namespace zlib
{
    public static class zlibConst
    {
        public const int Z_DEFAULT_COMPRESSION = -1;
    }

    /// <summary>
    /// A write-side zlib stream: created without a level it inflates what is written to it,
    /// created with a level it deflates. Close finishes the stream and closes the inner one.
    /// </summary>
    public class ZOutputStream : Stream
    {
        private readonly ZlibStream _z;

        public ZOutputStream(Stream output)
        {
            _z = new ZlibStream(output, CompressionMode.Decompress, false);
        }

        public ZOutputStream(Stream output, int level)
        {
            var lv = level < 0 ? CompressionLevel.Default : (CompressionLevel)level;
            _z = new ZlibStream(output, CompressionMode.Compress, lv, false);
        }

        public override void Write(byte[] buffer, int offset, int count) => _z.Write(buffer, offset, count);
        public override void Flush() => _z.Flush();
        public override void Close() => _z.Close();

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new System.NotSupportedException();
        public override long Position { get => throw new System.NotSupportedException(); set => throw new System.NotSupportedException(); }
        public override int Read(byte[] buffer, int offset, int count) => throw new System.NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new System.NotSupportedException();
        public override void SetLength(long value) => throw new System.NotSupportedException();
    }
}
