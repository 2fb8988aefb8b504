using System;
using System.Data;
using System.Xml.Linq;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// The signature of a record's state (sp_GetSignatureInfo): Id is the signature's id, EntityId
/// and EntityTypeId the record it signs, SelectedStateId the signature the signer had seen, and
/// the operator who signed with the serial of the certificate used. Asn1Encoding: the signature
/// is in the current (ASN.1) format. SignaturesXml lists the record's signatures
/// (Signatures/Sign elements).
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class EntitySignView : ModelView<long>
{
    /// <summary>
    /// Id of the signed record.
    /// </summary>
    [Bind("EntityId", SqlDbType.BigInt)]
    public new long EntityId { get; set; }

    [Bind("EntityTypeId", SqlDbType.TinyInt)]
    public byte EntityTypeId { get; set; }

    [Bind("SelectedStateId", SqlDbType.BigInt)]
    public long? SelectedStateId { get; set; }

    [Bind("Signature", SqlDbType.VarBinary)]
    public byte[] Signature { get; set; }

    [Bind("Asn1Encoding", SqlDbType.Bit)]
    public bool Asn1Encoding { get; set; }

    [Bind("CertSerialNum", SqlDbType.VarBinary)]
    public byte[] CertSerialNum { get; set; }

    [Bind("OperatorId", SqlDbType.BigInt)]
    public long? OperatorId { get; set; }

    [Bind("OperatorLogin", SqlDbType.NVarChar)]
    public string OperatorLogin { get; set; }

    [Bind("OperatorName", SqlDbType.NVarChar)]
    public string OperatorName { get; set; }

    [Bind("Updated", SqlDbType.DateTime)]
    public DateTime Updated { get; set; }

    [Bind("SignaturesXml", SqlDbType.Xml, true)]
    [ProtoIgnore]
    public XDocument SignaturesXml { get; set; }

    /// <summary>
    /// SignaturesXml as text, the form it travels in.
    /// </summary>
    [ProtoMember(100)]
    private string SignaturesXmlText
    {
        get => SignaturesXml?.ToString(SaveOptions.DisableFormatting);
        set => SignaturesXml = value == null ? null : XDocument.Parse(value);
    }
}
