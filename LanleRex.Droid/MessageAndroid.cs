/*
 * Shows Android toasts on behalf of shared Forms code; the Dependency attribute registers it as
 * the IMessage implementation so DependencyService can resolve it.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;
using LanleRex.Functions;
using Xamarin.Forms;

[assembly: Dependency(typeof(LanleRex.Droid.MessageAndroid))]

namespace LanleRex.Droid
{
    /// <summary>
    ///  Message class for android to show toast.
    /// </summary>
    public class MessageAndroid : IMessage
    {
        /// <summary>
        /// Uses the application context, so no activity reference is needed.
        /// </summary>
        public void LongToast(string message)
        {
            Android.Widget.Toast.MakeText(Android.App.Application.Context, message, Android.Widget.ToastLength.Long).Show();
        }

        public void ShortToast(string message)
        {
            Android.Widget.Toast.MakeText(Android.App.Application.Context, message, Android.Widget.ToastLength.Short).Show();
        }
    }
}
