/*
 * Holds app-wide string constants: identifiers for the app and its Parse backend, request names,
 * settings keys, and titles for the best-server and free-server entries.
 */
using DordaVel.utils;
using System.Dynamic;
using System.Security.Policy;

namespace DordaVel.utils
{
    static class Constants
    {
        public const string APP_NAME= "DordaVel";
        public const string APP_ID = "<APP_ID>";
        public const string APP_KEY = "<APP_KEY>";
        public const string BUNDLE_ID = "dordavel.win";
        public const string DEVICE_TYPE = "Laptop";
        public const string PLATFORM = "windows";
           
        /// <summary>
        /// Same value getServers sends as its api parameter.
        /// </summary>
        public const string SERVER_REQUEST    = "serverList2";

        public const string SETTINGS_REQUEST  = "settingRequest";

        public const string LOCAL_COUNTRY_TOP = "local_country_top";

        public const string LOCAL_COUNTRY_LEFT = "local_country_left";

        public const string LOCAL_COUNTRY_CODE = "local_country_code";

        public const string PARSE_APPLICATION_ID = "<PARSE_APPLICATION_ID>";

        public const string PARSE_SERVER_ADDRESS = "https://parse.vpnbackend.example:1337/parse/";

        public const string PARSE_GET_SUBSCRIPTION_METHOD_NAME = "getSubscriptionInfo";

        public const string KEY_USER_ID = "UserId";

        /// <summary>
        /// getServers uses this as the title of the entry it inserts at index 0 of
        /// premiumServersList.
        /// </summary>
        public const string BEST_SERVER_TITLE = "Best Server";
        public const string FREE_SERVER_TITLE = "Auto Location";
    }


}
