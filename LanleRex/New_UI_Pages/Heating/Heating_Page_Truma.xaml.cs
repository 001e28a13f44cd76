/*
 * Drives the Truma heating page. The shared heater binding from App is the page's BindingContext,
 * and its BoostHeat value is copied into dialValue, which the SkiaSharp paint handler turns into a
 * coloured arc of tick lines. Most button handlers read state from that binding, pause the shared
 * timer, await one BleCommands call chosen from the current state, and then start the timer again.
 * The page timer is started in OnAppearing only when Bluetooth is connected, and it is stopped
 * when the page disappears. The dial is redrawn by invalidating the canvas after the dial value
 * changes, and the dial's text size follows the height of the dial grid.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using LanleRex.BindingEngine;
using LanleRex.Bluetooth;
using LanleRex.Functions;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages.Heating
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Heating_Page_Truma : ContentPage
    {
        public Heating_Page_Truma()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            // The same Binding_Heating instance from App is used by this page and by every handler
            // below, so values set on bind reach the XAML bindings.
            Binding_Heating bind = (App.Current as App).heaterBind;
            BindingContext = bind;

            //loading indicator
            Binding_Misc bindMisc = (App.Current as App).miscBind;
            // The loading indicator binds to the misc binding instead, so its Loading value comes
            // from there and not from the heater binding.
            loadingIndicator.BindingContext = bindMisc;
            Task.Delay(1000);

            //dials :
            Override_Dial.SizeChanged += (sender, e) =>
            {
                //get the radius of the canvas
                dialsRadius = (float)Dials.Height / 2;

                // Wide screens use a text ratio of 0.30 instead of the default 0.32.
                if (App.ScreenWidth > App.dialScreenSizeCheck)
                {
                    textScale = 0.30f;
                }

                // The radius comes from the dial grid's height, not from the canvas. For example,
                // a grid 300 high gives a radius of 150 and a font size of 150 × 0.32 = 48, or 45
                // on wide screens.
                OverrideLabel.FontSize = dialsRadius * textScale;
            };

            dialValue = bind.BoostHeat;
            // BoostHeat 4 is shown as 30, which the paint handler draws as a full ring: (30 − 5) /
            // 25 = one full turn.
            if (dialValue == 4)
            {
                dialValue = 30;
            }

            // Until SizeChanged sets dialsRadius it is zero, so this first paint draws lines and
            // circles of no size.
            if (Override_Dial != null) { Override_Dial.InvalidateSurface(); }
        }

        private bool isPageShown;

        protected override async void OnAppearing()
        {
            isPageShown = true;
            TimerFunction timer = (App.Current as App).timerFunction;
            BleCommands bluetoothCommands = (App.Current as App).BleCommands;

            // The timer is only started after HeatingPageData completes, and with no connection
            // neither step happens.
            if ((App.Current as App).isConnectedtoBluetooth)
            {
                await bluetoothCommands.HeatingPageData();
                if (isPageShown)
                {
                    timer.InitializeTimer("heatingPage", 12000f);
                }
            }
        }

        /// <summary>
        /// Stops the page timer whenever the page is left, including after Next_Page, which doesn't
        /// stop the timer itself.
        /// </summary>
        protected override void OnDisappearing()
        {
            isPageShown = false;
            (App.Current as App).timerFunction.StopPageTimer();
        }

        //Apperance
        Color borderColourOn = Color.LightSkyBlue;
        Color borderColourOff = Color.SlateGray;

        //stroke scales on the dah board( they are scales between 0-1)
        float innerScale = 0.6f;
        float strokeScaleCircle = 0.18f;//the width of the main outer ring as a percentage of radius
        float strokeScaleLines = 0.03f;//width of the actual lines as a percentage of Raduis
        /// <summary>
        /// The font size as a fraction of dialsRadius.
        /// </summary>
        float textScale = 0.32f;

        //colours:
        Color colourStartDial1 = Color.White;
        /// <summary>
        /// The arc blends from the start colour to the middle colour over 25–55 degrees, and from
        /// the middle colour to the end colour over 135–165 degrees.
        /// </summary>
        Color colourMiddleDial1 = Color.DodgerBlue;
        Color colourEndDial1 = Color.Red;

        //styles
        float dialsRadius;//size of the circle. tho really it's the height of the grid space
        /// <summary>
        /// Xpos and Ypos stay at zero, so every line runs from the canvas centre out to
        /// dialsRadius.
        /// </summary>
        float Xpos;//start x point 
        float Ypos;//start y point
        /// <summary>
        /// Colour components (0–255) are kept as fields, so a line outside both blend bands reuses
        /// the colour of the line before it.
        /// </summary>
        double RDial1;
        double GDial1;
        double BDial1;

        //passthrough manual dial value,
        float dialValue;
        double distanceDial1 = 0;

        MapRange map = new MapRange();

        private void Override_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            //need to call the intial commands from the app class.
            Binding_Heating bind = (App.Current as App).heaterBind;
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            canvas.Clear();
            float scale = App.dialScale;
            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                // On wide screens the whole drawing is scaled by App.dialScale around the centre
                // before any other transform.
                canvas.Scale(scale, scale, info.Width / 2, info.Height / 2);
            }

            //background tick marks
            using (var stroke = new SKPaint())
            {
                stroke.Style = SKPaintStyle.Stroke;
                stroke.Color = SKColors.Gray.WithAlpha(100);
                stroke.StrokeWidth = dialsRadius * strokeScaleLines;
                stroke.IsAntialias = true;

                canvas.Translate(info.Width / 2f, info.Height / 2f);//you must actually rotate aroundthe point, hence its set to middle
                // Rotating by −90 points the drawing's x axis to 12 o'clock, so the ticks and the
                // value arc start at the top and run clockwise.
                canvas.RotateDegrees(-90);
                for (int j = 0; j < 360; j += 6)//360degrees in a circle, one line every 6 degrees
                {
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, stroke);
                    // Sixty turns of 6 degrees make a full turn, so after the loop the canvas
                    // faces 12 o'clock again and the value arc starts there.
                    canvas.RotateDegrees(6);
                }
            }

            //B Dial/ auround dial = 0-25
            float max3 = 25;//max value for dial sweep
            // The value range 5–30 maps onto one full turn. For example, 15 gives (15 − 5) / 25 ×
            // 360 = 144 degrees, drawn as lines at 0, 6 … 138, which is 24 lines. A value of 5 or
            // below draws no lines.
            float temps = dialValue - 5;
            float startAngle3 = 360;
            float EndAngle3 = (temps / max3 * startAngle3);

            //Chosen colors for dial: white, dodger blue, red
            for (int j3 = 0; j3 < EndAngle3; j3 += 6)//360degrees in a circle, one line every 6 degrees
            {
                //.colors
                int startRange3d = 25;
                int middleRange3 = 55;
                // j3 moves in steps of 6, so it never equals 25. The lines at 0–24 degrees use the
                // plain start colour.
                if (j3 < startRange3d)
                {
                    RDial1 = (colourStartDial1.R * 255);
                    GDial1 = (colourStartDial1.G * 255);
                    BDial1 = (colourStartDial1.B * 255);
                }
                // Lines at 30–54 degrees blend toward the middle colour, weighted by MapValue's
                // result. Lines at 60–132 degrees keep the colour set at 54.
                if (j3 > startRange3d && j3 <= middleRange3)
                {
                    distanceDial1 = map.MapValue(startRange3d, middleRange3, 0, 1, j3);
                    RDial1 = (colourStartDial1.R * 255) + ((colourMiddleDial1.R * 255) - (colourStartDial1.R * 255)) * distanceDial1;
                    GDial1 = (colourStartDial1.G * 255) + ((colourMiddleDial1.G * 255) - (colourStartDial1.G * 255)) * distanceDial1;
                    BDial1 = (colourStartDial1.B * 255) + ((colourMiddleDial1.B * 255) - (colourStartDial1.B * 255)) * distanceDial1;
                }

                int startRange5d = 135;//            
                int middleRange5 = 165;
                // Lines at 138–162 degrees blend toward the end colour, and every line after 162
                // keeps the colour set at 162.
                if (j3 > startRange5d && j3 <= middleRange5)
                {
                    distanceDial1 = map.MapValue(startRange5d, middleRange5, 0, 1, j3);
                    RDial1 = (colourMiddleDial1.R * 255) + ((colourEndDial1.R * 255) - (colourMiddleDial1.R * 255)) * distanceDial1;
                    GDial1 = (colourMiddleDial1.G * 255) + ((colourEndDial1.G * 255) - (colourMiddleDial1.G * 255)) * distanceDial1;
                    BDial1 = (colourMiddleDial1.B * 255) + ((colourEndDial1.B * 255) - (colourMiddleDial1.B * 255)) * distanceDial1;
                }

                // The components are doubles, so the byte casts truncate the blended values.
                SKShader tickShader = SKShader.CreateColor(new SKColor((byte)RDial1, (byte)GDial1, (byte)BDial1));
                var tickPaint = new SKPaint
                {
                    Shader = tickShader
                };

                tickPaint.StrokeWidth = dialsRadius * strokeScaleLines;//thickness
                tickPaint.IsAntialias = true;

                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, tickPaint);
                tickPaint.Dispose();
                tickShader.Dispose();
                canvas.RotateDegrees(6);

            }

            //done the fore ground circle.
            SKPaint paint3 = new SKPaint()
            {
                Style = SKPaintStyle.Stroke,
                Color = Color.SlateGray.ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle
            };
            paint3.IsAntialias = true;

            SKPaint discPaint = new SKPaint()
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor(),
            };
            discPaint.IsAntialias = true;

            // The grey ring is centred at 0.6 × radius and is 0.18 × radius wide. The black disc
            // drawn after it covers the ring's inner half and the line parts inside it. For a
            // radius of 150, the ticks stay visible from 103.5 to 150.
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paint3);
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, discPaint);
            paint3.Dispose();
            discPaint.Dispose();
        }

        //buttons
        private async void Home_Button(object sender, EventArgs e)
        {
            // The timer is stopped first, and a new Menu page is pushed on top of this page on
            // every press.
            TimerFunction timer = (App.Current as App).timerFunction;
            //stop timer
            timer.StopPageTimer();
            //go to the menu page
            await Navigation.PushAsync(new Menu());
        }

        private async void Next_Page(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Heating_Timers_Page());
        }

        private async void Manual_Button_Pressed(object sender, EventArgs e)
        {
            Binding_Heating bind = (App.Current as App).heaterBind;
            BleCommands bluetoothCommands = (App.Current as App).BleCommands;
            TimerFunction timer = (App.Current as App).timerFunction;

            // In manual mode the fourth-row button shows the water text, matching
            // OverrideAndWater_Button_Pressed, which steps hot water outside timer mode.
            bind.OverrideAndWaterButtonText = bind.WaterButtonText;

            // The shared timer is paused around the awaited BLE command and starts again only
            // after the command returns.
            timer.timer.Stop();
            await bluetoothCommands.HeatingModeManual();//0
            bind.HeaterBoost = 0; //to reset the variable to false so the page updates correctly.
            timer.timer.Start();
        }

        private async void Timer_Button_Pressed(object sender, EventArgs e)
        {
            Binding_Heating bind = (App.Current as App).heaterBind;
            BleCommands bluetoothCommands = (App.Current as App).BleCommands;
            TimerFunction timer = (App.Current as App).timerFunction;

            bind.HeaterBoost = 0; //to reset the variable to false so the page updates correctly.
            // Timer mode labels the same button with the override text, because that handler
            // toggles override power in timer mode.
            bind.OverrideAndWaterButtonText = bind.OverrideButtontext;

            timer.timer.Stop();
            await bluetoothCommands.HeatingModeTimer();//1
            timer.timer.Start();
        }

        private async void App_Button_Pressed(object sender, EventArgs e)
        {
            Binding_Heating bind = (App.Current as App).heaterBind;
            BleCommands bluetoothCommands = (App.Current as App).BleCommands;
            TimerFunction timer = (App.Current as App).timerFunction;

            timer.timer.Stop();

            // The timer stays paused while the alert is open and restarts when the alert is
            // dismissed.
            await DisplayAlert("Alert", "This feature will be available in the next release of the zalsafen app", "Cancel");

            timer.timer.Start();
        }

        private async void ElectricMode_Pressed(object sender, EventArgs e)
        {
            int trigger = (int)(App.Current as App).heaterBind.TriggerMode;
            int EST = (App.Current as App).heaterBind.HeaterElectric;
            BleCommands BleCommands = (App.Current as App).BleCommands;
            TimerFunction timer = (App.Current as App).timerFunction;

            //step through to the next energy source.
            //timer page turns off page timer.
            timer.timer.Stop();

            // Sends the command for the source after the current one: 0 → Mix1, 1 → Mix2, 2 → EL1,
            // 3 → EL2, 4 → gas. Any other value sends nothing. HeaterElectric isn't changed here,
            // so pressing again before it changes sends the same command.
            if (EST == 0)
            {
                await BleCommands.HeaterelectricTrumaMix1();//3
            }
            else if (EST == 1)
            {
                await BleCommands.HeaterelectricTrumaMix2();//3
            }
            else if (EST == 2)
            {
                await BleCommands.HeaterelectricTrumaEL1();//3
            }
            else if (EST == 3)
            {
                await BleCommands.HeaterelectricTrumaEL2();//3
            }
            else if (EST == 4)
            {
                await BleCommands.HeatingElectricTrumaGas();//3
            }

            timer.timer.Start();
        }

        private async void OverrideAndWater_Button_Pressed(object sender, EventArgs e)
        {
            int HotWater = (App.Current as App).heaterBind.HotWaterNowState;
            double trigger = (App.Current as App).heaterBind.TriggerMode;
            var model = (App.Current as App).heaterBind.HeaterModel;
            var gas = (App.Current as App).heaterBind.HeaterGas;
            BleCommands BleCommands = (App.Current as App).BleCommands;
            TimerFunction timer = (App.Current as App).timerFunction;
            Binding_Heating bind = (App.Current as App).heaterBind;

            timer.timer.Stop();
            //in timer mode the button works as override, otherwise it steps the hot water setting.
            if (trigger == 1)
            {
                // TriggerMode 1 is timer mode. Both branches send the same toggle command, so the
                // result doesn't depend on HeaterBoost.
                if (bind.HeaterBoost == 0)
                {
                    await BleCommands.HeatingOverride2TogglePower();//6 //override
                }
                else
                {
                    await BleCommands.HeatingOverride2TogglePower();//6 //off
                }
            }
            else if (HotWater == 0)
            {
                // Outside timer mode, hot water steps 0 → eco, 1 → hot, 2 → off. Other values send
                // nothing.
                await BleCommands.HeatingBoostWaterTrumaEco();
            }
            else if (HotWater == 1)
            {
                await BleCommands.HeatingBoostWaterTrumaHot();
            }
            else if (HotWater == 2)
            {
                await BleCommands.HeatingBoostWaterTrumaOff();
            }
            timer.timer.Start();
        }

        //example of how to change values in real time.

        private void InsideDialText_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Binding_Heating bind = (App.Current as App).heaterBind;

            // This runs on every property change of the label button, including the FontSize set
            // in SizeChanged. Values below 5 aren't copied, so the 30 set for BoostHeat 4 keeps
            // its full ring.
            if (bind.BoostHeat >= 5)
            {
                dialValue = bind.BoostHeat;
            }

            if (Override_Dial != null) { Override_Dial.InvalidateSurface(); }
        }

        private async void WaterButtonTimerPage_Pressed(object sender, EventArgs e)
        {
            //need to call the intial commands from the app class.
            Binding_Heating bind = (App.Current as App).heaterBind;

            BleCommands bluetoothCommands = (App.Current as App).BleCommands;
            TimerFunction timer = (App.Current as App).timerFunction;

            // The timer is paused and restarted whatever the state, but a command is sent only
            // when HeaterBoost is 1.
            timer.timer.Stop();

            //button changes functionality depending on which page it is.  2 modes top water options on main page
            if (bind.HeaterBoost == 1)
            {
                //override button setings
                int HotWater = bind.HotWaterNowStateOverride;
                // The override water state steps 0 → normal, 1 → boost, 2 → off. Other values send
                // nothing.
                if (HotWater == 0)
                {
                    await bluetoothCommands.HeatingBoostWaterOverrideNormal();//3
                }
                else if (HotWater == 1)
                {
                    await bluetoothCommands.HeatingBoostWaterOverrideBoost();//3
                }
                else if (HotWater == 2)
                {
                    await bluetoothCommands.HeatingBoostWaterOverrideOff();//3
                }
            }
            timer.timer.Start();
        }

        //===================================================================================
        //dial overide buttons=======================================

        private void TempuratureMinusTap(object sender, EventArgs e)
        {
            RunCommandButtonTimer runCommand = (App.Current as App).runCommand;

            //need to call the intial commands from the app class.
            TimerFunction timer = (App.Current as App).timerFunction;
            Binding_Heating bind = (App.Current as App).heaterBind;

            // The timer is stopped and isn't restarted in this method. The change is sent through
            // RunCommandButtonTimer under the name HeatingOverrideButtonsValue.
            timer.timer.Stop();

            //add to the main state.
            bind.BoostHeat--;
            // Reaching 4 sets dialValue to 30, as the constructor does. Other values reach the
            // dial only when InsideDialText_PropertyChanged copies a BoostHeat of 5 or more.
            if (bind.BoostHeat == 4)
            {
                dialValue = 30;
            }

            runCommand.RunCommand("HeatingOverrideButtonsValue", "heating");
            if (Override_Dial != null) { Override_Dial.InvalidateSurface(); }
        }

        private void TempuratureAddTap(object sender, EventArgs e)
        {
            RunCommandButtonTimer runCommand = (App.Current as App).runCommand;

            //need to call the intial commands from the app class.
            TimerFunction timer = (App.Current as App).timerFunction;
            Binding_Heating bind = (App.Current as App).heaterBind;

            timer.timer.Stop();

            //add to the main state.
            bind.BoostHeat++;

            // dialValue isn't set here, so the redraw uses the last value that
            // InsideDialText_PropertyChanged copied. Going from 4 to 5, the ring stays full until
            // that handler runs.
            runCommand.RunCommand("HeatingOverrideButtonsValue", "heating");
            if (Override_Dial != null) { Override_Dial.InvalidateSurface(); }
        }
    }
}
