using System;
using System.Runtime.Serialization;

namespace Galritra.Client.Framework.Exceptions
{
    /// <summary>
    /// Marked serializable so instances can cross serialization boundaries, and the protected
    /// constructor below rebuilds them from that data.
    /// </summary>
    [Serializable]
    public class GalritraException : Exception
    {
        //
        // For guidelines regarding the creation of new exception types, see
        //    http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpgenref/html/cpconerrorraisinghandlingguidelines.asp
        // and
        //    http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dncscol/html/csharp07192001.asp
        //

        public GalritraException()
        {
        }

        public GalritraException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception as InnerException so its stack trace stays available.
        /// </summary>
        public GalritraException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Used by the runtime during deserialization; the base class restores the message and
        /// inner exception from the stored data.
        /// </summary>
        protected GalritraException(
          SerializationInfo info,
          StreamingContext context) : base(info, context)
        {
        }
    }
}
