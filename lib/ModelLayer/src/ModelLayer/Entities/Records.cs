using System;
using System.Data;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// An official person entitled to a stamp.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class StampOfficialPerson : Model
{
    [Bind("StampOfficialPersonId", SqlDbType.Int, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public int? StampOfficialPersonId { get; set; }
}

/// <summary>
/// A queued print of an agreement.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class AgreementPrintJob : Model
{
    [Bind("AgreementPrintJobId", SqlDbType.Int, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public int? AgreementPrintJobId { get; set; }
}

/// <summary>
/// A record queued for the card printer.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class ImportToCardPrint : Model
{
    [Bind("ImportToCardPrintId", SqlDbType.Int, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public int? ImportToCardPrintId { get; set; }
}

/// <summary>
/// A physical person's bank account.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class PhysicalBankAccount : Model
{
    [Bind("PhysicalBnakAccountID", SqlDbType.Int, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public int? PhysicalBnakAccountID { get; set; }
}

/// <summary>
/// A client's bank account.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class PersonalBankAccount : Model
{
    [Bind("PersonalBankAccountId", SqlDbType.Int, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public int? PersonalBankAccountId { get; set; }
}

/// <summary>
/// Payment details of an agreement.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class PayEssentialElements : Model
{
    [Bind("AgreementId", SqlDbType.Int, IsPrimaryKey = true, ParameterDirection = ParameterDirection.InputOutput)]
    public int? AgreementId { get; set; }
}
