using ProtoBuf;

namespace FlexiCRMService;

/// <summary>
/// A catalog code made of letters and digits (the locality catalog code of an imported address),
/// wrapped so it can travel as a gRPC message.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public sealed record AlphaNumCode(string Code);
