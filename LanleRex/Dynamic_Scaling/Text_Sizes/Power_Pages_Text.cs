/*
 * Static class whose only method has an empty body and does nothing.
 */
namespace LanleRex.Dynamic_Scaling.Text_Sizes
{
    public static class Power_Pages_Text
    {
        public static void SetDefualtStartingnValuesDynamicTextsizes()
        {

        }
    }

}
