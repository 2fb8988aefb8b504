using System;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// SQL text a paged query inserts after WHERE and ORDER BY; either may be empty.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class Filter
{
    public string WhereClause { get; set; }

    public string OrderByClause { get; set; }
}

/// <summary>
/// A page request (0-based CurentPage, PageSize) and, in the answer, the page actually returned
/// and TotalRow, the number of rows of all pages.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class Paged
{
    public int CurentPage { get; set; }

    public int PageSize { get; set; }

    public int TotalRow { get; set; }
}

/// <summary>
/// Filter of the event log: events from From to To, of one type (0: any).
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class FiltrEvent
{
    public DateTime From { get; set; }

    public DateTime To { get; set; }

    public int Type { get; set; }
}
