/*
 * Command that brings the program's current window to the user. It checks the static instances of
 * the home, sign-in and forgot-password screens in that order and acts on the first one that
 * exists.
 */
using System;
using System.Windows.Input;
using DordaVel.screens;

namespace DordaVel
{
    class ShowWindowCommand : ICommand
    {
        /// <summary>
        /// A hidden window is shown again, and a visible one is restored and brought forward
        /// through Utils.FocusApp. The forgot-password branch runs whenever the other two statics
        /// are null.
        /// </summary>
        public void Execute(object parameter)
        {
            Console.WriteLine("HelloAbc Clicked");
            if (HomeScreen.homeScreen != null)
            {
                if (!HomeScreen.homeScreen.IsVisible)
                {
                    HomeScreen.homeScreen.Show();
                }
                else
                {
                    DordaVel.utils.Utils.FocusApp();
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
                    DordaVel.utils.Utils.FocusApp();
                }
            }
            else {
                if (!ForgotPassword.forgetInstance.IsVisible)
                {
                    ForgotPassword.forgetInstance.Show();
                }
                else
                {
                    DordaVel.utils.Utils.FocusApp();
                }
            }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;
    }
}
