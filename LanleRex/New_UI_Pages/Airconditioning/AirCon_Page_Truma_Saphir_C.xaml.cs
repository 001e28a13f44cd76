/*
 * Drives one air-conditioning page: the constructor binds the view to the app-wide air-con binding
 * object and sizes the dial labels from the dial grid's height, while OnAppearing pulls fresh
 * readings over Bluetooth and starts the page timer, which OnDisappearing and the home button
 * stop. The two SkiaSharp paint handlers draw a grey tick ring and then a coloured arc whose
 * length follows the binding's target temperature or fan speed, and they run again whenever a dial
 * label changes or a step button edits a value. Step buttons stop the timer, change the binding
 * and hand the send to runCommand; mode buttons stop the timer, await a mode command and restart
 * it.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using LanleRex.Bluetooth;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using LanleRex.BindingEngine;
using LanleRex.Functions;

namespace LanleRex.New_UI_Pages.Airconditioning
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AirCon_Page_Truma_Saphir_C : ContentPage
    {
        #region Declarations

        /// <summary>
        /// Drawing proportions, each a fraction of dialsRadius: the inner disc radius, the ring
        /// stroke, the tick stroke and label text sizes.
        /// </summary>
        private float innerScale = 0.6f;
        private float strokeScaleCircle = 0.18f;
        private float strokeScaleLines = 0.03f;
        private float textScale = 0.4f;
        private float textScaleTemperature = 0.32f;
        /// <summary>
        /// Half the height of the Dials grid, set in the SizeChanged handler; until that runs it is
        /// zero and every tick and circle has zero length or radius.
        /// </summary>
        private float dialsRadius;
        /// <summary>
        /// Xpos and Ypos are not assigned here and keep their default of zero, so each tick is
        /// drawn from the rotated origin (the dial centre) out to dialsRadius.
        /// </summary>
        private float Xpos;
        private float Ypos;
        /// <summary>
        /// Gradient stops for the temperature arc: start colour, middle colour and end colour,
        /// blended in the angle bands chosen in Temperature_Canvas.
        /// </summary>
        private Color colourStartDial1 = Color.White;
        private Color colourMiddleDial1 = Color.DodgerBlue;
        private Color colourEndDial1 = Color.Red;
        /// <summary>
        /// Current byte-range colour channels; they are fields, so the last value set carries over
        /// to later ticks (and later repaints) wherever no colour band applies.
        /// </summary>
        private double RDial1;
        private double GDial1;
        private double BDial1;
        private Color colourStartDial2 = Color.White;
        private Color colourMiddleDial2 = Color.DodgerBlue;
        private Color colourEndDial2 = Color.Red;
        private double RDial2;
        private double GDial2;
        private double BDial2;
        /// <summary>
        /// Blend factor for the band being drawn, taken from map.MapValue.
        /// </summary>
        private double distanceDial1;
        private double distanceDial2;
        private float temperatureValue;
        private float fanSpeedValue = 16f;

        MapRange map = new MapRange();

        #endregion

        /// <summary>
        /// Builds the page, binds it to the shared air-con binding and hooks dial resizing.
        /// </summary>
        public AirCon_Page_Truma_Saphir_C()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            //Setup binding engine
            binding_Airconditioning_Truma_Saphir_C binding = (Application.Current as App).airConTrumaSaphirC;
            // Every {Binding} in the XAML resolves against this shared object, so the paint
            // handlers read the same values the labels show.
            BindingContext = binding;
            // The activity indicator alone binds to the misc binding, whose Loading flag shows and
            // spins it.
            Binding_Misc loadingbinding = (Application.Current as App).miscBind;
            loadingIndicator.BindingContext = loadingbinding;
            Task.Delay(500);

            //Canvas scaling
            Temperature_Dial.SizeChanged += ((sender, e) =>
            {
                // Radius comes from the whole Dials grid height, not the canvas size, so both
                // dials share one radius.
                dialsRadius = (float)Dials.Height / 2;

                // On wider screens the text scales drop slightly; they are never set back, so a
                // page stays on the smaller values once switched.
                if (App.ScreenWidth > App.dialScreenSizeCheck)
                {
                    textScale = 0.38f;
                    textScaleTemperature = 0.30f;
                }

                // Label font size tracks the radius, e.g. a 200 high Dials grid gives radius 100
                // and font size 32 (or 30 on wide screens).
                TemperatureLabel.FontSize = dialsRadius * textScaleTemperature;
                FanSpeedLabel.FontSize = dialsRadius * textScaleTemperature;
            });

            fanSpeedValue = binding.AirconTargetTemp;
        }

        bool isPageShown;

        /// <summary>
        /// Requests the page data over Bluetooth and, once that await finishes, starts the periodic
        /// refresh.
        /// </summary>
        protected async override void OnAppearing()
        {
            isPageShown = true;
            TimerFunction timer = (Application.Current as App).timerFunction;
            BleCommands BleCommands = (Application.Current as App).BleCommands;

            // With no Bluetooth connection neither the data request nor the timer starts.
            if ((Application.Current as App).isConnectedtoBluetooth)
            {
                await BleCommands.AirconPageData();
                // The timer is registered under "airconPage" with 12000 as its interval argument.
                if (isPageShown) timer.InitializeTimer("airconPage", 12000);
            }
        }

        /// <summary>
        /// Stops the page timer so refreshes stop once the page is hidden.
        /// </summary>
        protected override void OnDisappearing()
        {
            isPageShown = false;
            (Application.Current as App).timerFunction.StopPageTimer();
        }



        /// <summary>
        /// Paints the temperature dial: 60 grey ticks, then coloured ticks for the target
        /// temperature, then the ring and black centre.
        /// </summary>
        void Temperature_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            binding_Airconditioning_Truma_Saphir_C binding = (Application.Current as App).airConTrumaSaphirC;

            SKImageInfo info = args.Info;
            SKCanvas canvas = args.Surface.Canvas;
            canvas.Clear();

            // On wide screens the whole drawing is scaled by App.dialScale about the canvas centre
            // before any other transform.
            float scale = App.dialScale;

            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                // scale the content to fit the screen
                canvas.Scale(scale, scale, info.Width / 2, info.Height / 2);
            }

            using (var paint = new SKPaint
            {
                //setup the paint
                Style = SKPaintStyle.Stroke,
                Color = SKColors.Gray.WithAlpha(100),
                StrokeWidth = dialsRadius * strokeScaleLines,
                IsAntialias = true
            })
            {
                //translate the origin and draw lines
                canvas.Translate(info.Width / 2f, info.Height / 2f);
                // Skia rotates clockwise with y pointing down, so -90 turns the +x axis upward and
                // the first tick points to twelve o'clock.
                canvas.RotateDegrees(-90);

                // 60 ticks of 6 degrees add up to 360, leaving the canvas facing up again so the
                // coloured ticks also start at the top and run clockwise.
                for (int i = 0; i < 360; i += 6)
                {
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
                    canvas.RotateDegrees(6);
                }
            }
            // Maps target temperature onto a full turn over 16 steps above 15: target 23 gives (23
            // - 15) / 16 * 360 = 180 degrees; 15 or below gives no coloured ticks, and above 31
            // the angle passes 360 and ticks overlap.
            float ScaleMax = 16;
            float ScaleValue = (binding.AirconTargetTemp - 15);
            float ScaleDegreeMax = 360;
            float Angle = ((ScaleValue / ScaleMax) * ScaleDegreeMax);

            // One coloured tick per 6 degrees below Angle: 180 degrees draws i = 0 to 174, that is
            // 30 ticks.
            for (int i = 0; i < Angle; i += 6)
            {
                int scaleMAX1 = 25;
                int scaleMAX2 = 55;

                // i steps by 6 and never equals 25, so ticks 0 to 24 take the plain start colour
                // and tick 30 is the first blended one.
                if (i < scaleMAX1)
                {
                    RDial1 = colourStartDial1.R * 255;
                    GDial1 = colourStartDial1.G * 255;
                    BDial1 = colourStartDial1.B * 255;
                }

                // Ticks 30 to 54 blend start toward middle; ticks 60 to 132 match no band and
                // reuse the colour set at 54.
                if (i > scaleMAX1 && i <= scaleMAX2)
                {
                    distanceDial1 = map.MapValue(scaleMAX1, scaleMAX2, 0, 1, i);

                    RDial1 = colourStartDial1.R * 255 + (colourMiddleDial1.R * 255 - colourStartDial1.R * 255) * distanceDial1;
                    GDial1 = colourStartDial1.G * 255 + (colourMiddleDial1.G * 255 - colourStartDial1.G * 255) * distanceDial1;
                    BDial1 = colourStartDial1.B * 255 + (colourMiddleDial1.B * 255 - colourStartDial1.B * 255) * distanceDial1;
                }

                int scaleMAX3 = 135;
                int scaleMAX4 = 165;

                // Ticks 138 to 162 blend middle toward end; later ticks reuse the colour from 162.
                if (i > scaleMAX3 && i <= scaleMAX4)
                {
                    distanceDial1 = map.MapValue(scaleMAX3, scaleMAX4, 0, 1, i);

                    RDial1 = colourMiddleDial1.R * 255 + (colourEndDial1.R * 255 - colourMiddleDial1.R * 255) * distanceDial1;
                    GDial1 = colourMiddleDial1.G * 255 + (colourEndDial1.G * 255 - colourMiddleDial1.G * 255) * distanceDial1;
                    BDial1 = colourMiddleDial1.B * 255 + (colourEndDial1.B * 255 - colourMiddleDial1.B * 255) * distanceDial1;
                }

                // Xamarin.Forms colour channels run 0 to 1, so the products above are 0 to 255 and
                // the byte casts truncate them.
                SKShader shader = SKShader.CreateColor(new SKColor((byte)RDial1, (byte)GDial1, (byte)BDial1));
                SKPaint paint = new SKPaint { Shader = shader };
                paint.StrokeWidth = dialsRadius * strokeScaleLines;
                paint.IsAntialias = true;

                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
                canvas.RotateDegrees(6);
                paint.Dispose();
                shader.Dispose();
            }

            // The ring stroke is centred on radius 0.6r and spans 0.18r, from 0.51r to 0.69r.
            var paintCircle = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = Color.SlateGray.ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle,
                IsAntialias = true
            };
            var paintInnerCircle = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor(),
                IsAntialias = true
            };

            //Draw circles
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paintCircle);
            // The filled disc is drawn after the ring and covers its inner half, leaving a grey
            // band from 0.6r to 0.69r and the ticks visible beyond it.
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paintInnerCircle);
            paintCircle.Dispose();
            paintInnerCircle.Dispose();
        }

        /// <summary>
        /// Paints the fan-speed dial with the same steps as the temperature dial, using a half turn
        /// per fan-speed step.
        /// </summary>
        void FanSpeed_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            binding_Airconditioning_Truma_Saphir_C binding = (Application.Current as App).airConTrumaSaphirC;

            SKImageInfo info = args.Info;
            SKCanvas canvas = args.Surface.Canvas;
            canvas.Clear();

            float scale = App.dialScale;

            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                // scale the content to fit the screen
                canvas.Scale(scale, scale, info.Width / 2, info.Height / 2);
            }

            using (var paint = new SKPaint
            {
                //setup the paint
                Style = SKPaintStyle.Stroke,
                Color = SKColors.Gray.WithAlpha(100),
                StrokeWidth = dialsRadius * strokeScaleLines,
                IsAntialias = true
            })
            {
                //translate the origin and draw lines
                canvas.Translate(info.Width / 2f, info.Height / 2f);
                canvas.RotateDegrees(-90);

                for (int i = 0; i < 360; i += 6)
                {
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
                    canvas.RotateDegrees(6);
                }
            }
            // Speeds 1 and 2 give 180 and 360 degrees; speed 3 is drawn like 2 as a full ring, and
            // 0 draws no coloured ticks.
            float ScaleMax = 2;
            float ScaleValue = 0;
            if (binding.AirconFanspeed == 3)
            {
                ScaleValue = 2;
            }
            else
            {
                ScaleValue = binding.AirconFanspeed;
            }
            float ScaleDegreeMax = 360;
            float Angle = ((ScaleValue / ScaleMax) * ScaleDegreeMax);

            // At speed 1 the last tick is 174, below the first band at 230, so the half ring is
            // all start colour.
            for (int i = 0; i < Angle; i += 6)
            {
                // Ticks 234 to 258 blend start toward middle, 264 to 312 keep that colour, 318 to
                // 342 blend toward end, and 348 and 354 reuse the colour from 342.
                int scaleMAX1 = 230;
                int scaleMAX2 = 260;

                if (i < scaleMAX1)
                {
                    RDial2 = colourStartDial2.R * 255;
                    GDial2 = colourStartDial2.G * 255;
                    BDial2 = colourStartDial2.B * 255;
                }

                if (i > scaleMAX1 && i <= scaleMAX2)
                {
                    distanceDial2 = map.MapValue(scaleMAX1, scaleMAX2, 0, 1, i);

                    RDial2 = colourStartDial2.R * 255 + (colourMiddleDial2.R * 255 - colourStartDial2.R * 255) * distanceDial2;
                    GDial2 = colourStartDial2.G * 255 + (colourMiddleDial2.G * 255 - colourStartDial2.G * 255) * distanceDial2;
                    BDial2 = colourStartDial2.B * 255 + (colourMiddleDial2.B * 255 - colourStartDial2.B * 255) * distanceDial2;
                }

                int scaleMAX3 = 315;
                int scaleMAX4 = 345;

                if (i > scaleMAX3 && i <= scaleMAX4)
                {
                    distanceDial2 = map.MapValue(scaleMAX3, scaleMAX4, 0, 1, i);

                    RDial2 = colourMiddleDial2.R * 255 + (colourEndDial2.R * 255 - colourMiddleDial2.R * 255) * distanceDial2;
                    GDial2 = colourMiddleDial2.G * 255 + (colourEndDial2.G * 255 - colourMiddleDial2.G * 255) * distanceDial2;
                    BDial2 = colourMiddleDial2.B * 255 + (colourEndDial2.B * 255 - colourMiddleDial2.B * 255) * distanceDial2;
                }

                SKShader shader = SKShader.CreateColor(new SKColor((byte)RDial2, (byte)GDial2, (byte)BDial2));
                SKPaint paint = new SKPaint { Shader = shader };
                paint.StrokeWidth = dialsRadius * strokeScaleLines;
                paint.IsAntialias = true;

                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
                canvas.RotateDegrees(6);
                paint.Dispose();
                shader.Dispose();
            }

            var paintCircle = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = Color.SlateGray.ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle,
                IsAntialias = true
            };
            var paintInnerCircle = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor(),
                IsAntialias = true
            };

            //Draw circles
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paintCircle);
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paintInnerCircle);
            paintCircle.Dispose();
            paintInnerCircle.Dispose();
        }

        /// <summary>
        /// Stops the page timer before opening the menu, as leaving by push does not go through the
        /// stop in OnDisappearing first.
        /// </summary>
        async void Home_Button(object sender, EventArgs e)
        {
            (Application.Current as App).timerFunction.StopPageTimer();
            await Navigation.PushAsync(new Menu());
        }

        /// <summary>
        /// Fan-speed label changes, including text updates from its binding, trigger a repaint that
        /// re-reads the binding's fan speed.
        /// </summary>
        void FanSpeedLabel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (FanSpeed_Dial != null)
            {
                // The null check skips the request while the canvas field is not yet set.
                FanSpeed_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Any property change on the temperature label, such as its bound text or the font size
        /// set on resize, repaints the temperature dial.
        /// </summary>
        void TemperatureLabel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            binding_Airconditioning_Truma_Saphir_C binding = (Application.Current as App).airConTrumaSaphirC;

            if (Temperature_Dial != null)
            {
                Temperature_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Raises the target by one, sends it through runCommand and repaints at once from the
        /// changed binding.
        /// </summary>
        void TemperatureAdd(object sender, EventArgs e)
        {
            RunCommandButtonTimer runCommand = (Application.Current as App).runCommand;
            TimerFunction timerFunction = (Application.Current as App).timerFunction;
            binding_Airconditioning_Truma_Saphir_C binding = (Application.Current as App).airConTrumaSaphirC;

            // The refresh timer is stopped before the edit; this method does not start it again
            // itself.
            timerFunction.timer.Stop();

            binding.AirconTargetTemp = binding.AirconTargetTemp + 1;
            runCommand.RunCommand("AirconTemperature", "aircon");

            if (Temperature_Dial != null)
            {
                Temperature_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Same sequence as TemperatureAdd with a step of minus one.
        /// </summary>
        void TemperatureMinus(object sender, EventArgs e)
        {

            RunCommandButtonTimer runCommand = (Application.Current as App).runCommand;
            TimerFunction timerFunction = (Application.Current as App).timerFunction;
            binding_Airconditioning_Truma_Saphir_C binding = (Application.Current as App).airConTrumaSaphirC;

            timerFunction.timer.Stop();

            binding.AirconTargetTemp = binding.AirconTargetTemp - 1;
            runCommand.RunCommand("AirconTemperature", "aircon");

            if (Temperature_Dial != null)
            {
                Temperature_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Raises fan speed and sends "AirconFanSpeed" through runCommand, with the step size set
        /// by the current mode.
        /// </summary>
        void FanSpeedAdd(object sender, EventArgs e)
        {
            RunCommandButtonTimer runCommand = (Application.Current as App).runCommand;
            TimerFunction timerFunction = (Application.Current as App).timerFunction;
            binding_Airconditioning_Truma_Saphir_C binding = (Application.Current as App).airConTrumaSaphirC;

            int acMode = binding.AirconMode;
            timerFunction.timer.Stop();

            // In mode 1 (the code FANButton sends) the step is 2, so speed 1 becomes 3, which the
            // dial draws as a full ring; other modes step by 1.
            if (acMode == 1) // fan
            {
                binding.AirconFanspeed += 2;
            }
            else
            {
                binding.AirconFanspeed += 1;
            }

            runCommand.RunCommand("AirconFanSpeed", "aircon");

            if (FanSpeed_Dial != null)
            {
                FanSpeed_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Mirror of FanSpeedAdd: lowers speed by 2 in mode 1 and by 1 otherwise.
        /// </summary>
        void FanSpeedMinus(object sender, EventArgs e)
        {
            RunCommandButtonTimer runCommand = (Application.Current as App).runCommand;
            TimerFunction timerFunction = (Application.Current as App).timerFunction;
            binding_Airconditioning_Truma_Saphir_C binding = (Application.Current as App).airConTrumaSaphirC;

            int acMode = binding.AirconMode;
            timerFunction.timer.Stop();

            if (acMode == 1) // fan
            {
                binding.AirconFanspeed -= 2;
            }
            else
            {
                binding.AirconFanspeed -= 1;
            }

            runCommand.RunCommand("AirconFanSpeed", "aircon");

            if (FanSpeed_Dial != null)
            {
                FanSpeed_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Sends mode 0; the timer is stopped for the duration of the await so no refresh runs
        /// while the command is sent, then started again.
        /// </summary>
        async void OFFButton(object sender, EventArgs e)
        {
            BleCommands BleCommands = (Application.Current as App).BleCommands;
            TimerFunction timerFunction = (Application.Current as App).timerFunction;

            timerFunction.timer.Stop();
            await BleCommands.AirconMode(0);
            timerFunction.timer.Start();
        }
        /// <summary>
        /// Sends mode 2 with the same stop, await and restart sequence.
        /// </summary>
        async void COOLButton(object sender, EventArgs e)
        {
            BleCommands BleCommands = (Application.Current as App).BleCommands;
            TimerFunction timerFunction = (Application.Current as App).timerFunction;

            timerFunction.timer.Stop();
            await BleCommands.AirconMode(2);
            timerFunction.timer.Start();
        }
        /// <summary>
        /// Sends mode 3 with the same stop, await and restart sequence.
        /// </summary>
        async void HEATButton(object sender, EventArgs e)
        {
            BleCommands BleCommands = (Application.Current as App).BleCommands;
            TimerFunction timerFunction = (Application.Current as App).timerFunction;

            timerFunction.timer.Stop();
            await BleCommands.AirconMode(3);
            timerFunction.timer.Start();
        }
        /// <summary>
        /// Sends mode 1, the value the fan-speed buttons treat as fan mode.
        /// </summary>
        async void FANButton(object sender, EventArgs e)
        {
            BleCommands BleCommands = (Application.Current as App).BleCommands;
            TimerFunction timerFunction = (Application.Current as App).timerFunction;

            timerFunction.timer.Stop();
            await BleCommands.AirconMode(1);
            timerFunction.timer.Start();
        }

        /// <summary>
        /// Sends mode 4 with the same stop, await and restart sequence.
        /// </summary>
        async void AUTOButton(object sender, EventArgs e)
        {
            BleCommands BleCommands = (Application.Current as App).BleCommands;
            TimerFunction timerFunction = (Application.Current as App).timerFunction;
            Binding_Fridge binding = (Application.Current as App).fridgeBind;
            timerFunction.timer.Stop();
            await BleCommands.AirconMode(4);
            timerFunction.timer.Start();
        }
    }
}
