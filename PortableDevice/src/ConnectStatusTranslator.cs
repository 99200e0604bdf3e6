/*
 * Turns a status code into a readable message. Translate matches the int against the
 * ConnectStatusCodes constants and returns the ConnectStatusInfoes string of the same name. Any
 * other value gets a formatted hex text instead. The class holds no state, so calls are
 * independent of each other.
 */
namespace PortableDevice
{
    public class ConnectStatusTranslator
    {
        /// <summary>
        /// Every branch assigns codeDescription, so the result is never the initial empty string.
        /// </summary>
        public static string Translate(int code)
        {
            //得到状态码说明的字符串
            string codeDescription = string.Empty;
            //匹配状态码进行转义
            switch (code)
            {
                // Each of the fifteen ConnectStatusCodes constants has a case here, so only values
                // outside that set reach default.
                case ConnectStatusCodes.Ox00000000:
                    codeDescription = ConnectStatusInfoes.Ox00000000;
                    break;
                case ConnectStatusCodes.Ox00000001:
                    codeDescription = ConnectStatusInfoes.Ox00000001;
                    break;
                case ConnectStatusCodes.Ox00000002:
                    codeDescription = ConnectStatusInfoes.Ox00000002;
                    break;
                case ConnectStatusCodes.Ox00000003:
                    codeDescription = ConnectStatusInfoes.Ox00000003;
                    break;
                case ConnectStatusCodes.Ox00000005:
                    codeDescription = ConnectStatusInfoes.Ox00000005;
                    break;
                case ConnectStatusCodes.Ox00000006:
                    codeDescription = ConnectStatusInfoes.Ox00000006;
                    break;
                case ConnectStatusCodes.Ox00000007:
                    codeDescription = ConnectStatusInfoes.Ox00000007;
                    break;
                // Case order does not affect the result, because each label is a distinct constant
                // and at most one can match.
                case ConnectStatusCodes.Ox89731810:
                    codeDescription = ConnectStatusInfoes.Ox89731810;
                    break;
                case ConnectStatusCodes.Ox89731811:
                    codeDescription = ConnectStatusInfoes.Ox89731811;
                    break;
                case ConnectStatusCodes.Ox89731812:
                    codeDescription = ConnectStatusInfoes.Ox89731812;
                    break;
                case ConnectStatusCodes.Ox89740005:
                    codeDescription = ConnectStatusInfoes.Ox89740005;
                    break;
                case ConnectStatusCodes.Ox89731813:
                    codeDescription = ConnectStatusInfoes.Ox89731813;
                    break;
                case ConnectStatusCodes.Ox8973180E:
                    codeDescription = ConnectStatusInfoes.Ox8973180E;
                    break;
                case ConnectStatusCodes.Ox8973180F:
                    codeDescription = ConnectStatusInfoes.Ox8973180F;
                    break;
                case ConnectStatusCodes.Ox89740006:
                    codeDescription = ConnectStatusInfoes.Ox89740006;
                    break;
                default:
                    // X8 pads to eight uppercase hex digits and prints negative ints as their
                    // two's-complement bits. For example, 4 gives 0x00000004 and -1 gives
                    // 0xFFFFFFFF.
                    codeDescription = string.Format("未知代码: 0x{0:X8}", code);
                    break;
            }
            return codeDescription;
        }
    }
}
