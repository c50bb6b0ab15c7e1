/*
 * Adds to the Xamarin.Forms web view a bindable string property named Uri, declared one-way so
 * that changes in a bound source flow into the control.
 */
using System;
using Xamarin.Forms;

namespace TorroTo
{
    public class CustomWebView : WebView
    {
        public static readonly BindableProperty UriProperty = BindableProperty.Create(nameof(Uri),typeof(string),typeof(CustomWebView),default(string),BindingMode.OneWay);


        public string Uri
        {
            get
            {
                return (string)GetValue(UriProperty);
            }

            set
            {
                SetValue(UriProperty, value);
            }
        }
    }
}
