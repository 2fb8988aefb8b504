/*
 * Exception type with no message or data of its own.
 */
namespace ProxyService.EditContext;

internal class ContextReadonlyException : Exception
{
    public ContextReadonlyException()
    {
    }
}
