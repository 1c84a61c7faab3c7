/*
 * Tests CompressHelper's stream compression and decompression, and the main form's compressed save
 * and open. The Decompress helper runs a byte array through CompressHelper.Decompress into a
 * memory stream. Three tests decode fixed inputs, and a round trip compresses a large generated
 * stream, checks that it shrank and checks that it decodes back to the same bytes. The last test
 * saves a model with one threat to a temporary .tmc file, checks the file's first 16 bytes,
 * reopens it and compares the model's XML.
 */
namespace Security.Tests
{
    using System;
    using System.IO;
    using System.Text;
    using TMGui;
    using Xunit;

    // CompressHelper through the LZNT1 stand-in in stubs/ntdll.
    public class CompressionTests
    {
        private static byte[] Decompress(params byte[] compressed)
        {
            // A MemoryStream collects the output, so ToArray returns every byte written, whatever
            // the stream's position.
            MemoryStream output = new MemoryStream();
            CompressHelper.Decompress(new MemoryStream(compressed), output);
            return output.ToArray();
        }

        [Fact]
        public void DecompressLiteralsOnly()
        {
            // compressed chunk of 12 data bytes: flag 0, eight literals, flag 0, two literals
            byte[] data = { 0x0B, 0xB0, 0x00, (byte)'a', (byte)'b', (byte)'c', (byte)'d', (byte)'e',
                (byte)'f', (byte)'g', (byte)'h', 0x00, (byte)'i', (byte)'j' };
            Assert.Equal(Encoding.ASCII.GetBytes("abcdefghij"), Decompress(data));
        }

        [Fact]
        public void DecompressBackReferences()
        {
            // "abc", then at position 3 offset 3 length 14 (4/12 split), then at position 17
            // offset 17 length 17 (5/11 split)
            byte[] data = { 0x07, 0xB0, 0x18, (byte)'a', (byte)'b', (byte)'c', 0x0B, 0x20, 0x0E, 0x80 };
            Assert.Equal(Encoding.ASCII.GetBytes("abcabcabcabcabcababcabcabcabcabcab"), Decompress(data));
        }

        [Fact]
        public void DecompressStoredChunk()
        {
            byte[] data = { 0x05, 0x30, (byte)'s', (byte)'t', (byte)'o', (byte)'r', (byte)'e', (byte)'d' };
            Assert.Equal(Encoding.ASCII.GetBytes("stored"), Decompress(data));
        }

        [Fact]
        public void RoundTripLargerThanChunkAndSlice()
        {
            // 100,000 bytes: text with random runs, so 4096-byte chunks and 32 KB slices are crossed
            Random random = new Random(8);
            MemoryStream source = new MemoryStream();
            while (source.Length < 100000)
            {
                byte[] text = Encoding.ASCII.GetBytes("<Threat Id=\"" + random.Next(1000) + "\" Name=\"Tampering\"/>");
                // Runs of 0 to 19 random bytes break up the repeated text, so the input is not one
                // long repetition.
                byte[] noise = new byte[random.Next(20)];
                random.NextBytes(noise);
                source.Write(text, 0, text.Length);
                source.Write(noise, 0, noise.Length);
            }
            byte[] original = source.ToArray();
            // Write leaves Position at the end, so without this rewind Compress would read
            // nothing.
            source.Position = 0;
            MemoryStream compressed = new MemoryStream();
            CompressHelper.Compress(source, compressed);
            Assert.True(compressed.Length < original.Length);
            Assert.Equal(original, Decompress(compressed.ToArray()));
        }

        [Fact]
        public void SaveAsTmcThenOpenGivesTheSameModel()
        {
            // A new Guid in the key gives the test registry settings of its own.
            TMRegistryConfig config = new TMRegistryConfig(@"Software\Security\Tests\" + Guid.NewGuid());
            config.LoadFromRegistry();
            TMGuiMainForm f = new TMGuiMainForm(config);
            ThreatModeling.Threat t = (ThreatModeling.Threat)f.DocumentData.ThreatModel.AddNew(typeof(ThreatModeling.Threat));
            t.Name = "Tampering with the audit log";
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".tmc");
            // The XML is taken before saving because OpenFile replaces the document, and the two
            // are compared afterwards.
            string before = f.DocumentData.GetThreatModelDocumentAsXml();
            Assert.True(f.SaveFile(file));
            byte[] head = new byte[16];
            using (FileStream fs = File.OpenRead(file))
                fs.Read(head, 0, 16);
            // The header is checked on the raw file, before OpenFile reads it.
            Assert.Equal("fes\0tmd\0LZNT1\0\0\0", Encoding.ASCII.GetString(head));
            Assert.True(f.OpenFile(file));
            Assert.Equal(before, f.DocumentData.GetThreatModelDocumentAsXml());
            f.Close();
            File.Delete(file);
        }
    }
}
