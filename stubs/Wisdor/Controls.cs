// Stand-in for the outside Wisdor.Windows.Controls library: the themed forms, buttons, panels and
// labels the editor's windows are built from. Each paints what it holds; clicks are WinForms' own.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Wisdor.Windows.Drawing;

namespace Wisdor.Windows.Controls
{
    public enum ImagePosition
    {
        Top,
        Bottom,
        Full,
        Automatic
    }

    /// <summary>
    /// A bag of named values kept on a form; GetValue gives null for a name never set.
    /// </summary>
    public class ExtensionProperties
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object GetValue(string name)
        {
            object value;
            return values.TryGetValue(name, out value) ? value : null;
        }

        public void SetValue(string name, object value)
        {
            values[name] = value;
        }
    }

    /// <summary>
    /// Form that paints its Text as a title in its top area and, when asked, a border.
    /// </summary>
    public class FormEx : Form
    {
        private readonly ExtensionProperties extensionProperties = new ExtensionProperties();

        public FormEx()
        {
            DoubleBuffered = true;
            TitleFont = new Font("Arial", 20F);
        }

        public bool ShowDialogBorder { get; set; }

        public Font TitleFont { get; set; }

        public ExtensionProperties ExtensionProperties { get { return extensionProperties; } }

        /// <summary>
        /// Fits the designed layout to the primary screen.
        /// </summary>
        public void ScaleForm()
        {
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            Scale(new SizeF((float)screen.Width / Width, (float)screen.Height / Height));
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (TitleFont != null)
                ControlPaintEx.DrawText(e.Graphics, Text, TitleFont, ForeColor,
                    new StringFormat { LineAlignment = StringAlignment.Center }, new Rectangle(12, 8, ClientSize.Width - 24, 44));
            if (ShowDialogBorder)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, ControlPaint.Dark(BackColor), ButtonBorderStyle.Solid);
        }
    }

    /// <summary>
    /// Flat button showing its Image (placed by ImageLayout), Text and Annotation.
    /// </summary>
    public class ImageButton : Control
    {
        private bool isMouseDown;

        public ImageButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BorderWidth = 1;
            ImageLayout = ImagePosition.Automatic;
            AnnotationFont = new Font("Arial", 10F, FontStyle.Bold);
            AnnotationForeColor = Color.Black;
            UseThemeStyle = true;
        }

        public string Annotation { get; set; }
        public Font AnnotationFont { get; set; }
        public Color AnnotationForeColor { get; set; }
        public int BorderWidth { get; set; }
        public object Function { get; set; }
        public Image Image { get; set; }
        public ImagePosition ImageLayout { get; set; }
        public string TypeGroup { get; set; }
        public string TypeName { get; set; }
        public bool UseThemeStyle { get; set; }
        public VisualStyle VisualStyle { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            isMouseDown = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            isMouseDown = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle inner = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
            Rectangle textBounds = inner;
            if (Image != null)
            {
                ImagePosition layout = ImageLayout;
                if (layout == ImagePosition.Automatic)
                    layout = string.IsNullOrEmpty(Text) ? ImagePosition.Full : ImagePosition.Top;
                Rectangle imageBounds = inner;
                if (layout != ImagePosition.Full)
                {
                    int imageHeight = Math.Min(Image.Height, inner.Height / 2);
                    imageBounds.Height = imageHeight;
                    textBounds.Height -= imageHeight;
                    if (layout == ImagePosition.Top)
                        textBounds.Y += imageHeight;
                    else
                        imageBounds.Y = inner.Bottom - imageHeight;
                }
                g.DrawImage(Image, imageBounds);
                if (layout == ImagePosition.Full) textBounds = Rectangle.Empty;
            }
            StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            if (!textBounds.IsEmpty)
                ControlPaintEx.DrawText(g, Text, Font, Enabled ? ForeColor : SystemColors.GrayText, format, textBounds);
            if (!string.IsNullOrEmpty(Annotation))
                ControlPaintEx.DrawText(g, Annotation, AnnotationFont, AnnotationForeColor,
                    new StringFormat { Alignment = StringAlignment.Far }, inner);
            ControlPaintEx.DrawBorder(g, ClientRectangle, BorderWidth, isMouseDown, ControlPaint.Light(BackColor), ControlPaint.Dark(BackColor),
                Parent == null ? BackColor : Parent.BackColor);
        }
    }

    /// <summary>
    /// Panel with a border and an optional title along its top edge.
    /// </summary>
    public class BorderPanel : Panel
    {
        public BorderPanel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BorderColor = SystemColors.ControlDark;
            BorderWidth = 1;
            TitleFont = new Font("Arial", 10F);
            TitleForeColor = Color.Black;
            UseThemeStyle = true;
        }

        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public Image Image { get; set; }
        public string Title { get; set; }
        public Font TitleFont { get; set; }
        public Color TitleForeColor { get; set; }
        public string TypeGroup { get; set; }
        public string TypeName { get; set; }
        public bool UseThemeStyle { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Image != null) e.Graphics.DrawImage(Image, ClientRectangle);
            if (!string.IsNullOrEmpty(Title))
                ControlPaintEx.DrawText(e.Graphics, Title, TitleFont, TitleForeColor, new StringFormat(),
                    new Rectangle(BorderWidth + 2, BorderWidth + 2, Width, TitleFont.Height));
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, BorderColor, BorderWidth, ButtonBorderStyle.Solid, BorderColor, BorderWidth,
                ButtonBorderStyle.Solid, BorderColor, BorderWidth, ButtonBorderStyle.Solid, BorderColor, BorderWidth, ButtonBorderStyle.Solid);
        }
    }

    /// <summary>
    /// Label painting its Title in the first TitleWidth pixels, then its Text.
    /// </summary>
    public class TitleLabel : Control
    {
        public TitleLabel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            TitleFont = new Font("Arial", 9F);
            TitleForeColor = SystemColors.ControlText;
            UseThemeStyle = true;
        }

        public bool AutoArrange { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public string Title { get; set; }
        public StringAlignment TitleAlignment { get; set; }
        public Font TitleFont { get; set; }
        public Color TitleForeColor { get; set; }
        public int TitleWidth { get; set; }
        public string TypeGroup { get; set; }
        public string TypeName { get; set; }
        public bool UseParentBackColor { get; set; }
        public bool UseThemeStyle { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int titleWidth = string.IsNullOrEmpty(Title) ? 0 : TitleWidth;
            if (titleWidth > 0)
                ControlPaintEx.DrawText(e.Graphics, Title, TitleFont, TitleForeColor,
                    new StringFormat { Alignment = TitleAlignment, LineAlignment = StringAlignment.Center }, new Rectangle(0, 0, titleWidth, Height));
            ControlPaintEx.DrawText(e.Graphics, Text, Font, ForeColor,
                new StringFormat { Alignment = TextAlignment, LineAlignment = StringAlignment.Center }, new Rectangle(titleWidth, 0, Width - titleWidth, Height));
            if (BorderWidth > 0)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, BorderColor, ButtonBorderStyle.Solid);
        }
    }

    /// <summary>
    /// Label painting its Text wrapped, aligned by TextAlign, inside a border.
    /// </summary>
    public class GradientLabel : Control
    {
        public GradientLabel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public Color BorderColor { get; set; }
        public StringAlignment TextAlign { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            bounds.Inflate(-8, -8);
            ControlPaintEx.DrawText(e.Graphics, Text, Font, ForeColor,
                new StringFormat { Alignment = TextAlign, LineAlignment = StringAlignment.Center }, bounds);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, BorderColor, ButtonBorderStyle.Solid);
        }
    }

    /// <summary>
    /// Text box whose border colours are shared by every instance.
    /// </summary>
    public class TextBoxEx : TextBox
    {
        public static Color FocusedBorderColor = Color.Gold;
        public static Color BorderColor = Color.DimGray;
    }

    /// <summary>
    /// The shared on-screen keyboard. This program never shows it, it only hides it.
    /// </summary>
    public class KeyboardForm : Form
    {
        private static KeyboardForm showInstance;

        public static KeyboardForm GetShowInstance()
        {
            if (showInstance == null)
                showInstance = new KeyboardForm();
            return showInstance;
        }
    }

    /// <summary>
    /// An item that a button list lays out and paints.
    /// </summary>
    public interface IButtonItem
    {
        Rectangle Bounds { set; }
        Image BackgroundImage { get; set; }
        bool Enabled { get; set; }
        bool IsFirstWordOnFirstLine { get; set; }
        bool IsMouseDown { get; }
        Control Parent { get; set; }
        object Tag { get; set; }
        bool Stoped { get; set; }
        string Name { get; set; }
    }

    public class BatteryLife : Control
    {
    }

    public class ProgressBarEx : Control
    {
        public Color BarColor { get; set; }
        public Color BarGradientColor { get; set; }
    }

    public class CollapsePanelTitleLabel : Control
    {
        public Color BorderColor { get; set; }
    }
}
