/*
 * Renders the fan speed dial on one air-conditioning page and counts its fully opaque pixels at
 * speeds 0, 1 and 2, checking that the drawn area grows with each step.
 */
using LanleRex.New_UI_Pages.Airconditioning;
using LanleRex.Start;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xunit;

namespace LanleRex.Tests
{
    public class DialTests
    {
        static int OpaquePixels(SKCanvasView dial)
        {
            // Redraws before the snapshot so the count reflects the speed just set.
            dial.InvalidateSurface();
            using (var bitmap = SKBitmap.FromImage(dial.Snapshot))
            {
                int count = 0;
                foreach (var pixel in bitmap.Pixels) if (pixel.Alpha == 255) count++;
                return count;
            }
        }

        [Fact]
        public void The_fan_speed_dial_draws_more_of_its_ring_at_a_higher_speed()
        {
            var app = Host.Start();
            var page = new AirCon_Page_Truma_Saphir_C();
            app.MainPage.Navigation.PushAsync(page).Wait();
            var dial = page.FindByName<SKCanvasView>("FanSpeed_Dial");
            // Gives the page a size so the dial has an area to draw into.
            page.Layout(new Rectangle(0, 0, 1080, 1920));
            app.airConTrumaSaphirC.AirconFanspeed = 0;
            int off = OpaquePixels(dial);
            app.airConTrumaSaphirC.AirconFanspeed = 1;
            int half = OpaquePixels(dial);
            app.airConTrumaSaphirC.AirconFanspeed = 2;
            int full = OpaquePixels(dial);
            Assert.True(off < half && half < full, $"{off} {half} {full}");
        }
    }
}
