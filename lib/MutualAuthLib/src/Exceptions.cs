namespace FlexiCRMService.Exceptions;

/// <summary>
/// The server's time in a login reply is further from the local clock than one step of the
/// login may take: the reply is stale or the clocks disagree.
/// </summary>
public class TimeDisparityException : Exception
{
    public TimeDisparityException(TimeSpan disparity, TimeSpan allowed)
        : base($"The server's time differs from the local time by {disparity}, more than the {allowed} allowed.")
    {
        Disparity = disparity;
    }

    public TimeSpan Disparity { get; }
}

/// <summary>
/// The account the certificate belongs to is (or is not) a robot's, unlike the program that logs
/// in expects.
/// </summary>
public class OperatorIsRobotMismatchException : Exception
{
    public OperatorIsRobotMismatchException()
        : base("The operator's robot flag does not match the program logging in.")
    {
    }
}
