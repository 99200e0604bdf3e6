/*
 * Defines an exception type with parameterless and message-only constructors, each passing
 * straight to Exception.
 */
using System;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    public class SecureStoreException : Exception
    {
        public SecureStoreException()
            : base()
        {
        }

        public SecureStoreException(string message)
            : base(message)
        {
        }
    }
}
