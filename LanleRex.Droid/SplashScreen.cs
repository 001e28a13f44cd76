/*
 * Launches first, records the screen size in density-independent units, registers three
 * notification callbacks on App, and then opens MainActivity once runtime permissions allow.
 * OnCreate stores this activity in a static field that the notification methods use as their
 * context, so those callbacks work only after OnCreate has run. RequestAppPermissions either
 * starts MainActivity on a background task right away or asks the user, and
 * OnRequestPermissionsResult then starts it, asks again or closes the screen. All three
 * notifications share one channel and one ID, so each new one replaces whichever is showing.
 */
using System;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Support.V4.App;
using LanleRex;
using Android.Runtime;
using Android.Content.PM;
using Android.Media;
using Android.Support.V4.Content;
using Android.Widget;
using Java.Lang;
using Android.Util;
using TaskStackBuilder = Android.Support.V4.App.TaskStackBuilder;

namespace LanleRex.Droid
{

	/// <summary>
	/// NoHistory drops this screen from the back stack once MainActivity is opened, and the listed
	/// configuration changes do not recreate the activity, so OnCreate does not run again on
	/// rotation.
	/// </summary>
	[Activity(Label = "ZalsaFen 2019", MainLauncher = true, NoHistory = true, Theme = "@style/Theme.Splash", ScreenOrientation = ScreenOrientation.Landscape, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
	public class SplashScreen : Activity
    {
        /// <summary>
        /// Assigned in OnCreate and used as the context by the notification methods, which App can
        /// call later; it keeps pointing at this instance after the screen closes.
        /// </summary>
        public static Android.App.Activity activity;

        protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
            // Must be assigned before the actions below are handed to App, because each
            // notification method builds its intents from this field.
            activity = this;
			Xamarin.Forms.Forms.Init(this, bundle);

			// Dividing pixels by density gives dp; for example 1920 by 1080 pixels at density 3.0
			// gives a width of 640 and a height of 360.
			int Screenheight = (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density);
			int Screenwidth = (int)(Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density);
			App.ScreenHeight = Screenheight;
			App.ScreenWidth = Screenwidth;

			// request the runtime permissions (api 23+) and then start the main activity
			RequestAppPermissions();
			// The permission request is asynchronous, so the channel is created before the user
			// answers.
			CreateNotificationChannel();

			// Wrapping the private methods in delegates lets code that only holds App raise
			// Android notifications without referring to Android types.
			Action NotificationAndroidATCWarning = new Action(this.NotificationAndroidATCWarning);
			App.NotificationAndroidATCWarning = NotificationAndroidATCWarning;

			Action NotificationAndroidATCError = new Action(this.NotificationAndroidATCError);
			App.NotificationAndroidATCError = NotificationAndroidATCError;

			Action NotificationAndroidATCStatus = new Action(this.NotificationAndroidATCStatus);
			App.NotificationAndroidATCStatus = NotificationAndroidATCStatus;

		}

		private void StartUp()
		{
            // Called from a background Task in each shown path; because this activity has
            // NoHistory, it is removed once MainActivity comes to the front.
            StartActivity(new Intent(this, typeof(MainActivity)));
        }

        /// <summary>
        /// One ID for all three notifications, so posting any of them replaces the one already
        /// shown rather than adding another.
        /// </summary>
        private static readonly int NOTIFICATION_ID = 1000;
        private static readonly string CHANNEL_ID = "location_notification";
        internal static readonly string COUNT_KEY = "count";
        /// <summary>
        /// Placed in the intent extras under COUNT_KEY and shown as the notification number.
        /// </summary>
        static int count = 1;
        private static readonly string TAG = "X:" + typeof(SplashScreen).Name;

        /// <summary>
        /// Request code passed with the permission request; OnRequestPermissionsResult does not
        /// check it.
        /// </summary>
        private int ALL_PERMISSIONS = 102;
        /// <summary>
        /// Posts the warning notification, the only one that plays the app's own raw warning sound
        /// instead of the system default notification sound. Tapping it opens MainActivity with its
        /// declared parent activities beneath it on the back stack.
        /// </summary>
        void NotificationAndroidATCWarning()
        {
            Bundle valuesForActivity = new Bundle();
            valuesForActivity.PutInt(COUNT_KEY, count);

            Intent resultIntent = new Intent(activity, typeof(MainActivity));
            resultIntent.PutExtras(valuesForActivity);
            TaskStackBuilder stackBuilder = TaskStackBuilder.Create(activity);
            stackBuilder.AddParentStack(Class.FromType(typeof(MainActivity)));
            stackBuilder.AddNextIntent(resultIntent);
            // Request code 0 with UpdateCurrent means all three methods reuse one PendingIntent
            // and only replace its extras.
            PendingIntent resultPendingIntent = stackBuilder.GetPendingIntent(0, (int)PendingIntentFlags.UpdateCurrent);

            Android.Net.Uri sound = Android.Net.Uri.Parse("android.resource://" + activity.PackageName + "/" + Resource.Raw.warning);

            NotificationCompat.Builder builder = new NotificationCompat.Builder(activity, SplashScreen.CHANNEL_ID)
                        .SetAutoCancel(true)                    // Dismiss the notification from the notification area when the user clicks on it
                        .SetContentTitle("ZalsaFen ATC Warning")               // Set the title
                        .SetNumber(count)
                        .SetSmallIcon(Resource.Drawable.atc)		// This is the icon to display
                        .SetPriority((int)NotificationPriority.Max)
                        .SetDefaults(0)
                        .SetSound(sound)
						.SetContentText("AL-KO System Warning.");  // the message to display.
            // 1 is the public visibility, so the whole notification shows on a lock screen.
            builder.SetVisibility(1);
            builder.SetContentIntent(resultPendingIntent);


            // Finally publish the notification
            NotificationManagerCompat notificationManager = NotificationManagerCompat.From(activity);
            // Posting with the shared ID replaces any earlier warning, error or status
            // notification.
            notificationManager.Notify(NOTIFICATION_ID, builder.Build());
        }

        /// <summary>
        /// Builds the same intent stack as the warning but titles it as an error and plays the
        /// system default notification sound.
        /// </summary>
        void NotificationAndroidATCError()
        {
            Bundle valuesForActivity = new Bundle();
            valuesForActivity.PutInt(COUNT_KEY, count);

            Intent resultIntent = new Intent(activity, typeof(MainActivity));
            resultIntent.PutExtras(valuesForActivity);
            TaskStackBuilder stackBuilder = TaskStackBuilder.Create(activity);
            stackBuilder.AddParentStack(Class.FromType(typeof(MainActivity)));
            stackBuilder.AddNextIntent(resultIntent);
            PendingIntent resultPendingIntent = stackBuilder.GetPendingIntent(0, (int)PendingIntentFlags.UpdateCurrent);

            Android.Net.Uri sound = Android.Net.Uri.Parse("android.resource://" + activity.PackageName + "/" + Resource.Raw.warning);

            NotificationCompat.Builder builder = new NotificationCompat.Builder(activity, SplashScreen.CHANNEL_ID)
                        .SetAutoCancel(true)                    // Dismiss the notification from the notification area when the user clicks on it
                        .SetContentTitle("ZalsaFen ATC Error")               // Set the title
                        .SetNumber(count)
                        .SetSmallIcon(Resource.Drawable.atc)		// This is the icon to display
                        .SetPriority((int)NotificationPriority.Max)
                        .SetDefaults(0)
                        .SetSound(RingtoneManager.GetDefaultUri( RingtoneType.Notification))
						.SetContentText("AL-KO System Error.");  // the message to display.
            builder.SetVisibility(1);
            builder.SetContentIntent(resultPendingIntent);


            // Finally publish the notification
            NotificationManagerCompat notificationManager = NotificationManagerCompat.From(activity);
            notificationManager.Notify(NOTIFICATION_ID, builder.Build());
        }

        /// <summary>
        /// Same as the error notification except for its title and text, which report the system as
        /// active.
        /// </summary>
        void NotificationAndroidATCStatus()
        {
            Bundle valuesForActivity = new Bundle();
            valuesForActivity.PutInt(COUNT_KEY, count);

            Intent resultIntent = new Intent(activity, typeof(MainActivity));
            resultIntent.PutExtras(valuesForActivity);
            TaskStackBuilder stackBuilder = TaskStackBuilder.Create(activity);
            stackBuilder.AddParentStack(Class.FromType(typeof(MainActivity)));
            stackBuilder.AddNextIntent(resultIntent);
            PendingIntent resultPendingIntent = stackBuilder.GetPendingIntent(0, (int)PendingIntentFlags.UpdateCurrent);

            Android.Net.Uri sound = Android.Net.Uri.Parse("android.resource://"+activity.PackageName+"/" + Resource.Raw.warning);

            NotificationCompat.Builder builder = new NotificationCompat.Builder(activity, SplashScreen.CHANNEL_ID)
                        .SetAutoCancel(true)                    // Dismiss the notification from the notification area when the user clicks on it
                        .SetContentTitle("ZalsaFen ATC Active")               // Set the title
                        .SetNumber(count)
                        .SetSmallIcon(Resource.Drawable.atc)		// This is the icon to display
                        .SetPriority((int)NotificationPriority.Max)
                        .SetDefaults(0)
                        .SetSound(RingtoneManager.GetDefaultUri( RingtoneType.Notification))
						.SetContentText("AL-KO System Active.");  // the message to display.
            builder.SetVisibility(1);
            builder.SetContentIntent(resultPendingIntent);


            // Finally publish the notification
            NotificationManagerCompat notificationManager = NotificationManagerCompat.From(activity);
            notificationManager.Notify(NOTIFICATION_ID, builder.Build());
        }

        /// <summary>
        /// Only the first grant result is checked, so MainActivity opens once the first requested
        /// permission is granted even if others were denied. Any other result asks again, unless
        /// the user chose not to be asked again, in which case this screen closes.
        /// </summary>
        public override void OnRequestPermissionsResult (int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
		{
			// An empty array here, for example when the request is interrupted, asks again.
			if (grantResults.Length > 0 && grantResults [0] == Permission.Granted)
			{
				// permission was granted
				Task SU = new Task (() => {
					StartUp ();
				});
				SU.Start ();
				return;
			}
			if (grantResults.Length > 0 && !ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]))
			{
				// Closes the splash without ever opening MainActivity.
				Finish();
				return;
			}
			RequestAppPermissions();
		}


		/// <summary>
		/// Starts MainActivity without asking when the device is below API 23 or when all seven
		/// permissions are already granted; otherwise it shows a toast and requests the whole list,
		/// including the ones already granted.
		/// </summary>
		void RequestAppPermissions()
        {
            string[] ASSIGNED_PERMISSIONS = {
                Manifest.Permission.AccessFineLocation,
                Manifest.Permission.AccessCoarseLocation,
                Manifest.Permission.WriteExternalStorage,
                Manifest.Permission.ReadExternalStorage,
                Manifest.Permission.Internet,
                Manifest.Permission.Bluetooth,
                Manifest.Permission.AccessWifiState
            };

            // Below API 23 permissions are granted at install time, so there is nothing to
            // request.
            if ((int)Android.OS.Build.VERSION.SdkInt < 23)
            {
                Task SU = new Task(() => {
                    StartUp();
                    });
                SU.Start();
                return;
            }

            // CheckSelfPermission returns an int, so each result is compared with Granted cast to
            // int; the && chain stops at the first one that is missing.
            if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.WriteExternalStorage) == (int)Permission.Granted
                && (ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadExternalStorage) == (int)Permission.Granted)
                && (ContextCompat.CheckSelfPermission(this, Manifest.Permission.AccessCoarseLocation) == (int)Permission.Granted)
                && (ContextCompat.CheckSelfPermission(this, Manifest.Permission.AccessFineLocation) == (int)Permission.Granted)
                && (ContextCompat.CheckSelfPermission(this, Manifest.Permission.Bluetooth) == (int)Permission.Granted)
                && (ContextCompat.CheckSelfPermission(this, Manifest.Permission.Internet) == (int)Permission.Granted)
                && (ContextCompat.CheckSelfPermission(this, Manifest.Permission.AccessWifiState) == (int)Permission.Granted))
            {
                // all permissions have already been given
                Task SU = new Task(() => {
                    StartUp();
                    });
                SU.Start();
            }
            else
            {
                // The toast appears on every request, including the repeats sent from
                // OnRequestPermissionsResult.
                Toast.MakeText(this, "Needed for both Bluetooth and for storing Login information", ToastLength.Long).Show();
                // some of them haven't been given
                ActivityCompat.RequestPermissions(this, ASSIGNED_PERMISSIONS, ALL_PERMISSIONS);
            }
        }
        /// <summary>
        /// Channels exist only from API 26, so earlier versions skip this and post notifications
        /// without one.
        /// </summary>
        private void CreateNotificationChannel()
        {
            if ((int)Android.OS.Build.VERSION.SdkInt < 26)
            {
                return;
            }

            string channelName =  Resources.GetString(Resource.String.Notification_Channel);
            string channelDescription = GetString(Resource.String.Notification_Channel_Description);
            // The ID must match CHANNEL_ID used by the builders; creating a channel that already
            // exists does not add a second one, so this can run on every launch.
            NotificationChannel channel = new NotificationChannel(CHANNEL_ID, channelName, NotificationImportance.Default)
            {
                Description = channelDescription
            };
            NotificationManager notificationManager = (NotificationManager)GetSystemService(Android.Content.Context.NotificationService);
            notificationManager.CreateNotificationChannel(channel);
        }



    }
}
