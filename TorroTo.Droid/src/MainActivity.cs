using Android.OS;

namespace TorroTo.Droid
{
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }

        /// <summary>The launcher: the stand-in device starts this activity on its text screen.</summary>
        public static void Main() => AndroidHost.TextScreen.Run(new MainActivity());
    }
}
