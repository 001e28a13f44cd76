/*
 * Draws the air conditioner's two tick-ring dials with SkiaSharp and turns presses into changes on
 * the shared App.airConAventaC object or into BleCommands calls. Target temperature and fan speed
 * live on that shared object: the plus and minus handlers change them, pass them to runCommand and
 * invalidate a canvas, and each paint handler rereads the object to size its coloured arc. Both
 * dials depend on dialsRadius, which is set only once Temperature_Dial reports a size, so paints
 * before that draw at radius zero. The page timer started in OnAppearing is stopped on leaving,
 * and the mode and lighting handlers pause it around each awaited write.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp.Views.Forms;
using SkiaSharp;
using LanleRex.Functions;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.EventArgs;

namespace LanleRex.New_UI_Pages.Airconditioning
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AirCon_Page_Truma_Aventa_C : ContentPage
	{
		/// <summary>
		/// Half the Dials grid height, set in the SizeChanged handler; every tick length, stroke
		/// width and ring size in both paint handlers scales from it.
		/// </summary>
		private float dialsRadius;
		/// <summary>
		/// Radius of the centre ring and black disc as a share of dialsRadius; that disc hides the
		/// inner part of every tick.
		/// </summary>
		private float innerScale = 0.6f;
		private float Xpos;
		private float Ypos;

		/// <summary>
		/// Stroke widths as shares of dialsRadius, so a radius of 100 gives an 18-wide ring and
		/// 3-wide ticks.
		/// </summary>
		private float strokeScaleCircle = 0.18f;
		private float strokeScaleLines = 0.03f;
		private float textScale = 0.4f;
		/// <summary>
		/// Label font size as a share of dialsRadius, lowered to 0.3 on wide screens in the
		/// SizeChanged handler.
		/// </summary>
		private float textScaleTemperature = 0.32f;

		/// <summary>
		/// Gradient stops for the temperature arc, held as Forms colours with 0–1 channels and
		/// scaled by 255 when a tick is painted; RDial1, GDial1 and BDial1 carry the last computed
		/// colour from one tick to the next.
		/// </summary>
		private Color colourStartDial1 = Color.White;
		private Color colourMiddleDial1 = Color.DodgerBlue;
		private Color colourEndDial1 = Color.Red;
		double RDial1;
		double GDial1;
		double BDial1;
		private Color colourStartDial2 = Color.White;
		private Color colourMiddleDial2 = Color.DodgerBlue;
		private Color colourEndDial2 = Color.Red;
		double RDial2;
		double GDial2;
		double BDial2;
		double distanceDial1;
		double distanceDial2;
	
		private float temperatureValue;
		float fanSpeedValue = 16;

		/// <summary>
		/// Used by both paint handlers to turn a tick angle inside a colour band into the blend
		/// fraction.
		/// </summary>
		private MapRange map = new MapRange();

		public AirCon_Page_Truma_Aventa_C()
		{
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);

			//DEFINE BINDING ENGINE AND BINDING CONTEXT
			var accBind = (Application.Current as App).airConAventaC;
			BindingContext = accBind;

			// The activity indicator binds to the shared misc object instead, so its Loading flag
			// comes from there.
			var miscBind = (Application.Current as App).miscBind;
			loadingIndicator.BindingContext = miscBind;

			Task.Delay(500);
			// The label fonts need dialsRadius, so they are sized only once the dial has a size;
			// setting FontSize also raises the labels' PropertyChanged handlers, which repaint
			// both dials with the new radius.
			Temperature_Dial.SizeChanged += (sender, e) =>
			{
				dialsRadius = (float)Dials.Height / 2;
				if (App.ScreenWidth > App.dialScreenSizeCheck)
				{
					textScale = 0.38f;
					textScaleTemperature = 0.3f;
				}

				// A Dials grid 200 high gives a radius of 100 and a 32-point font, or 30 on wide
				// screens.
				TemperatureLabel.FontSize = (double)(dialsRadius * textScaleTemperature);
				FanSpeedLabel.FontSize = (double)(dialsRadius * textScaleTemperature);

			};
			fanSpeedValue = accBind.AirconTargetTemp;


		}

		bool isPageShown;

		protected override async void OnAppearing()
		{
			isPageShown = true;
			var timer = (Application.Current as App).timerFunction;
			var ble = (Application.Current as App).BleCommands;
			// When not connected nothing is fetched and no timer starts; when connected the timer
			// starts only after the first data read has completed.
			if ((Application.Current as App).isConnectedtoBluetooth)
			{
				await ble.AirconPageData();
				if (isPageShown) timer.InitializeTimer("airconPage", 12000);
			};
		}

		/// <summary>
		/// Stops the page timer from OnAppearing whenever the page is hidden, including after
		/// Home_Button pushes the menu.
		/// </summary>
		protected override void OnDisappearing()
		{
			isPageShown = false;
			(Application.Current as App).timerFunction.StopPageTimer();
		}



		/// <summary>
		/// Paints the temperature dial: a full ring of grey ticks, coloured ticks over them for the
		/// share of the circle set by the target temperature, then a ring and black disc over the
		/// centre.
		/// </summary>
		void Temperature_Canvas(object sender, SKPaintSurfaceEventArgs args)
		{
			var accBind = (Application.Current as App).airConAventaC;
			SKImageInfo info = args.Info;
			SKSurface surface = args.Surface;
			SKCanvas canvas = surface.Canvas;

			canvas.Clear();

			var scale_ = App.dialScale;

			// The scale is applied about the canvas centre and before the translate below, so the
			// dial grows or shrinks around that centre.
			if (App.ScreenWidth > App.dialScreenSizeCheck)
			{
				canvas.Scale(scale_, scale_, info.Width / 2, info.Height / 2);
			}
			
			using (var paint = new SKPaint())
			{
				paint.Style = SKPaintStyle.Stroke;
				paint.Color = SKColors.Gray.WithAlpha(0x64);
				paint.StrokeWidth = dialsRadius * strokeScaleLines;
				paint.IsAntialias = true;

				// Moving the origin to the centre and turning −90° points the x axis at twelve
				// o'clock, so each tick drawn along x starts at the top and each 6° turn moves
				// clockwise.
				canvas.Translate(info.Width / 2f, info.Height / 2f);
				canvas.RotateDegrees(-90);

				// Sixty 6° steps make exactly 360°, leaving the canvas back at twelve o'clock so
				// the coloured ticks below overlay the first grey ones.
				for (int i = 0; i < 360; i += 6)
				{
					canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
					canvas.RotateDegrees(6);
				}

			}

			float value_ = 16;
			float heatLimit_ = accBind.AirconTargetTemp - 15;
			float degree_ = 360;

			// The arc covers target − 15 out of 16 degrees of range across 360°: a target of 23
			// gives 8/16 × 360 = 180°, drawn as 30 ticks at i = 0…174; 31 fills the circle, and 15
			// or below draws no coloured tick.
			float normalValue_ = (heatLimit_ / value_) * degree_;

			for (int i = 0; i < normalValue_; i += 6)
			{
				//ASSIGN START COLOUR
				int startDegree1_ = 25;
				int endDegree1_ = 55;
				int startDegree2_ = 135;
				int endDegree2_ = 165;
				// Ticks below 25° take the start colour. As i steps by 6, only 30–54 fall in the
				// first band and 138–162 in the second; ticks between and after the bands keep the
				// colour left by the previous tick.
				if (i < startDegree1_)
				{
					RDial1 = colourStartDial1.R * 255;
					GDial1 = colourStartDial1.G * 255;
					BDial1 = colourStartDial1.B * 255;
				}

				//TRANSITION COLOUR
				if (i > startDegree1_ && i <= endDegree1_)
				{
					distanceDial1 = map.MapValue(startDegree1_, endDegree1_, 0, 1, i);

					RDial1 = colourStartDial1.R * 255 + ((colourMiddleDial1.R * 255) - (colourStartDial1.R * 255)) * distanceDial1;
					GDial1 = colourStartDial1.G * 255 + ((colourMiddleDial1.G * 255) - (colourStartDial1.G * 255)) * distanceDial1;
					BDial1 = colourStartDial1.B * 255 + ((colourMiddleDial1.B * 255) - (colourStartDial1.B * 255)) * distanceDial1;
				}
				else if (i > startDegree2_ && i <= endDegree2_)
				{
					distanceDial1 = map.MapValue(startDegree2_, endDegree2_, 0, 1, i);

					RDial1 = colourMiddleDial1.R * 255 + ((colourEndDial1.R * 255) - (colourMiddleDial1.R * 255)) * distanceDial1;
					GDial1 = colourMiddleDial1.G * 255 + ((colourEndDial1.G * 255) - (colourMiddleDial1.G * 255)) * distanceDial1;
					BDial1 = colourMiddleDial1.B * 255 + ((colourEndDial1.B * 255) - (colourMiddleDial1.B * 255)) * distanceDial1;
				}

				// Each tick gets a new paint with a solid colour shader; the byte casts drop the
				// fraction of each channel.
				SKPaint paint_ = new SKPaint
				{
					Shader = SKShader.CreateColor(new SKColor((byte)RDial1, (byte)GDial1, (byte)BDial1))
				};

				paint_.StrokeWidth = dialsRadius * strokeScaleLines;
				paint_.IsAntialias = true;

				canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint_);
				paint_.Shader.Dispose();
				paint_.Dispose();
				canvas.RotateDegrees(6);
			}

			// The ring's stroke is centred on 0.6 × radius and the black disc of the same radius
			// then covers its inner half and every tick inside it: with radius 100 the ring shows
			// from 60 to 69 and ticks from 69 outward.
			var paint1 = new SKPaint
			{
				Style = SKPaintStyle.Stroke,
				Color = Color.SlateGray.ToSKColor(),
				StrokeWidth = dialsRadius * strokeScaleCircle,
			};

			paint1.IsAntialias = true;

			var zeroPaint = new SKPaint
			{
				Style = SKPaintStyle.Fill,
				Color = Color.Black.ToSKColor(),
			};
			zeroPaint.IsAntialias = true;

			canvas.DrawCircle(0, 0, dialsRadius * innerScale, paint1);
			canvas.DrawCircle(0, 0, dialsRadius * innerScale, zeroPaint);
			paint1.Dispose();
			zeroPaint.Dispose();
		}

		/// <summary>
		/// Same drawing as Temperature_Canvas, but the arc follows AirconFanspeed out of a maximum
		/// of 2 and uses later colour bands.
		/// </summary>
		void FanSpeed_Canvas(object sender, SKPaintSurfaceEventArgs args)
		{
			var accBind = (Application.Current as App).airConAventaC;
			SKImageInfo info = args.Info;
			SKSurface surface = args.Surface;
			SKCanvas canvas = surface.Canvas;

			canvas.Clear();

			var scale_ = App.dialScale;

			if (App.ScreenWidth > App.dialScreenSizeCheck)
			{
				canvas.Scale(scale_, scale_, info.Width / 2, info.Height / 2);
			}
			
			using (var paint = new SKPaint())
			{
				paint.Style = SKPaintStyle.Stroke;
				paint.Color = SKColors.Gray.WithAlpha(0x64);
				paint.StrokeWidth = dialsRadius * strokeScaleLines;
				paint.IsAntialias = true;

				canvas.Translate(info.Width / 2f, info.Height / 2f);
				canvas.RotateDegrees(-90);

				for (int i = 0; i < 360; i += 6)
				{
					canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint);
					canvas.RotateDegrees(6);
				}
			}

			float value_ = 2; //MAX VALUE
			float heatLimit_ = accBind.AirconFanspeed; 
			// Speed 3 is drawn like 2, as a full circle; speed 1 gives 180° and 0 gives no
			// coloured ticks.
			if (heatLimit_ == 3)
			{
				heatLimit_ = 2;
			}

			float degree_ = 360;
			float normalValue_ = (heatLimit_ / value_) * degree_;

			for (int i = 0; i < normalValue_; i += 6)
			{
				//ASSIGN START COLOUR
				int startDegree1_ = 230;
				int endDegree1_ = 260;
				int startDegree2_ = 315;
				int endDegree2_ = 345;
				// Only a full circle reaches these bands: speed 1 stops at 174° in the start
				// colour, while speed 2 blends over 234–258° and 318–342°.
				if (i < startDegree1_)
				{
					RDial2 = colourStartDial2.R * 255;
					GDial2 = colourStartDial2.G * 255;
					BDial2 = colourStartDial2.B * 255;
				}

				//TRANSITION COLOUR
				if (i > startDegree1_ && i <= endDegree1_)
				{
					distanceDial2 = map.MapValue(startDegree1_, endDegree1_, 0, 1, i);

					RDial2 = colourStartDial2.R * 255 + ((colourMiddleDial2.R * 255) - (colourStartDial2.R * 255)) * distanceDial2;
					GDial2 = colourStartDial2.G * 255 + ((colourMiddleDial2.G * 255) - (colourStartDial2.G * 255)) * distanceDial2;
					BDial2 = colourStartDial2.B * 255 + ((colourMiddleDial2.B * 255) - (colourStartDial2.B * 255)) * distanceDial2;
				}
				else if (i > startDegree2_ && i <= endDegree2_)
				{
					distanceDial2 = map.MapValue(startDegree2_, endDegree2_, 0, 1, i);

					RDial2 = colourMiddleDial2.R * 255 + ((colourEndDial2.R * 255) - (colourMiddleDial2.R * 255)) * distanceDial2;
					GDial2 = colourMiddleDial2.G * 255 + ((colourEndDial2.G * 255) - (colourMiddleDial2.G * 255)) * distanceDial2;
					BDial2 = colourMiddleDial2.B * 255 + ((colourEndDial2.B * 255) - (colourMiddleDial2.B * 255)) * distanceDial2;
				}

				SKPaint paint_ = new SKPaint
				{
					Shader = SKShader.CreateColor(new SKColor((byte)RDial2, (byte)GDial2, (byte)BDial2))
				};

				paint_.StrokeWidth = dialsRadius * strokeScaleLines;
				paint_.IsAntialias = true;

				canvas.DrawLine(Xpos, Ypos, dialsRadius, Ypos, paint_);
				paint_.Shader.Dispose();
				paint_.Dispose();
				canvas.RotateDegrees(6);
			}

			var paint1 = new SKPaint
			{
				Style = SKPaintStyle.Stroke,
				Color = Color.SlateGray.ToSKColor(),
				StrokeWidth = dialsRadius * strokeScaleCircle,
			};
			paint1.IsAntialias = true;

			var zeroPaint = new SKPaint
			{
				Style = SKPaintStyle.Fill,
				Color = Color.Black.ToSKColor(),
			};
			zeroPaint.IsAntialias = true;

			canvas.DrawCircle(0, 0, dialsRadius * innerScale, paint1);
			canvas.DrawCircle(0, 0, dialsRadius * innerScale, zeroPaint);
			paint1.Dispose();
			zeroPaint.Dispose();
		}


		/// <summary>
		/// Stops the refresh timer before pushing a new Menu page onto the navigation stack.
		/// </summary>
		private async void Home_Button(object sender, EventArgs e)
		{
			var timer = (Application.Current as App).timerFunction; timer.StopPageTimer();
			await Navigation.PushAsync(new Menu());
		}



		/// <summary>
		/// Fires for any label property, including Text bound to FanSpeedDialValueText and the
		/// FontSize set on resize, so the dial repaints when its shown value or size changes.
		/// </summary>
		private void FanSpeedLabel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (FanSpeed_Dial != null) FanSpeed_Dial.InvalidateSurface();
		}


		/// <summary>
		/// Same repaint trigger for the temperature dial.
		/// </summary>
		private void TemperatureLabel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			var accBind = (Application.Current as App).airConAventaC;
			if (Temperature_Dial != null) Temperature_Dial.InvalidateSurface();
		}

		/// <summary>
		/// Stops the refresh timer, changes the shared target by one, hands it to runCommand under
		/// the AirconTemperature and aircon keys, and repaints at once instead of waiting for the
		/// label to change.
		/// </summary>
		private void TemperatureAdd(object sender, EventArgs e)
		{
			var runCommand = (Application.Current as App).runCommand;
			var timer = (Application.Current as App).timerFunction;
			var accBind = (Application.Current as App).airConAventaC;

			timer.timer.Stop();
			accBind.AirconTargetTemp += 1;
			runCommand.RunCommand("AirconTemperature", "aircon");
			if (Temperature_Dial != null) Temperature_Dial.InvalidateSurface();

		}
		/// <summary>
		/// Mirror of TemperatureAdd, one degree down.
		/// </summary>
		private void TemperatureMinus(object sender, EventArgs e)
		{
			var runCommand = (Application.Current as App).runCommand;
			var timer = (Application.Current as App).timerFunction;
			var accBind = (Application.Current as App).airConAventaC;

			timer.timer.Stop();
			accBind.AirconTargetTemp -= 1;
			runCommand.RunCommand("AirconTemperature", "aircon");
			if (Temperature_Dial != null) Temperature_Dial.InvalidateSurface();

		}

		/// <summary>
		/// Mode 3 is the value HEATButton sends; the new speed goes out through runCommand under
		/// the AirconFanSpeed key and the fan dial repaints at once.
		/// </summary>
		private void FanSpeedAdd(object sender, EventArgs e)
		{
			var runCommand = (Application.Current as App).runCommand;
			var timer = (Application.Current as App).timerFunction;
			var accBind = (Application.Current as App).airConAventaC;
			int airconMode = accBind.AirconMode;

			timer.timer.Stop();

			if (airconMode == 3) { accBind.AirconFanspeed += 2; } // when switching from heat to fan, fan speed starts at 2, so add two to skip 1.
			else { accBind.AirconFanspeed += 1; }
			
			runCommand.RunCommand("AirconFanSpeed", "aircon");
			if (FanSpeed_Dial != null) FanSpeed_Dial.InvalidateSurface();

		}
		private void FanSpeedMinus(object sender, EventArgs e)
		{
			var runCommand = (Application.Current as App).runCommand;
			var timer = (Application.Current as App).timerFunction;
			var accBind = (Application.Current as App).airConAventaC;
			int airconMode = accBind.AirconMode;

			timer.timer.Stop();

			if (airconMode == 3) { accBind.AirconFanspeed -= 2; } // when switching from heat to fan, fan speed starts at 2, so subtract two to skip 1.
			else { accBind.AirconFanspeed -= 1; }

			runCommand.RunCommand("AirconFanSpeed", "aircon");
			if (FanSpeed_Dial != null) FanSpeed_Dial.InvalidateSurface();

		}

		/// <summary>
		/// Mode values sent: OFF 0, FAN 1, COOL 2, HEAT 3, AUTO 4. Each mode handler stops the
		/// timer, awaits the write and restarts it; if the write throws, the restart line is not
		/// reached.
		/// </summary>
		private async void OFFButton(object sender, EventArgs e)
		{
			var ble = (Application.Current as App).BleCommands;
			var timer = (Application.Current as App).timerFunction;
			timer.timer.Stop();
			await ble.AirconMode(0);
			timer.timer.Start();
		}

		private async void COOLButton(object sender, EventArgs e)
		{
			var ble = (Application.Current as App).BleCommands;
			var timer = (Application.Current as App).timerFunction;
			timer.timer.Stop();
			await ble.AirconMode(2);
			timer.timer.Start();
		}


		private async void HEATButton(object sender, EventArgs e)
		{
			var ble = (Application.Current as App).BleCommands;
			var timer = (Application.Current as App).timerFunction;
			timer.timer.Stop();
			await ble.AirconMode(3);
			timer.timer.Start();
		}


		private async void FANButton(object sender, EventArgs e)
		{
			var ble = (Application.Current as App).BleCommands;
			var timer = (Application.Current as App).timerFunction;
			timer.timer.Stop();
			await ble.AirconMode(1);
			timer.timer.Start();
		}


		private async void AUTOButton(object sender, EventArgs e)
		{
			var ble = (Application.Current as App).BleCommands;
			var fridgeBind = (Application.Current as App).fridgeBind;
			var timer = (Application.Current as App).timerFunction;
			timer.timer.Stop();
			await ble.AirconMode(4);
			timer.timer.Start();
		}

		/// <summary>
		/// Steps the lighting level 0 → 1 → 2 → 0 from the value last read into AirconLighting; any
		/// other value sends nothing, though the timer still restarts.
		/// </summary>
		private async void LightsPressed(object sender, EventArgs e)
		{
			var ble = (Application.Current as App).BleCommands;
			var timer = (Application.Current as App).timerFunction;
			var accBind = (Application.Current as App).airConAventaC;

			timer.timer.Stop();

			if (accBind.AirconLighting == 0) { await ble.AirconLighting(1); }
			else if (accBind.AirconLighting == 1) { await ble.AirconLighting(2); }
			else if (accBind.AirconLighting == 2) { await ble.AirconLighting(0); }

			timer.timer.Start();

		}
	}
}
