/*
 * Login page handler that asks the user to confirm exiting and, on Yes, ends the app by killing
 * its own process.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;
using Xamarin.Forms.Xaml;
using System.Diagnostics.CodeAnalysis;

namespace TorroTo
{
    [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
    public partial class LoginPage : ContentPage
    {
        #region Declarations
        public string Text { get; private set; }
        #endregion

        #region Btn_Exit_Tapped
        private async void Btn_Exit_Tapped(object sender, EventArgs e)
        {
            // DisplayAlert returns true only when Yes is chosen; No simply closes the dialog.
            var action = await this.DisplayAlert("Confirmation !", "Are you sure you want to exit?", "Yes", "No");
            if (action)
            {
                // Killing the process ends the app immediately.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }          
        }
        #endregion
    }
}
