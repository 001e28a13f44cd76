/*
 * Shows the portal login page in a WebView and watches each navigation for the login-success URL.
 * When that URL appears, the user id is cut from the URL and written to keyFile.txt in the
 * documents folder. The helper is then asked to load the user's data, the navigation is cancelled,
 * and the page is popped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LanleRex.Functions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages.Settings
{
    //Shows the login popup.
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login : ContentPage
    {
        GetWebsiteData websiteData = new GetWebsiteData();
        WebView browser;
        string logInURL = "https://portal.example/Account/AppLogin";

        public Login()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, true);

            browser = new WebView();
            browser.Source = logInURL;
            Content = browser;

            //When you login it checks if there is a success page. If there is a success page it writes 
            //the user id to a file and pops back to the main page.
            browser.Navigating += async (sender, e) =>
            {
                var url = e.Url;
                if (url != null && url.StartsWith("https://portal.example/Account/AppLoginSuccess?userID=", StringComparison.Ordinal))
                {
                    string wantedPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "keyFile.txt");

                    //After removing the first part of the string you should just get the userID,
                    int num = url.LastIndexOf("userID=");
                    // LastIndexOf finds the final "userID=", and 7 is the length of that text. So
                    // for ...AppLoginSuccess?userID=123 the result is "123", and anything that
                    // follows the id is kept with it.
                    string userID = url.Remove(0, (num + 7));

                    //Writes userID to the file.
                    File.WriteAllText(wantedPath, userID);
                    // The file is written before this call, which comes right after it.
                    websiteData.LoadLoginAPI("getuser");

                    // Cancelling stops the success page from loading in the WebView before the
                    // page is popped.
                    e.Cancel = true;
                    await Navigation.PopAsync();
                }
            };
        }
    }
}
