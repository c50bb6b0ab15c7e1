/*
 * When the download button is clicked, hands Srform.pdf from the app's private data directory to
 * the platform share sheet.
 */
using System;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace TorroTo
{
    public partial class MyPage : ContentPage
    {
        string urlhere;
        public MyPage(string url)
        {
            InitializeComponent();
            urlhere = url;
        }

        private async void Btn_Dwnld_Clicked(object sender, EventArgs e)
        {
            string fileName = System.IO.Path.Combine(FileSystem.AppDataDirectory, "Srform.pdf");
            // The page's own Title becomes the share sheet's title.
            await Share.RequestAsync(new ShareFileRequest
            {
                Title = Title,
                File = new ShareFile(fileName)
            });
        }
    }
}
