/*
 * Draws a circular gauge on a SkiaSharp surface. It draws a full ring of faint gray ticks, then
 * colored ticks over the share of the sweep that the input is of the maximum, then a green-yellow
 * ring filled black in the middle. The canvas is moved to the center and turned so that ticks
 * start at twelve o'clock.
 */
using LanleRex.BindingEngine;
using SkiaSharp.Views.Forms;
using SkiaSharp;
using Xamarin.Forms;

namespace LanleRex.Functions
{
    class Clock_Dials
    {
        /// <summary>
        /// Radius of the center ring. Ticks run from the center out to this value plus 150, and the
        /// black fill at this radius hides their inner part.
        /// </summary>
        float circleRadius = 150;
        double VbattV;
        double LbattV;
        double SolAmp;

        public void Clock_Dial(object sender, SKPaintSurfaceEventArgs args, float maximumValue, float inputValue, float circleDegrees, SKPaint colouredLines)
        {

            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            canvas.Clear(Color.Black.ToSKColor());

            float endX = 0;
            float endY = 0;
            float radius = circleRadius + 150;
            float startX = 0;
            float startY = 0;

            using (SKPaint thickPaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = SKColors.Gray.WithAlpha(100),
                StrokeWidth = 8
            })
            {
                // The translate and rotate calls stay in force for the whole draw, so the colored
                // ticks and both circles use the centered, turned canvas.
                canvas.Translate(info.Width / 2f, info.Height / 2f);

                canvas.RotateDegrees(-90);


                // Sixty 6-degree steps make one full turn, so the canvas is back at the twelve
                // o'clock start when the colored ticks begin.
                for (int x = 0; x < 360; x = x + 6)
                {
                    canvas.DrawLine(endX, endY, radius, startY, thickPaint);

                    canvas.RotateDegrees(6);
                }

            }

            // Degrees to fill. For example, input 50 of maximum 100 with a 270-degree sweep gives
            // 135, so the loop below draws ticks at 0, 6 … 132, which is 23 lines.
            float drawArc = inputValue / maximumValue * circleDegrees;

            for (int k = 0; k < drawArc; k = k + 6)
            {
                canvas.DrawLine(endX, endY, radius, startY, colouredLines);

                canvas.RotateDegrees(6);
            }


            SKPaint clockCircle = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = Color.GreenYellow.ToSKColor(),
                StrokeWidth = 50,
            };

            SKPaint clockCircleBlack = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Color.Black.ToSKColor(),
            };





            // The 50-wide stroke spans 125 to 175. The black fill then covers the inner half of
            // the stroke and the tick ends inside the circle.
            canvas.DrawCircle(0, 0, circleRadius, clockCircle);
            canvas.DrawCircle(0, 0, circleRadius, clockCircleBlack);
            clockCircle.Dispose();
            clockCircleBlack.Dispose();
        }
    }
}
