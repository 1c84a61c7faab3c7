namespace TMGui {
    using System;
    using System.Runtime.InteropServices;
    using System.IO;

    /// <summary>Provides static methods to compress and decompress data using the native
    /// compression API.
    /// </summary>
    /// <remarks>
    /// Once compressed, data CANNOT be decompressed using a third-party tool such as WINZIP - 
    /// if you do not have this library, then you cannot expand the data, so if you require
    /// a generic compression method, this is not for you. However, if you are only looking
    /// for a simpler way to invoke the native API and use it to compress/decompress files
    /// created by your own application then this provides precisely what you are looking for, 
    /// along with demonstrating how these native API calls work so it can also be used to 
    /// demonstrate native Win32 calls.
    /// <para>Uses the native compression API in NTDLL.DLL</para></remarks>
    public class CompressHelper
    {
        public CompressHelper() { }
        /// <summary>Compresses as much data as possible from the input stream into the output stream.</summary>
        public static void Compress(Stream InStream, Stream OutStream)
        {
            Int32 CompressBufferWorkSpaceSize = 0, CompressFragWorkSpaceSize = 0; // returned from API call

            UInt32 StatusCode;
            Int64 TotalCount = InStream.Length - InStream.Position; // check whole remaining buffer
            // The returned status is not checked here; the workspace size filled in by this call
            // sizes the buffer every RtlCompressBuffer call below reuses.
            StatusCode = RtlGetCompressionWorkSpaceSize(
                COMPRESSION_FORMAT_LZNT1 + COMPRESSION_ENGINE_STANDARD,
                ref CompressBufferWorkSpaceSize,
                ref CompressFragWorkSpaceSize);
            byte[] pCompressWorkSpace = new byte[CompressBufferWorkSpaceSize];
            const Int32 OriginSize = 32 * 1024;
            // A full 32 KB read may compress to slightly more than its own size when the data does
            // not shrink, so the output buffer is twice the input, 64 KB.
            const Int32 CompressSize = OriginSize * 2; // this should be enough for the compressed data
            Int32 ReadSize = OriginSize; // size to try to read
            Int64 Position = 0;
            Int32 CompressedSize = 0;
            byte[] OriginBuffer = new byte[OriginSize];
            byte[] CompressBuffer = new byte[CompressSize];
            ReadSize = OriginSize;
            // Never read past the bytes counted at entry; with 10,000 bytes remaining, the first
            // read asks for 10,000 rather than 32,768.
            if (Position + ReadSize > TotalCount)
                ReadSize = (Int32)(TotalCount - Position);
            // Each 32 KB slice is compressed on its own and written back to back, so the output is
            // a series of independent LZNT1 blocks rather than one stream. An empty input writes
            // nothing.
            while ((ReadSize = InStream.Read(OriginBuffer, 0, ReadSize)) > 0)
            {
                Position += ReadSize;
                RtlCompressBuffer(
                    COMPRESSION_FORMAT_LZNT1 + COMPRESSION_ENGINE_STANDARD,
                    OriginBuffer,
                    ReadSize,
                    CompressBuffer,
                    CompressSize,
                    ChunkSize,
                    ref CompressedSize, pCompressWorkSpace);
                OutStream.Write(CompressBuffer, 0, CompressedSize);
                OutStream.Flush();
                // Stop once the counted length is consumed, even if the stream has grown since
                // entry.
                if (Position >= TotalCount)
                    break;
                ReadSize = OriginSize;
                if (Position + ReadSize > TotalCount)
                    ReadSize = (Int32)(TotalCount - Position);
            }
        }
        /// <summary>Decompresses as much data as possible from the input stream into the output stream.</summary>
        public static void Decompress(Stream InStream, Stream OutStream)
        {
            UInt32 StatusCode; // return from API call
            Int64 TotalCount = InStream.Length - InStream.Position; // check whole remaining buffer
            // The whole remaining input is read at once, so memory use grows with the input size,
            // and the output buffer starts at twice that size.
            Int32 OriginSize = (Int32)TotalCount, CompressSize = OriginSize;
            Int32 OutputSize = CompressSize * 2; // this should be plenty
            Int32 ReadSize = CompressSize; // size to try to read
            Int64 Position = 0;
            Int32 DecompressCount = 0;
            byte[] OriginBuffer = new byte[OriginSize];
            byte[] OutputBuffer = new byte[OutputSize];

            Int32 DecompressWorkSpaceSize = 0, DecompressFragmentWorkSpaceSize = 0;
            StatusCode = RtlGetCompressionWorkSpaceSize
                (COMPRESSION_FORMAT_LZNT1 + COMPRESSION_ENGINE_STANDARD,
                ref DecompressWorkSpaceSize, ref DecompressFragmentWorkSpaceSize);
            byte[] DecompressWorkSpace = new byte[DecompressWorkSpaceSize];

            ReadSize = CompressSize;
            if (Position + ReadSize > TotalCount)
                ReadSize = (Int32)(TotalCount - Position);
            while ((ReadSize = InStream.Read(OriginBuffer, 0, ReadSize)) > 0)
            {
                Position += ReadSize;
                // Decompress into a buffer that doubles until the result no longer fills it
                // exactly; a completely full buffer may mean output was cut off. With 1,000 input
                // bytes the tries use 2,000, then 4,000, 8,000 bytes.
                for (;;)
                {
                    // The fragment call starts at uncompressed offset 0 and is given the full
                    // CompressSize even on a short read, so it relies on the buffer holding all
                    // the input.
                    StatusCode = RtlDecompressFragment(
                        COMPRESSION_FORMAT_LZNT1, // input compression format
                        OutputBuffer,
                        OutputSize,
                        OriginBuffer,
                        CompressSize,
                        0, // always works from the start
                        ref DecompressCount,
                        DecompressWorkSpace); // allocated above

                    // Any failure status leaves the loop at once and stops all further output, so
                    // a bad block yields only what was written before it.
                    if (STATUS_SUCCESS == StatusCode && DecompressCount == OutputSize)
                        OutputBuffer = new byte[OutputSize *= 2];
                    else
                        break;
                }
                if (STATUS_SUCCESS != StatusCode)
                    break;
                OutStream.Write(OutputBuffer, 0, DecompressCount);
                OutStream.Flush();
                if (Position >= TotalCount)
                    break;
                ReadSize = CompressSize;
                if (Position + ReadSize > TotalCount)
                    ReadSize = (Int32)(TotalCount - Position);
            }
        }
        [DllImport("Ntdll.dll", EntryPoint = "RtlGetCompressionWorkSpaceSize")]
        private static extern UInt32 RtlGetCompressionWorkSpaceSize
            ([In] Int16 CompressionFormatAndEngine,
             [In, Out] ref Int32 CompressBufferWorkSpaceSize,
             [In, Out] ref Int32 CompressFragmentWorkSpaceSize);
        [DllImport("Ntdll.dll", EntryPoint = "RtlCompressBuffer")]
        private static extern UInt32 RtlCompressBuffer
            ([In] Int16 CompressionFormatAndEngine,
             [In] byte[] UncompressedBuffer,
             [In] Int32 UncompressedBufferSize,
             [In, Out] byte[] CompressedBuffer,
             [In]      Int32 CompressedBufferSize,
             [In] Int32 UncompressedChunkSize,
             [In, Out] ref Int32 FinalCompressedSize,
             [In] byte[] WorkSpace);
        [DllImport("Ntdll.dll", EntryPoint = "RtlDecompressBuffer")]
        private static extern UInt32 RtlDecompressBuffer
            ([In] Int16 CompressionFormat,
             [In, Out] byte[] UncompressedBuffer,
             [In] Int32 UncompressedBufferSize,
             [In] byte[] CompressedBuffer,
             [In] Int32 CompressedBufferSize,
             [In, Out] ref Int32 FinalUncompressedSize);
        [DllImport("Ntdll.dll", EntryPoint = "RtlDecompressFragment")]
        private static extern UInt32 RtlDecompressFragment
            ([In] Int16 CompressionFormat,
             [In, Out] byte[] UncompressedFragment,
             [In] Int32 UncompressedFragmentSize,
             [In] byte[] CompressedBuffer,
             [In] Int32 CompressedBufferSize,
             [In] Int32 FragmentOffset,           // uncompressed offset
             [In, Out] ref Int32 FinalUncompressedSize,
             [In] byte[] WorkSpace);
        // Native Compression API status codes
        private const UInt32 STATUS_BAD_COMPRESSION_BUFFER = 0xc0000242;
        private const UInt32 STATUS_SUCCESS = 0x00000000;

        // Native Compression API format specifiers, from winnt.h
        private const Int32 COMPRESSION_FORMAT_NONE = (0x0000);     // winnt
        private const Int32 COMPRESSION_FORMAT_DEFAULT = (0x0001);     // winnt
        private const Int32 COMPRESSION_FORMAT_LZNT1 = (0x0002);     // winnt
        private const Int32 COMPRESSION_ENGINE_STANDARD = (0x0000);     // winnt
        private const Int32 COMPRESSION_ENGINE_MAXIMUM = (0x0100);     // winnt
        private const Int32 COMPRESSION_ENGINE_HIBER = (0x0200);     // winnt

        /// <summary>
        /// LZNT1 accepts chunk sizes that are powers of two from 512 to 16384; this value is passed
        /// to every RtlCompressBuffer call.
        /// </summary>
        private static readonly Int32 ChunkSize = 4096; // can be any power of 2 in range 512-16384
    }
}
