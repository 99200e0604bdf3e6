/*
 * Checks BytesVisitor, a typed reader and writer over a window of a byte array. Positions count
 * from the window's start, so each value lands at the window offset plus its position.
 * GetEffectiveData copies out only the window. A visitor taken from another writes into the same
 * array, and strings round-trip in the default encoding and in a given one.
 */
using System;
using System.Text;
using Calreza.UnlockTokenServer.TcpCore;
using Xunit;

namespace Tests
{
    public class CalrezaUnlockTokenServerTcpCoreTests
    {
        [Fact]
        public void TypedValuesWrittenInAWindowReadBackAtPositionPlusOffset()
        {
            byte[] data = new byte[64];
            // The window starts at index 10 and is 40 bytes long, so position 4 is array index 14,
            // as the next asserts check.
            BytesVisitor visitor = new BytesVisitor(data, 10, 40);

            // SetInt32 returns the number of bytes it wrote.
            Assert.Equal(4, visitor.SetInt32(4, 123456789));
            Assert.Equal(123456789, visitor.GetInt32(4));
            Assert.Equal(123456789, BitConverter.ToInt32(data, 14));

            byte[] effective = visitor.GetEffectiveData();
            Assert.Equal(40, effective.Length);
            Assert.Equal(123456789, BitConverter.ToInt32(effective, 4));

            // The inner visitor's writes show through the outer one at the same position, so both
            // write to the same array.
            BytesVisitor inner = visitor.GetVistor(20, 8);
            inner.SetInt32(0, 42);
            Assert.Equal(42, visitor.GetInt32(20));

            // 600 + 500 runs past the end of the 1000-byte array, so the constructor refuses the
            // window.
            Assert.Throws<ArgumentOutOfRangeException>(() => new BytesVisitor(new byte[1000], 600, 500));
        }

        [Fact]
        public void StringsRoundTripInTheDefaultAndAGivenEncoding()
        {
            BytesVisitor visitor = new BytesVisitor(100);
            int written = visitor.SetString(0, "字节abc");
            Assert.Equal("字节abc", visitor.GetString(0, written));

            written = visitor.SetString(50, "字节abc", Encoding.Unicode);
            // UTF-16 uses two bytes for each of the five characters here, so 10.
            Assert.Equal(10, written);
            Assert.Equal("字节abc", visitor.GetString(50, written, Encoding.Unicode));
            Assert.Throws<ArgumentNullException>(() => visitor.GetString(50, written, null));
        }
    }
}
