/*
 * Drives the main VPN window. On construction it checks connectivity, loads the free, premium and
 * recommended server lists from LANLADORApi on a background thread, and asks a Parse cloud
 * function whether the user has a subscription. A click on the connect button picks a server: a
 * choice made this session, a saved premium choice, the first recommended server or the first free
 * one. It then writes a "DordaVel" L2TP entry into the user's phonebook and dials it with DotRas.
 * VpnConnecting, VpnConnected and VpnDisconnected set the buttons, status text, state image and
 * tray icon, and the dialer and connection watcher events call them, while Settings.Default keeps
 * the chosen server and country between runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DordaVel.model.data;
using DordaVel.model.data.servers;
using DordaVel.plib;
using DordaVel.screens;
using DordaVel.utils;
using DotRas;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Parse;
using DordaVel.Properties;
using Server = DordaVel.model.data.servers.Server;

namespace DordaVel
{
    /// <summary>
    /// Interaction logic for HomeScreen.xaml
    /// </summary>
    public partial class HomeScreen : Window
    {
        /// <summary>
        /// Points at the most recently constructed window. showSignInScreen sets it back to null.
        /// </summary>
        public static HomeScreen homeScreen;
        /// <summary>
        /// Map positions per country code, taken from LANLADORApi. showImage multiplies each left
        /// and top by 450 and 270. It is null until loadServer has run.
        /// </summary>
        private List<CountryPoints> countryJson;
        private String countryCode;
        private Image image;
        /// <summary>
        /// Canvas position last given to the flag image. A value of 0.0 in either coordinate counts
        /// as no earlier position, so showImage places the icon instead of animating it.
        /// </summary>
        private double imageCurrentTop = 0.0, imageCurrentLeft = 0.0;
        private List<FreeServers> freeServersList;
        private List<Server> premiumServersList;
        private List<Recommended> recommendedServersList;
        /// <summary>
        /// Set before a hangup that this window starts, so watcher_Disconnected skips its own
        /// VpnDisconnected call. watcher_Disconnected resets it to false afterwards.
        /// </summary>
        private Boolean disconnectedVpnByButton;
        private Boolean isPremiumUser;
        /// <summary>
        /// True once onServerSelected has stored a server. onVpnButtonClicked then dials
        /// selectedServer as it is instead of picking a default. onDisconnectButtonPressed clears
        /// it.
        /// </summary>
        private Boolean isServerSelected;
        private Server selectedServer = new Server();
        /// <summary>
        /// Thread that runs loadServer. connectivityChanged replaces it when the network returns
        /// while no free servers are loaded.
        /// </summary>
        Thread backgroundThread;
        /// <summary>
        /// True from VpnConnecting until VpnConnected or VpnDisconnected. logoutOrSignIn and
        /// onServerSelected check it so that a dial still in progress is cancelled too.
        /// </summary>
        private Boolean isVpnConnecting;
        /// <summary>
        /// Dialer of the current or last connect attempt. It is kept so that disconnect can cancel
        /// a dial that has not finished.
        /// </summary>
        private RasDialer dialer;
        
        public HomeScreen()
        {
            Loaded += MainWindow_Loaded;
            homeScreen = this;
            
            this.InitializeComponent();
            Title = Utils.getRunningVersion();

            Boolean isConnectedToInternet = Utils.isConnectedToInternet();
            if (isConnectedToInternet)
            {
                if (!VpnManager.isVPNConnected())
                        LANLADORApi.getLocalIp();
                loader.Visibility = Visibility.Visible;
                // Server lists load off the UI thread. IsBackground lets the process exit without
                // waiting for the thread, and loadServer hides the loader again through the
                // dispatcher.
                backgroundThread = new Thread(loadServer);
                backgroundThread.IsBackground = true;
                backgroundThread.Start();
                // Not awaited. isPremiumUser is set only when the cloud call finishes, so any code
                // that runs before then reads false.
                checkIfPremiumAsync();
            }
            else
            {
                MessageBox.Show("You are not Connected to internet", "Error", MessageBoxButton.OK,
                MessageBoxImage.Error);
            }
            // connectivityChanged reloads the servers when the network returns and shows an error
            // when it goes away.
            System.Net.NetworkInformation.NetworkChange.NetworkAvailabilityChanged +=
       new System.Net.NetworkInformation.NetworkAvailabilityChangedEventHandler(connectivityChanged);


            // Reports RAS disconnects to watcher_Disconnected once EnableRaisingEvents is set.
            // Only this local variable holds the watcher.
            var watcher = new RasConnectionWatcher();

            watcher.Disconnected += watcher_Disconnected;


            watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Makes this window the application's main window once WPF has loaded it.
        /// </summary>
        void MainWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Application.Current.MainWindow = this;
            Console.WriteLine("HelloAbc this is Current Windows");
        }

        /// <summary>
        /// Runs on backgroundThread. It fills the server lists from LANLADORApi and touches the controls
        /// only through the dispatcher.
        /// </summary>
        private void loadServer()
        {
            // getSetting fills the static lists on LANLADORApi. If both the free and premium lists
            // are empty, the method returns early and the loader stays visible.
            LANLADORApi.getSetting();
            if( LANLADORApi.freeServersList.Count == 0 &&  LANLADORApi.premiumServersList.Count == 0)
            {
                return ;
            }
            freeServersList = LANLADORApi.freeServersList;
            premiumServersList = LANLADORApi.premiumServersList;
            recommendedServersList = LANLADORApi.recommendedServersList;
            countryJson = LANLADORApi.countryJson;
            // Invoke blocks this background thread until the loader is hidden and screenSetup has
            // run on the UI thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                loader.Visibility = Visibility.Hidden;
                screenSetup();
            });
        }

        /// <summary>
        /// Replaces the flag image on mapCanvas with the one for countryCode and positions it from
        /// countryJson. With moveIcon true it animates from the last position through Utils.MoveTo,
        /// except on the first placement. Otherwise it sets the position directly. It returns at
        /// once when countryCode is null, and when no entry matches, the new image is added without
        /// a position.
        /// </summary>
        private void showImage(Boolean moveIcon)
        {
            if (countryCode == null)
            {
                return;
            }
            BitmapImage res = new BitmapImage(new Uri("/Assets/countriesFlag/" + countryCode + ".png", UriKind.Relative));
            if (image != null)
            {
                // Removing the previous image first keeps one flag on the canvas.
                mapCanvas.Children.Remove(image);
            }
            image = new Image();
            image.Width = 25;
            image.Height = 25;
            image.Source = res;

            mapCanvas.Children.Add(image);
       
            if (countryJson != null)
            {
                for (int i = 0; i < countryJson.Count; i++)
                {
                    if (countryCode.Equals(countryJson[i].countryCode))
                    {
                        // Example: an entry with left 0.5 and top 0.4 lands at 225 from the left
                        // and 108 from the top.
                        double left = 450 * countryJson[i].left;
                        double top = 270 * countryJson[i].top;
                        Console.WriteLine(imageCurrentTop.ToString() + " : " + imageCurrentLeft.ToString());
                        if (moveIcon)
                        {
                            // A zero coordinate means nothing was placed yet, so the flag is set
                            // without animation. A country whose scaled left or top is exactly 0
                            // is also handled this way on every call.
                            if(imageCurrentLeft==0.0 || imageCurrentTop == 0.0)
                            {
                                Canvas.SetLeft(image, left);
                                Canvas.SetTop(image, top);
                                imageCurrentTop = top;
                                imageCurrentLeft = left;
                                return;
                            }
                            // MoveTo takes the target top and left, then the current top and left.
                            // The stored position is updated right after, so the next move starts
                            // from here.
                            Utils.MoveTo(image, top, left, image, imageCurrentTop,imageCurrentLeft);
                            imageCurrentTop = top;
                            imageCurrentLeft = left;
                                
                        }
                        else
                        {
                            Canvas.SetLeft(image, left);
                            Canvas.SetTop(image, top);
                            imageCurrentTop = top;
                            imageCurrentLeft = left;
                        }
                        
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Hangs up the "DordaVel" connection if one exists. Otherwise it cancels a dial still in
        /// progress.
        /// </summary>
        private async void disconnect()
        {
            // Finds the active connection by the entry name that onVpnButtonClicked writes to the
            // phonebook. conn is null when no such connection is up.
            RasConnection conn = RasConnection.GetActiveConnections()
                .Where(c => c.EntryName == "DordaVel")
                .FirstOrDefault();
            if (conn != null)
            {
                // Set before the hangup so that watcher_Disconnected, which reacts to this
                // disconnect, does not reset the UI a second time.
                disconnectedVpnByButton = true;
                VpnDisconnected();
                // HangUp runs on a thread-pool thread so the UI thread does not block while it
                // waits.
                await Task.Run(() => { conn.HangUp(); });
            }
            else if (dialer != null)
            {
                // A dial that has not finished has no active connection yet, so it is cancelled
                // through the dialer instead, and the dialer is then disposed.
                await Task.Run(() => dialer.DialAsyncCancel());
                dialer.Dispose();
            }
        }
        /// <summary>
        /// Hangs up the active "DordaVel" connection on the UI thread. It clears isServerSelected,
        /// so the next connect goes through the default selection in onVpnButtonClicked. When no
        /// connection is found, the button stays disabled. Otherwise VpnDisconnected enables it
        /// again and hides it.
        /// </summary>
        private void onDisconnectButtonPressed(object senderObject, RoutedEventArgs eventArgs)
        {
            disconnectButton.IsEnabled = false;
            RasConnection conn = RasConnection.GetActiveConnections()
                                .Where(c => c.EntryName == "DordaVel")
                                .FirstOrDefault();

            if (conn != null)
            {
                disconnectButton.IsEnabled = false;
                disconnectedVpnByButton = true;
                isServerSelected = false;
                VpnDisconnected();
                conn.HangUp();
            }
        }

        /// <summary>
        /// Picks the server, writes or updates the phonebook entry, and starts an asynchronous
        /// dial. The dial's outcome arrives later through the DialCompleted and StateChanged
        /// handlers attached below.
        /// </summary>
        private void onVpnButtonClicked(object senderObject, RoutedEventArgs eventArgs)
        {

            
            // Both the free and the premium lists must be non-empty before any connect, even for a
            // free user.
            if(freeServersList==null || freeServersList.Count==0 || premiumServersList == null || premiumServersList.Count == 0)
            {
                MessageBox.Show("Please Wait loading VPN servers ... ",
                              "Loading", MessageBoxButton.OK,
                              MessageBoxImage.Information);
                return;
            }
            if (Utils.isConnectedToInternet())
            {
                // With no server chosen this session, the server comes from one of three places. A
                // premium user with a saved address gets the saved server, other premium users get
                // the first recommended server, and everyone else gets the first free server.
                if (!isServerSelected)
                {
                    if (isPremiumUser)
                    {
                        // A saved address exists once onServerSelected has stored a choice. Its
                        // credentials and country are rebuilt from Settings into selectedServer.
                        if (Settings.Default.connectedVPNAddress.Length > 0)
                        {

                            Server server = new Server();
                            Credentials credentials = new Credentials();
                            Userpass userpass = new Userpass();
                            Psk psk = new Psk();
                            userpass.userName = Settings.Default.connectedVPNUserName;
                            userpass.password = Settings.Default.connectedVPNPassword;
                            psk.psk = Settings.Default.connectedVPNPsk;
                            credentials.userpass = userpass;
                            credentials.psk = psk;
                            selectedServer.credentials = credentials;
                            selectedServer.address = Settings.Default.connectedVPNAddress;
                            selectedServer.title = Settings.Default.connectedCountryTitle;
                            selectedServer.countryCode = Settings.Default.connectedCountryCode;
                            selectedServer.country = Settings.Default.connectedCountryTitle;
                            selectedServer.city = "";
                            selectedServer.loadPercent = 0.0;
                            selectedServer.countryImage = new BitmapImage();
                            countryCode = selectedServer.countryCode;
                            // A title that contains "Best Server" shows the globe icon instead of
                            // a country flag. setupLocalCountryDetails and screenSetup use the
                            // same test.
                            if (Settings.Default.connectedCountryTitle.Contains("Best Server"))
                            {
                                ivCountry.Source = new BitmapImage(new Uri("/Assets/ic_globe.png", UriKind.Relative));
                            }
                            else
                            {
                                ivCountry.Source = new BitmapImage(new Uri("/Assets/countriesFlag/" + countryCode + ".png", UriKind.Relative));

                            }
                            
                        }
                        else
                        {
                            //Set Defualt Server Best Server
                            Recommended server = recommendedServersList[0];
                            // recommendedServersList must hold at least one entry here, and its
                            // first entry is taken as the best server.
                            selectedServer.credentials = server.credentials;
                            selectedServer.address = server.address;
                            selectedServer.title = "Best Server";
                            selectedServer.countryCode = server.countryCode;
                            selectedServer.country = "Best Server";
                            selectedServer.city = "Best Server";
                            selectedServer.loadPercent = server.loadPercent;
                            selectedServer.countryImage = server.countryImage;
                            // Only the country code and titles are saved. connectedVPNAddress is
                            // left as it was, so a later connect without a selection comes back to
                            // this branch.
                            Settings.Default.connectedCountryCode = selectedServer.countryCode;
                            Settings.Default.connectedCountryTitle = selectedServer.country;
                            Settings.Default.connectedVPNTitle = selectedServer.title;
                            Settings.Default.Save();
                            countryCode = selectedServer.countryCode;
                            
                            ivCountry.Source = new BitmapImage(new Uri("/Assets/ic_globe.png", UriKind.Relative));
                        }
                    }
                    else
                    {
                        // A free user without a selection gets the first free server, labelled
                        // Auto Location.
                        FreeServers server = freeServersList[0];
                        selectedServer.credentials = server.credentials;
                        selectedServer.address = server.address;
                        selectedServer.title = "Auto Location";
                        selectedServer.countryCode = server.countryCode;
                        selectedServer.country = "Auto Location";
                        selectedServer.city = server.city;
                        selectedServer.loadPercent = server.loadPercent;
                        Settings.Default.connectedCountryCode = selectedServer.countryCode;
                        Settings.Default.connectedCountryTitle = selectedServer.country;
                        Settings.Default.connectedVPNTitle = selectedServer.title;
                        Settings.Default.Save();
                        countryCode = selectedServer.countryCode;
                        ivCountry.Source = new BitmapImage(new Uri("/Assets/ic_globe.png", UriKind.Relative));
                    }
                }
                else
                {
                    // A server chosen through onServerSelected is used as stored. Only countryCode
                    // and the icon are refreshed.
                    countryCode = selectedServer.countryCode;
                    if (Settings.Default.connectedCountryTitle.Contains("Best Server"))
                    {
                        ivCountry.Source = new BitmapImage(new Uri("/Assets/ic_globe.png", UriKind.Relative));
                    }
                    else
                    {
                        ivCountry.Source = new BitmapImage(new Uri("/Assets/countriesFlag/" + countryCode + ".png", UriKind.Relative));
                    }
                }
                lblServer.Content = selectedServer.country;
                Console.WriteLine("Selected Country : " + selectedServer.country);
                // Moves the map flag from its current spot to the chosen server's country before
                // dialing.
                showImage(true);
                // The entry lives in the current user's phonebook under the fixed name "DordaVel".
                // disconnect and onDisconnectButtonPressed look it up by that same name.
                String pbk = RasPhoneBook.GetPhoneBookPath(RasPhoneBookType.User);
                using (RasPhoneBook pb = new RasPhoneBook())
                {
                    pb.Open(pbk);
                    RasEntry entry = null;
                    // The entry is created once with L2TP tried first, a pre-shared key, required
                    // encryption, and MS-CHAP v2 as the only required authentication. Later
                    // connects only rewrite the address and the key.
                    if (!pb.Entries.Contains("DordaVel"))
                    {
                        RasDevice device = RasDevice.Create("DordaVel", RasDeviceType.Vpn);
                        entry = RasEntry.CreateVpnEntry("DordaVel", selectedServer.address,
                            RasVpnStrategy.L2tpFirst, device);
                        entry.Options.UsePreSharedKey = true;
                        entry.EncryptionType = RasEncryptionType.Require;
                        entry.Options.RequireChap = false;
                        entry.Options.RequireMSChap = false;
                        entry.Options.RequireMSChap2 = true;
                        pb.Entries.Add(entry);
                        // The key is stored after Add, because DotRas stores credentials only for
                        // an entry that already belongs to a phonebook.
                        entry.UpdateCredentials(RasPreSharedKey.Client,
                            selectedServer.credentials.psk.psk);
                    }
                    else
                    {
                        entry = pb.Entries["DordaVel"];
                        entry.PhoneNumber = selectedServer.address;
                        entry.UpdateCredentials(RasPreSharedKey.Client,
                            selectedServer.credentials.psk.psk);
                        // Update writes the changed address and entry back to the phonebook file.
                        entry.Update();
                    }

                }

                // A new dialer is made for each connect, and the previous one is disposed. The field
                // lets disconnect cancel a dial that is still pending.
                if (dialer != null)
                    dialer.Dispose();
                dialer = new RasDialer();
                dialer.EntryName = "DordaVel";
                dialer.PhoneBookPath = RasPhoneBook.GetPhoneBookPath(RasPhoneBookType.User);
                try
                {
                    // The user name and password come from selectedServer. Exceptions raised while
                    // setting up or starting the dial fall to the catch below, which resets the
                    // UI.
                    dialer.Credentials =
                            new System.Net.NetworkCredential(selectedServer.credentials.userpass.userName,
                                selectedServer.credentials.userpass.password);
                    // DialCompleted goes to the VpnConnected overload that takes event arguments,
                    // which separates the connected, timed-out and failed outcomes.
                    dialer.DialCompleted += VpnConnected;
                    // Any state change that carries a non-zero error code resets the UI to
                    // disconnected at once.
                    dialer.StateChanged += delegate (Object sender, StateChangedEventArgs e)
                    {
                        if (e.ErrorCode != 0)
                        {
                            VpnDisconnected();
                        }
                        Console.WriteLine("Connection State  : " + e.State.ToString());
                    };


                    // VpnConnected later prints this saved address.
                    Settings.Default.connectedVPNIp = selectedServer.address;
                    Settings.Default.Save();
                    // Timeout is in milliseconds, so 30000 gives the dial 30 seconds before
                    // DialCompleted reports TimedOut.
                    dialer.Timeout = 30000;
                    dialer.DialAsync();
                    // DialAsync returns before the dial ends, so the connecting state is shown
                    // while the dial goes on.
                    VpnConnecting();
                }
                catch
                {
                    Console.WriteLine("Not COnnecting Exception");
                    VpnDisconnected();
                }
            }
            else
            {
                MessageBox.Show("Please connect to internet and then try again", "Connection Error", MessageBoxButton.OK,
                MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Invoke moves the check and the flag reset onto the UI thread. If this window started the
        /// hangup, the UI was already reset, so only the flag is cleared.
        /// </summary>
        private void watcher_Disconnected(Object sender, RasConnectionEventArgs eventArgs)
        {
            Console.WriteLine("VPN Disconnected :" + disconnectedVpnByButton);
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (!disconnectedVpnByButton)
                {
                    VpnDisconnected();
                }
                disconnectedVpnByButton = false;
            });
        }

        /// <summary>
        /// Handles DialCompleted. Success goes to VpnConnected(). A timeout resets the UI and shows
        /// the error text, which is an empty box when Error is null, and any other failure resets
        /// the UI without a message.
        /// </summary>
        private void VpnConnected(Object sender, DialCompletedEventArgs eventArgs)
        {
            if (eventArgs.Connected)
            {
                
                VpnConnected();
            }
            else if (eventArgs.TimedOut)
            {
                connectVpnButton.IsEnabled = true;
                disconnectButton.IsEnabled = true;
                VpnDisconnected();
                MessageBox.Show(eventArgs.Error?.ToString() ?? "", "Error", MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
            else
            {
                connectVpnButton.IsEnabled = true;
                disconnectButton.IsEnabled = true;
                VpnDisconnected();
            }
        }

        /// <summary>
        /// Puts the window in the connected state: it clears the connecting flag, swaps the connect
        /// button for the disconnect button, and sets the status text, state image and tray icon.
        /// screenSetup also calls it when a VPN is already up once the servers load.
        /// </summary>
        private void VpnConnected()
        {

            isVpnConnecting = false;
            connectVpnButton.IsEnabled = true;
            disconnectButton.IsEnabled = true;
            // With BeginTime null, BeginAnimation removes any X animation running on
            // connectVpnButton without starting a new one.
            animation.BeginTime = null;
            connectVpnButton.BeginAnimation(TranslateTransform.XProperty, animation);
            Console.WriteLine("Connected VPN Ip : " + Settings.Default.connectedVPNIp);
            vpn_status.Content = "You are connected to VPN";
            disconnectButton.Visibility = Visibility.Visible;
            connectVpnButton.Visibility = Visibility.Hidden;
            vpnStateImage.Source = new BitmapImage(new Uri("/Assets/vpn_connected_state.png", UriKind.Relative));
            // Tray icons are loaded from Resources beside the executable, not from assembly
            // resources.
            if (Splash.instance.notifyIcon != null) {
                Splash.instance.notifyIcon.Icon = System.Drawing.Icon.ExtractAssociatedIcon(AppDomain.CurrentDomain.BaseDirectory + "Resources\\connected_notifyIcon.ico");
            }
        }

        /// <summary>
        /// Marks a dial in progress. It sets isVpnConnecting, disables and relabels the connect
        /// button, and leaves button visibility as VpnDisconnected last set it.
        /// </summary>
        private void VpnConnecting()
        {
            isVpnConnecting = true;
            connectVpnButton.IsEnabled = false;
            disconnectButton.IsEnabled = true;
            vpn_status.Content = "You are connecting to VPN";
            connectVpnButton.Content = "Connecting...";
            vpnStateImage.Source = new BitmapImage(new Uri("/Assets/vpn_connecting_state.png", UriKind.Relative));
            if(Splash.instance.notifyIcon != null)
            {
                Splash.instance.notifyIcon.Icon = System.Drawing.Icon.ExtractAssociatedIcon(AppDomain.CurrentDomain.BaseDirectory + "Resources\\connecting_notifyIcon.ico");
            }
        }

        /// <summary>
        /// Resets the controls to the disconnected state and returns the label, icon and map flag
        /// to the local view through setupLocalCountryDetails. The dial callbacks, the watcher,
        /// both disconnect paths and the catch in onVpnButtonClicked all call it, so it may run
        /// more than once for one disconnect.
        /// </summary>
        private void VpnDisconnected()
        {
            isVpnConnecting = false;
            disconnectButton.IsEnabled = true;
            connectVpnButton.IsEnabled = true;
            disconnectButton.Visibility = Visibility.Hidden;
            connectVpnButton.Visibility = Visibility.Visible;
            vpn_status.Content = "You are not connected from VPN";
            connectVpnButton.Content = "Connect";
            // BrushConverter parses the hex colour string to restore the connect button's
            // background.
            BrushConverter bc = new BrushConverter();
            connectVpnButton.Background = (Brush)bc.ConvertFrom("#FF3A81F6");
            vpnStateImage.Source = new BitmapImage(new Uri("/Assets/vpn_disconnected_state.png", UriKind.Relative));
            countryCode = Settings.Default.LocalCountryCode;
            setupLocalCountryDetails();
            if(Splash.instance.notifyIcon != null) {
                Console.WriteLine("Path is : " + AppDomain.CurrentDomain.BaseDirectory);
                Splash.instance.notifyIcon.Icon =  System.Drawing.Icon.ExtractAssociatedIcon(AppDomain.CurrentDomain.BaseDirectory + "Resources\\disconnected_notifyIcon.ico");
            }
        }

        /// <summary>
        /// Shows the label and icon that the next connect would use, moves the map flag to the
        /// local country, and saves that country's map position in Settings. The label follows the
        /// same three cases as onVpnButtonClicked: a saved premium choice, Best Server, or Auto
        /// Location.
        /// </summary>
        private void setupLocalCountryDetails()
        {
            Console.WriteLine("CountryCode = " + Settings.Default.LocalCountryCode);
            countryCode = Settings.Default.LocalCountryCode;
            if (isPremiumUser && Settings.Default.connectedVPNAddress.Length>0)
            {
                lblServer.Content = Settings.Default.connectedCountryTitle;
                // This local hides the field, so the flag icon uses the saved connected country
                // while showImage and the lookup below keep the local country code.
                String countryCode = Settings.Default.connectedCountryCode;
                if (Settings.Default.connectedCountryTitle.Contains("Best Server"))
                {
                    ivCountry.Source = new BitmapImage(new Uri("/Assets/ic_globe.png", UriKind.Relative));
                }
                else
                {
                    ivCountry.Source = new BitmapImage(new Uri("/Assets/countriesFlag/" + countryCode + ".png", UriKind.Relative));

                }
            }
            else if (isPremiumUser)
            {
                lblServer.Content = "Best Server";
                ivCountry.Source = new BitmapImage(new Uri("/Assets/ic_globe.png", UriKind.Relative));
            }
            else
            {
                lblServer.Content = "Auto Location";
                ivCountry.Source = new BitmapImage(new Uri("/Assets/ic_globe.png", UriKind.Relative));
            }
            // When already on the UI thread, Invoke runs showImage directly.
            Application.Current.Dispatcher.Invoke(() =>
            {
                showImage(true);
            });
            // The raw left and top values, not scaled by 450 and 270, are saved for the local
            // country. Nothing is saved when countryJson is null or has no matching code.
            if (countryJson != null)
            {
                for (int i = 0; i < countryJson.Count; i++)
                {
                    if (countryCode.Equals(countryJson[i].countryCode))
                    {
                        Settings.Default.localCountryTop = countryJson[i].top;
                        Settings.Default.localCountryLeft = countryJson[i].left;
                        Settings.Default.Save();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the default handler for a prefilled feedback mail link. The body appends operating
        /// system, processor, device model and application version text from Utils, and the %0D%0A
        /// sequences are encoded line breaks.
        /// </summary>
        private void onContactUsClicked(Object senderObject, RoutedEventArgs eventArgs)
        {
            Process.Start(new ProcessStartInfo(
                "https://mail.google.com/mail/u/0/?view=cm&fs=1&to=support@vpn-vendor.example&su=Feedback&body=%0D%0A %0D%0A %0D%0A %0D%0A ------------------------------------------------------------------------------------------------------%0D%0A Your%20device%20information%20is%20included%20to%20help%20the%20developer%20track%20your%20feedback"
                + Utils.getOperatingSystemInfo() + Utils.getProcessorInfo() + " %0D%0A System Model  :  " +
                Utils.getDeviceModel() + " %0D%0A Application Version  :  " + Utils.getApplicationVersion() + "&tf=1"));
        }

        /// <summary>
        /// Opens the help page with the system's default handler.
        /// </summary>
        private void onHelpClicked(Object senderObject, RoutedEventArgs eventArgs)
        {
            Process.Start(new ProcessStartInfo(
                "https://www.vpn-vendor.example/app/dordavel/help/faq/"));
        }

        private void onPrivacyPolicyClicked(Object senderObject, RoutedEventArgs eventArgs)
        {
            // Opens the privacy policy with the system's default handler.
            Process.Start(new ProcessStartInfo(
                "https://www.vpn-vendor.example/app/dordavel/privacy.html"));
        }

        /// <summary>
        /// logoutOrSignIn returns at its first await, so the loader is hidden and the sign-in
        /// screen opens before the Parse logout and the settings reset finish.
        /// </summary>
        private void onLogoutClicked(Object senderObject, RoutedEventArgs eventArgs)
        {
            loader.Visibility = Visibility.Visible;
            connectVpnButton.IsEnabled = true;
            disconnectButton.IsEnabled = true;
            logoutOrSignIn();
            loader.Visibility = Visibility.Hidden;
            showSignInScreen();
        }

        /// <summary>
        /// With a stored userId, it logs out of Parse off the UI thread, resets saved settings, and
        /// disconnects any VPN that is up or dialing. Without a userId it does nothing, which
        /// covers the Sign In case.
        /// </summary>
        private async void logoutOrSignIn()
        {
            String userId = Settings.Default.userId;
            Console.WriteLine("UserId is : "+ userId);
            if (userId!=null && userId.Length > 0)
            {
                await Task.Run(() => { ParseUser.LogOut(); });
                // Reset restores every setting to its default, including the saved server,
                // credentials and userId.
                Settings.Default.Reset();
                if (VpnManager.isVPNConnected() || isVpnConnecting)
                {
                    disconnect();
                }
            }
        }


        /// <summary>
        /// The new screen is shown before this window closes, and the static reference is cleared
        /// afterwards.
        /// </summary>
        private void showSignInScreen()
        {
            SignInScreen signInScreen = new SignInScreen();
            signInScreen.Show();
            this.Close();
            homeScreen = null;
        }

        /// <summary>
        /// Reloads the servers only when the network comes back while the free list is still empty,
        /// aborting any loader thread still alive first. When the network is lost it shows an error
        /// dialog on the UI thread.
        /// </summary>
        public void connectivityChanged(object obj, System.Net.NetworkInformation.NetworkAvailabilityEventArgs eventArgs)
        {
            Console.WriteLine("Connectivity Changed : " + eventArgs.IsAvailable);
            if (eventArgs.IsAvailable)
            {
                if (freeServersList == null || freeServersList.Count == 0)
                {
                    Application.Current.Dispatcher.Invoke(() => loader.Visibility = Visibility.Visible);
                    if (backgroundThread != null && backgroundThread.IsAlive)
                    {
                        backgroundThread.Abort();
                    }
                    backgroundThread = new Thread(loadServer);
                    backgroundThread.IsBackground = true;
                    backgroundThread.Start();
                }
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                 MessageBox.Show("You are not Connected to internet", "Error", MessageBoxButton.OK,
                     MessageBoxImage.Error);
                });
            }
        }

        /// <summary>
        /// Cancels the close and hides the window instead, so this object and its state stay alive.
        /// </summary>
        private void closeApplication(Object sender, CancelEventArgs e)
        {
            Console.WriteLine("Closing Application");
            this.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// Calls the Parse cloud function getSubscriptionInfo with the stored userId and sets
        /// isPremiumUser from the response's success field. The logout label reads Log Out when a
        /// userId exists and Sign In otherwise.
        /// </summary>
        private async Task checkIfPremiumAsync()
        {
            String userId = Settings.Default.userId;
            // userId must not be null here, and an empty string means no signed-in user.
            if (userId.Length > 0)
            {
                IDictionary<string, object> param = new Dictionary<string, object>
                    {
                        { "UserId", userId}
                    };
                try
                {
                    await ParseCloud
                    .CallFunctionAsync<string>("getSubscriptionInfo", param)
                    .ContinueWith(response =>
                    {
                        // The continuation runs whether the call succeeded or not. Reading Result
                        // of a failed call throws inside it, and that exception passes through
                        // await to the catch below.
                        Subscription subscription = JsonConvert.DeserializeObject<Subscription>(JObject.Parse(response.Result).ToString());
                        isPremiumUser = subscription.success;
                        Console.WriteLine("GetSubscriptionInfo Response: " + response.Result);
                    });
                }
                catch
                {
                    Console.WriteLine("GetSubscriptionInfo Parse error: ");
                }
                // Runs after the cloud call ends, whether it succeeded or failed.
                lblLogout.Content = "Log Out";


            }
            else
            {
                lblLogout.Content = "Sign In";
            }
        }

        /// <summary>
        /// Runs on the UI thread once the servers have loaded. With a VPN already up, it shows the
        /// saved connected country without animation and enters the connected state. Otherwise it
        /// falls back to the local country view.
        /// </summary>
        private void screenSetup()
        {
            if (VpnManager.isVPNConnected())
            {
                if (isPremiumUser)
                {
                    String country = Settings.Default.connectedCountryTitle;
                    countryCode = Settings.Default.connectedCountryCode;
                    showImage(false);
                    // A premium user sees a saved "Auto Location" title as Best Server.
                    lblServer.Content = country.Contains("Auto Location") ? "Best Server" : Settings.Default.connectedCountryTitle;
                    if (Settings.Default.connectedCountryTitle.Contains("Best Server"))
                    {
                        ivCountry.Source = new BitmapImage(new Uri("/Assets/ic_globe.png", UriKind.Relative));
                    }
                    else
                    {
                        ivCountry.Source = new BitmapImage(new Uri("/Assets/countriesFlag/" + countryCode + ".png", UriKind.Relative));
                    }
                }
                else
                {
                    countryCode = Settings.Default.connectedCountryCode;
                    showImage(false);
                    lblServer.Content = "Auto Location";
                    ivCountry.Source = new BitmapImage(new Uri("/Assets/ic_globe.png", UriKind.Relative));
                }
                VpnConnected();
            }
            else
            {
                setupLocalCountryDetails();
            }

        }

        /// <summary>
        /// Takes the chosen server, shows this window again, and saves the server's address and
        /// credentials to Settings. A premium user's later connects, including those in later runs,
        /// reuse them. A VPN that is up or dialing is disconnected.
        /// </summary>
        public void onServerSelected(Server selectedServer)
        {
            Show();
            this.isServerSelected = true;
            this.selectedServer = selectedServer;
            ivCountry.Source = selectedServer.countryImage;
            lblServer.Content = selectedServer.country;
            Settings.Default.connectedCountryCode = selectedServer.countryCode;
            Settings.Default.connectedCountryTitle = selectedServer.country;
            Settings.Default.connectedVPNTitle = selectedServer.title;
            Settings.Default.connectedVPNAddress = selectedServer.address;
            // credentials, userpass and psk must all be non-null on the server passed in.
            Settings.Default.connectedVPNUserName = selectedServer.credentials.userpass.userName;
            Settings.Default.connectedVPNPassword = selectedServer.credentials.userpass.password;
            Settings.Default.connectedVPNPsk = selectedServer.credentials.psk.psk;
            Settings.Default.Save();
            if (VpnManager.isVPNConnected() || isVpnConnecting)
            {
                disconnect();
            }
        }
        /// <summary>
        /// Only premium users reach ServersScreen, and only after both server lists have loaded.
        /// This window closes as ServersScreen opens with a reference to it, and onServerSelected
        /// begins with Show, which brings the window back.
        /// </summary>
        private void btnChangeServer_Click(object sender, MouseButtonEventArgs e)
        {
            if (isPremiumUser)
            {
                if (freeServersList == null || freeServersList.Count==0 || premiumServersList == null || premiumServersList.Count == 0)
                {
                    MessageBox.Show("Please Wait loading VPN servers ... ",
                                  "Loading", MessageBoxButton.OK,
                                  MessageBoxImage.Information);
                    return;
                }
                ServersScreen serverScreen = new ServersScreen(this);

                serverScreen.Show();
                this.Close();
            }
            else
            {
                MessageBox.Show("Only premium user can select specific server.", "Error", MessageBoxButton.OK,
                MessageBoxImage.Error);
            }
        }
               
    }
}
