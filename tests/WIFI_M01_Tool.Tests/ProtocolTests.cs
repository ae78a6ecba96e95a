/*
 * Builds frames with a fixed product and device key and checks the length, checksum, terminator
 * and sequence of frames the protocol class makes. It also feeds hand-made cloud frames to the
 * decoder, including truncated, mislabelled, overlong and unknown-command ones, which must each
 * decode to 0.
 */
using System.Linq;
using Xunit;

namespace WIFI_M01_Tool.Tests
{
    /// <summary>The cloud frame rules that J19-J22 rest on.</summary>
    public class ProtocolTests
    {
        static readonly byte[] product = { 0x17, 0x09, 0xa0, 0x00, 0x01 };
        /// <summary>
        /// xUnit makes a new class instance per test, so each test starts with a fresh protocol
        /// object, with its own sequence counter and buffers.
        /// </summary>
        readonly CALLABEX_IOT_Pro pro = new CALLABEX_IOT_Pro(product, new byte[] { 0x10, 0, 0, 0, 0x12, 0x34, 0x56, 0x78 });

        /// <summary>
        /// Reads the two bytes before the checksum and terminator as a big-endian number.
        /// </summary>
        static int Sequence(byte[] f) { return f[f.Length - 4] << 8 | f[f.Length - 3]; }

        /// <summary>A frame as the cloud sends it: product, no device ID.</summary>
        static byte[] Down(int command, params byte[] data)
        {
            // The length byte is the frame size minus 4 (header 6, product 5, data, trailer 4), so
            // Down(0x23, 0xAA, 0xBB) is 17 bytes long with a length byte of 13. The trailer gives
            // sequence 1, a checksum slot of 0 and the 0x0D end byte.
            var f = new byte[] { 0x29, 0x29, 0, (byte)(data.Length + 11), 0, (byte)command }.Concat(product).Concat(data).Concat(new byte[] { 0, 1, 0, 0x0D }).ToArray();
            return f;
        }

        [Fact]
        public void HeartbeatIs24BytesWithLength20AndAByteSum()
        {
            byte[] f = pro.makeCALLABEX_IOT_Packaget(CALLABEX_IOT_Pro.CON_UPCMD_HEART);
            Assert.Equal(24, f.Length);
            Assert.Equal(new byte[] { 0x29, 0x29, 0x00, 0x14, 0x00, 0x01 }, f.Take(6));
            // The checksum is the low byte of the sum of the 22 bytes before it.
            Assert.Equal((byte)f.Take(22).Sum(b => b), f[22]);
            Assert.Equal(0x0D, f[23]);
        }

        [Fact]
        public void PayloadGoesOutOnceAndTheSequenceRises()
        {
            pro.setMsgBuffer(new byte[] { 7, 8, 9 }, 3);
            byte[] first = pro.makeCALLABEX_IOT_Packaget(CALLABEX_IOT_Pro.CON_UPCMD_TC);
            byte[] second = pro.makeCALLABEX_IOT_Packaget(CALLABEX_IOT_Pro.CON_UPCMD_TC);
            // The payload sits at offset 19. The second frame is 3 bytes shorter, so only the
            // first build takes the buffer.
            Assert.Equal(new byte[] { 7, 8, 9 }, first.Skip(19).Take(3));
            Assert.Equal(26, first.Length);
            Assert.Equal(23, second.Length);
            Assert.Equal(Sequence(first) + 1, Sequence(second));
        }

        [Fact]
        public void DecodeKeepsPassThroughDataAndRefusesBadFrames()
        {
            Assert.Equal(0x23, pro.decodeCALLABEX_IOT_Packaget(Down(0x23, 0xAA, 0xBB)));
            Assert.Equal(new byte[] { 0xAA, 0xBB }, pro.msgDataBuffer);
            Assert.Equal(0x01, pro.decodeCALLABEX_IOT_Packaget(Down(0x01, 0)));
            // A 0x01 frame leaves msgDataBuffer null even though it carries a data byte.
            Assert.Null(pro.msgDataBuffer);

            Assert.Equal(0, pro.decodeCALLABEX_IOT_Packaget(new byte[] { 0x29, 0x29, 0, 12, 0 }));
            byte[] badHead = Down(0x23, 1);
            badHead[0] = 0x30;
            Assert.Equal(0, pro.decodeCALLABEX_IOT_Packaget(badHead));
            byte[] shortLength = Down(0x23, 1);
            // 11 is one less than this frame's true length field of 12.
            shortLength[3] = 11;
            Assert.Equal(0, pro.decodeCALLABEX_IOT_Packaget(shortLength));
            byte[] pastBuffer = Down(0x23, 1);
            pastBuffer[3] = 40;
            Assert.Equal(0, pro.decodeCALLABEX_IOT_Packaget(pastBuffer));
            // A well-formed frame with the unknown command 0x55 is refused too.
            Assert.Equal(0, pro.decodeCALLABEX_IOT_Packaget(Down(0x55, 1)));
        }
    }
}
