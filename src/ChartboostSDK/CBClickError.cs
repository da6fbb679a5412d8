/*
 * Enumerates four kinds of error that a click can report.
 */
namespace ChartboostSDK
{
    public enum CBClickError
    {
        UriInvalid,
        UriUnrecognized,
        AgeGateFailure,
        Internal
    };
}
