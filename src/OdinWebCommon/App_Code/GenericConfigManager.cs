/*
 * Reads the PG_CONN_STRING appSettings entry on every access; a missing key gives null.
 */
using System.Configuration;

namespace FT.GenericBL
{
    public static class GenericConfigManager
    {
        public static string PG_CONN_STRING
        {
            get { return ConfigurationManager.AppSettings["PG_CONN_STRING"]; }
        }
    }
}
