using DotRas;
using DordaVel.plib;
using DordaVel.screens;
using System;
using System.Net.NetworkInformation;

namespace DordaVel.utils
{
    class VpnManager
    {

        /// <summary>
        /// True when any interface that is up has "DordaVel" in its description. False at once when
        /// no network is available.
        /// </summary>
        public static bool isVPNConnected()
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (ni.OperationalStatus == OperationalStatus.Up)
                    {
                        if (ni.Description.Contains("DordaVel"))
                            return true;
                    }
                }
            }

            return false;
        }

    }
}
