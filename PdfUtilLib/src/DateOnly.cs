namespace System;

/// <summary>
/// The part of .NET's DateOnly that the certificate request uses, for net48.
/// </summary>
public readonly struct DateOnly
{
    private readonly DateTime date;

    private DateOnly(DateTime date) => this.date = date.Date;

    public static DateOnly FromDateTime(DateTime dateTime) => new(dateTime);

    public string ToString(string format, IFormatProvider provider) => date.ToString(format, provider);

    public override string ToString() => date.ToShortDateString();
}
