// Plain stand-in for the Revit API: Autodesk.Revit.Exceptions.
namespace Autodesk.Revit.Exceptions
{
    public class ApplicationException : System.ApplicationException
    {
        public ApplicationException() { }
        public ApplicationException(string message) : base(message) { }
    }
    public class ArgumentException : ApplicationException { public ArgumentException() { } public ArgumentException(string message) : base(message) { } }
    public class ArgumentNullException : ArgumentException { public ArgumentNullException() { } public ArgumentNullException(string message) : base(message) { } }
    public class InvalidOperationException : ApplicationException { public InvalidOperationException() { } public InvalidOperationException(string message) : base(message) { } }
    public class OperationCanceledException : ApplicationException { public OperationCanceledException() { } public OperationCanceledException(string message) : base(message) { } }
    public class ExternalApplicationException : ApplicationException { public ExternalApplicationException() { } public ExternalApplicationException(string message) : base(message) { } }
}
