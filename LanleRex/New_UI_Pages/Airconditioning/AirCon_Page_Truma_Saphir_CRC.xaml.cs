/*
 * Draws the air-conditioning page's two SkiaSharp dials and turns taps into commands through the
 * App-wide aircon binding and BLE helpers. Both paint handlers read airConTrumaSaphirCRC directly.
 * The temperature dial fills according to the target temperature above 15, and the fan dial
 * according to fan speed out of 2. The dials repaint after each plus or minus tap, and on any
 * property change of the two centre labels, whose text is bound to that same object. Painting
 * depends on dialsRadius, which only the resize handler sets. Every step or mode handler stops the
 * shared timer before sending its command.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LanleRex.BindingEngine;
using LanleRex.Functions;
using LanleRex.Bluetooth;

namespace LanleRex.New_UI_Pages.Airconditioning
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AirCon_Page_Truma_Saphir_CRC : ContentPage
    {
        /// <summary>
        /// Half the height of the Dials grid, set on each resize of the temperature canvas and used
        /// by both dials for tick length, stroke widths and ring size. It is 0 until the first
        /// resize, so an earlier paint draws at zero size.
        /// </summary>
        private float dialsRadius;

        /// <summary>
        /// Never assigned in this class, so Xpos and Ypos stay 0 and every tick starts at the
        /// translated origin, which is the dial centre.
        /// </summary>
        private float Xpos;

        private float Ypos;

        /// <summary>
        /// Colour channels in the 0–255 range for the temperature dial's current tick. They are
        /// fields so the last colour carries over through angles that fall in no gradient band.
        /// </summary>
        private double RDial1;

        private double GDial1;

        private double BDial1;

        /// <summary>
        /// Same role as the Dial1 channels, for the fan speed dial.
        /// </summary>
        private double RDial2;

        private double GDial2;

        private double BDial2;

        /// <summary>
        /// Fraction from 0 to 1 of the way through the current gradient band, as returned by
        /// MapValue.
        /// </summary>
        private double distanceDial1;

        private double distanceDial2;

        /// <summary>
        /// Radius of the inner ring and black centre, as a fraction of dialsRadius.
        /// </summary>
        private float innerScale = 0.6f;

        private float strokeScaleCircle = 0.18f;

        /// <summary>
        /// Tick stroke width as a fraction of dialsRadius; a radius of 100 gives 3-unit ticks.
        /// </summary>
        private float strokeScaleLines = 0.03f;

        private float textScale = 0.4f;

        /// <summary>
        /// Centre label font size as a fraction of dialsRadius.
        /// </summary>
        private float textScaleTemperature = 0.32f;
        private float temperatureValue;

        /// <summary>
        /// Gradient stops for each dial: ticks start white, blend toward DodgerBlue in the first
        /// band and toward red in the second.
        /// </summary>
        private Color colourStartDial1 = Color.White;

        private Color colourMiddleDial1 = Color.DodgerBlue;

        private Color colourEndDial1 = Color.Red;

        private Color colourStartDial2 = Color.White;

        private Color colourMiddleDial2 = Color.DodgerBlue;

        private Color colourEndDial2 = Color.Red;

        private float fanSpeedValue = 16;

        /// <summary>
        /// Interpolation helper that turns a tick angle into a position inside a gradient band.
        /// </summary>
        private MapRange map = new MapRange();

        public AirCon_Page_Truma_Saphir_CRC()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            // The page binds to the shared App-wide aircon object rather than holding its own
            // copy, so the labels, buttons and both dials all reflect the same values.
            var airCon = (Application.Current as App).airConTrumaSaphirCRC;
            BindingContext = airCon;

            // The loading spinner gets its own context, so its Loading binding reads from the misc
            // binding object instead of the aircon one.
            var misc = (Application.Current as App).miscBind;
            loadingIndicator.BindingContext = misc;
            Task.Delay(500);

            // The radius comes from the Dials grid's height, so it also fits the fan dial, whose
            // canvas sits in the same single row of that grid.
            Temperature_Dial.SizeChanged += (sender, e) =>
            {
                dialsRadius = (float)(Dials.Height / 2);
                // On screens wider than App.dialScreenSizeCheck (1080), the paint handlers also
                // enlarge the dials by App.dialScale, and here the label ratios are lowered.
                if (App.ScreenWidth > App.dialScreenSizeCheck) 
                {
                    textScale = 0.38f;
                    textScaleTemperature = 0.3f;
                }
                // Both labels use the temperature ratio; for example, a Dials height of 200 gives
                // a radius of 100 and a font size of 32, or 30 on wide screens.
                TemperatureLabel.FontSize = dialsRadius * textScaleTemperature;
                FanSpeedLabel.FontSize = dialsRadius * textScaleTemperature;
            };

            fanSpeedValue = airCon.AirconTargetTemp;
        }

        bool isPageShown;

        /// <summary>
        /// Only while the App reports a Bluetooth connection, it awaits AirconPageData and then
        /// starts the "airconPage" page timer with 12000. When disconnected, nothing is requested
        /// and no page timer starts.
        /// </summary>
        protected override async void OnAppearing()
        {
            isPageShown = true;
            var timer = (Application.Current as App).timerFunction;
            var BleCommands = (Application.Current as App).BleCommands;
            if ((Application.Current as App).isConnectedtoBluetooth)
            {
                // Awaited first, so the page timer starts only after this call completes; if it
                // throws, the timer is not started.
                await BleCommands.AirconPageData();
                if (isPageShown) timer.InitializeTimer("airconPage", 12000);
            }
        }

        /// <summary>
        /// Stops the page timer whenever the page leaves the screen, including when navigating away
        /// through Home_Button, which also stops it.
        /// </summary>
        protected override void OnDisappearing()
        {
            isPageShown = false;
            (Application.Current as App).timerFunction.StopPageTimer();
        }

        /// <summary>
        /// Paints the temperature dial in three layers: 60 gray ticks for the full ring, then
        /// coloured ticks over the arc for the target temperature, then a gray ring and black
        /// centre drawn on top.
        /// </summary>
        private void Temperature_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            var airCon = (Application.Current as App).airConTrumaSaphirCRC;
            var info = args.Info;
            var canvas = args.Surface.Canvas;
            canvas.Clear();
            float dialScale = App.dialScale;
            // Scales by App.dialScale (1.2) about the canvas centre. The Translate below still
            // places the origin at the centre, so the dial grows evenly from the middle.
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

                // Moves the origin to the canvas centre and turns -90 degrees so the first tick
                // points straight up; positive Skia rotations turn clockwise on screen.
                canvas.Translate(info.Width / 2f, info.Height / 2f);
                canvas.RotateDegrees(-90);

                // 60 ticks, 6 degrees apart. After this loop the canvas has turned a full 360
                // degrees, so the fill loop below starts again at twelve o'clock.
                for (int line = 0; line < 360; line += 6)
                {
                    // Each tick runs from the centre out to dialsRadius along the rotated x axis.
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
                    canvas.RotateDegrees(6);
                }
            }


            #region "Fill Dial"
            // Maps the target temperature onto a span of 16 above 15. For example, 23 gives 8/16 ×
            // 360 = 180 degrees, a half ring. A value of 15 or below gives no fill, 31 gives a
            // full ring, and higher values keep drawing past one turn.
            float percentTotal = 16;
            float valueObtained = (airCon.AirconTargetTemp) - 15;

            float angleOverall = 360;
            float angle = (valueObtained / percentTotal) * angleOverall;

            // Draws one coloured tick per 6 degrees while i is below the angle, so 180 degrees
            // draws ticks at 0 through 174, 30 in all.
            for (int i = 0; i < angle; i += 6)
            {
                var firstColourMinAngle1 = 25;
                var firstColourMaxAngle1 = 55;
                // Ticks from 0 to 24 degrees are white; because i steps by 6, no tick lands
                // exactly on 25.
                if (i < firstColourMinAngle1)
                {
                    RDial1 = colourStartDial1.R * 255;
                    GDial1 = colourStartDial1.G * 255;
                    BDial1 = colourStartDial1.B * 255;
                }

                // Ticks from 30 to 54 blend white toward DodgerBlue; for example, i = 42 gives a
                // distance of (42 − 25)/30 ≈ 0.57. From 60 to 132 no branch matches, so those
                // ticks keep the 54-degree blend.
                if (i > firstColourMinAngle1 && i <= firstColourMaxAngle1)
                {
                    distanceDial1 = map.MapValue(firstColourMinAngle1, firstColourMaxAngle1, 0, 1, i);
                    RDial1 = (colourStartDial1.R * 255) + (((colourMiddleDial1.R * 255) - (colourStartDial1.R * 255)) * distanceDial1);
                    GDial1 = (colourStartDial1.G * 255) + (((colourMiddleDial1.G * 255) - (colourStartDial1.G * 255)) * distanceDial1);
                    BDial1 = (colourStartDial1.B * 255) + (((colourMiddleDial1.B * 255) - (colourStartDial1.B * 255)) * distanceDial1);
                }

                var secondColourMinAngle3 = 135;
                var secondColourMaxAngle3 = 165;
                // Ticks from 138 to 162 blend from DodgerBlue toward red, at distances 0.1 to 0.9.
                // Ticks from 168 on keep the 162-degree colour, so the fill stops short of pure
                // red.
                if (i > secondColourMinAngle3 && i <= secondColourMaxAngle3)
                {
                    distanceDial1 = map.MapValue(secondColourMinAngle3, secondColourMaxAngle3, 0, 1, i);
                    RDial1 = (colourMiddleDial1.R * 255) + (((colourEndDial1.R * 255) - (colourMiddleDial1.R * 255)) * distanceDial1);
                    GDial1 = (colourMiddleDial1.G * 255) + (((colourEndDial1.G * 255) - (colourMiddleDial1.G * 255)) * distanceDial1);
                    BDial1 = (colourMiddleDial1.B * 255) + (((colourEndDial1.B * 255) - (colourMiddleDial1.B * 255)) * distanceDial1);
                }

                // The channel doubles are truncated to bytes and used as a solid-colour shader at
                // the tick stroke width.
                var s = SKShader.CreateColor(new SKColor((byte)RDial1, (byte)GDial1, (byte)BDial1));
                var paint1 = new SKPaint
                {
                    Shader = s,
                };

                paint1.StrokeWidth = dialsRadius * strokeScaleLines;
                paint1.IsAntialias = true;
                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint1);
                paint1.Dispose();
                s.Dispose();
                // Advances 6 degrees so the next coloured tick covers the next gray tick position.
                canvas.RotateDegrees(6);
            }
            #endregion

            #region "Circle inside of Dial"

            var paintCircle = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = Color.SlateGray.ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle,
            };
            paintCircle.IsAntialias = true;

            var paintBackground = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor(),
            };
            paintBackground.IsAntialias = true;

            // The ring stroke spans 0.51 to 0.69 of the radius. The black fill, drawn after it at
            // 0.6, hides the ring's inner half and the inner ends of all ticks, so ticks show only
            // from 0.69 outward.
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paintCircle);
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paintBackground);
            paintCircle.Dispose();
            paintBackground.Dispose();
            #endregion
        }

        /// <summary>
        /// Paints the fan speed dial with the same tick, fill and centre-circle layers as the
        /// temperature dial, but fills by fan speed and uses later gradient bands.
        /// </summary>
        private void FanSpeed_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            var airCon = (Application.Current as App).airConTrumaSaphirCRC;
            var info = args.Info;
            var canvas = args.Surface.Canvas;
            canvas.Clear();
            float dialScale = App.dialScale;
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
                canvas.RotateDegrees(-90);

                for (int line = 0; line < 360; line += 6)
                {
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
                    canvas.RotateDegrees(6);
                }
            }

            #region "Fill Dial"

            // Fan speed maps over a span of 2, with 3 treated as 2. A speed of 0 gives no fill, 1
            // a half ring (180 degrees), and 2 or 3 a full ring. A speed of 4 or more exceeds 360
            // and keeps drawing past one turn, while negative values draw nothing.
            float percentTotal = 2;
            float valueObtained = (float)airCon.AirconFanspeed;
            if (valueObtained == 3)
            {
                valueObtained = 2;
            }

            float angleOverall = 360;
            float angle = (valueObtained / percentTotal) * angleOverall;

            for (int i = 0; i < angle; i += 6)
            {
                // Ticks below 230 degrees stay white, so the half ring at speed 1 is all white.
                // Ticks from 234 to 258 blend toward DodgerBlue, and 264 to 312 keep the
                // 258-degree colour.
                var firstColourMinAngle1 = 230;
                var firstColourMaxAngle1 = 260;
                if (i < firstColourMinAngle1)
                {
                    RDial2 = colourStartDial2.R * 255;
                    GDial2 = colourStartDial2.G * 255;
                    BDial2 = colourStartDial2.B * 255;
                }

                if (i > firstColourMinAngle1 && i <= firstColourMaxAngle1)
                {
                    distanceDial2 = map.MapValue(firstColourMinAngle1, firstColourMaxAngle1, 0, 1, i);
                    RDial2 = (colourStartDial2.R * 255) + (((colourMiddleDial2.R * 255) - (colourStartDial2.R * 255)) * distanceDial2);
                    GDial2 = (colourStartDial2.G * 255) + (((colourMiddleDial2.G * 255) - (colourStartDial2.G * 255)) * distanceDial2);
                    BDial2 = (colourStartDial2.B * 255) + (((colourMiddleDial2.B * 255) - (colourStartDial2.B * 255)) * distanceDial2);
                }

                var secondColourMinAngle3 = 315;
                var secondColourMaxAngle3 = 345;
                // Ticks from 318 to 342 blend from DodgerBlue toward red; 348 and 354 keep the
                // 342-degree colour.
                if (i > secondColourMinAngle3 && i <= secondColourMaxAngle3)
                {
                    distanceDial2 = map.MapValue(secondColourMinAngle3, secondColourMaxAngle3, 0, 1, i);
                    RDial2 = (colourMiddleDial2.R * 255) + (((colourEndDial2.R * 255) - (colourMiddleDial2.R * 255)) * distanceDial2);
                    GDial2 = (colourMiddleDial2.G * 255) + (((colourEndDial2.G * 255) - (colourMiddleDial2.G * 255)) * distanceDial2);
                    BDial2 = (colourMiddleDial2.B * 255) + (((colourEndDial2.B * 255) - (colourMiddleDial2.B * 255)) * distanceDial2);
                }
                var s = SKShader.CreateColor(new SKColor((byte)RDial2, (byte)GDial2, (byte)BDial2));
                var paint1 = new SKPaint
                {
                    Shader = s,
                };

                paint1.StrokeWidth = dialsRadius * strokeScaleLines;
                paint1.IsAntialias = true;
                canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint1);
                paint1.Dispose();
                s.Dispose();
                canvas.RotateDegrees(6);
            }
            #endregion

            #region "Circle inside of Dial"

            var paintCircle = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = Color.SlateGray.ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle,
            };
            paintCircle.IsAntialias = true;

            var paintBackground = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor(),
            };
            paintBackground.IsAntialias = true;

            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paintCircle);
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, paintBackground);
            paintCircle.Dispose();
            paintBackground.Dispose();
            #endregion
        }

        /// <summary>
        /// Stops the page timer, then pushes a new Menu page on top of this one in the navigation
        /// stack.
        /// </summary>
        private async void Home_Button(object sender, EventArgs e)
        {
            (Application.Current as App).timerFunction.StopPageTimer();
            await Navigation.PushAsync(new Menu());
        }

        /// <summary>
        /// Any property change on the fan label, including its bound text and the font size set on
        /// resize, repaints the fan dial. The null check skips the call if the canvas field is not
        /// yet set.
        /// </summary>
        private void FanSpeedLabel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (FanSpeed_Dial != null)
            {
                FanSpeed_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Same for the temperature label and dial; the paint handler reads the aircon object, not
        /// the label text.
        /// </summary>
        private void TemperatureLabel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var airCon = (Application.Current as App).airConTrumaSaphirCRC;
            if (Temperature_Dial != null)
            {
                Temperature_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Stops the shared timer, raises the target by 1 with no bound applied here, sends
        /// "AirconTemperature" for "aircon" through runCommand, and repaints the dial straight
        /// away.
        /// </summary>
        private void TemperatureAdd(object sender, EventArgs e)
        {
            var runCommand = (Application.Current as App).runCommand;
            var timer = (Application.Current as App).timerFunction;
            var airCon = (Application.Current as App).airConTrumaSaphirCRC;
            
            timer.timer.Stop();
            airCon.AirconTargetTemp = airCon.AirconTargetTemp + 1;

            runCommand.RunCommand("AirconTemperature", "aircon");

            if (Temperature_Dial != null)
            {
                Temperature_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Lowers the target by 1 the same way; at 15 or below the dial shows no fill.
        /// </summary>
        private void TemperatureMinus(object sender, EventArgs e)
        {
            var runCommand = (Application.Current as App).runCommand;
            var timer = (Application.Current as App).timerFunction;
            var airCon = (Application.Current as App).airConTrumaSaphirCRC;
            
            timer.timer.Stop();
            airCon.AirconTargetTemp = airCon.AirconTargetTemp - 1;

            runCommand.RunCommand("AirconTemperature", "aircon");
            if (Temperature_Dial != null)
            {
                Temperature_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Stops the shared timer, raises fan speed by 1, sends "AirconFanSpeed" through runCommand
        /// and repaints the fan dial; no bound is applied here.
        /// </summary>
        private void FanSpeedAdd(object sender, EventArgs e)
        {
            var runCommand = (Application.Current as App).runCommand;
            var timer = (Application.Current as App).timerFunction;
            var airCon = (Application.Current as App).airConTrumaSaphirCRC;
            
            var bind = airCon.AirconMode;
            timer.timer.Stop();
            airCon.AirconFanspeed = airCon.AirconFanspeed + 1;
            runCommand.RunCommand("AirconFanSpeed", "aircon");

            if (FanSpeed_Dial != null)
            {
                FanSpeed_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Lowers fan speed by 1 the same way; below 1 the fan dial shows no fill.
        /// </summary>
        private void FanSpeedMinus(object sender, EventArgs e)
        {
            var runCommand = (Application.Current as App).runCommand;
            var timer = (Application.Current as App).timerFunction;
            var airCon = (Application.Current as App).airConTrumaSaphirCRC;
            
            var bind = airCon.AirconMode;
            timer.timer.Stop();
            airCon.AirconFanspeed = airCon.AirconFanspeed - 1;
            runCommand.RunCommand("AirconFanSpeed", "aircon");
            if (FanSpeed_Dial != null)
            {
                FanSpeed_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Each mode handler pauses the shared timer while the awaited AirconMode call runs, then
        /// restarts it. The codes sent are OFF 0, FAN 1, COOL 2, HEAT 3 and AUTO 4. The handlers
        /// are wired to Pressed, so they run on touch-down. If the call throws, Start is not
        /// reached.
        /// </summary>
        private async void OFFButton(object sender, EventArgs e)
        {
            var commands = (Application.Current as App).BleCommands;
            var timer = (Application.Current as App).timerFunction;
            
            timer.timer.Stop();
            await commands.AirconMode(0);
            timer.timer.Start();
        }

        private async void COOLButton(object sender, EventArgs e)
        {
            var commands = (Application.Current as App).BleCommands;
            
            var timer = (Application.Current as App).timerFunction;
            timer.timer.Stop();
            await commands.AirconMode(2);
            timer.timer.Start();
        }

        private async void HEATButton(object sender, EventArgs e)
        {
            var commands = (Application.Current as App).BleCommands;
            
            var timer = (Application.Current as App).timerFunction;
            timer.timer.Stop();
            await commands.AirconMode(3);
            timer.timer.Start();
        }
        private async void FANButton(object sender, EventArgs e)
        {
            var commands = (Application.Current as App).BleCommands;
            
            var timer = (Application.Current as App).timerFunction;
            timer.timer.Stop();
            await commands.AirconMode(1);
            timer.timer.Start();
        }

        private async void AUTOButton(object sender, EventArgs e)
        {
            var commands = (Application.Current as App).BleCommands;
            
            var fridge = (Application.Current as App).fridgeBind;
            var timer = (Application.Current as App).timerFunction;
            timer.timer.Stop();
            await commands.AirconMode(4);
            timer.timer.Start();
        }
    }
}
