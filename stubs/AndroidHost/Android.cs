// Stand-in for the pieces of Xamarin.Android that the Android head uses: Android.Runtime's
// ResourceIdManager (called by the generated Resource.Designer.cs), Android.OS.Bundle, and
// Xamarin.Forms.Platform.Android.FormsAppCompatActivity (the activity that hosts the Forms app).
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>The activity of Xamarin.Forms on Android: started by Phone.Launch, it loads the app.</summary>
    public class FormsAppCompatActivity
    {
        public global::Xamarin.Forms.Application Application { get; private set; }

        protected virtual void OnCreate(global::Android.OS.Bundle savedInstanceState) { }

        internal void Create() => OnCreate(null);

        /// <summary>Makes the application the running one (Application.Current) on the phone.</summary>
        protected void LoadApplication(global::Xamarin.Forms.Application application)
        {
            Application = application ?? throw new System.ArgumentNullException(nameof(application));
            global::Xamarin.Forms.Application.SetCurrentApplication(application);
            global::AndroidHost.Phone.Loaded(this, application);
        }
    }
}
