using System.Windows;
using DordaVel.utils;
using Parse;

namespace DordaVel
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // Only one copy runs: a second start brings the first one forward and ends.
            if (Utils.isAppOpened())
            {
                Utils.FocusApp();
                Shutdown();
                return;
            }
            ParseClient.Initialize(new ParseClient.Configuration
            {
                ApplicationId = Constants.PARSE_APPLICATION_ID,
                Server = Constants.PARSE_SERVER_ADDRESS
            });
            // The L2TP connect needs NAT-T allowed, a registry value under HKLM.
            Utils.checkEncapsulationValue();
            base.OnStartup(e);
        }
    }
}
