using System;

namespace NGCheckForUpdates
{
    /// <summary>
    /// The update service could not be reached: no address, a refused or lost connection, a time-out.
    /// The updater answers it with CheckForUpdatesError.
    /// </summary>
    internal class UpdateConnectionException : Exception
    {
        public UpdateConnectionException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// The update service answered, but not with what was asked: an error status or a manifest that
    /// cannot be read. The updater answers it with CheckForUpdatesWebServiceError.
    /// </summary>
    internal class UpdateWebServiceException : Exception
    {
        public UpdateWebServiceException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A downloaded package could not be installed or staged. The updater answers it with
    /// CheckForUpdatesInstallError.
    /// </summary>
    internal class UpdateInstallException : Exception
    {
        public UpdateInstallException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
