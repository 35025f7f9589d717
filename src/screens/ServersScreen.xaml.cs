/*
 * Server list window. Both constructors attach a flag image to every premium server and bind the
 * shared premium list to the list view. The constructor that takes a HomeScreen also tints the
 * server whose title equals the saved connectedVPNTitle. A double-click hands the chosen server
 * back to that HomeScreen and closes this window; the first row stands for the best recommended
 * server. Closing is turned into hiding.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DordaVel.plib;
using DordaVel.utils;
using Settings = DordaVel.Properties.Settings;
using DordaVel.model.data.servers;
using System.Windows.Controls;

namespace DordaVel.screens
{
    public partial class ServersScreen : Window
    {
        private HomeScreen homeScreen;
        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Application.Current.MainWindow = this;
            Console.WriteLine("HelloAbc this is Current Windows");
        }
        public ServersScreen()
        {
            this.Loaded += MainWindow_Loaded;
            InitializeComponent();
            this.Title = Utils.getRunningVersion();


            foreach (Server server in LANLADORApi.premiumServersList)
            {
                // The flag path is built from the lower-cased country code. For example, code "DE"
                // loads /Assets/countriesFlag/de.png from the application resources.
                server.countryImage = new BitmapImage(new Uri(("/Assets/countriesFlag/" + server.countryCode.ToLower() + ".png"), UriKind.Relative));
            }
            lvServers.ItemsSource = LANLADORApi.premiumServersList;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one does not hook Loaded or set the title. It
        /// keeps homeScreen for the double-click and back handlers.
        /// </summary>
        public ServersScreen(HomeScreen homeScreen)
        {
            InitializeComponent();
            foreach (Server server in LANLADORApi.premiumServersList)
            {
                server.countryImage = new BitmapImage(new Uri(("/Assets/countriesFlag/" + server.countryCode.ToLower() + ".png"), UriKind.Relative));
                // A saved title of "Best Server" leaves every row white. Otherwise only the exact
                // title match gets the light blue colour, and all other rows are reset to white.
                if (Settings.Default.connectedVPNTitle != "Best Server")
                {
                    if (Settings.Default.connectedVPNTitle == server.title)
                    {
                        server.color = "#d8e5fa";
                    }
                    else
                    {
                        server.color = "#ffffff";
                    }
                }
                else
                {
                    server.color = "#ffffff";
                }
            }
            lvServers.ItemsSource = LANLADORApi.premiumServersList;
            this.homeScreen = homeScreen;
        }
        private void lvServers_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            int index = (sender as ListView).SelectedIndex;
            Server selectedServer = new Server();
            // Row 0 is handled as the best-server entry. Its data comes from the first recommended
            // server, not from the clicked item, and its title and country are replaced by "Best
            // Server" with a globe icon.
            if (index == 0)
            {
                Recommended server = LANLADORApi.recommendedServersList[0];
                selectedServer.credentials = server.credentials;
                selectedServer.address = server.address;
                selectedServer.title = "Best Server";
                selectedServer.countryCode = server.countryCode;
                selectedServer.country = "Best Server";
                selectedServer.city = server.city;
                selectedServer.loadPercent = server.loadPercent;
                selectedServer.countryImage = new BitmapImage(new Uri(("/Assets/ic_globe.png"), UriKind.Relative));
            }
            else if ((sender as ListView).SelectedItem is Server)
            {
                selectedServer = (sender as ListView).SelectedItem as Server;
            }
            // If neither branch matched, the blank Server created above is passed on.
            homeScreen.onServerSelected(selectedServer);
            Close();
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            homeScreen.Show();
            this.Close();
        }

        void closeApplication(object sender, CancelEventArgs e)
        {
            System.Console.WriteLine("Closing ServerScreen");
            this.Hide();
            e.Cancel = true;
        }
    }
}
