using System;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// The id of a package or a service, a Guid.
    /// </summary>
    public class ObjectId
    {
        Guid mGuid;

        /// <summary>
        /// Takes the id in any form that Guid reads.
        /// </summary>
        public ObjectId(string objectId)
        {
            mGuid = new Guid(objectId);
        }

        /// <summary>
        /// The id as lower-case hyphenated digits without braces.
        /// </summary>
        public override string ToString()
        {
            return mGuid.ToString();
        }
    }
}
