/*
 * Reads the PG_UAT and PG_UPIPAYU_BANKCODE appSettings entries afresh on each property access; a
 * missing key gives null.
 */
using System.Configuration;

namespace FT.PG
{
    public static class PGConfigManager
    {
        public static string PG_UAT
        {
            get { return ConfigurationManager.AppSettings["PG_UAT"]; }
        }

        public static string PG_UPIPAYU_BANKCODE
        {
            get { return ConfigurationManager.AppSettings["PG_UPIPAYU_BANKCODE"]; }
        }
    }
}
