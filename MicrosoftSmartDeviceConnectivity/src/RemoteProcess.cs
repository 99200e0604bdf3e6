using System;
using System.Globalization;
using Microsoft.VisualStudio.DeviceConnectivity.Interop;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// Starts and terminates one or more processes running on the device.
    /// </summary>
    public class RemoteProcess
    {
        /// <summary>
        /// The state flags below make the methods throw once the process is not started or has been
        /// closed.
        /// </summary>
        ConManServer mConmanServer;
        uint mPid;
        uint mHandle;
        uint mExitcode;
        bool mStarted;
        bool mExited;
        bool mInvalidHandle;

        /// <summary>
        /// Create a RemoteProcess instance bound with ConManServer (CONMANCLNTLib)
        /// serving as service provider and a process id.
        /// </summary>
        ///<param name="conmanserver">
        /// ConManServer (CONMANCLNTLib) serving as service provider.
        /// </param>
        /// <param name="pid">
        /// Process id.
        /// </param>
        internal RemoteProcess(ConManServer conmanserver, uint pid)
        {
            // This constructor marks the process as started, because it is bound to an existing
            // pid.
            mConmanServer = conmanserver;
            mPid = pid;
            mStarted = true;
            // No handle is held for processes known only by pid, so Close skips
            // CloseProcessHandle.
            mInvalidHandle = true;
        }

        /// <summary>
        /// Create a RemoteProcess instance bound with ConManServer (CONMANCLNTLib).
        /// </summary>
        ///<param name="conmanserver">
        /// ConManServer (CONMANCLNTLib) serving as service provider.
        /// </param>
        internal RemoteProcess(ConManServer conmanserver)
        {
            // No pid is bound and mStarted stays false, so Kill, GetExitCode, GetId and HasExited
            // throw until state is set.
            mConmanServer = conmanserver;
            mInvalidHandle = true;
        }

        /// <summary>
        /// Indicates whether the current instance equals another instance. 
        /// </summary>
        /// <param name="obj">
        /// Object used to be compared. 
        /// </param>
        /// <returns>
        /// True -- two instances are equal, otherwise false.
        /// </returns>
        override public bool Equals(Object obj)
        {
            Boolean bResult = false;
            RemoteProcess objRemoteProcess = obj as RemoteProcess;
            if (objRemoteProcess != null)
            {
                // Equality uses the pid alone, matching GetHashCode below; after Close every
                // instance has pid 0 and all compare equal.
                bResult = (mPid == objRemoteProcess.mPid);
            }

            return bResult;
        }

        /// <summary>
        /// Serves as a hash function for current RemoteProcess instance.
        /// </summary>
        /// <returns>
        /// Hash code for current RemoteProcess instance.
        /// </returns>
        override public int GetHashCode()
        {
            // A pid above int.MaxValue wraps to a negative value, which is fine for a hash code.
            return (int)mPid;
        }

        /// <summary>
        /// Returns a string that represents process id of current RemoteProcess instance. 
        /// </summary>
        /// <returns>
        /// process id in string format
        /// </returns>
        override public string ToString()
        {
            return mPid.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Immediately stops the associated process.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// No process is associated with this RemoteProcess instance.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// The process has already exited.
        /// </exception>
        public void Kill()
        {
            if (!mStarted)
            {
                throw new InvalidOperationException(CoreconUI.ErrorProcessNotStarted);
            }
            if (mExited)
            {
                throw new InvalidOperationException(CoreconUI.ErrorProcessHasExited);
            }
            try
            {
                this.mConmanServer.TerminateProcess(mPid);
                // Marked as exited even though no exit code was read, so a later GetExitCode
                // returns whatever mExitcode already held.
                mExited = true;
            }
            catch (ArgumentException)
            {//When the ConMan generates the ArgumentException
                //occurs when the process has exited.
                mExited = true;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Device.TranslateException(ex);
            }
        }

        /// <summary>
        /// Gets the value that the associated process specified when it terminated.
        /// </summary>
        /// <returns>
        /// The code that the associated process specified when it terminated.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// No process is associated with this RemoteProcess instance.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// The associated process has not terminated.
        /// </exception>
        public int GetExitCode()
        {
            if (!mStarted)
            {
                throw new InvalidOperationException(CoreconUI.ErrorProcessNotStarted);
            }
            // Once exited the cached code is returned with no device call.
            if (mExited)
            {
                return (int)mExitcode;
            }
            try
            {
                // Both values come back through out parameters, so the call refreshes the exited
                // flag and the code together.
                this.mConmanServer.GetProcessExitCode(mPid, out mExited, out mExitcode);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Device.TranslateException(ex);
            }
            // If TranslateException returns, mExited holds whatever the failed call left in it.
            if (!mExited)
            {
                throw new InvalidOperationException(CoreconUI.ErrorProcessNotExited);
            }
            // The exit code is a uint, so a value above int.MaxValue comes back as a negative
            // number.
            return (int)mExitcode;
        }

        /// <summary>
        /// Gets the unique identifier for the associated process.
        /// </summary>
        /// <returns>
        /// The system-generated unique identifier of the process that is referenced
        /// by the RemoteProcess instance.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// No process is associated with this RemoteProcess instance.
        /// </exception>
        public long GetId()
        {
            if (!mStarted)
            {
                throw new InvalidOperationException(CoreconUI.ErrorProcessNotStarted);
            }
            return mPid;
        }

        /// <summary>
        /// Gets a value indicating whether the associated process has been terminated.
        /// </summary>
        /// <returns>
        /// true -- The operating system process referenced by the RemoteProcess
        /// has terminated.false if the process is still running.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// No process is associated with this RemoteProcess instance.
        /// </exception>
        public bool HasExited()
        {
            if (!mStarted)
            {
                throw new InvalidOperationException(CoreconUI.ErrorProcessNotStarted);
            }
            if (!mExited)
            {
                try
                {
                    // ArgumentException is taken to mean the process has gone, as in Kill, so it
                    // is reported as exited.
                    this.mConmanServer.GetProcessExitCode(mPid,
                        out mExited, out mExitcode);
                }
                catch (ArgumentException)
                {//When the ConMan generates the ArgumentException
                    //occurs when the process has exited.
                    mExited = true;
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    Device.TranslateException(ex);
                }
             }
            return mExited;
        }

        /// <summary>
        /// Frees all resources associated with this component.
        /// </summary>
        public void Close()
        {
            try
            {
                // A handle is only closed when one is held; both constructors mark the handle as
                // invalid.
                if (!mInvalidHandle)
                {
                    this.mConmanServer.CloseProcessHandle(mHandle);
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Device.TranslateException(ex);
            }
            finally
            {
                // The reset runs even when closing the handle fails, so the instance always ends
                // unbound and must not be reused.
                mPid = 0;
                mHandle = 0;
                mInvalidHandle = true;
                mStarted = false;
                mExited = false;
            }
        }
    }
}
