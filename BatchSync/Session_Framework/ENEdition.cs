/*
 * Lists the editions the session framework tells apart, with fixed integer values starting at
 * zero.
 */
namespace BatchSync.Session_Framework {
    public enum ENEdition
    {
        edUS = 0,
        edCA = 1,
        edUK = 2,
    }
}
