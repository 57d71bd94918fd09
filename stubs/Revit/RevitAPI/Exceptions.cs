// Stand-in for the Revit API (RevitAPI.dll): the host's exception types the parts catch or meet.
namespace Autodesk.Revit.Exceptions
{
    public partial class ApplicationException : System.ApplicationException
    {
        public ApplicationException() { }
        public ApplicationException(string message) : base(message) { }
        public ApplicationException(string message, System.Exception innerException) : base(message, innerException) { }
    }

    public partial class InvalidOperationException : ApplicationException
    {
        public InvalidOperationException() { }
        public InvalidOperationException(string message) : base(message) { }
    }

    public partial class ModificationOutsideTransactionException : InvalidOperationException
    {
        public ModificationOutsideTransactionException() : base("Attempt to modify the model outside of transaction.") { }
    }

    public partial class ArgumentException : ApplicationException
    {
        public ArgumentException() { }
        public ArgumentException(string message) : base(message) { }
    }

    public partial class ArgumentNullException : ArgumentException
    {
        public ArgumentNullException() { }
        public ArgumentNullException(string message) : base(message) { }
    }

    public partial class DisabledDisciplineException : InvalidOperationException
    {
        public DisabledDisciplineException() { }
        public DisabledDisciplineException(string message) : base(message) { }
    }

    public partial class OperationCanceledException : ApplicationException
    {
        public OperationCanceledException() { }
        public OperationCanceledException(string message) : base(message) { }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        /// <summary>Model changes made through the API need an open transaction, as in the host.</summary>
        internal void EnsureModifiable()
        {
            if (!IsModifiable) throw new Autodesk.Revit.Exceptions.ModificationOutsideTransactionException();
        }
    }
}
