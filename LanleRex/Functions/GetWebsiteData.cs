/*
 * Loads saved account and vehicle details from text files in the documents folder into the shared
 * settings binding, and fetches the user name, vehicle serial and alert status from a web API.
 * LoadLoginAPI first reloads the files to get the stored key and asset ID. It then sends them with
 * a command as a GET query and deserializes the JSON reply into returnAppMessage. On a background
 * task it updates the settings and rewrites the matching file. A failed request shows a
 * connectivity toast once and yields false.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using LanleRex.Bluetooth;
using LanleRex.BindingEngine;
using System.IO;
using Xamarin.Forms;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace LanleRex.Functions
{
    public class GetWebsiteData
    {
        HttpClient client = new HttpClient();
        string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        /// <summary>
        /// These stay "0" until CheckIfDataExistsOnThePhone finds the key and asset files, so a
        /// request made without those files sends 0 for both IDs.
        /// </summary>
        private string keyToSend = 0.ToString();
        private string assetID = 0.ToString();
        string assetIDSerial;
        string alertsStatus;

        /// <summary>
        /// Set after the first failed request and not cleared in this class, so the toast shows at
        /// most once per instance.
        /// </summary>
        bool wifiErrorFlag;

        /// <summary>
        /// The vehicle portal's address: the LANLEREX_PORTAL setting when it is given, else the
        /// portal itself.
        /// </summary>
        public static string PortalAddress = Environment.GetEnvironmentVariable("LANLEREX_PORTAL") ?? "https://vehicle-portal.example";


        /// <summary>
        /// Each file that is present fills its settings value and, where it has a box, sets blue;
        /// each missing file sets gray. The asset ID file has no box colour, and nothing changes
        /// when it is missing.
        /// </summary>
        public void CheckIfDataExistsOnThePhone() //THis checks if the file exists to display the correct boxes as selected/ not selected
        {
            var settings = ((App)App.Current).settingsBind;

            string path1 = Path.Combine(documentsPath, "userID.txt");
            string path2 = Path.Combine(documentsPath, "keyFile.txt");
            string path3 = Path.Combine(documentsPath, "asset_id.txt");
            string path4 = Path.Combine(documentsPath, "asset_id_serial.txt");
            string path5 = Path.Combine(documentsPath, "alerts_status.txt");



            bool userNameBool = File.Exists(path1);
            bool keyBool = File.Exists(path2);
            bool assetBool = File.Exists(path3);
            bool assetSerialBool = File.Exists(path4);
            bool alertsBool = File.Exists(path5);




            if (userNameBool == true)
            {
                var readUserNameData = File.ReadAllText(path1);
                settings.UserName = readUserNameData;

            }
            else
            {
                settings.HighlightedBoxUserName = settings.boxColourGray;
            }
            // This runs after the user name check and sets the same box colour, so the key file
            // alone decides the final colour of the user name box.
            if (keyBool == true)
            {
                keyToSend = File.ReadAllText(path2);

                settings.HighlightedBoxUserName = settings.boxColourBlue;

            }
            else
            {
                settings.HighlightedBoxUserName = settings.boxColourGray;
            }
            if (assetBool == true)
            {
                assetID = File.ReadAllText(path3);
                settings.VehicleID = assetID;

            }
            if (assetSerialBool == true)
            {
                assetIDSerial = File.ReadAllText(path4);
                settings.VehicleSerial = assetIDSerial;
                settings.HighlightedBoxVehicleSerial = settings.boxColourBlue;


            }
            else
            {
                settings.HighlightedBoxVehicleSerial = settings.boxColourGray;
            }
            if (alertsBool == true)
            {
                alertsStatus = File.ReadAllText(path5);
                // Convert.ToBoolean accepts only "True" or "False" (any case, surrounding spaces
                // allowed) and throws FormatException on any other saved text.
                settings.AlertsEnabled = Convert.ToBoolean(alertsStatus);
                settings.HighlightedBoxAlerts = settings.boxColourBlue;
            }
            else
            {
                settings.HighlightedBoxAlerts = settings.boxColourGray;
            }
        }

        /// <summary>
        /// Only checks that the key file exists; its contents are not read.
        /// </summary>
        public bool CheckIfAuthenticated()
        {
            bool authStatus;
            string path2 = Path.Combine(documentsPath, "keyFile.txt");
            bool keyBool = File.Exists(path2);
            if (keyBool == true)
            {
                authStatus = true;
            }
            else
            {
                authStatus = false;
            }
            return authStatus;
        }

        public bool CheckIfVehicleSelected()
        {
            bool vehicleStatus;
            string path2 = Path.Combine(documentsPath, "asset_id.txt");
            bool keyBool = File.Exists(path2);
            if (keyBool == true)
            {
                vehicleStatus = true;
            }
            else
            {
                vehicleStatus = false;
            }
            return vehicleStatus;
        }


        /// <summary>
        /// Returns true once the reply has been applied and false when the request or parsing
        /// throws.
        /// </summary>
        public async Task<bool> LoadLoginAPI(string command)
        {
            var settingsBind = ((App)App.Current).settingsBind;

            // Reloads keyToSend and assetID from disk so that the query uses the latest saved
            // values.
            CheckIfDataExistsOnThePhone();

            var tcs = new TaskCompletionSource<bool>();

            try
            {
                string url = PortalAddress + "/api/AppAPI?UserID=" + keyToSend + "&AssetID=" + assetID + "&TrackCommand=" + command;
                // GetStringAsync throws on a non-success status or a failed connection, and the
                // catch below then handles it.
                var httpResponce = await client.GetStringAsync(url);


                var webAPIData = JsonConvert.DeserializeObject<returnAppMessage>(httpResponce);

                // Settings and files are updated on a pool thread. tcs is completed only after
                // those updates, so a true result means they are done.
                await Task.Run(() =>
                {
                    // A getuser reply with code 0 clears the name, vehicle ID and serial in the
                    // binding but leaves the saved files on disk.
                    if (command == "getuser" && webAPIData.ReturnCode == 0)
                    {
                        settingsBind.UserName = null;
                        settingsBind.VehicleID = null;
                        settingsBind.VehicleSerial = null;

                    }

                    if (command == "getuser" && webAPIData.ReturnCode == 1)
                    {
                        settingsBind.UserName = webAPIData.Username;

                        var s1 = Path.Combine(documentsPath, "userID.txt");
                        File.WriteAllText(s1, webAPIData.Username);

                    }
                    if (command == "getserialnumber" && webAPIData.ReturnCode == 1)
                    {
                        settingsBind.VehicleSerial = webAPIData.VanSerialNumber;
                        var s1 = Path.Combine(documentsPath, "asset_id_serial.txt");
                        File.WriteAllText(s1, webAPIData.VanSerialNumber);

                    }
                    // The alert status is applied and saved whatever the return code is.
                    if (command == "getalertstatus")
                    {

                        settingsBind.AlertsEnabled = webAPIData.AlertStatus;

                        var s1 = Path.Combine(documentsPath, "alerts_status.txt");
                        File.WriteAllText(s1, webAPIData.AlertStatus.ToString());

                    }
                    tcs.TrySetResult(true);
                });

                return await tcs.Task;

            }
            catch (Exception ex)
            {
                // The toast is shown only on the first failure; every failure still returns false.
                if (wifiErrorFlag == false)
                {
                    string errorMSGText = "Please enabled WIFI or Mobile Data for Remote access";
                    DependencyService.Get<IMessage>().LongToast(errorMSGText);
                    wifiErrorFlag = true;
                }
                tcs.TrySetResult(false);
                return await tcs.Task;
            }
        }

        /// <summary>
        /// Shape of the JSON reply. Json.NET matches property names without regard to case, and the
        /// code above acts only on ReturnCode values 0 and 1.
        /// </summary>
        public class returnAppMessage
        {
            public string Username { get; set; }
            public string VanSerialNumber { get; set; }
            public bool AlertStatus { get; set; }
            public string UserID { get; set; }
            public string TrackCommand { get; set; }
            public int ReturnCode { get; set; }
            public string ReturnMessage { get; set; }
        }
    }
}
