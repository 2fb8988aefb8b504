// Stand-in for the crypto vendor's PKI SDK, written from the project's calls (CustLib).
namespace CipherLtd.PKI;

/// <summary>A failed <see cref="CiXResult"/> raised as an exception, optionally naming the operation.</summary>
public class CiXException : Exception
{
    public CiXResult Result { get; }
    public string Operation { get; }

    public CiXException(CiXResult result)
        : this(result, null)
    {
    }

    public CiXException(CiXResult result, string operation)
        : base(string.IsNullOrEmpty(operation) ? $"PKI error {result}" : $"PKI error in {operation}: {result}")
    {
        Result = result;
        Operation = operation;
    }
}
