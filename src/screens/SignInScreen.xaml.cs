/*
 * Sign-in window. It checks connectivity and the email format, logs in through Parse, saves the
 * returned user's object ID and opens HomeScreen. The skip button opens HomeScreen without logging
 * in. The static signInScreen field lets Splash's show action find this window again.
 * closeApplication, when it handles closing, cancels it and hides the window instead. The
 * forgot-password path clears the static reference before closing.
 */
using System;
using System.Windows;
using DordaVel.screens;
using System.Windows.Controls;
using DordaVel.utils;
using Parse;
using System.Security.Claims;
using System.ComponentModel;
using DordaVel.plib;
using DordaVel.Properties;
using System.Configuration.Internal;

namespace DordaVel.screens
{
    public partial class SignInScreen : Window
    {
        /// <summary>
        /// Set to this instance in the constructor and cleared only on the forgot-password path;
        /// Splash reads it to reshow the window.
        /// </summary>
        public static SignInScreen signInScreen;
        string email, password;
        public SignInScreen()
        {

            Loaded += MainWindow_Loaded;
            InitializeComponent();
            signInScreen = this;
            this.Title = Utils.getRunningVersion();
        }

        private void btnSignIn_Click(object sender, RoutedEventArgs e)
        {
            email = tbEmail.Text;
            password = pbPassword.Password;

            Console.WriteLine("Email: "+email);
            if(Utils.isConnectedToInternet())
            {
                // loginAsync is started without being awaited; its own catch reports failures.
                if (email.IsValidEmailAddress())
                    loginAsync();
                else
                    showError("Invalid email.", "Error", MessageBoxImage.Error);
            }
            else
            {
                MessageBox.Show("Please connect to internet and then try again", "Connection Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            
        }

        private async System.Threading.Tasks.Task loginAsync()
        {
            loader.Visibility = Visibility.Visible;
            try
            {
                // The email is lowercased before lookup; a rejected login or a network failure
                // throws into the catch.
                ParseUser user = await ParseUser.LogInAsync(email.ToLower(), password);
                // Saving the ID makes Splash open HomeScreen on the next start instead of this
                // screen, because it checks whether userId is non-empty.
                Settings.Default.userId = user.ObjectId;
                Settings.Default.Save();
                Console.WriteLine("User Id: "+Settings.Default.userId);
                Console.WriteLine("Connected country code: "+Settings.Default.connectedCountryCode);
                startHomeScreen();
            }
            catch (Exception failure)
            {
                // The loader is hidden only on failure; on success startHomeScreen closes the
                // window.
                loader.Visibility = Visibility.Hidden;
                showError(failure.Message, "Error", MessageBoxImage.Error);
                Console.WriteLine("Login Failiur -> " + failure.Message);
            }
        }

        private void btnSkip_Click(object sender, RoutedEventArgs e)
        {
            startHomeScreen();
        }

        /// <summary>
        /// Connectivity is checked again because the skip button reaches this method without the
        /// sign-in check.
        /// </summary>
        private void startHomeScreen()
        {
            if (Utils.isConnectedToInternet())
            {
                HomeScreen homeScreen = new HomeScreen();
                homeScreen.Show();
                Close();
            }
            else
            {
                MessageBox.Show("Please connect to internet and then try again", "Connection Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnForgotPassword_Click(object sender, RoutedEventArgs e)
        {
            ForgotPassword forgotPassword = new ForgotPassword();
            forgotPassword.Show();
            // Clearing the reference before Close stops Splash's show action from reaching this
            // window.
            signInScreen = null;
            Close();
        }

        private void showError(string message, string caption, MessageBoxImage icon)
        {
            MessageBox.Show(message, caption, MessageBoxButton.OK, icon);
        }

        /// <summary>
        /// Cancelling the close keeps the window object alive so it can be shown again.
        /// </summary>
        private void closeApplication(object sender, CancelEventArgs e)
        {
            Console.WriteLine("Closing SignIN");
            this.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// phEmail acts as a placeholder, visible only while the box is empty.
        /// </summary>
        private void tbEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tbEmail.Text.Length > 0)
                phEmail.Visibility = Visibility.Hidden;
            else
                phEmail.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same placeholder rule for the password box.
        /// </summary>
        private void pbPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (pbPassword.Password.Length > 0)
                phPassword.Visibility = Visibility.Hidden;
            else
                phPassword.Visibility = Visibility.Visible;
        }

        public void showWindow()
        {
            this.Show();
            MessageBox.Show("Instance is : "+signInScreen,"Running",MessageBoxButton.OK,MessageBoxImage.Information);
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Makes this window the application's main window once it has loaded.
            Application.Current.MainWindow = this;
            Console.WriteLine("HelloAbc this is Current Windows");
        }

        /// <summary>
        /// Every activation calls Show, which brings the window back if it was hidden.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            Show();
        }
    }
}
