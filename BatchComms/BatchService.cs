/*
 * Describes one service entry returned at login; its display text is the site name.
 */
namespace BatchComms
{
    public class BatchService
    {
        public string service;
        public string site_name;
        public string gln;
        public string url;

        public override string ToString()
        {
            return site_name;
        }
    }
}
