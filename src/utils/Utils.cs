/*
 * Static helpers used across the program. They find and bring forward the running DordaVel
 * process, test internet access, and collect device details through WMI, the registry and power
 * status. Some of those details are packed into a JSON string of request parameters. Other helpers
 * build version titles, animate an image with a translate transform, ensure a registry value under
 * the PolicyAgent service, draw random numbers and look up a server's country code by address.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Management;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Media;
using DordaVel.model.data.servers;
using System.Runtime.InteropServices;
using Settings = DordaVel.Properties.Settings;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using System.Windows.Forms;
using DordaVel.screens;
using System.Net.Sockets;
using System.Security.Policy;
using System.Deployment.Application;
using System.Diagnostics.Eventing.Reader;
using System.Windows;
using DotRas;

namespace DordaVel.utils
{
    class Utils
    {

        /// <summary>
        /// Value passed to ShowWindowAsync so a minimized window is restored to its previous size
        /// and place.
        /// </summary>
        public const int SW_RESTORE = 9;
        [DllImport("user32.dll")]
        public static extern bool ShowWindowAsync(HandleRef hWnd, int nCmdShow);
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr WindowHandle);
        public static void FocusApp()
        {
            // Only the first process with this name is used. If none is found, nothing happens.
            Process[] proc = Process.GetProcessesByName("DordaVel");
            if (proc.Length > 0)
            {
                IntPtr fHandle = proc[0].MainWindowHandle;
                Utils.ShowWindowAsync(new HandleRef(null, fHandle), Utils.SW_RESTORE);
                Utils.SetForegroundWindow(proc[0].MainWindowHandle);
            }
        }

        public static bool isAppOpened()
        {
            // The count by name includes the current process, so more than one means another copy
            // is already running.
            if (Process.GetProcessesByName("DordaVel").Length > 1)
                return true;
            else
                return false;
        }

        // Check Internet Connectivity
        public static bool isConnectedToInternet()
        {
            // Success means a read stream to a public page could be opened. Only WebException is
            // caught and turned into false, so other exceptions reach the caller.
            using (WebClient webClient = new WebClient())
            try
            {
                using (var client = webClient.OpenRead("https://www.google.com"))
                {
                    return true;
                }
            }
            catch (WebException e)
            {
                System.Console.WriteLine("Internet Exception: " + e.Message);
                return false;
            }
        }

        public static string getParamForEncryption()
        {
            // The values are collected fresh on each call, three of them through the WMI and
            // power-status helpers below. They are serialized as one flat JSON object of string
            // pairs.
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("appKey", "YOUR_APP_KEY");
            param.Add("platform", "windows");
            param.Add("deviceType", getDeviceType());
            param.Add("deviceModel", getDeviceModel());
            param.Add("deviceOSVersion", getOperatingSystem());
            param.Add("timezoneName", TimeZone.CurrentTimeZone.StandardName);
            param.Add("language", "English");
            param.Add("localeCountry", "P");


            return JsonConvert.SerializeObject(param);
        }

        public static string getCurrentTime()
        {
            DateTime localDate = DateTime.Now;
            return localDate.ToString("yyyy-MM-dd hh:mm:ss");
        }
        public static string getApplicationVersion()
        {
            try
            {
                // CurrentDeployment throws when the program was not deployed through ClickOnce,
                // and the catch then falls back to the assembly version. A line break is prefixed
                // in both cases.
                return "\n" + ApplicationDeployment.CurrentDeployment.CurrentVersion;
            }
            catch (Exception)
            {
                return "\n" + Assembly.GetExecutingAssembly().GetName().Version;
            }

        }

        public static string getOperatingSystem()
        {
            string osString = "";
            using (ManagementObjectSearcher MOS = new ManagementObjectSearcher("select * from Win32_OperatingSystem"))
            foreach (ManagementObject getOS in MOS.Get())
            {
                // Every returned object is visited, and the last one with a Caption wins. The
                // result is empty if none has one.
                if (getOS["Caption"] != null)
                {
                    osString = getOS["Caption"].ToString();
                }
            }

            return osString;
        }

        public static string getOperatingSystemInfo()
        {
            string osString = "";
            using (ManagementObjectSearcher MOS = new ManagementObjectSearcher("select * from Win32_OperatingSystem"))
            foreach (ManagementObject getOS in MOS.Get())
            {
                if (getOS["Caption"] != null)
                {
                    // %0D%0A is a URL-encoded line break, so the text can be placed in a URL
                    // query. A Caption resets the string, so with several objects a later one
                    // replaces the earlier text.
                    osString = "%0D%0A Operating System Name  :  " + getOS["Caption"].ToString();
                }
                if (getOS["OSArchitecture"] != null)
                {
                    osString = osString + "%0D%0A Operating System Architecture  :  " + getOS["OSArchitecture"].ToString();
                }
                if (getOS["CSDVersion"] != null)
                {
                    osString = osString + "%0D%0A Operating System Service Pack  :  " + getOS["CSDVersion"].ToString();
                }
            }
            return osString;
        }



        public static string getProcessorInfo()
        {
            // Only the first processor key is read. A missing key or value yields the empty
            // string.
            using (RegistryKey processor_name = Registry.LocalMachine.OpenSubKey(@"Hardware\Description\System\CentralProcessor\0", RegistryKeyPermissionCheck.ReadSubTree))   //This registry entry contains entry for processor info.
            if (processor_name != null)
            {
                if (processor_name.GetValue("ProcessorNameString") != null)
                {
                    return "%0D%0A Processor Name  :  " + processor_name.GetValue("ProcessorNameString").ToString();
                }
            }
            return "";
        }

        public static void MoveTo(Image target, double newX, double newY, Image image, double top, double left)
        {
            // A top of 0.0 makes the method return without animating.
            if (top == 0.0)
            {
                return;
            }
            TranslateTransform trans = new TranslateTransform();
            target.RenderTransform = trans;

            // Each animation starts at the passed left or top and lasts one second. The new
            // TranslateTransform replaces any earlier render transform on the target.
            DoubleAnimation translateXAnimation = new DoubleAnimation(left, newY, TimeSpan.FromSeconds(1));
            DoubleAnimation translateYAnimation = new DoubleAnimation(top, newX, TimeSpan.FromSeconds(1));
            trans.BeginAnimation(TranslateTransform.XProperty, translateXAnimation);
            trans.BeginAnimation(TranslateTransform.YProperty, translateYAnimation);
        }

        public static string getDeviceType()
        {
            // Any battery state other than NoSystemBattery, unknown included, is reported as a
            // laptop.
            if (SystemInformation.PowerStatus.BatteryChargeStatus == BatteryChargeStatus.NoSystemBattery)
            {
                return "Desktop";
            }
            else
            {
                return "Laptop";
            }

        }

        /// <summary>
        /// Reads the PolicyAgent service key and, when AssumeUDPEncapsulationContextOnSendRule is
        /// absent, creates it as a DWORD. Writing under HKEY_LOCAL_MACHINE needs administrator
        /// rights, and CreateSubKey throws without them.
        /// </summary>
        public static void checkEncapsulationValue()
        {
            bool isItContain;
            using (RegistryKey policyAgent = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\PolicyAgent", RegistryKeyPermissionCheck.ReadSubTree))
                isItContain = policyAgent.GetValueNames().Contains("AssumeUDPEncapsulationContextOnSendRule");

            // An existing value is left unchanged, whatever it holds.
            if (isItContain)
                System.Console.WriteLine("Value Contain");
            else
            {
                System.Console.WriteLine("Value not Contain");
                RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\PolicyAgent", true);
                key.SetValue("AssumeUDPEncapsulationContextOnSendRule", "2", RegistryValueKind.DWord);
                key.Close();
            }
        }

        public static string getDeviceModel()
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(new SelectQuery("Select * from Win32_ComputerSystem")))
            {
                foreach (ManagementObject managementObject in searcher.Get())
                {
                    // Only the first computer-system object is read. A null Model gives the empty
                    // string, and so does an empty result.
                    managementObject.Get();
                    return managementObject["Model"]?.ToString() ?? "";
                }
            }
            return "";
        }

        // One generator for all calls: instances created close together share a time seed.
        private static readonly Random random = new Random();
        public static int getRandomNumber(int max)
        {
            // Returns 0 to max - 1. A max of 0 gives 0, and a negative max throws
            // ArgumentOutOfRangeException.
            return random.Next(max);
        }
        public static string getCountryCodeFromIp(List<FreeServers> list, String ip)
        {
            System.Console.WriteLine("List Size : " + list.Count);
            // Linear scan with an exact, case-sensitive string comparison. The first match wins,
            // and no match gives the empty string.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].address.Equals(ip))
                {
                    return list[i].countryCode;
                }
            }
            return "";
        }
        public static string getRunningVersion()
        {
            try
            {
                // FileVersion comes from the file's version resource; if that read throws, the
                // assembly version is used instead. Three spaces separate the name from the v
                // prefix.
                string runningVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;
                return "DordaVel   v" + runningVersion;
            }
            catch (System.Exception)
            {
                return "DordaVel   v" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            }
        }
    }
}
