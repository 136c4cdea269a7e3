/*
 * An exception type with no members of its own; each constructor hands its arguments straight to
 * Exception for type-based catching.
 */
namespace TELMEVO.IoT.Data.Core.Exceptions;

public class NotFoundException : Exception
{
    public NotFoundException() : base()
    {
    }

    public NotFoundException(string msg) : base(msg)
    {
    }

    public NotFoundException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
