/*
 * Wraps one page of results with its paging data for data-contract serialization; Result never
 * returns null, so serialization, deconstruction and the implicit array conversion all see an
 * empty array instead.
 */
using System.Runtime.Serialization;
using ModelLayer;

namespace DataAccessLayer;

[DataContract]
public record PagedResult<T>
{
  [IgnoreDataMember]
  private readonly T[] _result;
  private readonly Paged _paged;

  public PagedResult(T[] result,Paged paged)
  {
    Result = result;
    Paged = paged;
  }


  [DataMember(Order = 1)]
  public T[] Result
  {
    get => _result ?? [];
    init => _result = value;
  }
  [DataMember(Order = 2)]
  public Paged Paged
  {
    get => _paged;
    init => _paged = value;
  }

  public void Deconstruct(out T[] result,out Paged paged)
  {
    result = Result;
    paged = Paged;
  }

  public static implicit operator T[](PagedResult<T> value) => value.Result;
}
