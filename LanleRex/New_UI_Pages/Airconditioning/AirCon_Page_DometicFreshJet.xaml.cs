/*
 * Runs the roof air conditioner screen by binding it to the App's shared air-conditioning binding
 * object and drawing two SkiaSharp tick rings, one for target temperature and one for fan speed,
 * whose lit length comes from the bound values. The constructor sets the binding contexts and a
 * SizeChanged handler that fixes dialsRadius. Both paint handlers read dialsRadius, so a dial
 * drawn before the first layout has zero-length ticks. OnAppearing fetches status over Bluetooth
 * and then starts a 12 second page timer, while OnDisappearing and Home stop it. The plus and
 * minus handlers change the bound value, stop the timer, hand the change to RunCommand and redraw;
 * the mode and lights handlers stop the timer, await a Bluetooth command and start it again.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.Exceptions;
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using LanleRex.Bluetooth;
using System.ComponentModel;
using LanleRex;
using LanleRex.Functions;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages.Airconditioning
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AirCon_Page_DometicFreshJet : ContentPage
    {
        //User-Defined Variables
        float innerScale = 0.6f;
        /// <summary>
        /// Sizes as fractions of dialsRadius: the background ring's stroke, each tick's width and
        /// the label font factors; the SizeChanged handler lowers both text factors on wide
        /// screens.
        /// </summary>
        float strokeScaleCircle = 0.18f;
        float strokeScaleLines = 0.03f;
        float textScale = 0.4f;
        float textScaleTemperature = 0.32f;
        /// <summary>
        /// Colour stops per dial: ticks begin in the start colour, blend to the middle colour, then
        /// blend to the end colour further round the ring.
        /// </summary>
        Color colourStartDial1 = Color.White;
        Color colourMiddleDial1 = Color.DodgerBlue;
        Color colourEndDial1 = Color.Red;
        Color colourStartDial2 = Color.White;
        Color colourMiddleDial2 = Color.DodgerBlue;
        Color colourEndDial2 = Color.Red;

        //Variables with values provided by the system
        float fanSpeedValue = 16;
        /// <summary>
        /// Half the height of the Dials grid, set in the SizeChanged handler; both canvases use it
        /// for tick length, tick width and circle size.
        /// </summary>
        float dialsRadius;
        /// <summary>
        /// Every tick is drawn from this point to (dialsRadius, Ypos) in the current rotated frame,
        /// so ticks are spokes from the centre and the black disc drawn last hides their inner
        /// part.
        /// </summary>
        float Xpos = 0;
        float Ypos = 0;
        /// <summary>
        /// Channel values in the 0 to 255 range are kept as fields rather than locals, so a tick
        /// that falls between two colour bands reuses the colour of the tick before it.
        /// </summary>
        double RDial1, GDial1, BDial1, RDial2, GDial2, BDial2, distanceDial1, distanceDial2;
        float temperatureValue;

        //Mapping Range library
        MapRange map = new MapRange();
        #region Page Open and Close

        /// <summary>
        /// Sets up bindings and font sizing; drawing itself waits for the canvases' PaintSurface
        /// events.
        /// </summary>
        public AirCon_Page_DometicFreshJet()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            // The page's context is the App-wide air-conditioning binding, so values changed here
            // or by status polling are seen by every user of that object.
            var baseClasses = Application.Current as App;
            BindingEngine.Binding_AirConditioning bindingAircon = baseClasses.airConditioningBind;
            BindingContext = bindingAircon;

            // The loading indicator gets its own context, the misc binding, so its Loading binding
            // resolves there and not on the air-conditioning object.
            var miscClasses = Application.Current as App;
            BindingEngine.Binding_Misc bindingMisc = miscClasses.miscBind;
            loadingIndicator.BindingContext = bindingMisc;

            Task.Delay(500);

            //Draw the graphics
            Temperature_Dial.SizeChanged += (object sender, EventArgs e) =>
            {
                // Taken from the Dials grid, not from either canvas, so both dials share one
                // radius.
                dialsRadius = (float)Dials.Height / 2.0f;

                //Need to check that phone screen size to find if it should use a larger slightly sized text
                if (App.ScreenWidth > App.dialScreenSizeCheck)
                {
                    // Wider screens also get a canvas scale in the paint handlers, so the text
                    // factors are reduced here to stay proportional to the scaled rings.
                    textScale = 0.38f;
                    textScaleTemperature = 0.3f;
                }

                // Font size follows the radius, for example a radius of 100 gives 32, or 30 on a
                // wide screen.
                TemperatureLabel.FontSize = (dialsRadius * textScaleTemperature);
                FanSpeedLabel.FontSize = (dialsRadius * textScaleTemperature);
            };

            fanSpeedValue = bindingAircon.AirconTargetTemp;
        }

        bool isPageShown;

        /// <summary>
        /// Only when Bluetooth is connected: the status read is awaited first, so polling starts
        /// after the page already holds fresh data.
        /// </summary>
        protected override async void OnAppearing()
        {
            isPageShown = true;
            var baseClasses = Application.Current as App;
            var timer = baseClasses.timerFunction;
            var bleCommands = baseClasses.BleCommands;

            if (baseClasses.isConnectedtoBluetooth == true)
            {
                //Update the device status pages data if connected
                await bleCommands.AirconPageData();

                //Initalise and start timer to get the status information incase status is changed by another user or button is pressed on the item.
                if (isPageShown) timer.InitializeTimer("airconPage", 12000);
            }
        }

        /// <summary>
        /// Stops polling so the page timer does not keep running after the page is gone.
        /// </summary>
        protected override void OnDisappearing()
        {
            isPageShown = false;
            var baseClasses = Application.Current as App;
            TimerFunction timer = baseClasses.timerFunction;

            timer.StopPageTimer();
        }

        #endregion Page Open and Close

        #region Drawing Canvas

        /// <summary>
        /// Paints the temperature ring: 60 grey ticks, then coloured ticks for the target
        /// temperature, then a grey ring and a black disc in the centre under the label.
        /// </summary>
        private void Temperature_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            //Refrence the binding and variables
            var baseClasses = Application.Current as App;
            BindingEngine.Binding_AirConditioning bindingAircon = baseClasses.airConditioningBind;

            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            // The canvas keeps its last image, so it is cleared before each repaint.
            canvas.Clear();

            float scaleFactor = App.dialScale;

            // On wide screens the whole drawing is scaled about the canvas centre; this comes
            // before the translate so ticks and circles are all scaled.
            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                canvas.Scale(scaleFactor, scaleFactor,
                             info.Width / 2,
                             info.Height / 2);
            }

            using (var inactive_ring_paint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = SKColors.Gray.WithAlpha(100),
                StrokeWidth = dialsRadius * strokeScaleLines,
                IsAntialias = true
            })
            {
                // Moves the origin to the centre so every rotation pivots there; the translation
                // stays in force for the coloured ticks and the circles at (0, 0).
                canvas.Translate(info.Width / 2,
                                 info.Height / 2);

                // Turns the first tick to point straight up, so both the grey and the coloured
                // ticks start at twelve o'clock and advance clockwise.
                canvas.RotateDegrees(-90);

                // 360 / 6 gives 60 grey ticks; after the loop the canvas has turned a full circle,
                // so the coloured ticks start from the same top position.
                for (int i = 0; i < 360; i += 6)
                {
                    canvas.DrawLine(Xpos, Ypos,
                        dialsRadius, Ypos,
                        inactive_ring_paint);
                    canvas.RotateDegrees(6);
                }
            }

            //Set the range of the target temperatures
            float Max = 16;
            // Maps 15 to 31 degrees onto the ring. For example 23 gives zeroedValue 8, then 8 / 16
            // * 360 = 180, so the loop draws i = 0..174, which is 30 ticks or half the ring; 15 or
            // lower draws none and 31 draws all 60.
            float zeroedValue = bindingAircon.AirconTargetTemp - 15;

            //Split the 360 degrees of the dial across the increments
            float inputMax = 360;

            //Get the scaled position using the mapping function
            float mappedValue = (zeroedValue / Max) * inputMax;

            // One coloured tick per 6 degrees, drawn over the grey tick at the same angle.
            for (int i = 0; i < mappedValue; i += 6)
            {
                //Colour the blue part of the dial
                int blueMax = 25;
                // The names are reversed: the blend runs from 25 up to 55 degrees.
                int blueMin = 55;

                // Since i steps by 6, only ticks 0 to 24 take the plain start colour.
                if (i < blueMax)
                {
                    RDial1 = (colourStartDial1.R * 255);
                    GDial1 = (colourStartDial1.G * 255);
                    BDial1 = (colourStartDial1.B * 255);
                }

                // Ticks 30 to 54 blend from the start colour toward the middle colour; ticks 60 to
                // 132 match none of the branches and keep tick 54's colour.
                if (i > blueMax
                       && i <= blueMin)
                {
                    // The MapValue result is the fraction used to move each channel from one
                    // colour stop to the next.
                    distanceDial1 = map.MapValue(blueMax, blueMin, 0, 1, i);

                    // Xamarin.Forms colour channels run from 0 to 1, so they are multiplied by 255
                    // before blending, giving values that fit the byte casts below.
                    RDial1 = (colourStartDial1.R * 255) + (((colourMiddleDial1.R * 255) - (colourStartDial1.R * 255)) * distanceDial1);
                    GDial1 = (colourStartDial1.G * 255) + (((colourMiddleDial1.G * 255) - (colourStartDial1.G * 255)) * distanceDial1);
                    BDial1 = (colourStartDial1.B * 255) + (((colourMiddleDial1.B * 255) - (colourStartDial1.B * 255)) * distanceDial1);
                }

                //Colour the red part of the dial
                int redMax = 135;
                int redMin = 165;

                // Ticks 138 to 162 blend from the middle colour to the end colour; ticks past 162
                // keep tick 162's colour.
                if (i > redMax
                    && i <= redMin)
                {
                    distanceDial1 = map.MapValue(redMax, redMin, 0, 1, i);

                    RDial1 = (colourMiddleDial1.R * 255) + (((colourEndDial1.R * 255) - (colourMiddleDial1.R * 255)) * distanceDial1);
                    GDial1 = (colourMiddleDial1.G * 255) + (((colourEndDial1.G * 255) - (colourMiddleDial1.G * 255)) * distanceDial1);
                    BDial1 = (colourMiddleDial1.B * 255) + (((colourEndDial1.B * 255) - (colourMiddleDial1.B * 255)) * distanceDial1);
                }

                //Set the colours and paint
                var temperatureShader = SKShader.CreateColor(new SKColor((byte)(RDial1), (byte)(GDial1), (byte)(BDial1)));
                // A new paint is built for each tick, because each tick's colour differs.
                SKPaint temperaturePaint = new SKPaint
                {
                    Shader = temperatureShader
                };

                //Draw the dial
                temperaturePaint.StrokeWidth = dialsRadius * strokeScaleLines;
                temperaturePaint.IsAntialias = true;
                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, temperaturePaint);
                temperaturePaint.Dispose();
                temperatureShader.Dispose();
                // Advances to the next tick's angle; the rotation builds up, so each tick sits 6
                // degrees after the one before.
                canvas.RotateDegrees(6);
            }

            //Draw Background Circles
            var pen = new SKPaint()
            {
                Style = SKPaintStyle.Stroke,
                Color = Color.SlateGray.ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle
            };
            // Grey stroke ring centred at 0.6 of the radius and 0.18 of the radius wide.
            pen.IsAntialias = true;

            var brush = new SKPaint()
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor()
            };
            brush.IsAntialias = true;

            //Circle Backgrounds
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, pen);
            // The black disc is drawn after the ring at the same radius, covering the ring's inner
            // half and the inner ends of every tick, which leaves a clear centre for the value
            // label.
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, brush);
            pen.Dispose();
            brush.Dispose();
        }

        /// <summary>
        /// Paints the fan speed ring the same way as the temperature ring, but maps fan speed 0 to
        /// 3 onto the full circle.
        /// </summary>
        private void FanSpeed_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            //Refrence the binding and variables
            var baseClasses = Application.Current as App;
            BindingEngine.Binding_AirConditioning bindingAircon = baseClasses.airConditioningBind;

            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            canvas.Clear();

            float scaleFactor = App.dialScale;

            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                canvas.Scale(scaleFactor, scaleFactor,
                             info.Width / 2,
                             info.Height / 2);
            }

            using (var inactive_ring_paint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = SKColors.Gray.WithAlpha(100),
                StrokeWidth = dialsRadius * strokeScaleLines,
                IsAntialias = true
            })
            {
                canvas.Translate(info.Width / 2,
                                 info.Height / 2);

                canvas.RotateDegrees(-90);

                for (int i = 0; i < 360; i += 6)
                {
                    canvas.DrawLine(Xpos, Ypos,
                        dialsRadius, Ypos,
                        inactive_ring_paint);
                    canvas.RotateDegrees(6);
                }
            }

            //Set the range of the fan speeds
            float Max = 3;

            // Fan speed is used as it stands; unlike temperature, it needs no offset.
            float zeroedValue = bindingAircon.AirconFanspeed;

            //Because of how the increments will work, when it says 4 on display, really its 3, it actually turns off after 3.
            if (zeroedValue == 4) zeroedValue = 3;

            //Split the 360 degrees of the dial across the increments
            float inputMax = 360;

            //Get the scaled position using the mapping function
            float mappedValue = (zeroedValue / Max) * inputMax;

            // For example speed 1 gives 120 and 20 ticks, speed 2 gives 240 and 40 ticks, and
            // speed 3 or 4 gives 360 and all 60 ticks; speed 0 draws no coloured ticks.
            for (int i = 0; i < mappedValue; i += 6)
            {
                //Colour the blue part of the dial
                int blueMax = 230;
                // The blue blend runs from 230 to 260 degrees, so speed 1 stays in the start
                // colour and speed 2 reaches only tick 234 of the blend.
                int blueMin = 260;

                // Ticks 0 to 228 take the plain start colour.
                if (i < blueMax)
                {
                    RDial2 = (colourStartDial2.R * 255);
                    GDial2 = (colourStartDial2.G * 255);
                    BDial2 = (colourStartDial2.B * 255);
                }

                // Ticks 234 to 258 blend from the start colour toward the middle colour; ticks 264
                // to 312 keep tick 258's colour.
                if (i > blueMax
                       && i <= blueMin)
                {
                    distanceDial2 = map.MapValue(blueMax, blueMin, 0, 1, i);

                    RDial2 = (colourStartDial2.R * 255) + (((colourMiddleDial2.R * 255) - (colourStartDial2.R * 255)) * distanceDial2);
                    GDial2 = (colourStartDial2.G * 255) + (((colourMiddleDial2.G * 255) - (colourStartDial2.G * 255)) * distanceDial2);
                    BDial2 = (colourStartDial2.B * 255) + (((colourMiddleDial2.B * 255) - (colourStartDial2.B * 255)) * distanceDial2);
                }

                //Colour the red part of the dial
                int redMax = 315;
                int redMin = 345;

                // Ticks 318 to 342 blend from the middle colour to the end colour, so only a full
                // ring shows the end colour; tick 348 onward keeps tick 342's colour.
                if (i > redMax
                    && i <= redMin)
                {
                    distanceDial2 = map.MapValue(redMax, redMin, 0, 1, i);

                    RDial2 = (colourMiddleDial2.R * 255) + (((colourEndDial2.R * 255) - (colourMiddleDial2.R * 255)) * distanceDial2);
                    GDial2 = (colourMiddleDial2.G * 255) + (((colourEndDial2.G * 255) - (colourMiddleDial2.G * 255)) * distanceDial2);
                    BDial2 = (colourMiddleDial2.B * 255) + (((colourEndDial2.B * 255) - (colourMiddleDial2.B * 255)) * distanceDial2);
                }

                //Set the colours and paint
                var temperatureShader = SKShader.CreateColor(new SKColor((byte)(RDial2), (byte)(GDial2), (byte)(BDial2)));
                SKPaint temperaturePaint = new SKPaint
                {
                    Shader = temperatureShader
                };

                //Draw the dial
                temperaturePaint.StrokeWidth = dialsRadius * strokeScaleLines;
                temperaturePaint.IsAntialias = true;
                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, temperaturePaint);
                temperaturePaint.Dispose();
                temperatureShader.Dispose();
                // The rotation builds up from tick to tick, the same as in the temperature ring.
                canvas.RotateDegrees(6);
            }

            //Draw Background Circles
            var pen = new SKPaint()
            {
                Style = SKPaintStyle.Stroke,
                Color = Color.SlateGray.ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle
            };
            pen.IsAntialias = true;

            var brush = new SKPaint()
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor()
            };
            brush.IsAntialias = true;

            //Circle Backgrounds
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, pen);
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, brush);
            pen.Dispose();
            brush.Dispose();
        }
        #endregion Drawing Canvas

        #region Traversing Pages

        /// <summary>
        /// Stops polling before leaving, because OnDisappearing is not relied on here; a new Menu
        /// page is pushed onto the stack instead of popping this one.
        /// </summary>
        private async void Home_Button(object sender, EventArgs e)
        {
            //Stop timer
            var baseClasses = Application.Current as App;
            TimerFunction timer = baseClasses.timerFunction;
            timer.StopPageTimer();

            //Go to page
            await Navigation.PushAsync(new Menu());
        }
        #endregion Traversing Pages

        #region Updates to UI and Functions

        //Check for changes to the text and update the canvas accordingly
        void FanSpeedLabel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //Redraw the circle when the label text changes
            if (FanSpeed_Dial != null)
            {
                // PropertyChanged fires for any label property, including Text when polling
                // updates the binding, so the dial redraws to match values the device reports.
                FanSpeed_Dial.InvalidateSurface();
            }
        }

        //Check for changes to the text and update the canvas accordingly
        void TemperatureLabel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //Refrence the binding and variables
            var baseClasses = Application.Current as App;
            BindingEngine.Binding_AirConditioning bindingAircon = baseClasses.airConditioningBind;

            //Redraw the circle when the label text changes
            if (Temperature_Dial != null)
            {
                // Redraws the ring when the bound temperature text changes, for example after a
                // status poll.
                Temperature_Dial.InvalidateSurface();
            }
        }

        //Add and minus the temperature and fanspeed increments
        void TemperatureAdd(object sender, EventArgs e)
        {
            //Refrence the binding and variables
            var baseClasses = Application.Current as App;
            RunCommandButtonTimer runCommand = baseClasses.runCommand;
            TimerFunction timer = baseClasses.timerFunction;
            BindingEngine.Binding_AirConditioning bindingAircon = baseClasses.airConditioningBind;

            //Stop timer as a command will be ran
            timer.timer.Stop();

            //Add one to the temperature, send command and refresh UI
            bindingAircon.AirconTargetTemp += 1;
            // The binding is changed before RunCommand is called, so the dial and label show the
            // new value at once; this handler sets no limits, while the XAML binds the buttons'
            // IsEnabled to IsTemperatureDialButtonsEnabled.
            runCommand.RunCommand("AirconTemperature", "aircon");

            //Redraw the circle when the label text changes
            if (Temperature_Dial != null)
            {
                // The temperature ring is redrawn straight away rather than waiting for the
                // label's PropertyChanged.
                Temperature_Dial.InvalidateSurface();
            }
        }
        /// <summary>
        /// Mirrors TemperatureAdd with a step of minus one.
        /// </summary>
        void TemperatureMinus(object sender, EventArgs e)
        {
            //Refrence the binding and variables
            var baseClasses = Application.Current as App;
            RunCommandButtonTimer runCommand = baseClasses.runCommand;
            TimerFunction timer = baseClasses.timerFunction;
            BindingEngine.Binding_AirConditioning bindingAircon = baseClasses.airConditioningBind;

            //Stop timer as a command will be ran
            timer.timer.Stop();

            //Minus one to the temperature, send command and refresh UI
            bindingAircon.AirconTargetTemp -= 1;
            // The lowered target is already in the binding when the command runs.
            runCommand.RunCommand("AirconTemperature", "aircon");

            //Redraw the circle when the label text changes
            if (Temperature_Dial != null)
            {
                Temperature_Dial.InvalidateSurface();
            }
        }
        /// <summary>
        /// Raises fan speed by one; the fan ring draws a value of 4 the same as 3.
        /// </summary>
        void FanSpeedAdd(object sender, EventArgs e)
        {
            //Refrence the binding and variables
            var baseClasses = Application.Current as App;
            RunCommandButtonTimer runCommand = baseClasses.runCommand;
            TimerFunction timer = baseClasses.timerFunction;
            BindingEngine.Binding_AirConditioning bindingAircon = baseClasses.airConditioningBind;

            //Stop timer as a command will be ran
            timer.timer.Stop();

            //Add one to the fan speed, send command and refresh UI
            bindingAircon.AirconFanspeed += 1;
            // The binding holds the new speed before RunCommand is called, as with temperature.
            runCommand.RunCommand("AirconFanSpeed", "aircon");

            //Redraw the circle when the label text changes
            if (FanSpeed_Dial != null)
            {
                // The fan ring is redrawn straight away from the new bound speed.
                FanSpeed_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Lowers fan speed by one; at 0 the ring shows no coloured ticks.
        /// </summary>
        void FanSpeedMinus(object sender, EventArgs e)
        {
            //Refrence the binding and variables
            var baseClasses = Application.Current as App;
            RunCommandButtonTimer runCommand = baseClasses.runCommand;
            TimerFunction timer = baseClasses.timerFunction;
            BindingEngine.Binding_AirConditioning bindingAircon = baseClasses.airConditioningBind;

            //Stop timer as a command will be ran
            timer.timer.Stop();

            //Minus one to the fan speed, send command and refresh UI
            bindingAircon.AirconFanspeed -= 1;
            // The command is keyed "AirconFanSpeed", just as in FanSpeedAdd.
            runCommand.RunCommand("AirconFanSpeed", "aircon");

            //Redraw the circle when the label text changes
            if (FanSpeed_Dial != null)
            {
                FanSpeed_Dial.InvalidateSurface();
            }
        }
        //Action aircon modes
        async void OFFButton(object sender, EventArgs e)
        {
            var baseClasses = Application.Current as App;
            BleCommands bleCommands = baseClasses.BleCommands;
            TimerFunction timer = baseClasses.timerFunction;
            // Each mode handler pauses polling during the Bluetooth write so a status read cannot
            // run at the same time.
            timer.timer.Stop();

            // Sends mode code 0 for the OFF button.
            await bleCommands.AirconMode(0);
            // Polling starts again only after the write finishes.
            timer.timer.Start();
        }

        async void COOLButton(object sender, EventArgs e)
        {
            var baseClasses = Application.Current as App;
            BleCommands bleCommands = baseClasses.BleCommands;
            TimerFunction timer = baseClasses.timerFunction;
            timer.timer.Stop();

            // Sends mode code 3 for the COOL button.
            await bleCommands.AirconMode(3);
            timer.timer.Start();
        }

        async void HEATButton(object sender, EventArgs e)
        {
            var baseClasses = Application.Current as App;
            BleCommands bleCommands = baseClasses.BleCommands;
            TimerFunction timer = baseClasses.timerFunction;
            timer.timer.Stop();

            // Sends mode code 6 for the HEAT button.
            await bleCommands.AirconMode(6);
            timer.timer.Start();
        }

        async void DRYButton(object sender, EventArgs e)
        {
            var baseClasses = Application.Current as App;
            BleCommands bleCommands = baseClasses.BleCommands;
            TimerFunction timer = baseClasses.timerFunction;
            timer.timer.Stop();

            // Sends mode code 2 for the DRY button.
            await bleCommands.AirconMode(2);
            timer.timer.Start();
        }

        async void FANButton(object sender, EventArgs e)
        {
            var baseClasses = Application.Current as App;
            BleCommands bleCommands = baseClasses.BleCommands;
            TimerFunction timer = baseClasses.timerFunction;
            timer.timer.Stop();

            // Sends mode code 4 for the FAN button.
            await bleCommands.AirconMode(4);
            timer.timer.Start();
        }

        async void AUTOButton(object sender, EventArgs e)
        {
            var baseClasses = Application.Current as App;
            BleCommands bleCommands = baseClasses.BleCommands;
            TimerFunction timer = baseClasses.timerFunction;
            var fridgeClasses = Application.Current as App;
            BindingEngine.Binding_Fridge bindingFridge = fridgeClasses.fridgeBind;
            timer.timer.Stop();

            // Sends mode code 1 for the AUTO button.
            await bleCommands.AirconMode(1);
            timer.timer.Start();
        }

        /// <summary>
        /// Steps the lights through the states 0, 1 and 2 in turn, choosing the next state from the
        /// current bound value.
        /// </summary>
        async void LightsPressed(object sender, EventArgs e)
        {
            var baseClasses = Application.Current as App;
            BleCommands bleCommands = baseClasses.BleCommands;
            TimerFunction timer = baseClasses.timerFunction;
            BindingEngine.Binding_AirConditioning bindingAircon = baseClasses.airConditioningBind;
            timer.timer.Stop();
            // Only 0, 1 and 2 send a command; any other bound value sends nothing, though the
            // timer is still restarted.
            if (bindingAircon.AirconLighting == 0)
            {
                await bleCommands.AirconLighting(1);
            }
            else if (bindingAircon.AirconLighting == 1)
            {
                await bleCommands.AirconLighting(2);
            }
            else if (bindingAircon.AirconLighting == 2)
            {
                await bleCommands.AirconLighting(0);
            }
            // The bound lighting value is not changed here, so the next status poll must bring
            // back the new state before the following press moves on.
            timer.timer.Start();
        }
        #endregion Updates to UI and Functions
    }
}
