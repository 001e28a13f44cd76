/*
 * Draws the boost-temperature dial with SkiaSharp and turns button presses into heater commands,
 * all against the app-wide heater binding object that also backs the page's XAML bindings. On
 * appearing, when Bluetooth is connected, the page fetches the heater state once and then starts a
 * repeating page timer; leaving the page stops it. The command buttons pause that timer, await
 * their Bluetooth command or notice, and restart it. The plus and minus taps change BoostHeat and
 * hand the change to the shared command runner, while dialValue, a separate copy of BoostHeat,
 * decides how far round the coloured ticks sweep on each repaint.
 */
using System;
using System.ComponentModel;
using SkiaSharp.Views.Forms;
using LanleRex.Bluetooth;
using LanleRex.Functions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace LanleRex.New_UI_Pages.Heating
{
    [XamlCompilation(XamlCompilationOptions.Compile)]


    public partial class Heating_Page_Whale : ContentPage
    {
        public Heating_Page_Whale()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            var heaterBind = (App.Current as App).heaterBind;
            // Every {Binding} in the XAML resolves against this shared heater object, so changes
            // made to it elsewhere show on this page.
            BindingContext = heaterBind;

            var miscBind = (App.Current as App).miscBind;
            // The loading spinner alone reads its Loading flag from the separate misc binding
            // object.
            loadingIndicator.BindingContext = miscBind;

            //add sleep so page dose not call command as page loads data
            System.Threading.Tasks.Task.Delay(1000);

#pragma warning disable CS0618 // Type or member is obsolete
            // Sizes follow the Dials grid, not the canvas: with IgnorePixelScaling set, canvas
            // units match layout units, so half the grid height is the tick radius. Example: a
            // 300-unit grid gives a radius of 150 and a label font of 48, or 45 on wide screens.
            Override_Dial.SizeChanged += delegate
            {
                dialsRadius = (float)Dials.Height / 2;

                if (App.ScreenWidth > App.dialScreenSizeCheck)
                {
                    textScale = 0.3f;
                }
                OverrideLabel.FontSize = dialsRadius * textScale;

            };
#pragma warning restore CS0618 // Type or member is obsolete

            // Seed the dial from the current boost value; 4 is drawn as 30, which the sweep in
            // Override_Canvas turns into a full 360-degree ring, the same mapping the minus tap
            // applies.
            dialValue = heaterBind.BoostHeat;

            if (dialValue == 4) { dialValue = 30; }

            Override_Dial?.InvalidateSurface();
        }

        //Parameter's

        float dialsRadius;

        float Xpos;
        float Ypos;
        readonly Color borderColourOn = Color.LightSkyBlue;
        readonly Color borderColourOff = Color.SlateGray;

        /// <summary>
        /// Ring proportions as fractions of dialsRadius: inner disc 0.6, grey ring stroke 0.18,
        /// tick stroke 0.03; textScale sizes the centre label.
        /// </summary>
        float innerScale = 0.6f;
        float strokeScaleCircle = 0.18f;
        float strokeScaleLines = 0.03f;
        float textScale = 0.32f;

        /// <summary>
        /// Tick colour channels on a 0-255 scale; being fields, they keep the last computed colour
        /// for ticks that fall between gradient phases.
        /// </summary>
        double RDial1;
        double GDial1;
        double BDial1;
        /// <summary>
        /// Drawn value, separate from BoostHeat: it only takes BoostHeat values of 5 or more, and
        /// shows 4 as 30.
        /// </summary>
        float dialValue;

        Color colourStartDial1 = Color.White;
        Color colourMiddleDial1 = Color.DodgerBlue;
        Color colourEndDial1 = Color.Red;

        MapRange map = new MapRange();

        double distanceDial1;

        // On appearing and disapering override functions
        bool isPageShown;

        protected async override void OnAppearing()
        {
            isPageShown = true;
            var timer = (App.Current as App).timerFunction;
            var BleCommands = (App.Current as App).BleCommands;

            //Connection status
            if ((App.Current as App).isConnectedtoBluetooth)
            {
                //Run first bluetooth command to retrieve heater state from mainboard 
                await BleCommands.HeatingPageData();
                // Started only after the first state fetch has completed, so timed refreshes begin
                // from a loaded state.
                if (isPageShown) timer.InitializeTimer("heatingPage", 12000);
            }
        }

        protected override void OnDisappearing()
        {
            isPageShown = false;
            var timer = (App.Current as App).timerFunction;

            //Stop timmers
            timer.StopPageTimer();
        }

        //Section with draw calls

        void Override_Canvas(object sender, SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs args)
        {
            var heaterBind = (App.Current as App).heaterBind;

            SkiaSharp.SKImageInfo info = args.Info;
            SkiaSharp.SKSurface surface = args.Surface;
            SkiaSharp.SKCanvas canvas = surface.Canvas;

            // The canvas view is transparent, so clearing each frame removes the previous ticks.
            canvas.Clear();

            float s = App.dialScale;

            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                // Wide screens scale the whole dial by dialScale around the canvas centre; applied
                // before the translate below, it affects everything drawn afterwards.
                canvas.Scale(s, s, info.Width / 2, info.Height / 2);
            }

            //Refrence circle
            using (var paint = new SkiaSharp.SKPaint())
            {
                paint.Style = SkiaSharp.SKPaintStyle.Stroke;
                paint.Color = SkiaSharp.SKColors.Gray.WithAlpha(100);
                paint.StrokeWidth = dialsRadius * strokeScaleLines;
                paint.IsAntialias = true;

                // Origin moves to the centre and -90 degrees puts the first tick at the top. The
                // 60 grey ticks of 6 degrees add up to exactly 360, so the canvas ends facing the
                // top again and the coloured sweep starts from the same tick.
                canvas.Translate(info.Width / 2f, info.Height / 2f);
                canvas.RotateDegrees(-90);

                for (int i = 0; i < 360; i += 6)
                {
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
                    canvas.RotateDegrees(6);
                }
            }

            //Dial gradient calc
            float dialValueMin = 25;
            // Sweep angle is (dialValue - 5) / 25 of a full turn. Example: 30 gives 25/25 * 360 =
            // 360, all 60 ticks; 20 gives 216, ticks at 0 to 210 degrees, 36 of them; 5 or less
            // gives zero or a negative sweep and no coloured ticks; 35 gives 432, 72 ticks that
            // wrap past the top again.
            float dialValueMax = dialValue - 5;
            float maxDegSweep = 360;
            float sweepDeg = dialValueMax / dialValueMin;
            sweepDeg = sweepDeg * maxDegSweep;

            for (int i = 0; i < sweepDeg; i += 6)
            {
                int colourPhase1End = 25;
                int colourPhase2Start = 135;

                int colourPhase1 = 55;
                int colourPhase2 = 165;

                // Phases by angle: below 25 white, 25 to 55 white fading to blue, 135 to 165 blue
                // fading to red. Steps are multiples of 6, so 0 to 24 are white and 30 is the
                // first blended tick; between 55 and 135, and past 165, the last computed colour
                // is held.
                if (i < colourPhase1End)
                {
                    // Xamarin.Forms colour channels are 0-1 doubles, hence the scaling by 255
                    // before the byte cast.
                    RDial1 = colourStartDial1.R * 255;
                    GDial1 = colourStartDial1.G * 255;
                    BDial1 = colourStartDial1.B * 255;
                }

                if (i > colourPhase1End && i <= colourPhase1)
                {
                    // MapValue's result weights the blend: at 0 it gives the start colour, at 1
                    // the middle colour.
                    distanceDial1 = map.MapValue(colourPhase1End, colourPhase1, 0, 1, i);
                    RDial1 = (colourStartDial1.R * 255 + (colourMiddleDial1.R * 255 - colourStartDial1.R * 255) * distanceDial1);
                    GDial1 = (colourStartDial1.G * 255 + (colourMiddleDial1.G * 255 - colourStartDial1.G * 255) * distanceDial1);
                    BDial1 = (colourStartDial1.B * 255 + (colourMiddleDial1.B * 255 - colourStartDial1.B * 255) * distanceDial1);
                }

                if (i > colourPhase2Start && i <= colourPhase2)
                {
                    distanceDial1 = map.MapValue(colourPhase2Start, colourPhase2, 0, 1, i);
                    RDial1 = (colourMiddleDial1.R * 255 + (colourEndDial1.R * 255 - colourMiddleDial1.R * 255) * distanceDial1);
                    GDial1 = (colourMiddleDial1.G * 255 + (colourEndDial1.G * 255 - colourMiddleDial1.G * 255) * distanceDial1);
                    BDial1 = (colourMiddleDial1.B * 255 + (colourEndDial1.B * 255 - colourMiddleDial1.B * 255) * distanceDial1);
                }

                // A solid-colour shader per tick; the byte casts truncate the blended doubles.
                var linearGradient = SkiaSharp.SKShader.CreateColor(new SkiaSharp.SKColor((byte)RDial1, (byte)GDial1, (byte)BDial1));

                SkiaSharp.SKPaint paint1 = new SkiaSharp.SKPaint
                {
                    Shader = linearGradient,
                };

                paint1.StrokeWidth = dialsRadius * strokeScaleLines;
                paint1.IsAntialias = true;
                // The coloured tick overlays the grey reference tick at the same angle.
                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint1);
                paint1.Dispose();
                linearGradient.Dispose();
                canvas.RotateDegrees(6);
            }

            //Grey Circle
            SkiaSharp.SKPaint paintGrey1 = new SkiaSharp.SKPaint
            {
                Style = SkiaSharp.SKPaintStyle.Stroke,
                Color = Color.SlateGray.ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle
            };

            paintGrey1.IsAntialias = true;

            //Black Circle
            SkiaSharp.SKPaint paint2 = new SkiaSharp.SKPaint
            {
                Style = SkiaSharp.SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor(),
            };

            paint2.IsAntialias = true;

            // The grey stroke is centred on 0.6R with width 0.18R, covering about 0.51R to 0.69R;
            // the black disc drawn next hides its inner half, leaving a grey band from 0.6R to
            // 0.69R and hiding the inner part of every tick.
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paintGrey1);
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paint2);
            paintGrey1.Dispose();
            paint2.Dispose();
        }
        //Page elements

        async void Home_Button(object sender, EventArgs e)
        {
            var timer = (App.Current as App).timerFunction;

            timer.StopPageTimer();
            await Navigation.PushAsync(new Menu());
        }

        async void Next_Page(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Heating_Timers_Page());
        }

        async void Manual_Button_Pressed(object sender, EventArgs e)
        {
            var heaterBind = (App.Current as App).heaterBind;
            var BleCommands = (App.Current as App).BleCommands;
            var timer = (App.Current as App).timerFunction;

            // Manual mode is not offered: the lower button shows the water label, a notice is
            // shown, and boost is cleared without any Bluetooth command.
            heaterBind.OverrideAndWaterButtonText = heaterBind.WaterButtonText;

            // Pausing the refresh timer keeps timed updates from running while the sheet or
            // command is awaited; each button handler below restarts it afterwards.
            timer.timer.Stop();

            //Open alert action sheet
            var action = await DisplayActionSheet("Alert", "Cancel", null, "This feature is not available for Whale heating systems.");
            var cancel = action == "Cancel";

            heaterBind.HeaterBoost = 0;

            timer.timer.Start();
        }

        async void Timer_Button_Pressed(object sender, EventArgs e)
        {
            var heaterBind = (App.Current as App).heaterBind;
            var BleCommands = (App.Current as App).BleCommands;
            var timer = (App.Current as App).timerFunction;

            // Leave boost and switch the lower button back to its override label before the
            // timer-mode command goes out.
            heaterBind.HeaterBoost = 0;
            heaterBind.OverrideAndWaterButtonText = heaterBind.OverrideButtontext;

            //Stop page timer
            timer.timer.Stop();

            //Bluetooth command
            await BleCommands.HeatingModeTimer();

            //Start page timer
            timer.timer.Start();
        }

        async void App_Button_Pressed(object sender, EventArgs e)
        {
            var heaterBind = (App.Current as App).heaterBind;
            var BleCommands = (App.Current as App).BleCommands;
            var timer = (App.Current as App).timerFunction;

            //Stop page timer
            timer.timer.Stop();

            // Only a notice; no command is sent for this button.
            await DisplayAlert("Alert", "This feature will be available in the next release of the zalsafen app", "Cancel");

            //Start page timer
            timer.timer.Start();
        }

        async void ElectricMode_Pressed(object sender, EventArgs e)
        {
            var heaterBind = (App.Current as App).heaterBind;
            var triggerMode = heaterBind.TriggerMode;
            var electricModeTrigger = heaterBind.HeaterElectric;

            var BleCommands = (App.Current as App).BleCommands;
            var timer = (App.Current as App).timerFunction;

            //data loop
            var tempMode = electricModeTrigger;
            // Cycles the electric setting 0 to 5 and back: 2 sends 3, 5 sends 0; values above 5
            // are also just incremented.
            byte tempModeByte = (byte)tempMode;

            if (tempModeByte == 5) { tempModeByte = 0; }
            else { tempModeByte = (byte)(tempModeByte + 1); }

            //Stop page timer
            timer.timer.Stop();

            //Bluetooth command
            await BleCommands.HeatingWaterWhale(tempModeByte);

            //Start page timer
            timer.timer.Start();
        }

        async void Gas_Button_Pressed(object sender, EventArgs e)
        {
            var heaterBind = (App.Current as App).heaterBind;
            var triggerMode = heaterBind.TriggerMode;
            var gasModeTrigger = heaterBind.HeaterGas;

            var BleCommands = (App.Current as App).BleCommands;
            var timer = (App.Current as App).timerFunction;

            //data loop
            var tempMode = gasModeTrigger;
            // Same 0-to-5 cycle as the electric button, sent with the air command.
            byte tempModeByte = (byte)tempMode;

            if (tempModeByte == 5) { tempModeByte = 0; }
            else { tempModeByte = (byte)(tempModeByte + 1); }

            //Stop page timer
            timer.timer.Stop();

            //Bluetooth command
            await BleCommands.HeatingAirWhale(tempModeByte);

            //Start page timer
            timer.timer.Start();
        }

        async void OverrideAndWater_Button_Pressed(object sender, EventArgs e)
        {
            var heaterBind = (App.Current as App).heaterBind;
            var triggerMode = heaterBind.TriggerMode;
            var waterMode = heaterBind.HotWaterNowState;
            var model = heaterBind.HeaterModel;
            var gasModeTrigger = heaterBind.HeaterGas;

            var BleCommands = (App.Current as App).BleCommands;
            var timer = (App.Current as App).timerFunction;

            timer.timer.Stop();

            //Run: air heating command
            if (triggerMode == 1)
            {
                // TriggerMode 1 routes to the air power toggle, sent whatever the boost state; any
                // other trigger mode uses the hot-water state below.
                if (heaterBind.HeaterBoost == 0)
                {
                    await BleCommands.HeatingOverride2TogglePower();
                }
                else
                {
                    await BleCommands.HeatingOverride2TogglePower();
                }

            }

            //Run: water mode command
            else
            {
                // Water state 0 sends the eco command and 1 the off command; any other state sends
                // nothing, though the timer still restarts.
                if (waterMode == 0)
                {
                    await BleCommands.HeatingBoostWaterTrumaEco();
                }
                else if (waterMode == 1)
                {
                    await BleCommands.HeatingBoostWaterTrumaOff();
                }
            }

            timer.timer.Start();
        }

        /// <summary>
        /// Runs on every property change of the centre label button, including bound text updates.
        /// Only BoostHeat of 5 or more is copied into dialValue, so after a minus tap down to 4 the
        /// 30 set there survives the update.
        /// </summary>
        void InsideDialText_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var heaterBind = (App.Current as App).heaterBind;

            if (heaterBind.BoostHeat >= 5)
            {
                dialValue = heaterBind.BoostHeat;
            }

            Override_Dial?.InvalidateSurface();
        }

        async void WaterButtonTimerPage_Pressed(object sender, EventArgs e)
        {
            var heaterBind = (App.Current as App).heaterBind;
            var waterMode = heaterBind.HotWaterNowStateOverride;


            var BleCommands = (App.Current as App).BleCommands;
            var timer = (App.Current as App).timerFunction;

            timer.timer.Stop();

            //Run if heater mode == override
            if (heaterBind.HeaterBoost == 1)
            {
                // Only acts in boost (HeaterBoost 1): water state 0 sends the normal command and
                // every other state sends off. Outside boost the press only pauses and restarts
                // the timer.
                if (waterMode == 0)
                {
                    await BleCommands.HeatingBoostWaterOverrideNormal();

                }
                else if (waterMode == 1)
                {
                    await BleCommands.HeatingBoostWaterOverrideOff();
                }
                else
                {
                    await BleCommands.HeatingBoostWaterOverrideOff();
                }
            }

            timer.timer.Start();
        }

        void TempuratureMinusTap(object sender, EventArgs e)
        {
            var runCommand = (App.Current as App).runCommand;
            var timer = (App.Current as App).timerFunction;
            var heaterBind = (App.Current as App).heaterBind;

            //stop page timer
            timer.timer.Stop();

            // No bound is applied here. On reaching 4 the dial is set to 30, a full ring;
            // otherwise this method leaves dialValue alone, so the repaint below uses whatever
            // InsideDialText_PropertyChanged last set.
            heaterBind.BoostHeat = heaterBind.BoostHeat - 1;

            if (heaterBind.BoostHeat == 4)
            {
                dialValue = 30;
            }

            // Hands the change to the shared command runner, keyed by command and page names.
            runCommand.RunCommand("HeatingOverrideButtonsValue", "heating");

            Override_Dial?.InvalidateSurface();
        }

        void TempuratureAddTap(object sender, EventArgs e)
        {
            var runCommand = (App.Current as App).runCommand;
            var timer = (App.Current as App).timerFunction;
            var heaterBind = (App.Current as App).heaterBind;

            //stop page timer
            timer.timer.Stop();

            // Raised without an upper bound here; dialValue is not touched, so the repaint shows
            // the value last copied by InsideDialText_PropertyChanged.
            heaterBind.BoostHeat = heaterBind.BoostHeat + 1;
            runCommand.RunCommand("HeatingOverrideButtonsValue", "heating");

            Override_Dial?.InvalidateSurface();
        }
    }
}
