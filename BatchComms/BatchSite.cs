/*
 * Fetches the site list from a fixed JSON endpoint and deserializes it. It then appends extra
 * entries: a LOCAL site when batch_*.csv files are in the working directory, and two test sites
 * whose URLs carry substitution tokens. The result is the list a user picks a site from before
 * login.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net;
using System.IO;

namespace BatchComms
{
    public class BatchSite
    {
        public string id;
        public string name;
        public string sitesurl;

        public override string ToString()
        {
            return name;
        }
    }

    public class BatchSites
    {
        public List<BatchSite> sites;

        public static BatchSites GetSites()
        {
            string baseurl = "https://www.tradeportal.example/bmsites.json";

            WebRequest request = HttpWebRequest.Create(baseurl);

            WebResponse response = request.GetResponse();

            StreamReader reader = new StreamReader(response.GetResponseStream());
            string body = reader.ReadToEnd();
            reader.Close();

            // The JSON needs a top-level "sites" array; if it is missing, sites stays null and the
            // Add calls below throw.
            BatchSites rv = JsonConvert.DeserializeObject<BatchSites>(body);

            // check for local *.csv files
            string[] files = Directory.GetFiles("./", "batch_*.csv");
            if (files.Length > 0)
            {
                var bs = new BatchSite();
                bs.id = "LOCAL";
                bs.name = "LOCAL";
                bs.sitesurl = "LOCAL";
                rv.sites.Add(bs);
            }

            // The test entries are added whether or not the download returned any sites.
            var bs_test2 = new BatchSite();
            bs_test2.id = "TEST2";
            bs_test2.name = "TEST2";
            // EMAIL, TS, SIGNATURE and PASSWORD are tokens that Handshake.ProcessUrl replaces with
            // real values before the URL is requested.
            bs_test2.sitesurl = "https://testwww2.tradeportal.example/batchone/sites?email=EMAIL&ts=TS&signature=SIGNATURE&app=BM&password=PASSWORD";
            rv.sites.Add(bs_test2);

            var bs_test3 = new BatchSite();
            bs_test3.id = "TEST3";
            bs_test3.name = "TEST3";
            bs_test3.sitesurl = "https://testwww3.tradeportal.example/batchone/sites?email=EMAIL&ts=TS&signature=SIGNATURE&app=BM&password=PASSWORD";
            rv.sites.Add(bs_test3);

            return rv;
        }
    }
}
