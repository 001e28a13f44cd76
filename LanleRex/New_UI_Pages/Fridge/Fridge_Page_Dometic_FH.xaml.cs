/*
 * Drives the fridge page: it binds the page to the app-wide fridge data, draws the Settings and
 * Temperature dials with SkiaSharp and sends mode, setting and frame-heater changes. The
 * constructor sizes the dials once the Settings canvas gets a size. OnAppearing fetches fresh data
 * over Bluetooth and starts the shared page timer, and OnDisappearing stops it. When a bound
 * label's text or font size changes, the label handlers invalidate the matching canvas, so the
 * paint handlers redraw from the current fridgeBind values. Each button handler pauses the shared
 * timer around its command so a refresh does not run at the same time.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using LanleRex.BindingEngine;
using LanleRex.Functions;
using System.ComponentModel;
using LanleRex.Bluetooth;

namespace LanleRex.New_UI_Pages.Fridge {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class Fridge_Page_Dometic_FH : ContentPage {

        /// <summary>
        /// Fraction of dialsRadius used as the radius of the centre circle drawn over the ticks.
        /// </summary>
        private float innerScale = 0.6f;
        /// <summary>
        /// Stays 0 until the SizeChanged handler runs, so any paint before that draws zero-length
        /// ticks and circles.
        /// </summary>
        private float dialsRadius;
        /// <summary>
        /// Xpos and Ypos keep their default 0 here, so each tick runs from the rotated canvas
        /// origin (the dial centre) out to dialsRadius.
        /// </summary>
        private float Xpos;
        private float Ypos;
        /// <summary>
        /// Stroke width of the grey centre ring, as a fraction of dialsRadius.
        /// </summary>
        private float strokeScaleCircle = 0.18f;
        /// <summary>
        /// Stroke width of every tick line, as a fraction of dialsRadius.
        /// </summary>
        private float strokeScaleLines = 0.03f;
        /// <summary>
        /// Label font sizes as fractions of dialsRadius; the SizeChanged handler lowers both
        /// slightly on wide screens.
        /// </summary>
        private float textScale = 0.4f;
        private float textScaleTemperature = 0.25f;

        //Set Colours for Settings Dial
        Color colourStartDial1 = Color.White;
        /// <summary>
        /// Middle and end are the same colour, so the second blend band on the Settings dial leaves
        /// the ticks DodgerBlue.
        /// </summary>
        Color colourMiddleDial1 = Color.DodgerBlue;
        Color colourEndDial1 = Color.DodgerBlue;
        /// <summary>
        /// Channel values in 0 to 255, kept across loop passes: ticks outside a blend band reuse
        /// the last colour computed.
        /// </summary>
        double RDial1 = 0;
        double GDial1 = 0;
        double BDial1 = 0;
        /// <summary>
        /// Shared by both dials to turn a tick angle inside a blend band into the blend fraction.
        /// </summary>
        MapRange map = new MapRange();
        double distanceDial1;

        //Set Colours for Temperature Dial
        Color colourStartDial2 = Color.White;
        Color colourMiddleDial2 = Color.DodgerBlue;
        Color colourEndDial2 = Color.DodgerBlue;
        double RDial2 = 0;
        double GDial2 = 0;
        double BDial2 = 0;
        double distanceDial2;

        /// <summary>
        /// Wires the page to the app-wide binding objects and defers dial sizing to the first size
        /// change.
        /// </summary>
        public Fridge_Page_Dometic_FH () {
            InitializeComponent ();

            //Navigation Bar
            NavigationPage.SetHasNavigationBar (this, false);

            //Call Binding Variables
            var slBind = (Application.Current as App).fridgeBind;
            // Page-level bindings in the XAML, such as the dial label texts and button border
            // colours, resolve against fridgeBind.
            this.BindingContext = slBind;

            //Call Binding Variables
            var lb_m = (Application.Current as App).miscBind;
            // The loading indicator binds to Loading on miscBind instead of the fridge data.
            loadingIndicator.BindingContext = lb_m;

            //Dial Size based on half of the dials grid size.
            Task.Delay(500);
            
             // Radius is half the Dials grid height. Setting the label FontSize raises their
             // PropertyChanged, which invalidates the canvases so the dials redraw at the new
             // radius.
             Settings_Dial.SizeChanged += (sender, e) => {
                dialsRadius = (float)Dials.Height / 2;
                // Wider screens also get scaled canvases in the paint handlers, so the text
                // fractions shrink to match.
                if (App.ScreenWidth > App.dialScreenSizeCheck)
                {
                    textScale = 0.38f;
                    textScaleTemperature = 0.23f;
                }
               
                // Example: Dials height 300 gives radius 150, a settings font of 60 and a
                // temperature font of 37.5, or 57 and 34.5 on a wide screen.
                SettingsLabel.FontSize = dialsRadius * textScale;
                TemperatureLabel.FontSize = dialsRadius * textScaleTemperature;
               
            };
        }
        bool isPageShown;

        /// <summary>
        /// Runs each time the page is shown; nothing is fetched and no timer starts unless
        /// Bluetooth is connected.
        /// </summary>
        protected override async void OnAppearing()
        {
            isPageShown = true;
            //Call Timer
            var timer = (Application.Current as App).timerFunction;

            //Call Variables From App Class
            var _BleCommands = (Application.Current as App).BleCommands;

            // Data is fetched once before the timer starts, so the first values do not wait for a
            // timer tick.
            if ((Application.Current as App).isConnectedtoBluetooth)
            {

                //Arrival Refresh
                await _BleCommands.FridgePageData();

                //Start Page Specific Validator
                if (isPageShown) timer.InitializeTimer("fridgePage", 12000);

            }
        }
        /// <summary>
        /// Stops the shared timer so the page-specific refresh does not keep running after the page
        /// leaves the screen.
        /// </summary>
        protected override void OnDisappearing()
        {
            isPageShown = false;
            //Call Timer
            var timer = (Application.Current as App).timerFunction;

            //Stop Timer
            timer.StopPageTimer();
        }

        /// <summary>
        /// Paints 60 grey ticks six degrees apart, then recolours the first ticks in proportion to
        /// FridgeSetting, then covers the centre with a ringed black disk.
        /// </summary>
        void Settings_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            //Call From Class
            var slBind = (Application.Current as App).fridgeBind;

            //Set Variables
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;
            // The surface keeps its previous drawing, so it must be cleared before each redraw.
            canvas.Clear();

            //Set Scale
            float scale = App.dialScale;
            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                // Scaling about the canvas centre, before the translate, shrinks or grows the
                // whole dial in place.
                canvas.Scale(scale, scale, info.Width / 2, info.Height / 2);
            }

            //Dial Variables
            float DialsSectors = 4;
            float DialMaxValue = 0;
            float DialSweepInserted = 0;

            DialMaxValue = slBind.FridgeSetting;
            // Four setting steps fill the circle: FridgeSetting 2 gives a sweep of 180, lighting
            // ticks at 0 to 174 (30 ticks). FridgeSetting 5 gives 450, and the extra ticks wrap
            // past the top. Zero or negative gives no coloured ticks.
            DialSweepInserted = 360;

            //Calculation
            float DialSweep = DialMaxValue / DialsSectors * DialSweepInserted;

            //Start Drawing Dial Lines Background (Loop 1)
            using (var strokePaint = new SKPaint())
            {
                //Canvas Starting Paint
                strokePaint.Style = SKPaintStyle.Stroke;
                strokePaint.Color = SKColors.Gray.WithAlpha(100);
                strokePaint.StrokeWidth = (dialsRadius * strokeScaleLines);
                strokePaint.IsAntialias = true;

                int i;
                // Moves the origin to the dial centre. The -90 rotation then makes angle 0 point
                // to 12 o'clock.
                canvas.Translate(info.Width / 2, info.Height / 2);
                //Set Canvas Rotation
                canvas.RotateDegrees(-90);

                //Draw Background Dial (Starting From 12:00, Moves Clockwise)
                for (i = 0; i < 360; i = i + 6)
                {
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, strokePaint);
                    // Sixty turns of six degrees add up to 360, so the canvas ends facing 12
                    // o'clock again, ready for the coloured pass.
                    canvas.RotateDegrees(6);
                }
            }

            //Draw Manipulated Bit of Dials (Loop 2)
            for (int i = 0; i < DialSweep; i = i + 6)
            {
                // Angle 0 always falls here, so the colour is reset to the start colour on every
                // redraw before any blending.
                if (i < 90)
                {
                    RDial1 = colourStartDial1.R * 255;
                    GDial1 = colourStartDial1.G * 255;
                    BDial1 = colourStartDial1.B * 255;
                }

                // Angle 90 matches no branch and keeps the start colour. Angles 96 to 120 blend
                // start to middle, and 126 to 240 keep the middle colour reached at 120.
                if (i > 90 && i <= 120)
                {
                    distanceDial1 = map.MapValue(90, 120, 0, 1, i);
                    RDial1 = colourStartDial1.R * 255 + ((colourMiddleDial1.R * 255) - (colourStartDial1.R * 255)) * distanceDial1;
                    GDial1 = colourStartDial1.G * 255 + ((colourMiddleDial1.G * 255) - (colourStartDial1.G * 255)) * distanceDial1;
                    BDial1 = colourStartDial1.B * 255 + ((colourMiddleDial1.B * 255) - (colourStartDial1.B * 255)) * distanceDial1;
                }
                // Blends middle to end for 246 to 270; later angles keep the end colour.
                if (i > 240 && i <= 270)
                {
                    distanceDial1 = map.MapValue(240, 270, 0, 1, i);
                    RDial1 = colourMiddleDial1.R * 255 + ((colourEndDial1.R * 255) - (colourMiddleDial1.R * 255)) * distanceDial1;
                    GDial1 = colourMiddleDial1.G * 255 + ((colourEndDial1.G * 255) - (colourMiddleDial1.G * 255)) * distanceDial1;
                    BDial1 = colourMiddleDial1.B * 255 + ((colourEndDial1.B * 255) - (colourMiddleDial1.B * 255)) * distanceDial1;
                }

                //Create Stroke Paint From RGB Values
                SKShader shader = SKShader.CreateColor(new SKColor((byte)RDial1, (byte)GDial1, (byte)BDial1));
                // A new paint is built for each tick because the colour can change from one tick
                // to the next.
                var strokeColourFrontPaint = new SKPaint { Shader = shader };
                strokeColourFrontPaint.StrokeWidth = (dialsRadius * strokeScaleLines);
                strokeColourFrontPaint.IsAntialias = true;

                // Drawn over the grey background tick at the same angle, because the rotation
                // mirrors the first loop.
                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, strokeColourFrontPaint);
                strokeColourFrontPaint.Dispose();
                shader.Dispose();
                canvas.RotateDegrees(6);
            }

            //Draw Background Circle
            var strokePaintCircle = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = Color.SlateGray.ToSKColor(),
                StrokeWidth = (dialsRadius * strokeScaleCircle)
            };
            strokePaintCircle.IsAntialias = true;

            var fillPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor()
            };
            fillPaint.IsAntialias = true;

            // The ring stroke spans 0.51 to 0.69 of dialsRadius. The disk drawn next covers up to
            // 0.6, leaving a grey band from 0.6 to 0.69, with ticks visible only beyond 0.69.
            canvas.DrawCircle(0, 0, (dialsRadius * innerScale), strokePaintCircle);
            // Must come after the ring; the disk hides the inner half of the stroke and the tick
            // ends near the centre.
            canvas.DrawCircle(0, 0, (dialsRadius * innerScale), fillPaint);
            strokePaintCircle.Dispose();
            fillPaint.Dispose();
        }

        //Temperature Dial Function
        void Temperature_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            //Call From Class
            var slBind = (Application.Current as App).fridgeBind;
            float drawFromZero = (Application.Current as App).dialsDrawFromPointZero;

            //Set Variables
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;
            canvas.Clear();

            //Set Scale
            float scale = App.dialScale;
            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                canvas.Scale(scale, scale, info.Width / 2, info.Height / 2);
            }

            //Dial Variables
            float DialsSectors = 6;
            float DialMaxValue = 0;
            float DialSweepInserted = 0;

            // Six temperature units fill the circle, giving 60 degrees per unit. FridgeTemp 2
            // gives a sweep of 120.
            DialMaxValue = slBind.FridgeTemp;
            DialSweepInserted = 360;

            //Calculation
            float DialSweep = DialMaxValue / DialsSectors * DialSweepInserted;

            //Start Drawing Dial Lines Background (Loop 1)
            using (var strokePaint = new SKPaint())
            {
                //Canvas Starting Paint
                strokePaint.Style = SKPaintStyle.Stroke;
                strokePaint.Color = SKColors.Gray.WithAlpha(100);
                strokePaint.StrokeWidth = (dialsRadius * strokeScaleLines);
                strokePaint.IsAntialias = true;

                int i;
                canvas.Translate(info.Width / 2, info.Height / 2);
                //Set Canvas Rotation
                canvas.RotateDegrees(-90);

                //Draw Background Dial (Starting From 12:00, Moves Clockwise)
                for (i = 0; i < 360; i = i + 6)
                {

                    // Only angles 72 to 288 get ticks (37 of them), leaving a 144-degree gap
                    // centred on 12 o'clock.
                    if ((i > 70 && i < 290))
                    {
                        canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, strokePaint);
                    }
                    // The rotation runs for every angle, even skipped ones, so the canvas angle
                    // stays equal to i.
                    canvas.RotateDegrees(6);
                }
            }

            //Draw Manipulated Bit of Dials (Loop 2)
            for (int i = 0; i < DialSweep; i = i + 6)
            {
                // Applies the same window to the coloured pass. A sweep of 72 or less (FridgeTemp
                // 1.2 or below) lights nothing; FridgeTemp 2 lights 72 to 114, which is 8 ticks.
                if ((i > 70 && i < 290))
                {
                    if (i < 90)
                    {
                        RDial2 = colourStartDial2.R * 255;
                        GDial2 = colourStartDial2.G * 255;
                        BDial2 = colourStartDial2.B * 255;
                    }

                    // Angles 72 to 130 keep the start colour set for the first drawn ticks; 136 to
                    // 150 blend start to middle.
                    if (i > 130 && i <= 150)
                    {
                        distanceDial2 = map.MapValue(130, 150, 0, 1, i);
                        RDial2 = colourStartDial2.R * 255 + ((colourMiddleDial2.R * 255) - (colourStartDial2.R * 255)) * distanceDial2;
                        GDial2 = colourStartDial2.G * 255 + ((colourMiddleDial2.G * 255) - (colourStartDial2.G * 255)) * distanceDial2;
                        BDial2 = colourStartDial2.B * 255 + ((colourMiddleDial2.B * 255) - (colourStartDial2.B * 255)) * distanceDial2;
                    }
                    // Blends middle to end for 216 to 230. As both are DodgerBlue, the colour
                    // stays put.
                    if (i > 210 && i <= 230)
                    {
                        distanceDial2 = map.MapValue(210, 230, 0, 1, i);
                        RDial2 = colourMiddleDial2.R * 255 + ((colourEndDial2.R * 255) - (colourMiddleDial2.R * 255)) * distanceDial2;
                        GDial2 = colourMiddleDial2.G * 255 + ((colourEndDial2.G * 255) - (colourMiddleDial2.G * 255)) * distanceDial2;
                        BDial2 = colourMiddleDial2.B * 255 + ((colourEndDial2.B * 255) - (colourMiddleDial2.B * 255)) * distanceDial2;
                    }

                    //Create Stroke Paint From RGB Values
                    SKShader shader = SKShader.CreateColor(new SKColor((byte)RDial2, (byte)GDial2, (byte)BDial2));
                    var strokeColourFrontPaint = new SKPaint { Shader = shader };
                    strokeColourFrontPaint.StrokeWidth = (dialsRadius * strokeScaleLines);
                    strokeColourFrontPaint.IsAntialias = true;

                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, strokeColourFrontPaint);
                    strokeColourFrontPaint.Dispose();
                    shader.Dispose();
                }

                // Outside the if, so skipped angles still advance the rotation.
                canvas.RotateDegrees(6);
            }

            //Draw Background Circle
            var strokePaintCircle = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = Color.SlateGray.ToSKColor(),
                StrokeWidth = (dialsRadius * strokeScaleCircle)
            };
            strokePaintCircle.IsAntialias = true;

            var fillPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor()
            };
            fillPaint.IsAntialias = true;
            // Same ring-then-disk layering as the Settings dial, hiding the inner ends of the
            // ticks.
            canvas.DrawCircle(0, 0, (dialsRadius * innerScale), strokePaintCircle);
            canvas.DrawCircle(0, 0, (dialsRadius * innerScale), fillPaint);
            strokePaintCircle.Dispose();
            fillPaint.Dispose();
        }

        //Go Home Header Function
        async void Home_Button(System.Object sender, System.EventArgs e)
        {
            //Call Timer
            var timer = (Application.Current as App).timerFunction;

            //Stop Timer
            timer.StopPageTimer();

            // The timer is stopped first. A new Menu is pushed onto the stack rather than this
            // page being popped.
            await Navigation.PushAsync(new Menu());
        }
        /// <summary>
        /// Fires for any label property, including bound Text updates and the FontSize set on
        /// resize, and each one triggers a Settings dial redraw.
        /// </summary>
        private void SettingsLabel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            //Call From Class
            var lb = (Application.Current as App).lightbind;
            var lb_bind = (Application.Current as App).lightbind;
            // Guards calls that arrive before the canvas field is set.
            if (Settings_Dial != null)
            {
                Settings_Dial.InvalidateSurface();
            }
        }


        /// <summary>
        /// Same redraw trigger for the Temperature dial, driven by TemperatureLabel changes.
        /// </summary>
        private void TemperatureLabel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            //Call From Class
            var lb = (Application.Current as App).lightbind;
            var lb_bind = (Application.Current as App).lightbind;
            if (Temperature_Dial != null)
            {
                Temperature_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Raises the setting by one locally, hands the change to runCommand and redraws at once,
        /// without waiting for a data refresh.
        /// </summary>
        void SettingsAdd(object sender, System.EventArgs e)
        {
            var runCommand = (Application.Current as App).runCommand;
            var timer = (Application.Current as App).timerFunction;
            var slBind = (Application.Current as App).fridgeBind;
            // Stopping the timer keeps a periodic refresh from overwriting the new value before
            // runCommand has handled it.
            timer.timer.Stop();
            // No upper bound is applied here; each step adds 90 degrees to the Settings dial
            // sweep.
            slBind.FridgeSetting = slBind.FridgeSetting + 1;
            // The command name and page key must match what runCommand expects for the fridge
            // setting.
            runCommand.RunCommand("FridgeSettingsButtonValue", "fridge");
            if (Settings_Dial != null)
            {
                Settings_Dial.InvalidateSurface();
            }
        }

        void Settings1Minus(object sender, System.EventArgs e)
        {
            var runCommand = (Application.Current as App).runCommand;
            var timer = (Application.Current as App).timerFunction;
            var slBind = (Application.Current as App).fridgeBind;
            timer.timer.Stop();
            // No lower bound here. At zero or below the coloured loop does not run and only the
            // grey ticks show.
            slBind.FridgeSetting = slBind.FridgeSetting - 1;
            runCommand.RunCommand("FridgeSettingsButtonValue", "fridge");
            if (Settings_Dial != null)
            {
                Settings_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Each mode button follows the same pattern: pause the shared timer, await the Bluetooth
        /// mode command, then restart the timer.
        /// </summary>
        async void OFFButton(System.Object sender, System.EventArgs e)
        {
            var _BleCommands = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;

            // Pausing keeps a timer refresh from running while the mode command is awaited.
            timer.timer.Stop();
            await _BleCommands.FridgeDometicOffButton();
            // Restarts with the existing timer rather than calling InitializeTimer again.
            timer.timer.Start();
        }

        async void AutoButton(System.Object sender, System.EventArgs e)
        {
            var _BleCommands = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;
            

            timer.timer.Stop();
            await _BleCommands.FridgeDometicAutoButton();
            timer.timer.Start();
        }

        async void GasButton(System.Object sender, System.EventArgs e)
        {
            var _BleCommands = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;

            timer.timer.Stop();
            await _BleCommands.FridgeDometicGasutton();
            timer.timer.Start();
        }

        async void TwelveVButton(System.Object sender, System.EventArgs e)
        {
            var _BleCommands = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;

            timer.timer.Stop();
            await _BleCommands.FridgeDometic12VButton();
            timer.timer.Start();
        }

        async void TwoThirtyVButton(System.Object sender, System.EventArgs e)
        {
            var _BleCommands = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;

            timer.timer.Stop();
            await _BleCommands.FridgeDometic230VButton();
            timer.timer.Start();
        }

        /// <summary>
        /// Toggles the frame heater from the current bound state, not from any state kept by the
        /// button itself.
        /// </summary>
        async void FrameHeaterPressed(System.Object sender, System.EventArgs e)
        {
            var _BleCommands = (Application.Current as App).BleCommands;
            TimerFunction timer = (Application.Current as App).timerFunction;
            var slBind = (Application.Current as App).fridgeBind;

            timer.timer.Stop();
            // A FridgeHeater of 0 sends the on command; any other value sends the off command.
            if (slBind.FridgeHeater == 0)
            {
                await _BleCommands.FridgeFrameHeaterButtonOn();
            }
            else
            {
                await _BleCommands.FridgeFrameHeaterButtonOff();
            }
            timer.timer.Start();


        }

    }
}
