/*
 * Hosts the Xamarin.Forms App inside a landscape Android activity and holds three helpers: one
 * posts a warning notification, one asks for storage, location and Bluetooth permissions, and one
 * registers a notification channel. The notification and the channel share CHANNEL_ID, so on API
 * 26 and later the channel must be created before the notification can be shown. The static count
 * is the only state that carries over from one notification to the next.
 */
using System;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Widget;
using Java.IO;
using Xamarin.Forms.Platform.Android;
using static Android.Provider.ContactsContract;

namespace LanleRex.Droid
{
    /// <summary>
    /// SingleInstance lets an intent aimed at this activity reuse the running instance. The listed
    /// ConfigurationChanges keep the activity from being recreated on rotation or a screen size
    /// change.
    /// </summary>
    [Activity(Label = "ZalsaFen 2019", Icon = "@drawable/icon", MainLauncher = false, LaunchMode = LaunchMode.SingleInstance,
        Theme = "@style/MainTheme", ScreenOrientation = ScreenOrientation.Landscape, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Exported = true)]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Request code for the permission request; the result callback receives the same code
        /// back.
        /// </summary>
        private int ALL_PERMISSIONS = 102;
        public static Activity activity;
        /// <summary>
        /// A fixed ID makes each Notify call replace the earlier notification instead of adding
        /// another.
        /// </summary>
        static readonly int NOTIFICATION_ID = 1000;
        static readonly string CHANNEL_ID = "location_notification";
        internal static readonly string COUNT_KEY = "count";
        /// <summary>
        /// Starts at 1 and rises after each notification. It is shown as the badge number and
        /// passed along in the intent extras.
        /// </summary>
        static int count = 1;

        /// <summary>
        /// OnCreate.
        /// </summary>
        /// <param name="bundle">Bundle.</param>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Layouts that Forms inflates for its toolbar and tabs.
            ToolbarResource = Resource.Layout.toolbar;
            TabLayoutResource = Resource.Layout.tabs;

            LoadApplication(new App());
        }

        /// <summary>
        /// Creates notifcation task.
        /// </summary>
        private void NotificationAndroid()
        {
            var bundle = new Bundle();
            // This bundle is filled and attached to the intent, so the count reaches
            // the opened activity.
            bundle.PutInt(COUNT_KEY, count);

            var intent = new Intent(activity, typeof(MainActivity));
            intent.PutExtras(bundle);

            // The parent stack makes Back from the opened activity follow the declared parent
            // chain.
            var stackBuilder = Android.Support.V4.App.TaskStackBuilder.Create(activity);
            stackBuilder.AddParentStack(Java.Lang.Class.FromType(typeof(MainActivity)));
            stackBuilder.AddNextIntent(intent);

            // With UpdateCurrent, a pending intent already held under request code 0 gets the new
            // extras, so the latest count is delivered.
            var resultPendingIntent = stackBuilder.GetPendingIntent(0, (int)PendingIntentFlags.UpdateCurrent);

            // Builds a raw-resource URI from the package name and resource id. SetDefaults(0)
            // turns off the default sound, vibration and lights so this sound is used.
            var sound = Android.Net.Uri.Parse("android.resource://" + activity.PackageName + "/" + Resource.Raw.sound);
            var builder = new NotificationCompat.Builder(activity, CHANNEL_ID)
                          .SetAutoCancel(true)
                          .SetContentIntent(resultPendingIntent)
                          .SetContentTitle("ZalsaFen ATC WARNING")
                          .SetNumber(count)
                          .SetSmallIcon(Resource.Drawable.notif_icon)
                          .SetPriority((int)NotificationPriority.Max)
                          .SetDefaults(0)
                          .SetSound(sound)
                          .SetContentText("AL-KO System Error.");
            // Public visibility shows the full content on the lock screen.
            builder.SetVisibility((int)NotificationVisibility.Public);

            var notificationManager = NotificationManagerCompat.From(activity);
            notificationManager.Notify(NOTIFICATION_ID, builder.Build());

            // On the first call the notification shows number 1 and carries count 1, and count
            // then becomes 2.
            count++;
        }

        /// <summary>
        /// Requests permissions.
        /// </summary>
        private void RequestAppPermissions()
        {
            // Runtime permission checks only exist from API 23; older versions grant permissions
            // at install.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
            {
                // If any one of the five permissions is missing, all five are requested together
                // after a short toast.
                if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) != (int)Android.Content.PM.Permission.Granted ||
                    ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadExternalStorage) != (int)Android.Content.PM.Permission.Granted ||
                    ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessCoarseLocation) != (int)Android.Content.PM.Permission.Granted ||
                    ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation) != (int)Android.Content.PM.Permission.Granted ||
                    ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Bluetooth) != (int)Android.Content.PM.Permission.Granted)
                {

                    Toast.MakeText(this, "Needed for both Bluetooth and for storing Login information", ToastLength.Short).Show();
                    String[] PermissionsLocation =
                    {
                        Android.Manifest.Permission.AccessFineLocation,
                        Android.Manifest.Permission.AccessCoarseLocation,
                        Android.Manifest.Permission.WriteExternalStorage,
                        Android.Manifest.Permission.ReadExternalStorage,
                        Android.Manifest.Permission.Bluetooth
                    };

                    ActivityCompat.RequestPermissions(this, PermissionsLocation, ALL_PERMISSIONS);
                }
            }
        }

        /// <summary>
        /// Create notification channel.
        /// </summary>
        private void CreateNotificationChannel()
        {
            if ((int)Android.OS.Build.VERSION.SdkInt < (int)BuildVersionCodes.O)
            {
                // Notification channels are new in API 26 (and not a part of the
                // support library). There is no need to create a notification
                // channel on older versions of Android.
                return;
            }
            var name = Resources.GetString(Resource.String.channel_name);
            var description = GetString(Resource.String.channel_description);
            // Default importance: the notification sounds but does not pop up on screen.
            var channel = new NotificationChannel(CHANNEL_ID, name, Android.App.NotificationImportance.Default)
            {
                Description = description
            };
            var notificationManager = (NotificationManager)GetSystemService(Android.Content.Context.NotificationService);
            notificationManager.CreateNotificationChannel(channel);
        }
    }
}
