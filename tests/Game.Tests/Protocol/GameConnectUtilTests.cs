/*
 * Checks GameConnectUtil's field writers and readers. Each e_* writer puts a value at an offset
 * inside a buffer bounded by a size argument and returns how many bytes it wrote. The matching d_*
 * reader takes the value back. Integers are laid out little-endian, and a string is a 4-byte
 * length followed by its UTF-8 bytes. A field that would end past the size throws
 * IndexOutOfRangeException and leaves the buffer unchanged.
 */
using System;
using System.Text;
using PrilaLio;
using Xunit;

namespace Game.Tests.Protocol
{
    /// <summary>
    /// The field rules every gameConnect_*_Request/_Response function rests on.
    /// </summary>
    public class GameConnectUtilTests
    {
        [Theory]
        [InlineData("byte", 200, new byte[] { 200 })]
        [InlineData("short", -2, new byte[] { 0xFE, 0xFF })]
        [InlineData("int", -123456, new byte[] { 0xC0, 0x1D, 0xFE, 0xFF })]
        public void EachWidthWritesItsBytesAndReadsBack(string width, int value, byte[] expected)
        {
            // Writing at offset 1 rather than 0 proves the writers honour the start index.
            byte[] pDat = new byte[8];
            int written;
            int read;
            if (width == "byte")
            {
                written = GameConnectUtil.e_byte2byte(pDat, 1, pDat.Length, (byte)value);
                read = GameConnectUtil.d_byte2byte(pDat, 1, pDat.Length);
            }
            else if (width == "short")
            {
                written = GameConnectUtil.e_short2byte(pDat, 1, pDat.Length, (short)value);
                read = GameConnectUtil.d_byte2short(pDat, 1, pDat.Length);
            }
            else
            {
                written = GameConnectUtil.e_int2byte(pDat, 1, pDat.Length, value);
                read = GameConnectUtil.d_byte2int(pDat, 1, pDat.Length);
            }

            Assert.Equal(expected.Length, written);
            Assert.Equal(expected, new ArraySegment<byte>(pDat, 1, written));
            // The short -2 reads back as -2, so d_byte2short sign-extends; the byte 200 reads back
            // as 200, so d_byte2byte is unsigned.
            Assert.Equal(value, read);
        }

        [Theory]
        [InlineData("ガンダム")]
        [InlineData("")]
        [InlineData(null)]
        public void StringIsItsByteLengthThenItsUtf8Bytes(string text)
        {
            byte[] pDat = new byte[32];
            // A null string is written like an empty one: a zero length and 4 bytes in all. The
            // four katakana take 3 bytes each, so len is 12 and written is 16.
            int len = Encoding.UTF8.GetByteCount(text ?? string.Empty);

            int written = GameConnectUtil.e_string2byte(pDat, 0, pDat.Length, text);

            Assert.Equal(4 + len, written);
            Assert.Equal(len, GameConnectUtil.d_byte2int(pDat, 0, pDat.Length));
            // The text starts after the 4-byte length prefix, and a null input comes back as an
            // empty string.
            Assert.Equal(text ?? string.Empty, GameConnectUtil.mekeString(pDat, 4, len));
        }

        [Fact]
        public void FieldsPastTheEndCannotBeReadOrWritten()
        {
            byte[] pDat = new byte[] { 1, 2, 3, 4, 5, 6 };
            // The size of 5 is one below the array length, so each throw proves the size argument
            // is the bound, not the array.
            int size = 5;

            // Offset 2 plus 4 bytes ends at 6, past the size of 5; the short at 4 and the byte at
            // 5 fail the same way.
            Assert.Throws<IndexOutOfRangeException>(() => GameConnectUtil.d_byte2int(pDat, 2, size));
            Assert.Throws<IndexOutOfRangeException>(() => GameConnectUtil.d_byte2short(pDat, 4, size));
            Assert.Throws<IndexOutOfRangeException>(() => GameConnectUtil.d_byte2byte(pDat, 5, size));
            // Bytes 1 and 2 fit inside the size and read little-endian as 0x0201.
            Assert.Equal(0x0201, GameConnectUtil.d_byte2short(pDat, 0, size));
            Assert.Throws<IndexOutOfRangeException>(() => GameConnectUtil.e_int2byte(pDat, 2, size, 7));
            // "ab" needs 4 + 2 = 6 bytes, one more than the size allows.
            Assert.Throws<IndexOutOfRangeException>(() => GameConnectUtil.e_string2byte(pDat, 0, size, "ab"));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, pDat);
        }
    }
}
