/*
 * Draws the fresh and waste tank levels as two SkiaSharp dials and sends the page's button presses
 * as Bluetooth commands. All displayed values come from the app-wide water binding object. A
 * one-second System.Timers timer flips each active dial's flashing state, writes the border
 * colours back to that object and asks both canvases to repaint on the UI thread. Each paint
 * handler then reads the level and border colour from the object. Dial size comes from the grid
 * height captured in a SizeChanged handler, and label property changes trigger repaints. On
 * appearing the page requests water data and starts the app's page timer when connected; on
 * disappearing it stops that timer and the flash timer.
 */
using System;
using System.Timers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp.Views.Forms;
using SkiaSharp;
using System.Threading.Tasks;
using LanleRex.Functions;


namespace LanleRex.New_UI_Pages.Water
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Water_Page_1 : ContentPage
    {
        #region Dials Comp
        /// <summary>
        /// Half the Dials grid height, set only in the Fresh_Dial SizeChanged handler and shared by
        /// both canvases; it stays 0 until that handler runs, so ticks and circles have zero size
        /// before layout.
        /// </summary>
        float dialsRadius;
        /// <summary>
        /// Fires every second once InitializeTimer runs; its Elapsed handler runs off the UI
        /// thread.
        /// </summary>
        public Timer waterDialFlashing = new Timer();
        /// <summary>
        /// Fractions of dialsRadius: the centre circle radius, the ring stroke width and the tick
        /// stroke width.
        /// </summary>
        float innerScale = 0.6f;
        float strokeScaleCircle = 0.18f;
        float strokeScaleLines = 0.03f;
        /// <summary>
        /// Never assigned, so both are 0 and every tick starts at the dial centre.
        /// </summary>
        float Xpos;
        float Ypos;
        /// <summary>
        /// Font size of the in-dial labels as a fraction of dialsRadius; lowered to 0.38 on wide
        /// screens.
        /// </summary>
        float textScale = 0.4f;
        /// <summary>
        /// Fresh dial tick colours; Fresh_Canvas blends from the start colour to the middle colour.
        /// </summary>
        Color colourStartDial1 = Color.White;
        Color colourMiddleDial1 = Color.DodgerBlue;
        Color colourEndDial1 = Color.DodgerBlue;

        /// <summary>
        /// Waste dial tick colours: white to DodgerBlue near the start of the arc, DodgerBlue to
        /// red near the end.
        /// </summary>
        Color colourStartDial2 = Color.White;
        Color colourMiddleDial2 = Color.DodgerBlue;
        Color colourEndDial2 = Color.Red;

        MapRange map = new MapRange();

        #endregion

        float timerRefresh;
        bool isRunning = false;
        bool backgroundLoop = false;

        /// <summary>
        /// Current tick colour in 0–255 channels; kept as fields, so ticks outside any blend range
        /// reuse the last computed colour.
        /// </summary>
        double RDial1;
        double GDial1;
        double BDial1;

        double RDial2;
        double GDial2;
        double BDial2;

        double distanceDial1;
        double distanceDial2;



        public Water_Page_1()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // The page XAML bindings resolve against this app-wide water object, which the flash
            // timer and paint handlers also read and write.
            var _bindingEngine = (Application.Current as App).waterBind;
            BindingContext = _bindingEngine;

            // The activity indicator's Loading binding comes from a separate shared object.
            var bindingContextLoading = (Application.Current as App).miscBind;
            loadingIndicator.BindingContext = bindingContextLoading;

            Task.Delay(500);

            Fresh_Dial.SizeChanged += (sender, e) => // When first page created circles did not cover the whole canvas. Resize function to always re-draw to fit canvas.
            {
                // Both dials use this radius, taken from the grid that holds them; setting the
                // label font sizes below raises their PropertyChanged handlers, which repaint the
                // dials with the new radius.
                dialsRadius = (float)Dials.Height / 2f;
                if (App.ScreenWidth > App.dialScreenSizeCheck)
                {
                    textScale = 0.38f;
                }
                insideDialTextLeft.FontSize = dialsRadius * textScale;
                insideDialTextRight.FontSize = dialsRadius * textScale;
            };

            // The flash timer starts at construction and starts again on each appearing.
            InitializeTimer();
        }

        bool isPageShown;

        protected override async void OnAppearing()
        {
            isPageShown = true;
            var timer = (Application.Current as App).timerFunction;
            var bleCommands = (Application.Current as App).BleCommands;
            InitializeTimer();
            // Without a Bluetooth connection no data is requested and the page timer isn't
            // started.
            if ((Application.Current as App).isConnectedtoBluetooth)
            {
                // The data request is awaited before the page timer starts.
                await bleCommands.WaterPageData();
                if (isPageShown) timer.InitializeTimer("waterPage", 12000);
            }
        }

        protected override void OnDisappearing()
        {
            isPageShown = false;
            var timer = (Application.Current as App).timerFunction;

            backgroundLoop = false;
            // Stops the app-wide page timer and the flash timer so neither keeps running while
            // another page is shown.
            timer.StopPageTimer();

            StopDialFlashingTimer();
        }

        public void StopDialFlashingTimer()
        {
            var _bindingEngine = (Application.Current as App).waterBind;

            // Stopping only halts the ticks; the dials are repainted so they show whatever border
            // colour the binding object holds at that moment.
            if (waterDialFlashing != null)
            {
                waterDialFlashing.Stop();
                isRunning = false;

                if (Fresh_Dial != null)
                {
                    Fresh_Dial.InvalidateSurface();
                }

                if (Waste_Dial != null)
                {
                    Waste_Dial.InvalidateSurface();
                }
            }

        }


        void OneSecondDialFlash(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            ToggleFlashingColours();
        }

        void ToggleFlashingColours()
        {
            var _bindingEngine = (Application.Current as App).waterBind;
            // Each dial flashes only while its running flag on the binding object is set; each
            // tick flips the state and copies the on or off colour into the border properties the
            // dial reads.
            if (_bindingEngine.OneSecondTimerIsRunningFresh)
            {
                _bindingEngine.FlashingStateFresh = !(_bindingEngine.FlashingStateFresh);
                if (_bindingEngine.FlashingStateFresh)
                {
                    // The fresh on state also lights the Fill button border, so both flash
                    // together.
                    _bindingEngine.FreshDialButtonBorderColour = _bindingEngine.borderColourOn;
                    _bindingEngine.FillButtonBorderColour = _bindingEngine.borderColourOn;

                }
                else
                {
                    _bindingEngine.FreshDialButtonBorderColour = _bindingEngine.borderColourOff;
                    _bindingEngine.FillButtonBorderColour = _bindingEngine.borderColourOff;

                }
                ;
            }

            if (_bindingEngine.OneSecondTimerIsRunningWaste)
            {
                _bindingEngine.FlashingStateWaste = !(_bindingEngine.FlashingStateWaste);
                if (_bindingEngine.FlashingStateWaste)
                {
                    // Waste uses its own on colour but shares the off colour with fresh.
                    _bindingEngine.WasteDialButtonBorderColour = _bindingEngine.wasteBorderColourOn;
                }
                else
                {
                    _bindingEngine.WasteDialButtonBorderColour = _bindingEngine.borderColourOff;
                }
                ;

            }
            // When both flash, waste's state is forced to match fresh after both toggles, so they
            // run in phase from the next tick. Example: fresh off, waste on; this tick sets fresh
            // on and waste's colour off, then waste becomes on; next tick both turn off together.
            if (_bindingEngine.OneSecondTimerIsRunningFresh && _bindingEngine.OneSecondTimerIsRunningWaste)
            {
                _bindingEngine.FlashingStateWaste = _bindingEngine.FlashingStateFresh;
            }

            // Elapsed runs on a thread-pool thread, so repaint requests are marshalled to the UI
            // thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (Waste_Dial != null)
                {
                    Waste_Dial.InvalidateSurface();
                }
                if (Fresh_Dial != null)
                {
                    Fresh_Dial.InvalidateSurface();
                }
            });
            ;
        }

        public void InitializeTimer()
        {
            // Removing before adding keeps a single handler if this method is called again, so one
            // tick doesn't toggle twice.
            waterDialFlashing.Elapsed -= OneSecondDialFlash;
            waterDialFlashing.Elapsed += OneSecondDialFlash;
            if (waterDialFlashing != null)
            {
                waterDialFlashing.Enabled = true;
                waterDialFlashing.AutoReset = true;
                // 1000 ms with AutoReset, so the colours flip once per second.
                waterDialFlashing.Interval = 1000;
                waterDialFlashing.Start();
            }
        }


        void Fresh_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            var _bindingEngine = (Application.Current as App).waterBind;
            var drawDialPointZero = (Application.Current as App).dialsDrawFromPointZero;
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;
            canvas.Clear();
            // On screens wider than the check width, the whole drawing is scaled around the canvas
            // centre by App.dialScale.
            var dialScale = App.dialScale;
            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                canvas.Scale(dialScale, dialScale, info.Width / 2, info.Height / 2);
            }


            using (var paint = new SKPaint())
            {
                paint.Style = SKPaintStyle.Stroke;
                paint.Color = SKColors.Gray.WithAlpha(100);
                paint.StrokeWidth = dialsRadius * strokeScaleLines;
                paint.IsAntialias = true;


                // The origin moves to the centre and the -90° rotation points the x axis up, so
                // lines drawn along x radiate from the centre with the first at the top.
                canvas.Translate(info.Width / 2f, info.Height / 2f);

                canvas.RotateDegrees(-90f);
                
                // 60 grey background ticks, 6° apart; after the full turn the canvas points up
                // again, so the level ticks below also start at the top.
                for (int i = 0; i < 360; i += 6)
                {
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
                    canvas.RotateDegrees(6);
                }

            }

            //Main Gauge
            float maxValue = 100;
            float val = _bindingEngine.FreshWaterLevel;
            float degreesDefaultArc = 360;
            // Level 0–100 becomes an arc in degrees with one tick per 6°. Example: level 50 gives
            // 180°, so j runs 0, 6 … 174 and 30 ticks are drawn clockwise from the top; level 0
            // draws none.
            float degreesTotal = (val / maxValue) * degreesDefaultArc;


            for (int j = 0; j < degreesTotal; j += 6)
            {
                // Since j moves in steps of 6 it never equals 100 or 130: ticks up to 96 are
                // white, ticks 102 to 126 blend from white toward DodgerBlue weighted by
                // distanceDial1, and later ticks keep the colour from 126.
                if (j < 100)
                {
                    RDial1 = 255;
                    GDial1 = 255;
                    BDial1 = 255;
                }

                if ((j > 100) && (j <= 130))
                {
                    distanceDial1 = map.MapValue(100, 130, 0, 1, j);
                    // Xamarin Color channels are 0–1, so each is scaled to 0–255 before the linear
                    // blend and the byte cast.
                    RDial1 = ((colourStartDial1.R * 255) + ((colourMiddleDial1.R * 255) - (colourStartDial1.R * 255)) * distanceDial1);
                    GDial1 = ((colourStartDial1.G * 255) + ((colourMiddleDial1.G * 255) - (colourStartDial1.G * 255)) * distanceDial1);
                    BDial1 = ((colourStartDial1.B * 255) + ((colourMiddleDial1.B * 255) - (colourStartDial1.B * 255)) * distanceDial1);
                }
                SKShader MainGaugecolor = SKShader.CreateColor(new SKColor((byte)RDial1, (byte)(GDial1), (byte)(BDial1)));

                var paint1 = new SKPaint
                {
                    Shader = MainGaugecolor
                };

                paint1.StrokeWidth = dialsRadius * strokeScaleLines;
                paint1.IsAntialias = true;
                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint1);
                paint1.Dispose();
                MainGaugecolor.Dispose();
                canvas.RotateDegrees(6);
            }

            // The ring is stroked at 0.6·r with width 0.18·r, spanning 0.51·r to 0.69·r, and drawn
            // over the ticks; the black fill next covers up to 0.6·r, so only the outer band of
            // the ring and the tick ends beyond 0.69·r stay visible.
            var paintCircle = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = _bindingEngine.FreshDialButtonBorderColour.ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle,
            };
            paintCircle.IsAntialias = true;

            var paintCircle1 = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor(),
            };
            paintCircle1.IsAntialias = true;


            canvas.DrawCircle(0f, 0f, dialsRadius * innerScale, paintCircle);
            canvas.DrawCircle(0f, 0f, dialsRadius * innerScale, paintCircle1);
            paintCircle.Dispose();
            paintCircle1.Dispose();


        }

        void Waste_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            var _bindingEngine = (Application.Current as App).waterBind;
            var drawDialPointZero = (Application.Current as App).dialsDrawFromPointZero;
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;
            canvas.Clear();
            var dialScale = App.dialScale;
            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                canvas.Scale(dialScale, dialScale, info.Width / 2, info.Height / 2);
            }


            using (var paint = new SKPaint())
            {
                paint.Style = SKPaintStyle.Stroke;
                paint.Color = SKColors.Gray.WithAlpha(100);
                paint.StrokeWidth = dialsRadius * strokeScaleLines;
                paint.IsAntialias = true;

                canvas.Translate(info.Width / 2f, info.Height / 2f);

              

                canvas.RotateDegrees(-90f);
                
                for (int i = 0; i < 360; i += 6)
                {
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
                    canvas.RotateDegrees(6);
                }

            }

            //Main Gauge
            float maxValue = 100;
            // The grey tick ring and centre match Fresh_Canvas; only the level source, colour
            // ranges and border colour differ.
            float val = _bindingEngine.WasteWaterLevel;
            float degreesDefaultArc = 360;
            float degreesTotal = (val / maxValue) * degreesDefaultArc;


            for (int j = 0; j < degreesTotal; j += 6)
            {
                // With 6° steps: ticks 0–18 are white, 24–48 blend white to DodgerBlue, 54–264
                // keep the 48 colour, 270–294 blend DodgerBlue to red, and 300 onward keep the 294
                // colour, so a nearly full waste tank turns red toward the end of the arc.
                if (j < 20)
                {
                    RDial2 = 255;
                    GDial2 = 255;
                    BDial2 = 255;
                }

                if ((j > 20) && (j <= 50))
                {
                    distanceDial2 = map.MapValue(20, 50, 0, 1, j);
                    RDial2 = ((colourStartDial2.R * 255) + ((colourMiddleDial2.R * 255) - (colourStartDial2.R * 255)) * distanceDial2);
                    GDial2 = ((colourStartDial2.G * 255) + ((colourMiddleDial2.G * 255) - (colourStartDial2.G * 255)) * distanceDial2);
                    BDial2 = ((colourStartDial2.B * 255) + ((colourMiddleDial2.B * 255) - (colourStartDial2.B * 255)) * distanceDial2);
                }



                if ((j > 265) && (j <= 295))
                {
                    distanceDial2 = map.MapValue(265, 295, 0, 1, j);
                    RDial2 = ((colourMiddleDial2.R * 255) + ((colourEndDial2.R * 255) - (colourMiddleDial2.R * 255)) * distanceDial2);
                    GDial2 = ((colourMiddleDial2.G * 255) + ((colourEndDial2.G * 255) - (colourMiddleDial2.G * 255)) * distanceDial2);
                    BDial2 = ((colourMiddleDial2.B * 255) + ((colourEndDial2.B * 255) - (colourMiddleDial2.B * 255)) * distanceDial2);
                }

                SKShader MainGaugecolor = SKShader.CreateColor(new SKColor((byte)RDial2, (byte)(GDial2), (byte)(BDial2)));

                var paint1 = new SKPaint
                {
                    Shader = MainGaugecolor
                };

                paint1.StrokeWidth = dialsRadius * strokeScaleLines;
                paint1.IsAntialias = true;
                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint1);
                paint1.Dispose();
                MainGaugecolor.Dispose();
                canvas.RotateDegrees(6);
            }

            // The ring colour comes from WasteDialButtonBorderColour, which the flash timer
            // toggles.
            var paintCircle = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = _bindingEngine.WasteDialButtonBorderColour.ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle,
            };
            paintCircle.IsAntialias = true;

            var paintCircle1 = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor(),
            };
            paintCircle1.IsAntialias = true;


            canvas.DrawCircle(0f, 0f, dialsRadius * innerScale, paintCircle);
            canvas.DrawCircle(0f, 0f, dialsRadius * innerScale, paintCircle1);
            paintCircle.Dispose();
            paintCircle1.Dispose();


        }
        async private void Home_Button(object sender, EventArgs e)
        {
            (Application.Current as App).timerFunction.StopPageTimer();

            // Pushes a new Menu page onto the navigation stack; OnDisappearing then stops the page
            // timer again along with the flash timer.
            await Navigation.PushAsync(new Menu());
        }

        async private void FillButton(object sender, EventArgs e)
        {
            var _bindingEngine = (Application.Current as App).waterBind;
            var bleCommands = (Application.Current as App).BleCommands;
            var timer = (Application.Current as App).timerFunction;

            // The page timer is paused while the Bluetooth command is awaited and restarted
            // afterwards.
            timer.timer.Stop();

            await bleCommands.WaterTankFillAndHeatersToggle();

            timer.timer.Start();
            ;
        }

        async private void LevelAlertsButton(object sender, EventArgs e)
        {
            var _bindingEngine = (Application.Current as App).waterBind;
            var bleCommands = (Application.Current as App).BleCommands;
            var timer = (Application.Current as App).timerFunction;

            timer.timer.Stop();

            // A LevelAlertsValue of 0 sends the on command and any other value sends off, so the
            // button toggles the state the binding object reports.
            if (_bindingEngine.LevelAlertsValue == 0)
            {
                await bleCommands.WaterLevelsAlertsOn();
            }
            else
            {
                await bleCommands.WaterLevelsAlertsOff();
            }

            timer.timer.Start();

            ;
        }


        /// <summary>
        /// Fires for any property change on the label, including its bound text and the font size
        /// set on resize, and repaints the fresh dial.
        /// </summary>
        void insideDialTextLeft_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (Fresh_Dial != null)
            {
                Fresh_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Same as the left label, but repaints the waste dial.
        /// </summary>
        void insideDialTextRight_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (Waste_Dial != null)
            {
                Waste_Dial.InvalidateSurface();
            }
        }
    }
}
