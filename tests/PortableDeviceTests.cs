/*
 * ConnectStatusTranslator.Translate gives a listed code's ConnectStatusInfoes message; other codes
 * get fixed text with eight hex digits.
 */
using PortableDevice;
using Xunit;

namespace Tests
{
    public class PortableDeviceTests
    {
        [Fact]
        public void TranslateGivesTheMessageOfAListedCodeAndTheUnknownTextOtherwise()
        {
            Assert.Equal(ConnectStatusInfoes.Ox00000002, ConnectStatusTranslator.Translate(2));
            Assert.Equal("未知代码: 0x00000004", ConnectStatusTranslator.Translate(4));
        }
    }
}
