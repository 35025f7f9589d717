/*
 * Password-reset window. The click handler checks connectivity and the email format, shows a
 * loading indicator and starts an asynchronous Parse request; that request later hides the
 * indicator and reports either success or the error message. The window registers itself in a
 * static field so other code can show or focus it, and it makes itself the application's main
 * window once loaded. Its close handler hides the window rather than closing it.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Parse;
using DordaVel.plib;
using DordaVel.utils;

namespace DordaVel.screens
{
    public partial class ForgotPassword : Window
    {
        public static ForgotPassword forgetInstance = null;
        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Application.Current.MainWindow = this;
            Console.WriteLine("HelloAbc this is Current Windows");
        }
        public ForgotPassword()
        {
            this.Loaded += MainWindow_Loaded;
            // Registered as soon as the window is constructed, so ShowWindowCommand can find it
            // even before it is shown.
            ForgotPassword.forgetInstance = this;
            InitializeComponent();
            this.Title = Utils.getRunningVersion();
        }

        private void btnResetPassword_Click(object sender, RoutedEventArgs e)
        {
            string email = tbEmail.Text;

            // The connectivity check runs first and synchronously. The address format is checked
            // only when it succeeds.
            if (Utils.isConnectedToInternet())
            {
                if (email.IsValidEmailAddress())
                {
                    loader.Visibility = Visibility.Visible;
                    // Not awaited, so the handler returns at once. resetPasswordAsync hides the
                    // loader itself on both success and failure.
                    resetPasswordAsync(email);
                }
                else
                {
                    MessageBox.Show("Invalid email.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show("Please connect to internet and then try again", "Connection Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private async Task resetPasswordAsync(string email)
        {
            try
            {
                // The address is lower-cased before sending, so mixed-case input is always sent in
                // one form.
                await ParseUser.RequestPasswordResetAsync(email.ToLower());
                loader.Visibility = Visibility.Hidden;
                MessageBox.Show("Email sent successfully.", "Reset password", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Jordan is not a good boy");
                loader.Visibility = Visibility.Hidden;
                Console.WriteLine("Reset password failiur -> " + ex.Message);
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnSignIn_Click(object sender, RoutedEventArgs e)
        {
            SignInScreen signInScreen = new SignInScreen();
            signInScreen.Show();
            // Cleared before Close, so ShowWindowCommand no longer picks this window once the
            // sign-in screen exists.
            ForgotPassword.forgetInstance = null;
            this.Close();

        }

        private void tbEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tbEmail.Text.Length > 0)
            {
                phEmail.Visibility = Visibility.Hidden;
            }
            else
            {
                phEmail.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Matches the Window.Closing signature. Setting Cancel keeps the window object alive and
        /// only hides it, so it can be shown again later.
        /// </summary>
        void closeApplication(object sender, CancelEventArgs e)
        {
            Console.WriteLine("Closing ForgetPassword");
            this.Hide();
            e.Cancel = true;
        }

    }
}
