/*
 * Fetches one language's text for the login or main screen from the Lang table as a key-to-text
 * map; ToDictionary throws if a screen has the same KeyName twice.
 */
using System.Collections.Generic;
using System.Linq;

namespace Business
{
    public static class LangProvider
    {
        public static Dictionary<string, string> GetLangLogin(string langID)
        {
            return GetLang(langID, "Login");
        }

        public static Dictionary<string, string> GetLangMain(string langID)
        {
            return GetLang(langID, "Main");
        }

        private static Dictionary<string, string> GetLang(string langID, string screen)
        {
            return DataHelper.Query("SELECT KeyName, Value FROM Lang WHERE LangID = @p0 AND Screen = @p1",
                r => new KeyValuePair<string, string>(r["KeyName"].ToString(), r["Value"].ToString()), langID, screen)
                .ToDictionary(p => p.Key, p => p.Value);
        }
    }
}
