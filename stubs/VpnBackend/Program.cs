// Replacement for the three services that the app calls and that can't be had here: the metrics
// session (session2), the VPN backend (backend2) and the geo-IP service (json). An HttpListener on
// 127.0.0.1 answers them from data.json beside this program, with the app's own protocol
// encryption. Start: VpnBackend.exe PORT (under Mono: mono VpnBackend.exe PORT).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using DordaVel.plib.encryption;
using DordaVel.plib.utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DordaVel.VpnBackend
{
    static class Program
    {
        // The key that LANLADORApi.getServers decrypts the server list with.
        private static readonly string serverListKey = Utils.getBundleID("<SERVER_LIST_DECRYPTION_KEY>");
        private static readonly HashSet<string> installIDs = new HashSet<string>();
        private static JObject data;

        static void Main(string[] args)
        {
            data = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json")));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
            listener.Start();
            Console.WriteLine("Listening on " + string.Join(" ", listener.Prefixes));
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    serve(context);
                }
                catch (Exception ex)
                {
                    // The listener may have answered the request itself, e.g. 411 for a POST
                    // without a length.
                    Console.WriteLine(context.Request.Url.AbsolutePath + " " + ex.Message);
                }
            }
        }

        private static void serve(HttpListenerContext context)
        {
            string body;
            try
            {
                body = answer(context.Request).ToString(Formatting.None);
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 400;
                body = new JObject { ["error"] = ex.Message }.ToString(Formatting.None);
            }
            Console.WriteLine(context.Request.Url.AbsolutePath + " " + context.Response.StatusCode);
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static JObject answer(HttpListenerRequest request)
        {
            // The app posts its fields form-encoded with Uri.EscapeDataString.
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in new StreamReader(request.InputStream).ReadToEnd().Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] field = pair.Split(new[] { '=' }, 2);
                form[Uri.UnescapeDataString(field[0])] = field.Length > 1 ? Uri.UnescapeDataString(field[1]) : "";
            }
            switch (request.Url.AbsolutePath)
            {
                case "/session2":
                    return session(form);
                case "/backend2":
                    return backend(form);
                case "/json":
                    return geoIp(request.RemoteEndPoint.Address.ToString());
            }
            throw new ArgumentException("No service at " + request.Url.AbsolutePath);
        }

        /// <summary>A device that sends its details gets a new installID.</summary>
        private static JObject session(Dictionary<string, string> form)
        {
            string device = APSecureCompression.decompress(form["events-compressed"], Utils.getBundleID(form["bundleID"]));
            if (JToken.Parse(device).Type != JTokenType.Object)
                throw new ArgumentException("events-compressed holds no device.");
            string installID = Guid.NewGuid().ToString("N");
            installIDs.Add(installID);
            return new JObject { ["installID"] = installID };
        }

        private static JObject backend(Dictionary<string, string> form)
        {
            // The hash is the sender's time, as Utils.getCurrentTime writes it, always under the
            // key of dordavel.win.
            DateTime.ParseExact(APSecureCompression.decompress(form["hash"], Utils.getBundleID("dordavel.win")),
                "yyyy-MM-dd hh:mm:ss", CultureInfo.CurrentCulture);
            if (!installIDs.Contains(form["i"]))
                throw new ArgumentException("Unknown installID.");
            switch (form["api"])
            {
                case "serverList2":
                    JObject servers = new JObject { ["freeServers"] = data["freeServers"], ["premiumServers"] = data["premiumServers"] };
                    return new JObject { ["response"] = new JObject { ["servers"] = APSecureCompression.compress(servers.ToString(Formatting.None), serverListKey) } };
                case "countryMap":
                    return new JObject { ["response"] = new JObject { ["countrymap"] = new JObject { ["countries"] = data["countryMap"] } } };
            }
            throw new ArgumentException("Unknown api " + form["api"]);
        }

        private static JObject geoIp(string address)
        {
            JToken countryCode = data["addresses"][address];
            if (countryCode == null)
                return new JObject { ["status"] = "fail", ["message"] = "no country for this address", ["query"] = address };
            return new JObject { ["status"] = "success", ["countryCode"] = countryCode, ["query"] = address };
        }
    }
}
