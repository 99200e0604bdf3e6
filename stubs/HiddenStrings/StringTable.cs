// Stand-in for the hidden-string table used by ConnectCoreQ. It holds no strings and decodes
// nothing: every call stops with NotSupportedException naming the index asked for.
using System;

namespace ConnectCoreQ
{
    /// <summary>
    /// Stand-in for the hidden strings of ConnectCoreQ.
    /// </summary>
    public static class StringTable
    {
        /// <summary>
        /// Always throws: the hidden string at this index is not available here.
        /// </summary>
        public static string xWT6VLdKH(int index)
        {
            throw new NotSupportedException(string.Format("hidden string {0} is not available in this stand-in", index));
        }
    }
}
