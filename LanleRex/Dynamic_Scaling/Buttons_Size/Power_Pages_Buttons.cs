/*
 * Static class whose only method has an empty body and does nothing.
 */
namespace LanleRex.Dynamic_Scaling.Buttons_Size
{
    public static class Power_Pages_Buttons
    {
        public static void SetDefualtStartingnValuesDynamicButtonSizes()
        {

        }
    }

}
