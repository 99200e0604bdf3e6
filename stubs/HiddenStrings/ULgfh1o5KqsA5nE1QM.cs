// Stand-in for the product's hidden-string table used by BLLCommon. It holds no strings and
// decodes nothing: every call stops with NotSupportedException naming the index asked for.
using System;

namespace eaXE654cib43x2Dtvl
{
    /// <summary>
    /// Stand-in for the hidden strings of BLLCommon.
    /// </summary>
    public static class ULgfh1o5KqsA5nE1QM
    {
        /// <summary>
        /// Always throws: the hidden string at this index is not available here.
        /// </summary>
        public static string sCCRwcxri(int index)
        {
            throw new NotSupportedException(string.Format("hidden string {0} is not available in this stand-in", index));
        }
    }
}
