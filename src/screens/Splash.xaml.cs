/*
 * Splash window that waits two seconds and then opens SignInScreen if no user ID is saved, or
 * HomeScreen otherwise, and closes itself. It also wires an exit item and a show item. The show
 * item reshows a hidden HomeScreen or SignInScreen, preferring HomeScreen, or focuses the app if
 * that window is already visible.
 */
using System;
using System.Windows;
using DordaVel.utils;
using H.NotifyIcon;
using System.Windows.Controls;
using System.Threading.Tasks;

namespace DordaVel.screens
{
    public partial class Splash : Window
    {
        public static Splash instance;

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public Splash()
        {
            InitializeComponent();

            Loaded += MainWindow_Loaded;
            // proceed is called before instance is set, but it yields at Task.Delay, so instance
            // and the click handlers are set before it continues.
            proceed();
            instance = this;
            this.Title = Utils.getRunningVersion();

            exitApp.Click += exitAppClicked;
            showApplicationWindow.Click += showApplication;
            
        }

        private async void proceed()
        {
            await Task.Delay(2000);
            string userId = Properties.Settings.Default.userId;
            Console.WriteLine("User Id: "+userId);
            Window proceedWindow;
            // A null or an empty saved ID both count as signed out.
            if (userId == null || userId == string.Empty)
            {
                proceedWindow = new SignInScreen();
            }
            else
            {
                proceedWindow = new HomeScreen();
            }
            proceedWindow.Show();
            this.Close();
        }

        private void exitAppClicked(object Sender,EventArgs e)
        {
            Application.Current.Shutdown();
        }
        private void showApplication(object Sender, EventArgs e)
        {
            // HomeScreen is checked first, so it wins when both references are set; when neither
            // is set, nothing happens.
            if (HomeScreen.homeScreen != null)
            {
                if (!HomeScreen.homeScreen.IsVisible)
                {
                    HomeScreen.homeScreen.Show();
                }
                else
                {
                    Utils.FocusApp();
                }
            }
            else if (SignInScreen.signInScreen != null)
            {
                if (!SignInScreen.signInScreen.IsVisible)
                {
                    SignInScreen.signInScreen.Show();
                }
                else
                {
                    Utils.FocusApp();
                }
            }
        }
    }
}
