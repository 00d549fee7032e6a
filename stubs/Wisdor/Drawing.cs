// Stand-in for the outside Wisdor.Windows.Drawing library: visual style switch and painting helpers.
using System.Drawing;
using System.Windows.Forms;

namespace Wisdor.Windows.Drawing
{
    public enum VisualStyle
    {
        Flat,
        Alteration
    }

    public static class VisualStyleManager
    {
        public static VisualStyle VisualStyle = VisualStyle.Flat;
    }

    public static class ControlPaintEx
    {
        public static Color Dark(Color color) { return ControlPaint.Dark(color); }

        public static Color Dark(Color color, float percOfDarkDark) { return ControlPaint.Dark(color, percOfDarkDark); }

        public static Color Light(Color color) { return ControlPaint.Light(color); }

        public static Color LightLight(Color color) { return ControlPaint.LightLight(color); }

        public static void DrawText(Graphics g, string text, Font font, Color color, StringFormat format, Rectangle bounds)
        {
            using (SolidBrush brush = new SolidBrush(color))
                g.DrawString(text, font, brush, bounds, format);
        }

        /// <summary>
        /// A border of the given width; pressed, the light and dark colours change places.
        /// </summary>
        public static void DrawBorder(Graphics g, Rectangle bounds, int width, bool isMouseDown, Color lightColor, Color darkColor, Color parentBackColor)
        {
            if (width <= 0) return;
            Color topLeft = isMouseDown ? darkColor : lightColor;
            Color bottomRight = isMouseDown ? lightColor : darkColor;
            ControlPaint.DrawBorder(g, bounds, topLeft, width, ButtonBorderStyle.Solid, topLeft, width, ButtonBorderStyle.Solid,
                bottomRight, width, ButtonBorderStyle.Solid, bottomRight, width, ButtonBorderStyle.Solid);
        }

        public static void DrawBorder(Graphics g, Rectangle bounds, bool isMouseDown)
        {
            ControlPaint.DrawBorder3D(g, bounds, isMouseDown ? Border3DStyle.Sunken : Border3DStyle.Raised);
        }
    }
}
