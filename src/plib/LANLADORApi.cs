/*
 * Fetches the VPN server catalogue through a fixed chain of form-encoded POST requests. getSetting
 * asks the session URL for an installation ID and passes it to getServers. getServers pulls the
 * encrypted server list, decrypts it, fills the static lists and then calls getCountriesJson,
 * which loads the country coordinates. getLocalIp runs separately and stores the caller's country
 * code. The methods are async void but await nothing, so each one runs on the calling thread and
 * blocks while its requests complete. An exception inside a try block is only written to the
 * console, and the chain stops at that step.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVel.model.data;
using DordaVel.model.data.servers;
using DordaVel.plib.encryption;
using DordaVel.Properties;
using DordaVel.utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace DordaVel.plib
{
    static class LANLADORApi
    {
        /// <summary>
        /// Set by getLocalIp from the geo-IP response; it becomes an empty string when the
        /// countryCode key is missing, and stays null until that call succeeds.
        /// </summary>
        public static string countryCode;

        /// <summary>
        /// Starts as an empty list and is replaced by a new list each time getServers parses the
        /// free array.
        /// </summary>
        public static List<FreeServers> freeServersList = new List<FreeServers>();
        /// <summary>
        /// Replaced by the deserialized recommended list on every successful fetch.
        /// </summary>
        public static List<Recommended> recommendedServersList = new List<Recommended>();
        /// <summary>
        /// Kept as the same list instance: getServers clears and refills it instead of replacing
        /// it, then puts a best-server entry at index 0.
        /// </summary>
        public static List<Server> premiumServersList = new List<Server>();

        /// <summary>
        /// Null until getCountriesJson succeeds.
        /// </summary>
        public static List<CountryPoints> countryJson;
        public static async void getSetting()
        {
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(Settings.Default.sessionUrl);

            // Every value is URL-escaped because compress returns Base64, and its + / and =
            // characters would otherwise be misread in a form body. events-compressed carries
            // getParamForEncryption's output, encrypted with the padded bundle ID as the key.
            string SendData = "bundleID=" + Uri.EscapeDataString("dordavel.win");
            SendData += "&version=" + Uri.EscapeDataString(Utils.getApplicationVersion());
            SendData += "&appID=" + Uri.EscapeDataString(Constants.APP_ID);
            SendData += "&events-compressed=" + Uri.EscapeDataString(APSecureCompression.compress(Utils.getParamForEncryption(),plib.utils.Utils.getBundleID("dordavel.win")));

            // ASCII is enough because Uri.EscapeDataString leaves only ASCII characters;
            // ContentLength must match this byte count.
            var data = Encoding.ASCII.GetBytes(SendData);

            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";
            httpWebRequest.ContentLength = data.Length;

            try {
                // The body has to be written and the stream disposed before GetResponse, which
                // completes the request.
                using (var stream = httpWebRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }

                JObject installationID;
                using (var response = (HttpWebResponse)httpWebRequest.GetResponse())
                    installationID = JObject.Parse(new StreamReader(response.GetResponseStream()).ReadToEnd());

                // A missing installID key gives an empty string, so getServers still runs, with an
                // empty i parameter.
                getServers(installationID["installID"]?.ToString() ?? "");

            }

            catch (Exception ex)
            {
                Console.WriteLine("ExceptionIsOccured Setting : " + ex.Message);
            }
          
            

        }

        
        public static async void getServers(string installationID)
        {
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(Settings.Default.backendUrl);
            string SendData = "b=" + Uri.EscapeDataString("dordavel.win");
            SendData += "&v=" + Uri.EscapeDataString(Utils.getApplicationVersion());
            SendData += "&p=" + Uri.EscapeDataString("windows");
            SendData += "&i=" + Uri.EscapeDataString(installationID);
            SendData += "&api=" + Uri.EscapeDataString("serverList2");
            // hash is the current time from getCurrentTime, encrypted under the same padded
            // bundle-ID key that getSetting uses.
            SendData += "&hash=" + Uri.EscapeDataString(APSecureCompression.compress(Utils.getCurrentTime(), plib.utils.Utils.getBundleID("dordavel.win")));

            var data = Encoding.ASCII.GetBytes(SendData);
            Console.WriteLine("postDaata : " + SendData);
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";
            httpWebRequest.ContentLength = data.Length;

            try
            {
                using (var stream = httpWebRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }

                JObject Servers;
                using (var response = (HttpWebResponse)httpWebRequest.GetResponse())
                    Servers = JObject.Parse(new StreamReader(response.GetResponseStream()).ReadToEnd());
                Console.WriteLine("servers Reponse : " + Servers);
                // The outer JSON's response value is itself JSON text. Its servers value is Base64
                // ciphertext, which is decrypted with a different padded key. If any key is
                // absent, an empty string gets parsed, which throws into the catch.
                var responseString = APSecureCompression.decompress(JObject.Parse(Servers["response"]?.ToString() ?? "")["servers"]?.ToString() ?? "", plib.utils.Utils.getBundleID("<SERVER_LIST_DECRYPTION_KEY>"));
                Console.WriteLine(responseString);

                var servers = JObject.Parse(responseString);
                Console.WriteLine("Free servers: " + servers["freeServers"]?.ToString());
                Console.WriteLine("Premium servers: " + servers["premiumServers"]?.ToString());
                //For free Servers
                freeServersList =
                       JsonConvert.DeserializeObject<List<FreeServers>>(JArray.Parse(servers["freeServers"]?.ToString() ?? "")?.ToString() ?? "");

                //For premium Servers
                PremiumServers premiumServers = JsonConvert.DeserializeObject<PremiumServers>(JObject.Parse(servers["premiumServers"]?.ToString() ?? "")?.ToString() ?? "");

                // Assigned without copying.
                recommendedServersList = premiumServers.recommended;

                // Clearing first stops entries from earlier fetches from piling up, and keeps the
                // instance that other code may already hold.
                premiumServersList.Clear();

                // Example: two countries with cities holding 3, 1 and 4 servers give 8 entries, so
                // 8 is logged, and the insert below makes 9. A null cities or servers value throws
                // into the catch.
                foreach (Country country in premiumServers.countries)
                {
                    foreach (City city in country.cities)
                    {
                        premiumServersList.AddRange(city.servers);
                    }
                }
                Console.WriteLine("Premium Servers Count : " + premiumServersList.Count);

                // The synthetic entry has only display fields: no address or credentials, and
                // ic_location as its country code. It is added after the count is logged.
                premiumServersList.Insert(0, new Server() { country = "Best available", countryCode = "ic_location", title = Constants.BEST_SERVER_TITLE});

                // Country coordinates are fetched only after the server list has been parsed.
                getCountriesJson(installationID);
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExceptionIsOccured Servers : " + ex.Message);
            }
        }
        public static async void getCountriesJson(string installationID)
         {
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(Settings.Default.backendUrl);
            string SendData = "b=" + Uri.EscapeDataString("xmw.test.vpn");
            SendData += "&v=" + Uri.EscapeDataString(Utils.getApplicationVersion());
            SendData += "&p=" + Uri.EscapeDataString("windows");
            SendData += "&i=" + Uri.EscapeDataString(installationID);
            SendData += "&api=" + Uri.EscapeDataString("countryMap");
            SendData += "&hash=" + Uri.EscapeDataString(APSecureCompression.compress(Utils.getCurrentTime(), plib.utils.Utils.getBundleID("dordavel.win")));

            var data = Encoding.ASCII.GetBytes(SendData);

            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";
            httpWebRequest.ContentLength = data.Length;

            try
            {
                using (var stream = httpWebRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }

                JObject countryMap;
                using (var response = (HttpWebResponse)httpWebRequest.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    countryMap = JObject.Parse(JObject.Parse(JObject.Parse(reader.ReadToEnd())["response"]?.ToString() ?? "")["countrymap"]?.ToString() ?? "");

                countryJson = JsonConvert.DeserializeObject<List<CountryPoints>>(countryMap["countries"]?.ToString() ?? "");
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExceptionIsOccured Countries : " + ex.Message);
            }
        }

        public static async void getLocalIp()
        {
            // POSTs with no body: no request stream is written, so the geo-IP service answers
            // based on the request alone.
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(Settings.Default.geoIpUrl);

            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";

            try
            {
                JObject response;
                using (WebResponse wResponse = httpWebRequest.GetResponse())
                using (Stream stream1 = wResponse.GetResponseStream())
                using (StreamReader reader = new StreamReader(stream1))
                    response = JObject.Parse(reader.ReadToEnd());

                countryCode = response["countryCode"]?.ToString() ?? "";
                // Only the in-memory settings object is changed here; it persists only if some
                // later call saves the settings.
                Settings.Default.LocalCountryCode = countryCode;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ExceptionIsOccured ip-api: " + ex.Message);
            }
        }


    }
}
