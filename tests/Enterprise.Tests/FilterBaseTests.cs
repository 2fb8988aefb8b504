using System;
using BaseLib.FindFilters;
using Xunit;

namespace Enterprise.Tests;

public class FilterBaseTests
{
    /// <summary>
    /// The WHERE text the server receives: a pattern name with an apostrophe (quote doubled,
    /// * as %), a date as an ISO literal and an id as a number, joined with AND.
    /// </summary>
    [Fact]
    public void ClauseQuotesNameAndFormatsDateAndId()
    {
        var filter = new FilterPhysicalPerson
        {
            SearchByLastName = "Д'Арт*",
            SearchByDateOfBirth = new DateTime(1985, 3, 7),
            IsSearchByDateOfBirth = true,
            IdSearchString = "42",
        };

        Assert.Equal("vw.LastName LIKE 'Д''Арт%' AND vw.DateOfBirth=CAST('1985-03-07' AS date) AND vw.Id=42",
            filter.Filter.WhereClause);
        Assert.Null(filter.Filter.OrderByClause);
    }
}
