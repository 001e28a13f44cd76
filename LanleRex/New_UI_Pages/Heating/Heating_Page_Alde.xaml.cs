/*
 * Drives the heater page: it binds the page to the app's shared heating binding object, draws a
 * SkiaSharp dial whose coloured sweep follows the boost temperature, and turns taps into Bluetooth
 * commands. While the page is shown and Bluetooth is connected, a shared page timer polls heater
 * data every 12 seconds. Each command handler stops that timer, awaits its command, then starts
 * the timer again. The plus and minus taps change BoostHeat at once and pass the send to a delayed
 * command runner. The private field dialValue links the constructor, the tap handlers, the
 * property-changed handler and the paint handler, which reads it on every redraw.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.ComponentModel;
using LanleRex.Functions;
using LanleRex.BindingEngine;
using System.Threading.Tasks;
using LanleRex.Bluetooth;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;

namespace LanleRex.New_UI_Pages.Heating {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Heating_Page_Alde : ContentPage {

        //SKCanvasView Settings
        //The below settings need to be done in here due to a data type for colour in XAML not available, data conversion errors are easier to deal with here
        Xamarin.Forms.Color borderColourOn = Color.LightSkyBlue;                    //Border line for the colour dials
        Xamarin.Forms.Color borderColourOff = Color.SlateGray;                      //Border line for the colour dials off state
        /// <summary>
        /// With dialsRadius r, the black centre disc has radius 0.6r, and the grey ring is drawn on
        /// that same circle.
        /// </summary>
        float innerScale = 0.6f;                                                    //The central part of the dial, affects the size of anything placed in the middle of the dial
        /// <summary>
        /// The ring's stroke is 0.18r wide and centred on 0.6r, so it covers 0.51r to 0.69r; the
        /// sweep lines stay visible only from 0.69r out to r.
        /// </summary>
        float strokeScaleCircle = 0.18f;                                            //Border line around the white heating sweep dial, may not need this with a variable for the sweep radius
        float strokeScaleLines = 0.03f;                                             //How thick the speed lines are for the white dial
        float textScale = 0.32f;                                                    //Text font size scaling
        /// <summary>
        /// Stays 0 until Override_Dial raises SizeChanged, so any paint before that draws
        /// zero-length lines and circles.
        /// </summary>
        float dialsRadius;                                                          //Radius of the heating dial
        float Xpos = 0;                                                             //Xpos of the Heating dial, default for the library is 0,0
        float Ypos = 0;                                                             //Ypos of the Heating dial
        Xamarin.Forms.Color colourStartDial1 = Color.White;                         //Colours for the heating dial, but at the start of the dial out +-), so as you count to 35 the dial sweeps from 25
        Xamarin.Forms.Color colourMiddleDial1 = Color.DodgerBlue;                   //Middle colour of the Heating dial
        Xamarin.Forms.Color colourEndDial1 = Color.Red;                             //End colour of the Heating dial, as temp reaches this sweep will stop
        MapRange map = new MapRange();
        /// <summary>
        /// These keep their value between loop passes in Override_Canvas, so angles that fall
        /// between the colour bands reuse the last colour worked out.
        /// </summary>
        double RDial1, GDial1, BDial1;
        /// <summary>
        /// The temperature shown by the dial; a value of 5 gives no sweep and 30 gives a full turn.
        /// </summary>
        float dialValue;
        double distanceDial1;
        public Heating_Page_Alde() {
            InitializeComponent();

            // Hides the navigation bar; the Home and next buttons in the XAML take its place.
            NavigationPage.SetHasNavigationBar(this, false);
            //Bind the labels on this page
            Binding_Heating data = (Application.Current as App).heaterBind;
            // The whole page binds to the shared heaterBind object, so values the poll writes
            // there reach the labels and buttons.
            this.BindingContext = data;

            Binding_Misc miscData = (Application.Current as App).miscBind;     //Bind the loading indicator
            // The loading indicator gets its own context because Loading lives on the misc
            // binding, not on the heating one.
            loadingIndicator.BindingContext = miscData;

            //Delay the dial settings so the dial scales correctly on different device sizes and orientations
            Task.Delay(1000);

            // The radius comes from the height of the Dials grid, not the canvas. Example: a
            // height of 300 gives r = 150, and a label font of 150 × 0.32 = 48, or 45 on wide
            // screens where textScale becomes 0.3.
            Override_Dial.SizeChanged += delegate {
                dialsRadius = (float)Dials.Height / 2;

                if (App.ScreenWidth > App.dialScreenSizeCheck) {
                    textScale = 0.3f;
                }

                OverrideLabel.FontSize = dialsRadius * textScale;
            };

            //On load up the dial represents the CurrentHeatDialValue
            dialValue = data.BoostHeat;
            // A BoostHeat of 4 is shown as a dial value of 30, which is a full sweep;
            // TempuratureMinusTap applies the same rule.
            if (dialValue == 4) {
                dialValue = 30;
            }

            //Catch to force the skiasharp to redraw from the timer as it's been a faff
            Override_Dial?.InvalidateSurface();

        }

        // Pull information from the heater every 12 seconds
        bool isPageShown;

        protected override async void OnAppearing() {
            isPageShown = true;

            // The timer and BLE objects are app-wide, so starting the timer here drives the same
            // timer that the command handlers pause and restart.
            TimerFunction timer = (Application.Current as App).timerFunction;
            BleCommands BLE = (Application.Current as App).BleCommands;
            // Setup the timer if connected only, also the data is already in an OnAppearing and the times could clash
            if ((Application.Current as App).isConnectedtoBluetooth) {
                // One fetch happens right away so the page fills in without waiting 12 seconds for
                // the first timer tick.
                await BLE.HeatingPageData();                                        //Call for the heating data once onAppearing to speed up the IU updates
                if (isPageShown) timer.InitializeTimer("heatingPage", 12000f);                       //Start the timer on this page
            }
        }

        // Stop the heating timer from running once the page is closed
        protected override void OnDisappearing() {
            isPageShown = false;
            TimerFunction timer = (Application.Current as App).timerFunction;
            // Stops polling whenever the page leaves the screen, including when Next_Page pushes
            // the timers page on top of it.
            timer.StopPageTimer();
        }

        void Override_Canvas(object sender, SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs args) {
            Binding_Heating miscData = (Application.Current as App).heaterBind;
            SkiaSharp.SKImageInfo info = args.Info;
            SkiaSharp.SKSurface surface = args.Surface;
            SkiaSharp.SKCanvas canvas = surface.Canvas;

            // Clears the previous frame; without this, a smaller sweep would leave the old
            // coloured lines behind.
            canvas.Clear();

            float heatScale = App.dialScale;
            //Scale the dial up or down on smaller or larger devices
            if (App.ScreenWidth > App.dialScreenSizeCheck) {
                // Scales around the canvas centre before the translate below, so the dial grows or
                // shrinks in place on wide screens.
                canvas.Scale(heatScale, heatScale, info.Width / 2, info.Height / 2);
            }

            //The line in the middle of the dial so it's not blank
            using (SKPaint paintDialLinesBehind = new SKPaint()) {
                paintDialLinesBehind.Style = SKPaintStyle.Stroke;
                paintDialLinesBehind.Color = SkiaSharp.SKColors.Gray.WithAlpha(100);
                paintDialLinesBehind.StrokeWidth = dialsRadius * strokeScaleLines;
                paintDialLinesBehind.IsAntialias = true;

                // Moves the origin to the canvas centre and turns it −90°, so lines drawn along +x
                // point to 12 o'clock.
                canvas.Translate(info.Width / 2f, info.Height / 2f);
                canvas.RotateDegrees(-90);
                // Draws 60 grey spokes 6° apart. After the loop the canvas has turned a full 360°,
                // so the coloured sweep starts at 12 o'clock as well.
                for (int i = 0; i < 360; i += 06) {
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paintDialLinesBehind);
                    canvas.RotateDegrees(6);
                }
            }


            //--------------------- Dial Slide 1 ---------------------- //
            //Use a map range function, will interpolate the required sweep angle of the dial
            var OldRange = 25.0f;
            var CurrentHeat = dialValue - 5;
            var NewRange = 360.0f;

            // Maps dial values 5 to 30 onto 0° to 360°. Example: a dialValue of 20 gives (15 ×
            // 360) / 25 = 216°, so lines are drawn at 0, 6, …, 210 (36 lines). Values above 30 go
            // past a full turn and draw over the first lines.
            var Dial1SweepAngle = (((CurrentHeat) * NewRange) / OldRange); //Formula used

            //This is where the dial sweeps upto dial angle, the sweep speed and dial
            for (var i = 0; i < Dial1SweepAngle; i += 06) {
                int Colour1 = 25;

                int Colour2 = 55;

                int Colour3 = 135;

                int Colour4 = 165;

                // Angles step by 6 from 0, so i never equals 25 or 135. Angles 0–24 are solid
                // white, 30–54 blend white to blue, 60–132 keep the colour from 54, 138–162 blend
                // blue to red, and 168 and up keep the colour from 162.
                if (i < Colour1) {
                    // < 25  Solid Colour, no need to map the map range
                    RDial1 = colourStartDial1.R * 255;       //Dial1 - Start Colour map, Dial1
                    GDial1 = colourStartDial1.G * 255;
                    BDial1 = colourStartDial1.B * 255;
                }

                //From Dial1 start to Dial1 Middle
                if (i > Colour1 && i <= Colour2) {        // From 25 - 55
                    // distanceDial1 is used as a 0-to-1 fraction between the two colours in the
                    // blend below.
                    distanceDial1 = map.MapValue(Colour1, Colour2, 0.0, 1, i);

                    // Forms colour channels run from 0 to 1, so they are scaled by 255 before the
                    // blend and then cast to byte for SKColor.
                    RDial1 = (colourStartDial1.R * 255 + ((colourMiddleDial1.R * 255 - colourStartDial1.R * 255) * distanceDial1));      //Dial1 - Mapped Colour value, From 25 - 55
                    GDial1 = (colourStartDial1.G * 255 + ((colourMiddleDial1.G * 255 - colourStartDial1.G * 255) * distanceDial1));
                    BDial1 = (colourStartDial1.B * 255 + ((colourMiddleDial1.B * 255 - colourStartDial1.B * 255) * distanceDial1));
                }

                if (i > Colour3 && i <= Colour4) {       //135 - 165   MapValue, will smoothly interpolate the colors from one point to another in a straight path
                    distanceDial1 = map.MapValue(Colour3, Colour4, 0.0, 1, i);

                    RDial1 = (colourMiddleDial1.R * 255 + ((colourEndDial1.R * 255 - colourMiddleDial1.R * 255) * distanceDial1));      //Dial1 - Mapped Colour value, From 135 - 165
                    GDial1 = (colourMiddleDial1.G * 255 + ((colourEndDial1.G * 255 - colourMiddleDial1.G * 255) * distanceDial1));
                    BDial1 = (colourMiddleDial1.B * 255 + ((colourEndDial1.B * 255 - colourMiddleDial1.B * 255) * distanceDial1));
                }

                // < 165  -  (Over 135)  Solid Colour, no need to map the map range

                SKShader shader1 = SKShader.CreateColor(new SKColor((byte)RDial1, (byte)GDial1, (byte)BDial1));

                // A new paint with a solid-colour shader is made for each line, because the colour
                // changes from step to step.
                SKPaint Paint6 = new SKPaint {
                    Shader = shader1
                };

                //Dial value 1
                Paint6.StrokeWidth = dialsRadius * strokeScaleLines;
                Paint6.IsAntialias = true;
                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, Paint6);
                Paint6.Dispose();
                shader1.Dispose();

                // Each step turns the canvas 6° clockwise, so every line is drawn from the origin
                // along +x but points one spoke further round.
                canvas.RotateDegrees(06);
            }

            //----------------------------------------  Draw Circles (Do not change this section)  ----------------------------------//
            //Draw dial, this is done after the sweeps 

            //Draw the Heating dial ring from target temp to 35 around
            SKPaint paint1 = new SKPaint {
                Style = SKPaintStyle.Stroke,
                Color = Xamarin.Forms.Color.SlateGray.ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle,
            };

            // The ring is drawn after the sweep so it sits on top of the inner ends of the
            // coloured lines.
            paint1.IsAntialias = true;

            SKPaint paint4 = new SKPaint {
                Style = SKPaintStyle.Fill,
                Color = Xamarin.Forms.Color.Black.ToSKColor(),
            };

            paint4.IsAntialias = true;

            canvas.DrawCircle(Xpos, Ypos, dialsRadius * innerScale, paint1);
            // The filled disc is drawn last, on top of the spokes and the inner half of the ring,
            // leaving a black centre behind the OverrideLabel text.
            canvas.DrawCircle(Xpos, Ypos, dialsRadius * innerScale, paint4);
            paint1.Dispose();
            paint4.Dispose();
        }
        // Navigate Between 2 pages
        async void Next_Page(object sender, EventArgs e) {
            // Pushing the timers page fires OnDisappearing here, which stops the page timer.
            await Navigation.PushAsync(new Heating_Timers_Page());
        }
        #region Button Events
        //All the button presses in this page
        async void Home_Button(object sender, EventArgs e) {

            (Application.Current as App).timerFunction.StopPageTimer();
            // The page timer is stopped before the menu is pushed.
            await Navigation.PushAsync(new Menu());
        }

        #region Heating Commands
        //These are the buttons on the heating page, mainly comands but will also navigate the user to other pages

        async void Manual_Button_Pressed(object sender, EventArgs e) {
            Binding_Heating heaterBind = (Application.Current as App).heaterBind;
            BleCommands BLE = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;

            // Changes the boost/water button caption before the command is sent, so the text
            // switches even while the Bluetooth call is still awaited.
            heaterBind.OverrideAndWaterButtonText = heaterBind.WaterButtonText;

            timer.timer.Stop();

            await BLE.HeatingModeManual();
            // HeaterBoost is cleared only after HeatingModeManual finishes, so
            // WaterButtonTimerPage_Pressed keeps treating boost as running until then.
            heaterBind.HeaterBoost = 0;

            timer.timer.Start();

        }
        async void Timer_Button_Pressed(object sender, EventArgs e) {

            Binding_Heating heaterBind = (Application.Current as App).heaterBind;
            BleCommands BLE = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;

            // In timer mode the clearing happens before the command, the reverse of
            // Manual_Button_Pressed.
            heaterBind.HeaterBoost = 0;

            heaterBind.OverrideAndWaterButtonText = heaterBind.OverrideButtontext;

            timer.timer.Stop();

            await BLE.HeatingModeTimer();

            timer.timer.Start();

        }

        async void App_Button_Pressed(object sender, EventArgs e) {
            Binding_Heating heaterBind = (Application.Current as App).heaterBind;
            BleCommands BLE = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;

            timer.timer.Stop();

            // No command is sent. The timer is paused only while the alert stays open.
            await DisplayAlert("Alert", "This feature will be available in the next release of the zalsafen app", "Cancel");

            timer.timer.Start();
        }
        // Manage Heater for electric power
        async void ElectricMode_Pressed(object sender, EventArgs e) {
            double trigger = (Application.Current as App).heaterBind.TriggerMode;
            int configElectric = (Application.Current as App).heaterBind.HeaterElectric;
            BleCommands BLE = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;

            timer.timer.Stop();

            // Get current settings and send different command to heater to alter serttings based on current setting
            if (configElectric == 0) {
                // Each press moves to the next power level based on the last HeaterElectric value
                // polled: 0 → 1 kW, 1 → 2 kW, 2 → 3 kW, 3 → off. Other values send nothing, but
                // the timer still restarts. This handler does not change HeaterElectric itself.
                await BLE.HeatingElectricMode1KW();
            } else if (configElectric == 1) {
                await BLE.HeatingElectricMode2KW();
            } else if (configElectric == 2) {
                await BLE.HeatingElectricMode3KW();
            } else if (configElectric == 3) {
                await BLE.HeatingElectricModeOff();
            }
            timer.timer.Start();
        }
        //Gas on or off
        async void Gas_Button_Pressed(object sender, EventArgs e) {
            double trigger = (Application.Current as App).heaterBind.TriggerMode;
            int configGas = (Application.Current as App).heaterBind.HeaterGas;
            BleCommands BLE = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;

            timer.timer.Stop();

            // Read current config settings and issue command to toggle, this is a similar command for trumma and alde just one sends additional information
            if (configGas == 0) {
                // Toggles gas: a HeaterGas of 0 turns it on, and any other value turns it off.
                await BLE.HeatingGasOnAlde();
            } else {
                await BLE.HeatingGasOffAlde();
            }

            timer.timer.Start();
        }
        // This is a bit of a cheat, overrides heater controls to set a fixed temperature, button says, boost or water depending on if boost is on,
        //Read heater status, send appropriate command to toggle. If boost is running when temperature is met so will Water, (it will show rxdorange)
        async void OverrideAndWater_Button_Pressed(object sender, EventArgs e) {
            int modeConfig = (Application.Current as App).heaterBind.HotWaterNowState;
            double trigger = (Application.Current as App).heaterBind.TriggerMode;
            int heaterModel = (Application.Current as App).heaterBind.HeaterModel;
            int configGas = (Application.Current as App).heaterBind.HeaterGas;
            BleCommands BLE = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;

            Binding_Heating binding = (Application.Current as App).heaterBind;

            timer.timer.Stop();

            // A TriggerMode of 1 sends the boost toggle. Otherwise HotWaterNowState chooses the
            // next water command: 0 → eco, 1 → hot, 2 → off. Any other state sends nothing.
            if (trigger == 1) {  // Boost is running
                if (binding.HeaterBoost == 0) {
                    await BLE.HeatingOverride2TogglePower();    //command used to turn boost off
                } else {
                    await BLE.HeatingOverride2TogglePower();    //command used to turn boost on at a fixed temperature
                }
            } else {
                if (modeConfig == 0) {                  // Cycle through water mode, this is the first button press pressed, set all modes active
                    await BLE.HeatingBoostWaterTrumaEco();
                } else if (modeConfig == 1) {           // There is no way to tell if hot is active or not
                    await BLE.HeatingBoostWaterTrumaHot();
                } else if (modeConfig == 2) {
                    await BLE.HeatingBoostWaterTrumaOff();  // Although this sends off command, due to it already been off it should turn both off
                }
            }

            timer.timer.Start();
        }

        //Change the labels on the canvas dial text surrounded by circle
        void InsideDialText_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Runs on every property change of OverrideLabel, not only its text. BoostHeat values
            // below 5 leave dialValue as it was, so the dial keeps its last sweep.
            Binding_Heating heaterBind = (Application.Current as App).heaterBind;
            if (heaterBind.BoostHeat >= 5) {
                dialValue = heaterBind.BoostHeat;
            }

            Override_Dial?.InvalidateSurface(); // View.InvalidateSurface(); called from the UI thread (not sure why)
        }
        async void WaterButtonTimerPage_Pressed(object sender, EventArgs e) {
            int configWater = (Application.Current as App).heaterBind.HotWaterNowStateOverride;
            BleCommands BLE = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;
            Binding_Heating heaterBind = (Application.Current as App).heaterBind;

            timer.timer.Stop();

            // Water override commands go out only while HeaterBoost is 1. HotWaterNowStateOverride
            // 0, 1 and 2 send normal, boost and off; any other value sends nothing.
            if (heaterBind.HeaterBoost == 1) {                  // Only if boost is running
                if (configWater == 0) {
                    await BLE.HeatingBoostWaterOverrideNormal();
                } else if (configWater == 1) {
                    await BLE.HeatingBoostWaterOverrideBoost();
                } else if (configWater == 2) {
                    await BLE.HeatingBoostWaterOverrideOff();
                }
            }

            timer.timer.Start();
        }

        #endregion

        #region Heating Temperature Controls
        // Add and subtract from the heating Dial
        void TempuratureMinusTap(object sender, EventArgs e) {
            RunCommandButtonTimer runCommand = (Application.Current as App).runCommand;
            TimerFunction timer = (Application.Current as App).timerFunction;
            Binding_Heating heaterBind = (Application.Current as App).heaterBind;

            // Unlike the command buttons, this handler does not call timer.timer.Start().
            timer.timer.Stop(); // stop the timer from running as we are going to issue a command to the heater to alter the temperature

            // This code sets no lower bound. dialValue changes only when BoostHeat drops to 4,
            // which sets it to 30; otherwise it changes through InsideDialText_PropertyChanged.
            heaterBind.BoostHeat = heaterBind.BoostHeat - 1;
            if (heaterBind.BoostHeat == 4) {
                dialValue = 30;
            }

            // The Bluetooth send is handed to RunCommandButtonTimer instead of being awaited here,
            // so quick repeated taps only change BoostHeat locally.
            runCommand.RunCommand("HeatingOverrideButtonsValue", "heating"); // send the command after a periord of time as long as this button is not pressed

            Override_Dial?.InvalidateSurface();
        }
        void TempuratureAddTap(object sender, EventArgs e) {
            RunCommandButtonTimer runCommand = (Application.Current as App).runCommand;
            TimerFunction timer = (Application.Current as App).timerFunction;
            Binding_Heating heaterBind = (Application.Current as App).heaterBind;

            timer.timer.Stop(); // stop the timer from running as we are going to issue a command to the heater to alter the temperature

            // This code sets no upper bound, and dialValue is not set here; the dial follows
            // through InsideDialText_PropertyChanged once BoostHeat is 5 or more.
            heaterBind.BoostHeat = heaterBind.BoostHeat + 1;

            runCommand.RunCommand("HeatingOverrideButtonsValue", "heating"); // send the command after a periord of time as long as this button is not pressed

            // Redraws the dial with whatever dialValue holds at this point.
            Override_Dial?.InvalidateSurface();
        }
        #endregion
        #endregion
    }
}
