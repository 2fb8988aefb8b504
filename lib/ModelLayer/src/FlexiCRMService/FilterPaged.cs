using ProtoBuf;
using ModelLayer;

namespace FlexiCRMService;

/// <summary>
/// Request of every paged query: the where/order clauses and the page asked for. The reply's
/// PagedResult carries the page back with TotalRow filled in.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public sealed record FilterPaged(Filter Filter, Paged Paged);
