/*
 * Displays a local PDF in a web view and lets the user pass the same file to the system share
 * sheet, using the path kept from the constructor.
 */
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewPDFiOSPage : ContentPage
    {
        string pathofPDF;
        public ViewPDFiOSPage(string path)
        {
            this.InitializeComponent();
            pathofPDF = path;
            Browser_custom.Source = "file://" + pathofPDF;
        }

        async void Btn_Dwnld_Clicked(System.Object sender, System.EventArgs e)
        {
            // Shares the stored file itself, not what the web view shows.
            await Xamarin.Essentials.Share.RequestAsync(new Xamarin.Essentials.ShareFileRequest
            {
                Title = "BRARODEX Details",
                File = new Xamarin.Essentials.ShareFile(pathofPDF)
            });

        }

        public interface IBaseUrl { string Get(); }
    }
}
