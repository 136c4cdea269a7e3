/*
 * A distinct exception type whose three constructors pass their arguments unchanged to Exception,
 * so catch blocks can single it out.
 */
namespace TELMEVO.IoT.Data.Core.Exceptions;

public class BadRequestException : Exception
{
    public BadRequestException() : base()
    {
    }

    public BadRequestException(string msg) : base(msg)
    {
    }

    public BadRequestException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
