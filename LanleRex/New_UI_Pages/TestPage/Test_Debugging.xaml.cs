/*
 * Code-behind for the diagnostic page: the constructor points its binding context at the app-wide
 * heater binding object, so the spinner's Loading binding follows that shared state. Each button's
 * Pressed handler awaits one call on the app's shared BLE command object, and leaving the page
 * stops the app's shared page timer.
 */
using System;
using Plugin.BLE.Abstractions.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages.TestPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Test_Debugging : ContentPage
    {
        public Test_Debugging()
        {
            InitializeComponent();
            var heatingBinding = (Application.Current as App).heaterBind;
            // The XAML's Loading bindings resolve against this shared object, not a page-local
            // one.
            BindingContext = heatingBinding;

            heatingBinding.CheckIfAllZeros = Color.LawnGreen;
        }


        protected override async void OnAppearing()
        {
            var powerSliderWeather = (Application.Current as App).timerFunction;
            var mycontroller = (Application.Current as App).BleCommands;
        }


        protected override void OnDisappearing()
        {
            var powerSliderWeather = (Application.Current as App).timerFunction;
            // The timer is stopped when the page is left, so it is not left running after this
            // page goes away.
            powerSliderWeather.StopPageTimer();



        }

        private async void Send107(object sender, EventArgs e)
        {
            await (Application.Current as App).BleCommands.ReadId107();
        }

        private async void AwningLight(object sender, EventArgs e)
        {
            await (Application.Current as App).BleCommands.BleAwningDebugging();
        }

        private async void ReadId50(object sender, EventArgs e)
        {
            await (Application.Current as App).BleCommands.ReadId50();
        }
    }

}
