using System;
using System.Text;
using Calreza.UnlockTokenServer.TcpCore;
using Xunit;

namespace Tests
{
    public class CalrezaUnlockTokenServerTcpCoreTests
    {
        private class FixedPackage : BytesPackage
        {
            public override byte[] Encode()
            {
                return new byte[] { 7, 8, 9 };
            }
        }

        [Fact]
        public void TypedValuesWrittenInAWindowReadBackAtPositionPlusOffset()
        {
            byte[] data = new byte[64];
            BytesVisitor visitor = new BytesVisitor(data, 10, 40);

            Assert.Equal(1, visitor.SetBoolean(0, true));
            Assert.Equal(1, visitor.SetByte(1, 0xAB));
            Assert.Equal(2, visitor.SetInt16(2, -2));
            Assert.Equal(4, visitor.SetInt32(4, 123456789));
            Assert.Equal(8, visitor.SetInt64(8, -9876543210L));
            Assert.Equal(3, visitor.SetBytes(16, new byte[] { 1, 2, 3 }));
            Assert.Equal(2, visitor.SetBytes(19, new byte[] { 4, 5, 6, 7 }, 1, 2));

            Assert.True(visitor.GetBoolean(0));
            Assert.Equal(0xAB, visitor.GetByte(1));
            Assert.Equal(-2, visitor.GetInt16(2));
            Assert.Equal(123456789, visitor.GetInt32(4));
            Assert.Equal(-9876543210L, visitor.GetInt64(8));
            Assert.Equal(new byte[] { 1, 2, 3, 5, 6 }, visitor.GetBytes(16, 5));
            Assert.Equal(0xAB, data[11]);
            Assert.Equal(123456789, BitConverter.ToInt32(data, 14));

            byte[] effective = visitor.GetEffectiveData();
            Assert.Equal(40, effective.Length);
            Assert.Equal(0xAB, effective[1]);

            BytesVisitor inner = visitor.GetVistor(20, 8);
            inner.SetInt32(0, 42);
            Assert.Equal(42, visitor.GetInt32(20));
            Assert.Equal(42, BitConverter.ToInt32(data, 30));
        }

        [Fact]
        public void StringsRoundTripInTheDefaultAndAGivenEncoding()
        {
            BytesVisitor visitor = new BytesVisitor(100);
            int written = visitor.SetString(0, "字节abc");
            Assert.Equal(StringExtensions.DefaultEncoding.GetByteCount("字节abc"), written);
            Assert.Equal("字节abc", visitor.GetString(0, written));

            written = visitor.SetString(50, "字节abc", Encoding.Unicode);
            Assert.Equal(10, written);
            Assert.Equal("字节abc", visitor.GetString(50, written, Encoding.Unicode));
            Assert.Throws<ArgumentNullException>(() => visitor.GetString(50, written, null));
        }

        [Fact]
        public void ConstructorsRefuseBadRangesAndWrapAPackage()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new BytesVisitor(-1));
            Assert.Throws<ArgumentOutOfRangeException>(() => new BytesVisitor(new byte[1000], 600, 500));
            Assert.Throws<ArgumentOutOfRangeException>(() => new BytesVisitor(new byte[10], -1, 5));
            Assert.Throws<ArgumentNullException>(() => new BytesVisitor((BytesPackage)null));
            Assert.Equal(0, new BytesVisitor(0).Length);

            BytesVisitor visitor = new BytesVisitor(new FixedPackage());
            Assert.Equal(3, visitor.Length);
            Assert.Equal(new byte[] { 7, 8, 9 }, visitor.GetEffectiveData());
        }
    }
}
