/*
 * Defines the integer status codes for a connection attempt. Each constant is named after its own
 * hex value, and ConnectStatusTranslator switches on these to pick the message of the same name in
 * ConnectStatusInfoes.
 */
namespace PortableDevice
{
    public class ConnectStatusCodes
    {
        public const int Ox00000000 = 0;

        public const int Ox00000001 = 0x00000001;

        public const int Ox00000002 = 0x00000002;

        public const int Ox00000003 = 0x00000003;

        public const int Ox00000005 = 0x00000005;

        public const int Ox00000006 = 0x00000006;

        public const int Ox00000007 = 0x00000007;

        /// <summary>
        /// Values above int.MaxValue need unchecked so their bit pattern fits a negative int; a
        /// checked constant cast of this value would not compile.
        /// </summary>
        public const int Ox8973180E = unchecked((int)0x8973180E);

        public const int Ox8973180F = unchecked((int)0x8973180F);

        public const int Ox89731810 = unchecked((int)0x89731810);

        public const int Ox89731811 = unchecked((int)0x89731811);

        public const int Ox89731812 = unchecked((int)0x89731812);

        public const int Ox89731813 = unchecked((int)0x89731813);

        public const int Ox89740005 = unchecked((int)0x89740005);

        public const int Ox89740006 = unchecked((int)0x89740006);
    }
}
