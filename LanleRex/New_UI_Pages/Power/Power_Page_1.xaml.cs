/*
 * Draws three ring dials with SkiaSharp and keeps them in step with the app-wide powerBind object.
 * PropertyChanged events from the XAML labels and the battery button refresh the plotted values
 * held in fields, then call InvalidateSurface, which runs the matching paint handler. The leisure
 * and vehicle paint handlers read powerBind again, draw their spokes, and write a frame colour
 * back to powerBind before using it for the ring. A tap on a reading flips it between volts and
 * BattAmp, and the battery command runs with the page timer paused. OnAppearing starts the page
 * timer only when Bluetooth is connected, and OnDisappearing stops it.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using LanleRex.Bluetooth;
using LanleRex.BindingEngine;
using LanleRex.Functions;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages.Power
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Power_Page_1 : ContentPage
    {
        /// <summary>
        /// All sizes are fractions of dialsRadius: the frame ring and black centre sit at 0.6 of
        /// it, the ring is 0.18 wide and the spokes 0.03. The reading fonts are 0.28 and 0.14,
        /// which the SizeChanged handler lowers to 0.25 and 0.13 on wide screens.
        /// </summary>
        private float innerScale = 0.6f;
        private float strokeScaleCircle = 0.18f;
        private float strokeScaleLines = 0.03f;
        private float textScale = 0.28f;
        private float textScaleSmall = 0.14f;

        /// <summary>
        /// Leisure gradient colours. The reversed BattAState 0 branch overwrites them with green,
        /// yellow and red, and nothing here sets them back.
        /// </summary>
        private Color colourStartDial1 = Color.Crimson;
        private Color colourMiddleDial1 = Color.Olive;
        private Color colourEndDial1 = Color.Olive;
        /// <summary>
        /// The solar gradient runs between two equal greens, so the solar spokes all come out lawn
        /// green.
        /// </summary>
        private Color colourStartDial2 = Color.LawnGreen;
        private Color colourMiddleDial2 = Color.LawnGreen;
      
        /// <summary>
        /// Vehicle gradient colours. Unlike the leisure set, the vehicle volts branch resets them
        /// to crimson, olive and lawn green on each paint.
        /// </summary>
        private Color colourStartDial3 = Color.Crimson;
        private Color colourMiddleDial3 = Color.Olive;
        private Color colourEndDial3 = Color.Olive;
        
        /// <summary>
        /// Half the height of the Dials grid. It is set only in the Leisure_Dial SizeChanged
        /// handler, so until that fires every length derived from it is 0.
        /// </summary>
        private float dialsRadius;

        /// <summary>
        /// Start point of every spoke. While left at 0, each spoke runs from the dial centre
        /// outward along the rotated x-axis.
        /// </summary>
        private float Xpos, Ypos;

        /// <summary>
        /// Values the leisure and vehicle dials plot: volts, or BattAmp while that dial's reading
        /// is reversed. SolAmp is copied once, but the solar dial reads powerBind.SolAmp directly.
        /// </summary>
        private double vehiclebatteryValue, leiureDialValue, SolAmp;

        /// <summary>
        /// Current spoke colour per dial, on a 0–255 scale. These are fields, so a spoke whose
        /// angle falls outside every colour band reuses the colour set for the spoke before it.
        /// </summary>
        private double RDial1,GDial1,BDial1;
        private double RDial2, GDial2, BDial2;
        private double RDial3, GDial3, BDial3;

        /// <summary>
        /// Blend fraction within the current gradient band, taken from map.MapValue for the spoke
        /// angle.
        /// </summary>
        private double distanceDial1, distanceDial2, distanceDial3;
       
        MapRange map = new MapRange();

        private bool isPageShown;

        /// <summary>
        /// Points the XAML bindings at the app-wide power data, so the labels and the dial handlers
        /// read the same object, and takes the first dial values from it.
        /// </summary>
        public Power_Page_1()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            // The paint and tap handlers fetch powerBind again on each call, so they always work
            // on the current app-wide object.
            var powerBind = (Application.Current as App).powerBind;
            BindingContext = powerBind;
             
            var miscBind = (Application.Current as App).miscBind;
            // Only the spinner binds to miscBind. Everything else on the page binds to powerBind.
            loadingIndicator.BindingContext = miscBind;


            Task.Delay(1000);

            // The radius and fonts follow the Dials grid height. Example: a 300-high grid gives a
            // radius of 150 and a reading font of 150 × 0.28 = 42, or 37.5 on a screen wider than
            // App.dialScreenSizeCheck. Changing FontSize on Leisurelabel and Vehiclelabel also
            // fires their PropertyChanged handlers.
            Leisure_Dial.SizeChanged += (sender, e) =>
            {
              
                dialsRadius = (float)Dials.Height / 2;
                if(App.ScreenWidth > App.dialScreenSizeCheck)
                {
                    textScale = 0.25f;
                    textScaleSmall = 0.13f;
                }
                
					
				Leisurelabel.FontSize = dialsRadius * textScale;
				Solarlabel.FontSize = dialsRadius * textScale;
				Vehiclelabel.FontSize = dialsRadius * textScale;
				LeisurelabelAmps.FontSize = dialsRadius * textScaleSmall;
				VehiclelabelAmp.FontSize = dialsRadius * textScaleSmall;
			};

            // Both battery dials start on volts. The label handlers switch to BattAmp when a
            // reading is reversed.
            vehiclebatteryValue = powerBind.VBattV;
            leiureDialValue = powerBind.LBattV;
            SolAmp = powerBind.SolAmp;
            powerBind.AcLimitTemp = powerBind.AcLimit;
			
		}
		
		/// <summary>
		/// Only when Bluetooth is connected: awaits the page's command, then starts the timer named
		/// PowerPage1 with 6000 if the page is still shown. Without a connection no timer starts here, although OnDisappearing
		/// still calls StopPageTimer.
		/// </summary>
		protected override async void OnAppearing()
		{
			isPageShown = true;
			TimerFunction timer = (Application.Current as App).timerFunction;
			var cmd = (Application.Current as App).BleCommands;

			if ((Application.Current as App).isConnectedtoBluetooth)
			{
				await cmd.PowerPage1();
				if (isPageShown)
				{
					timer.InitializeTimer("PowerPage1", 6000f);
				}
			}
		}

		/// <summary>
		/// Xamarin.Forms also calls this when Next_Page pushes Power_Page_2, so the page timer does
		/// not keep running behind the next page.
		/// </summary>
		protected override void OnDisappearing()
		{
			isPageShown = false;
			TimerFunction timer = (Application.Current as App).timerFunction;

			timer.StopPageTimer();

		}

		/// <summary>
		/// Runs on each invalidation of Leisure_Dial. It draws 60 grey spokes, then coloured spokes
		/// for leiureDialValue from one of three branches, then the frame ring and black centre.
		/// The branch also sets powerBind.LeisureFrameDialColour, which the ring paint reads at the
		/// end of this same call.
		/// </summary>
		private void Leisure_Dial_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            var powerBind = (Application.Current as App).powerBind;
            var dialsDrawFromPointZero = (Application.Current as App).dialsDrawFromPointZero;

            var info = args.Info;
            SKCanvas canvas = args.Surface.Canvas;

            canvas.Clear();

            float dialScale = App.dialScale;

            // Scaling about the canvas centre before the Translate below keeps the dial centred
            // while App.dialScale shrinks or grows it.
            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                canvas.Scale(dialScale, dialScale, info.Width / 2, info.Height / 2);
            }
            
            
            // Background spokes 6° apart. RotateDegrees(-90) turns the x-axis to point straight
            // up, and the 60 turns add back a full 360°, so the coloured spokes start again at the
            // top with the origin at the dial centre.
            using (var segLines = new SKPaint())
            {
                segLines.Style = SKPaintStyle.Stroke;
                segLines.Color = SKColors.Gray.WithAlpha(100);
                segLines.StrokeWidth = dialsRadius * strokeScaleLines;
                segLines.IsAntialias = true;

				canvas.Translate(info.Width / 2f, info.Height / 2f);

				canvas.RotateDegrees(-90);

                for (var i = 0; i < 360; i += 6)
                {
                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, segLines);
                    canvas.RotateDegrees(6);
                }
            }

            //A LEISURE dial - harsh edges
            if (powerBind.IsLeisureTextReversed && powerBind.BattAState == 0)
            {
                //World - reversed therefore a higher value needs to be green
                colourStartDial1 = Color.LawnGreen;
                colourMiddleDial1 = Color.Yellow;
                colourEndDial1 = Color.Red;

                // Reversed (amps) with BattAState 0: PercentCalc = value × 36°, so 10 A fills the
                // circle. i runs from 360 down past startPoint while the canvas turns −6° each
                // step, drawing counter-clockwise from the top. Example: 2.5 A gives PercentCalc
                // 90 and startPoint 270, so i = 360…276 draws 15 spokes over a quarter turn.
                float DivideBy = 100;
                float ResultToDivide = (float)(leiureDialValue * 10); //remove a decimal point from the value
                float degrees = 360;
                float PercentCalc = ((ResultToDivide) / DivideBy) * degrees;

                float startPoint = 360 - PercentCalc;

                // This check is on the value itself (ResultToDivide / 10). Below 0.3 no coloured
                // spokes are drawn, but the frame colour is still chosen below.
                if (ResultToDivide / 10 >= 0.3) //Convert from mV back to V
                {
                    for (var i = 360; i > startPoint; i -= 6)
                    {
                        // The first step, i = 360, always sets the start colour. Then 324 to 300
                        // stay green, 294 to 282 blend toward yellow, 276 to 234 keep the colour
                        // set at 282, 228 to 210 blend toward red, and lower angles keep the
                        // colour set at 210.
                        if (i > 325)
                        {
                            RDial1 = (colourStartDial1.R * 255);
                            GDial1 = (colourStartDial1.G * 255);
                            BDial1 = (colourStartDial1.B * 255);
                        }

                        if (i < 300 && i >= 280)
                        {
                            // Each channel is start + (middle − start) × distanceDial1 on a 0–255
                            // scale, because Color.R, G and B run from 0 to 1. The byte cast below
                            // drops the fraction.
                            distanceDial1 = map.MapValue(300, 280, 0, 1, i);
                            RDial1 = (colourStartDial1.R * 255) + (((colourMiddleDial1.R * 255) - (colourStartDial1.R * 255)) * distanceDial1);
                            GDial1 = (colourStartDial1.G * 255) + (((colourMiddleDial1.G * 255) - (colourStartDial1.G * 255)) * distanceDial1);
                            BDial1 = (colourStartDial1.B * 255) + (((colourMiddleDial1.B * 255) - (colourStartDial1.B * 255)) * distanceDial1);
                        }

                        if (i < 230 && i >= 210)
                        {
                            distanceDial1 = map.MapValue(230, 210, 0, 1, i);
                            RDial1 = (colourMiddleDial1.R * 255) + (((colourEndDial1.R * 255) - (colourMiddleDial1.R * 255)) * distanceDial1);
                            GDial1 = (colourMiddleDial1.G * 255) + (((colourEndDial1.G * 255) - (colourMiddleDial1.G * 255)) * distanceDial1);
                            BDial1 = (colourMiddleDial1.B * 255) + (((colourEndDial1.B * 255) - (colourMiddleDial1.B * 255)) * distanceDial1);
                        }

                        // A new paint for each spoke carries the solid colour as a shader. Its
                        // stroke width matches the grey spokes, so each coloured spoke covers the
                        // grey one beneath it.
                        var shader1 = SKShader.CreateColor(new SKColor((byte)RDial1, (byte)GDial1, (byte)BDial1));
                        SKPaint segLines1 = new SKPaint { Shader = shader1 };
                        segLines1.StrokeWidth = dialsRadius * strokeScaleLines;
                        segLines1.IsAntialias = true;

                        canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, segLines1);
                        segLines1.Dispose();
                        shader1.Dispose();
                        canvas.RotateDegrees(-6);
                    }
                }

                // Ring colour follows the amp value: from 0 to under 2 green, from 2 to under 4
                // yellow, 4 and up red. A negative value matches none of these, so the ring keeps
                // its colour from the previous paint.
                if (ResultToDivide / 10 >= 0 && (ResultToDivide / 10) < 2)
                {
                    powerBind.LeisureFrameDialColour = powerBind.dialColourGreen;
                }
                else if ((ResultToDivide / 10) >= 2 && (ResultToDivide / 10) < 4)
                {
                    powerBind.LeisureFrameDialColour = Color.Yellow;
                }
                else if (ResultToDivide / 10 >= 4)
                {
                    powerBind.LeisureFrameDialColour = powerBind.dialColourRed;
                }
            }

            //A LEISURE dial AH - harsh edges
            else if (powerBind.IsLeisureTextReversed && powerBind.BattAState == 1)
            {
                //World - reversed therefore a higher value needs to be green
                
                float DivideBy = 100;
                // Reversed with BattAState 1: the same value × 36° sweep, but drawn clockwise from
                // the top in solid lawn green.
                float ResultToDivide = (float)(leiureDialValue * 10); //remove a decimal point from the value
                float degrees = 360;
                float PercentCalc = ((ResultToDivide) / DivideBy) * degrees;

                
                Color colourStart = Color.LawnGreen;

                if (ResultToDivide / 10 >= 0.3) //Convert from mV back to V
                {
                    // The + 6 adds one spoke past the value. For 2.5 A, PercentCalc is 90 and i =
                    // 0…90 draws 16 spokes. The ring is set green only when spokes are drawn;
                    // under 0.3 it keeps its last colour.
                    for (var i = 0; i < PercentCalc + 6; i += 6)
                    {
                        RDial1 = (colourStart.R * 255);
                        GDial1 = (colourStart.G * 255);
                        BDial1 = (colourStart.B * 255);
                    
                        var shader1 = SKShader.CreateColor(new SKColor((byte)RDial1, (byte)GDial1, (byte)BDial1));
                        SKPaint segLines1 = new SKPaint { Shader = shader1 };
                        segLines1.StrokeWidth = dialsRadius * strokeScaleLines;
                        segLines1.IsAntialias = true; 


                        canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, segLines1);
                        segLines1.Dispose();
                        shader1.Dispose();
                        canvas.RotateDegrees(6);
                    }
                    powerBind.LeisureFrameDialColour = powerBind.dialColourGreen;
                }               
            }
            
            else
            {
                // Volts view, also used when reversed with any BattAState other than 0 or 1.
                // PercentCalc = (v × 10 − 100) × 0.9 / 45 × 360 = (v × 10 − 100) × 7.2, so 10 V
                // maps to 0° and 15 V to 360°. Example: 12.5 V gives 25 × 0.9 = 22.5, / 45 = 0.5,
                // so 180°.
                double DivideBy = 100 - 55;
                double ResultToDivide = ((leiureDialValue * 10) - 100) * 0.9; //remove a decimal point from the value
                float degrees = 360;
                double PercentCalc = (ResultToDivide / DivideBy) * degrees;

                Color colourStartDial = Color.Crimson;
                Color colourMiddle = Color.Olive;
                Color colourEnd = Color.LawnGreen;

                // Here 0.3 is compared with the scaled result, so spokes start just above 10.03 V.
                // Below 10 V PercentCalc is negative and the loop would not run anyway.
                if (ResultToDivide >= 0.3) //Convert from mV back to V
                {
                    for (var i = 0; i < PercentCalc; i += 6)
                    {
                        // Angles 0–30 are crimson, 36–54 blend toward olive, and 60–156 keep the
                        // colour set at 54. Then 162–180 blend toward lawn green, and anything
                        // past 180 keeps the colour set at 180.
                        int a1 = 35; //35
                        int a2 = 55; //55

                        //red
                        if (i < a1)
                        {

                            RDial1 = (colourStartDial.R * 255);
                            GDial1 = (colourStartDial.G * 255);
                            BDial1 = (colourStartDial.B * 255);
                        }
                        //red-yellow
                        if (i > a1 && i <= a2)
                        {
                            distanceDial1 = map.MapValue(a1, a2, 0, 1, i);
                            RDial1 = (colourStartDial.R * 255) + (((colourMiddle.R * 255) - (colourStartDial.R * 255)) * distanceDial1);
                            GDial1 = (colourStartDial.G * 255) + (((colourMiddle.G * 255) - (colourStartDial.G * 255)) * distanceDial1);
                            BDial1 = (colourStartDial.B * 255) + (((colourMiddle.B * 255) - (colourStartDial.B * 255)) * distanceDial1);
                        }
                        //yellow-green
                        if (i > 160 && i <= 180)
                        {
                            distanceDial1 = map.MapValue(160, 180, 0, 1, i);
                            RDial1 = (colourMiddle.R * 255) + (((colourEnd.R * 255) - (colourMiddle.R * 255)) * distanceDial1);
                            GDial1 = (colourMiddle.G * 255) + (((colourEnd.G * 255) - (colourMiddle.G * 255)) * distanceDial1);
                            BDial1 = (colourMiddle.B * 255) + (((colourEnd.B * 255) - (colourMiddle.B * 255)) * distanceDial1);
                        }

                        var shader1 = SKShader.CreateColor(new SKColor((byte)RDial1, (byte)GDial1, (byte)BDial1));
                        SKPaint segLines1 = new SKPaint { Shader = shader1 };
                        segLines1.StrokeWidth = dialsRadius * strokeScaleLines;
                        segLines1.IsAntialias = true;

                        canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, segLines1);
                        segLines1.Dispose();
                        shader1.Dispose();
                        canvas.RotateDegrees(6);
                    }
                }

                // This branch sets the ring green on every paint, whatever the voltage.
                powerBind.LeisureFrameDialColour = powerBind.dialColourGreen;
            }

            // Ring first, then disc. With r = 150, the ring stroke of 27 centred on 90 spans 76.5
            // to 103.5, and the black disc of radius 90 drawn after it hides the inner half of the
            // ring and the inner ends of the spokes. The spokes stay visible from 103.5 to 150.
            var punchDrillHole = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = ((Color)powerBind.LeisureFrameDialColour).ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle,
            };
            punchDrillHole.IsAntialias = true;

            var punchDrill = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor(),
            };
            punchDrill.IsAntialias = true;

            canvas.DrawCircle(0, 0, dialsRadius * innerScale, punchDrillHole);
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, punchDrill);
            punchDrillHole.Dispose();
            punchDrill.Dispose();
        }

        /// <summary>
        /// Same layout as the leisure dial, with one sweep. SolAmp × 3.6° is drawn clockwise, so
        /// 100 A fills the circle; 25 A gives 90°, i = 0…84, 15 spokes. The ring is always slate
        /// grey, and no frame colour is written back.
        /// </summary>
        private void Solar_Dial_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            var powerBind = (Application.Current as App).powerBind;
            var dialsDrawFromPointZero = (Application.Current as App).dialsDrawFromPointZero;
            var info = args.Info;
            SKCanvas canvas = args.Surface.Canvas;

            canvas.Clear();

            float dialScale = App.dialScale;

            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                canvas.Scale(dialScale, dialScale, info.Width / 2, info.Height / 2);
            }

            using (var segLines = new SKPaint())
            {
                segLines.Style = SKPaintStyle.Stroke;
                segLines.Color = SKColors.Gray.WithAlpha(100);
                segLines.StrokeWidth = dialsRadius * strokeScaleLines;
                segLines.IsAntialias = true;

				canvas.Translate(info.Width / 2f, info.Height / 2f);

				canvas.RotateDegrees(-90);

				for (var i = 0; i < 360; i += 6)
				{
					canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, segLines);
					canvas.RotateDegrees(6);
				}
			}

            float DivideBy = 100;
            float ResultToDivide = (float)powerBind.SolAmp;
            float degrees = 360;
            float PercentCalc = (ResultToDivide / DivideBy) * degrees;

            // Under 0.3 A only the grey spokes are drawn.
            if (ResultToDivide >= 0.3) //Convert from mV back to V
            {
                for (var i = 0; i < PercentCalc; i += 6)
                {
                    // Same angle bands as the volts branches. Past 55 the colour set at 54 carries
                    // on, and because the start and middle colours are both lawn green, every
                    // spoke is lawn green.
                    int a1 = 35; //35
                    int a2 = 55; //55

                    //red
                    if (i < a1)
                    {                       
                        RDial2 = (colourStartDial2.R * 255);
                        GDial2 = (colourStartDial2.G * 255);
                        BDial2 = (colourStartDial2.B * 255);
                    }
                    //red-yellow
                    if (i > a1 && i <= a2)
                    {
                        distanceDial2 = map.MapValue(a1, a2, 0, 1, i);
                        RDial2 = (colourStartDial2.R * 255) + (((colourMiddleDial2.R * 255) - (colourStartDial2.R * 255)) * distanceDial2);
                        GDial2 = (colourStartDial2.G * 255) + (((colourMiddleDial2.G * 255) - (colourStartDial2.G * 255)) * distanceDial2);
                        BDial2 = (colourStartDial2.B * 255) + (((colourMiddleDial1.B * 255) - (colourStartDial2.B * 255)) * distanceDial2);
                    }

                    var shader1 = SKShader.CreateColor(new SKColor((byte)RDial2, (byte)GDial2, (byte)BDial2));
                    SKPaint segLines1 = new SKPaint { Shader = shader1 };
                    segLines1.StrokeWidth = dialsRadius * strokeScaleLines;
                    segLines1.IsAntialias = true;

                    canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, segLines1);
                    segLines1.Dispose();
                    shader1.Dispose();
                    canvas.RotateDegrees(6);
                }
            }

            var punchDrillHole = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = Color.SlateGray.ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle,
            };
            punchDrillHole.IsAntialias = true;

            var punchDrill = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor(),
            };
            punchDrill.IsAntialias = true;

            canvas.DrawCircle(0, 0, dialsRadius * innerScale, punchDrillHole);
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, punchDrill);
            punchDrillHole.Dispose();
            punchDrill.Dispose();
        }

        /// <summary>
        /// Same three branches as the leisure dial, keyed on IsVehicleTextReversed and the same
        /// BattAState. They plot vehiclebatteryValue and write VehicleFrameDialColour.
        /// </summary>
        private void Vehicle_Dial_Canvas(object sender, SKPaintSurfaceEventArgs args)
        {
            var dialsDrawFromPointZero = (Application.Current as App).dialsDrawFromPointZero;
            var powerBind = (Application.Current as App).powerBind;
            var info = args.Info;
            SKCanvas canvas = args.Surface.Canvas;
            canvas.Clear();

            float dialScale = App.dialScale;

            if (App.ScreenWidth > App.dialScreenSizeCheck)
            {
                canvas.Scale(dialScale, dialScale, info.Width / 2, info.Height / 2);
            }


            using (var segLines = new SKPaint())
            {
                segLines.Style = SKPaintStyle.Stroke;
                segLines.Color = SKColors.Gray.WithAlpha(100);
                segLines.StrokeWidth = dialsRadius * strokeScaleLines;
                segLines.IsAntialias = true;

				canvas.Translate(info.Width / 2f, info.Height / 2f);

				canvas.RotateDegrees(-90);

				for (var i = 0; i < 360; i += 6)
				{
					canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, segLines);
					canvas.RotateDegrees(6);
				}
			}

			if (powerBind.IsVehicleTextReversed && powerBind.BattAState == 0)
            { 
                //World - reversed therefore a higher value needs to be green
                colourStartDial3 = Color.LawnGreen;
                colourMiddleDial3 = Color.Yellow;
                colourEndDial3 = Color.Red;

                // Reversed (amps) with BattAState 0: a counter-clockwise green-to-red sweep of
                // value × 36°, with the same angle bands as the leisure dial.
                float DivideBy = 100;
                float ResultToDivide = (float)(vehiclebatteryValue * 10); //remove a decimal point from the value
                float degrees = 360;
                float PercentCalc = ((ResultToDivide) / DivideBy) * degrees;

                float startPoint = 360 - PercentCalc;

                if (ResultToDivide / 10 >= 0.3) //Convert from mV back to V
                {
                    for (var i = 360; i > startPoint; i -= 6)
                    {
                        if (i > 325)
                        {                          
                            RDial3 = (colourStartDial3.R * 255);
                            GDial3 = (colourStartDial3.G * 255);
                            BDial3 = (colourStartDial3.B * 255);
                        }

                        if (i < 300 && i >= 280)
                        {
                            distanceDial3 = map.MapValue(300, 280, 0, 1, i);
                            RDial3 = (colourStartDial3.R * 255) + (((colourMiddleDial3.R * 255) - (colourStartDial3.R * 255)) * distanceDial3);
                            GDial3 = (colourStartDial3.G * 255) + (((colourMiddleDial3.G * 255) - (colourStartDial3.G * 255)) * distanceDial3);
                            BDial3 = (colourStartDial3.B * 255) + (((colourMiddleDial3.B * 255) - (colourStartDial3.B * 255)) * distanceDial3);
                        }

                        if (i < 230 && i >= 210)
                        {
                            distanceDial3 = map.MapValue(230, 210, 0, 1, i);
                            RDial3 = (colourMiddleDial3.R * 255) + (((colourEndDial3.R * 255) - (colourMiddleDial3.R * 255)) * distanceDial3);
                            GDial3 = (colourMiddleDial3.G * 255) + (((colourEndDial3.G * 255) - (colourMiddleDial3.G * 255)) * distanceDial3);
                            BDial3 = (colourMiddleDial3.B * 255) + (((colourEndDial3.B * 255) - (colourMiddleDial3.B * 255)) * distanceDial3);
                        }

                        var shader1 = SKShader.CreateColor(new SKColor((byte)RDial3, (byte)GDial3, (byte)BDial3));
                        SKPaint segLines1 = new SKPaint { Shader = shader1 };
                        segLines1.StrokeWidth = dialsRadius * strokeScaleLines;
                        segLines1.IsAntialias = true;

                        canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, segLines1);
                        segLines1.Dispose();
                        shader1.Dispose();
                        canvas.RotateDegrees(-6);
                    }
                    // The ring colour here is judged on VBattV volts, not on the amps plotted:
                    // 10.8 V or less is red. It is set only when spokes are drawn, so under 0.3 A
                    // the ring keeps its last colour.
                    if (powerBind.VBattV <= 10.8)
                    {
                        powerBind.VehicleFrameDialColour = powerBind.dialColourRed;
                    }
                    else
                    {
                        powerBind.VehicleFrameDialColour = powerBind.dialColourGreen;
                    }
                }
            }

            else if (powerBind.IsVehicleTextReversed && powerBind.BattAState == 1)
            {
                //World - reversed therefore a higher value needs to be green

                float DivideBy = 100;
                float ResultToDivide = (float)(vehiclebatteryValue * 10); //remove a decimal point from the value
                float degrees = 360;
                float PercentCalc = ((ResultToDivide) / DivideBy) * degrees;

               
                Color colourStart = Color.LawnGreen;

                if (ResultToDivide / 10 >= 0.3) //Convert from mV back to V
                {
                    // One extra spoke past the value, as on the leisure dial. The ring is set
                    // green only when spokes are drawn.
                    for (var i = 0; i < PercentCalc + 6; i += 6)
                    {
                        RDial3 = (colourStart.R * 255);
                        GDial3 = (colourStart.G * 255);
                        BDial3 = (colourStart.B * 255);

                        var shader1 = SKShader.CreateColor(new SKColor((byte)RDial3, (byte)GDial3, (byte)BDial3));
                        SKPaint segLines1 = new SKPaint { Shader = shader1 };
                        segLines1.StrokeWidth = dialsRadius * strokeScaleLines;
                        segLines1.IsAntialias = true;


                        canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, segLines1);
                        segLines1.Dispose();
                        shader1.Dispose();
                        canvas.RotateDegrees(6);
                    }
                    powerBind.VehicleFrameDialColour = powerBind.dialColourGreen;
                }
            }

            else
            {
                // Same 10 V to 15 V sweep as the leisure volts branch. Example: 11.25 V gives
                // (112.5 − 100) × 7.2 = 90°.
                double DivideBy = 100 - 55;
                double ResultToDivide = ((vehiclebatteryValue * 10) - 100) * 0.9; //remove a decimal point from the value
                float degrees = 360;
                double PercentCalc = (ResultToDivide / DivideBy) * degrees;

                // Resetting these fields on each paint undoes the green, yellow and red that the
                // amps branch writes into them.
                colourStartDial3 = Color.Crimson;
                colourMiddleDial3 = Color.Olive;
                colourEndDial3 = Color.LawnGreen;

                if (ResultToDivide >= 0.3) //Convert from mV back to V
                {
                    for (var i = 0; i < PercentCalc; i += 6)
                    {
                        int a1 = 35; //35
                        int a2 = 55; //55

                        //red
                        if (i < a1)
                        {
                            RDial3 = (colourStartDial3.R * 255);
                            GDial3 = (colourStartDial3.G * 255);
                            BDial3 = (colourStartDial3.B * 255);
                        }

                        //red-yellow
                        if (i > a1 && i <= a2)
                        {
                            distanceDial3 = map.MapValue(a1, a2, 0, 1, i);                         
                            RDial3 = (colourStartDial3.R * 255) + (((colourMiddleDial3.R * 255) - (colourStartDial3.R * 255)) * distanceDial3);
                            GDial3 = (colourStartDial3.G * 255) + (((colourMiddleDial3.G * 255) - (colourStartDial3.G * 255)) * distanceDial3);
                            BDial3 = (colourStartDial3.B * 255) + (((colourMiddleDial3.B * 255) - (colourStartDial3.B * 255)) * distanceDial3);
                        }

                        //yellow-green
                        if (i > 160 && i <= 180)
                        {
                            distanceDial3 = map.MapValue(160, 180, 0, 1, i);                          
                            RDial3 = (colourMiddleDial3.R * 255) + (((colourEndDial3.R * 255) - (colourMiddleDial3.R * 255)) * distanceDial3);
                            GDial3 = (colourMiddleDial3.G * 255) + (((colourEndDial3.G * 255) - (colourMiddleDial3.G * 255)) * distanceDial3);
                            BDial3 = (colourMiddleDial3.B * 255) + (((colourEndDial3.B * 255) - (colourMiddleDial3.B * 255)) * distanceDial3);
                        }

                        var shader1 = SKShader.CreateColor(new SKColor((byte)RDial3, (byte)GDial3, (byte)BDial3));
                        SKPaint segLines1 = new SKPaint { Shader = shader1 };
                        segLines1.StrokeWidth = dialsRadius * strokeScaleLines;
                        segLines1.IsAntialias = true;

                        canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, segLines1);
                        segLines1.Dispose();
                        shader1.Dispose();
                        canvas.RotateDegrees(6);
                    }
                    // The ring is set green only when spokes are drawn. At 10.03 V or less it
                    // keeps its last colour, whereas the leisure volts branch always sets green.
                    powerBind.VehicleFrameDialColour = powerBind.dialColourGreen;
                }
            }

            // Same ring-then-disc order as the leisure dial, so the black disc hides the inner
            // half of the ring.
            var punchDrillHole = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = ((Color)powerBind.VehicleFrameDialColour).ToSKColor(),
                StrokeWidth = dialsRadius * strokeScaleCircle,
            };
            punchDrillHole.IsAntialias = true;

            var punchDrill = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor(),
            };
            punchDrill.IsAntialias = true;

            canvas.DrawCircle(0, 0, dialsRadius * innerScale, punchDrillHole);
            canvas.DrawCircle(0, 0, dialsRadius * innerScale, punchDrill);
            punchDrillHole.Dispose();
            punchDrill.Dispose();
        }
        /// <summary>
        /// Fires on every property change of Leisurelabel, including its FontSize set in
        /// SizeChanged, not only on new text. It picks the plotted value from the current reversed
        /// state and asks for a repaint. The null check skips the repaint while Leisure_Dial is not
        /// yet set.
        /// </summary>
        private void LBattV_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var powerBind = (Application.Current as App).powerBind;

            if (powerBind.IsLeisureTextReversed)
            {
                leiureDialValue = powerBind.BattAmp;
            }

            else
            {
                leiureDialValue = powerBind.LBattV;
            }


            if (Leisure_Dial != null)
            {
                Leisure_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Vehicle counterpart of LBattV_PropertyChanged, fired by Vehiclelabel. When the reading
        /// is reversed it plots the same BattAmp value that the leisure dial uses.
        /// </summary>
        private void VBattV_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var powerBind = (Application.Current as App).powerBind;
            if (powerBind.IsVehicleTextReversed)
            {
                vehiclebatteryValue = powerBind.BattAmp;
            }
            else
            {
                vehiclebatteryValue  = powerBind.VBattV;
            }
           
            if (Vehicle_Dial != null)
            {
                Vehicle_Dial.InvalidateSurface();
            }
        }

        /// <summary>
        /// Only repaints, because Solar_Dial_Canvas reads powerBind.SolAmp itself.
        /// </summary>
        private void SolAmp_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Solar_Dial != null)
            {
                Solar_Dial.InvalidateSurface();
            }
        }

       
        /// <summary>
        /// Stops the page timer before the menu page is pushed.
        /// </summary>
        private async void Home_Button(Object sender, EventArgs e)
        {
            (Application.Current as App).timerFunction.StopPageTimer();
            await Navigation.PushAsync(new Menu());
        }

        /// <summary>
        /// The page timer is stopped by OnDisappearing when this page leaves view.
        /// </summary>
        private async void Next_Page(Object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Power_Page_2());
        }

        /// <summary>
        /// Pauses the underlying timer while the battery-select command is awaited, then restarts
        /// it. If PowerBatterySelect throws, Start is never reached and the timer stays stopped.
        /// </summary>
        private async void Active_Battery_Button(Object sender, EventArgs e)
        {
            var powerBind = (Application.Current as App).powerBind;
            TimerFunction timer = (Application.Current as App).timerFunction;
            var cmd = (Application.Current as App).BleCommands;

			timer.timer.Stop();

			var width = Middle.Width;
            var height = Middle.Height;

            await cmd.PowerBatterySelect();

            timer.timer.Start();           
        }

        /// <summary>
        /// Acts only while the leisure icon is shown; with the icon hidden a tap does nothing. The
        /// swapped texts use plain ToString, while SwitchedBattery_PropertyChanged formats them to
        /// one decimal.
        /// </summary>
        private void LeisureTextPressed(Object sender, EventArgs e)
        {
            var powerBind = (Application.Current as App).powerBind;
            if(powerBind.LeisurePowerIcon)
            {
                powerBind.IsLeisureTextReversed = !powerBind.IsLeisureTextReversed;

                if (powerBind.IsLeisureTextReversed)
                {
                    // Setting the texts changes Leisurelabel's text, which fires
                    // LBattV_PropertyChanged. That handler picks the same value only because
                    // IsLeisureTextReversed was flipped first.
                    powerBind.LeisureBottomText = powerBind.LBattV.ToString();
                    powerBind.LeisureTopText = powerBind.BattAmp.ToString();
                    leiureDialValue = powerBind.BattAmp;
                }

                else
                {
                    powerBind.LeisureTopText = powerBind.LBattV.ToString();
                    powerBind.LeisureBottomText = powerBind.BattAmp.ToString();
                    leiureDialValue = powerBind.LBattV;
                }

                if (Leisure_Dial != null)
                {
                    Leisure_Dial.InvalidateSurface();
                }
            }           
        }

        /// <summary>
        /// Vehicle counterpart of LeisureTextPressed, gated by VehiclePowerIcon.
        /// </summary>
        private void VehicleTextPressed(Object sender, EventArgs e)
        {
            var powerBind = (Application.Current as App).powerBind;
            if(powerBind.VehiclePowerIcon)
            {
                // The flag must flip before the texts change, since Vehiclelabel's text change
                // fires VBattV_PropertyChanged, which reads this flag.
                powerBind.IsVehicleTextReversed = !powerBind.IsVehicleTextReversed;

                if (powerBind.IsVehicleTextReversed)
                {
                    powerBind.VehicleBottomText = powerBind.VBattV.ToString();
                    powerBind.VehicleTopText = powerBind.BattAmp.ToString();
                    vehiclebatteryValue = powerBind.BattAmp;
                }

                else
                {
                    powerBind.VehicleTopText = powerBind.VBattV.ToString();
                    powerBind.VehicleBottomText = powerBind.BattAmp.ToString();
                    vehiclebatteryValue = powerBind.VBattV;
                }

                if (Vehicle_Dial != null)
                {
                    Vehicle_Dial.InvalidateSurface();
                }
            }           
        }

        /// <summary>
        /// Fires on any property change of the Middle button, such as new BattSelectedText.
        /// BattSelected 1 puts the leisure dial back to volts; any other value does the same for
        /// the vehicle dial, so each call resets only one side.
        /// </summary>
        private void SwitchedBattery_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var powerBind = (Application.Current as App).powerBind;

            if (powerBind.BattSelected == 1)
            {
                powerBind.IsLeisureTextReversed = false;

                // One-decimal format, so 12.46 shows as 12.5.
                powerBind.LeisureTopText = powerBind.LBattV.ToString("0.0");
                powerBind.LeisureBottomText = powerBind.BattAmp.ToString("0.0");
                leiureDialValue = powerBind.LBattV;

                if (Leisure_Dial != null)
                {
                    Leisure_Dial.InvalidateSurface();
                }
            }

            else
            {
                //reset back to prevent screen errors
                powerBind.IsVehicleTextReversed = false;

                // Same one-decimal format as the leisure reset, so the vehicle volts and amps also
                // show one decimal place.
                powerBind.VehicleTopText = powerBind.VBattV.ToString("0.0");
                powerBind.VehicleBottomText = powerBind.BattAmp.ToString("0.0");
                vehiclebatteryValue = powerBind.VBattV;

                if (Vehicle_Dial != null)
                {
                    Vehicle_Dial.InvalidateSurface();
                }
            }
        }
    }
}
