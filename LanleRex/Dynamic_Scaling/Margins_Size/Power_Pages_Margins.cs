/*
 * Static class whose only method has an empty body and does nothing.
 */
namespace LanleRex.Dynamic_Scaling.Margins_Size
{
    public static class Power_Pages_Margins
    {
        public static void SetDefualtStartingnValuesDynamicMarginSizes()
        {

        }
    }

}
