using System.Drawing;
using InstallDesigner.Scripts;

namespace InstallDesigner.Common
{
    /// <summary>
    /// Convert Colors to Hex strings
    /// </summary>
    public static class ColorsHelper
    {
        /// <summary>
        /// Convert color to Hex string value
        /// </summary>
        /// <param name="color">color</param>
        /// <param name="designerPlatform">Designer platform</param>
        /// <returns>Hex string value</returns>
        public static string ColorToHex(Color color, DesignerPlatform designerPlatform)
        {
            switch (designerPlatform)
            {
                case DesignerPlatform.Nsis:
                    // NSIS takes RGB order: red 0x12, green 0x34, blue 0x56 gives "0x123456".
                    return string.Format("0x{0}{1}{2}",
                        color.R.ToString("X2"), color.G.ToString("X2"), color.B.ToString("X2"));

                case DesignerPlatform.InnoSetup:
                    // InnoSetup takes BGR order: the same colour gives "$563412".
                    return string.Format("${0}{1}{2}",
                        color.B.ToString("X2"), color.G.ToString("X2"), color.R.ToString("X2"));
            }

            // Any other platform gets Color.ToString(), which is not a hex value.
            return color.ToString();
        }
    }
}
