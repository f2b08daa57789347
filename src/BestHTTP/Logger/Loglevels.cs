#undef BESTHTTP_DISABLE_VERBOSE_LOGGING

using System;
using UnityEngine;

namespace BestHTTP.Logger
{
    /// <summary>
    /// Levels of the verbosity of the logging.
    /// </summary>
    public enum Loglevels : byte
    {
        /// <summary>
        /// Logging all messages.
        /// </summary>
        All,
        /// <summary>
        /// Logging Information, Warning and Error messages.
        /// </summary>
        Information,
        /// <summary>
        /// Logging Warning and Error messages.
        /// </summary>
        Warning,
        /// <summary>
        /// Logging only Error messages.
        /// </summary>
        Error,
        /// <summary>
        /// Logging only Exception messages.
        /// </summary>
        Exception,
        /// <summary>
        /// Disables logging.
        /// </summary>
        None
    }
}
