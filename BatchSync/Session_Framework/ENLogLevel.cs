/*
 * Log levels with explicit values from NONE at 0 up to VERBOSE at 3.
 */
namespace BatchSync.Session_Framework {
    public enum ENLogLevel
    {
        NONE = 0,
        CRITICAL = 1,
        ERROR = 2,
        VERBOSE = 3
    }
}
