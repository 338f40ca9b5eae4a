/*
 * Keeps a persisted dictionary from supplier names to vendor names in suppliers.json under the
 * local application data folder. The constructor loads the file if present, and lookups read the
 * in-memory copy. Adding a supplier writes the whole map back to disk at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace BatchSync
{
    public class SupplierMapping
    {
        Dictionary<string, string> _supplierMap;
        /// <summary>
        /// Each access ensures the folder exists before returning the path.
        /// </summary>
        string _filename
        {
            get
            {
                string appDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BatchSync");

                if (!Directory.Exists(appDataFolder))
                {
                    Directory.CreateDirectory(appDataFolder);
                }

                return Path.Combine(appDataFolder, "suppliers.json");
            }
        }

        public SupplierMapping()
        {
            if (File.Exists(_filename))
            {
                // The file holds one JSON object of string pairs, and a missing file yields an
                // empty map instead.
                _supplierMap = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_filename));
            }
            else
            {
                _supplierMap = new Dictionary<string, string>();
            }
        }

        public void Save()
        {
            string appDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BatchSync");

            if (!Directory.Exists(appDataFolder))
            {
                Directory.CreateDirectory(appDataFolder);
            }

            string output = JsonConvert.SerializeObject(_supplierMap);

            File.WriteAllText(_filename, output);
        }

        public bool HasMapping(string supplierName)
        {
            // Keys use the default case-sensitive comparer, so names differing only in case are
            // separate suppliers.
            return _supplierMap.ContainsKey(supplierName);
        }

        public void AddSupplier(string supplierName, string vendorName)
        {
            // Duplicates throw rather than overwrite, and nothing is saved in that case, so an
            // existing mapping is never replaced through this class.
            if (HasMapping(supplierName))
            {
                throw new Exception("Mapping for " + supplierName + " already exists.");
            }

            _supplierMap.Add(supplierName, vendorName);
            Save();
        }

        public string Lookup(string supplierName)
        {
            if (HasMapping(supplierName))
            {
                return _supplierMap[supplierName];
            }
            else throw new Exception("Mapping for " + supplierName + " does not exist.");
        }
    }
}
