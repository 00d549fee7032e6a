/*
 * Holds one colour scheme and applies it to Windows Forms control trees. The constructor takes a
 * background and an accent colour, picks black or white text for each by brightness, and then Init
 * derives border, input, button, grid and text box colours from them. ApplyTheme walks a control
 * and all its descendants, giving accent colours to buttons and background colours to everything
 * else, with extra settings for several custom control types. After a FormEx and its children are
 * themed, the current FontSize is stored on the form, and GetFontSizeOffset reads that stored
 * value back to measure the change from the last applied size.
 */
using System;
using System.Reflection;

using System.Windows.Forms;
using System.Drawing;

using Wisdor.Windows.Drawing;
using Wisdor.Windows.Controls;

namespace PrineVik.Core.Services
{
    public class Theme
    {
        /// <summary>
        /// Holds the current size; its previous value is kept in lastFontSize.
        /// </summary>
        private FontSizes fontSize = FontSizes.Small;
        public FontSizes LastFontSize
        {
            get { return lastFontSize; }
        }

        private FontSizes lastFontSize = FontSizes.Small;

        public FontSizes FontSize
        {
            get { return fontSize; }
            set
            {
                // The old size is saved before the new one is written, so LastFontSize is always
                // the value from one assignment back, even when the same size is set twice.
                lastFontSize = fontSize;
                fontSize = value;
            }
        }

        public string themeName = "Blue";
        public string ThemeName
        {
            get { return themeName; }
            set { themeName = value; }
        }

        public string fontName = "Arial";
        public string FontName
        {
            get { return fontName; }
            set { fontName = value; }
        }

        public Color backColor = Color.FromArgb(ThemeService.DEFAULT_BACKGROUND_ARGB);
        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        public Color foreColor = Color.Black;
        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; }
        }

        public Color accentColor = Color.Gold;
        public Color AccentColor
        {
            get { return accentColor; }
            set { accentColor = value; }
        }

        public Color accentForeColor = Color.White;
        public Color AccentForeColor
        {
            get { return accentForeColor; }
            set { accentForeColor = value; }
        }

        /// <summary>
        /// Starts as a darker shade of the default background, but the constructor's Init always
        /// replaces it with a value based on the chosen background.
        /// </summary>
        public Color borderColor = ControlPaintEx.Dark(Color.FromArgb(ThemeService.DEFAULT_BACKGROUND_ARGB));
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

        public Color headerColor = Color.FromArgb(88, 119, 178);
        public Color HeaderColor
        {
            get { return headerColor; }
            set { headerColor = value; }
        }

        public Color inputBackColor = Color.White;
        public Color InputBackColor
        {
            get { return inputBackColor; }
            set { inputBackColor = value; }
        }

        public ButtonTheme Button = new ButtonTheme();
        public GridTheme Grid = new GridTheme();
        public LabelTheme Label = new LabelTheme();

        public int borderWidth = 1;
        public int BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = value; }
        }

        /// <summary>
        /// Text colour follows how bright the colour is: the sum of R, G and B ranges from 0 to
        /// 765, and above 480 gives black text. For example, (200, 200, 100) sums to 500 and gets
        /// black, while (100, 150, 200) sums to 450 and gets white. Init runs last because it reads
        /// BackColor, ForeColor and AccentColor; as a virtual call from the constructor, an
        /// override runs before any derived constructor body.
        /// </summary>
        public Theme(Color background, Color accentColor)
        {
            BackColor = background;            
            if (RGBSum(BackColor) > 480)
            {
                ForeColor = Color.Black;
            }
            else
            {
                ForeColor = Color.White;
            }

            AccentColor = accentColor;
            if (RGBSum(AccentColor) > 480)
            {
                AccentForeColor = Color.Black;
            }
            else
            {
                AccentForeColor = Color.White;
            }

            Init();
        }

        private static int RGBSum(Color color)
        {
            return color.R + color.G + color.B;
        }

        private static bool IsNearColor(Color color1,Color color2)
        {
            int rDist = Math.Abs(color1.R - color2.R);
            int gDist = Math.Abs(color1.G - color2.G);
            int bDist = Math.Abs(color1.B - color2.B);

            bool isNear = ((rDist + gDist + bDist) < 180);
            return isNear;
        }

        /// <summary>
        /// Border colour uses a higher cut-off than the text colour: a background summing above 500
        /// gets a darker border, otherwise a lighter one. The steps depend on their order:
        /// GridLineColor lightens the BorderColor set at the top, and GridHeaderBackColor darkens
        /// the GridBackColor set just before it.
        /// </summary>
        protected virtual void Init()
        {

            if (RGBSum(BackColor) > 500)
            {
                BorderColor = ControlPaintEx.Dark(BackColor);
            }
            else
            {
                BorderColor = ControlPaintEx.Light(BackColor);
            }

            InputBackColor = ControlPaintEx.Light(BackColor);
            Button.HasDataBackcolor = AccentColor;
            Button.DialogOKButtonBackColor = BackColor;
            Button.DialogCancelButtonBackColor = BackColor;
            Button.DialogButtonForeColor = ForeColor;

            Grid.GridBackColor = ControlPaintEx.Light(BackColor);
            // A grid background already summing above 660 is close to white, so alternate rows get
            // a slightly darker shade of the background instead of an even lighter one.
            if (RGBSum(Grid.GridBackColor) > 660)
            {
                Grid.GridAlternatingBackColor = ControlPaintEx.Dark(BackColor, 0.1f);
            }
            else
            {
                Grid.GridAlternatingBackColor = ControlPaintEx.LightLight(BackColor);
            }

            Grid.GridLineColor = ControlPaintEx.Light(BorderColor);
            Grid.GridHeaderBackColor = ControlPaintEx.Dark(Grid.GridBackColor);
            Grid.GridHeaderForeColor = ForeColor;
            Grid.GridForeColor = ForeColor;
            Grid.SelectionBackColor = AccentColor;

            // These are set through the TextBoxEx type rather than an instance, so they affect
            // every TextBoxEx, not just the controls themed by this object.
            TextBoxEx.FocusedBorderColor = AccentColor;
            TextBoxEx.BorderColor = ControlPaintEx.Dark(AccentColor, 0.05f);
        }

        public virtual void ApplyTheme(Control control)
        {
            bool useThemeStyle = UseThemeStyle(control);


            // The name is compared without regard to case. A match only raises the static event
            // with false; that control is not coloured, its font is not touched, and its children
            // are not visited here.
            if (control.Name.ToUpper() == "legalCertificationPart".ToUpper())
            {
                if (LegalPartApplyThemeEvent != null)
                {
                    LegalPartApplyThemeEvent(this, new LegalPartApplyThemeEventArgs(false));
                }
            }
            else
            {
                Type type = control.GetType();

                if (useThemeStyle)
                {
                    // Accent versus background is decided by the exact runtime type, so a class
                    // derived from Button or ImageButton gets the background theme.
                    if (IsAccentControl(type))
                    {
                        ApplyAccentTheme(control);
                    }
                    else
                    {
                        ApplyBackgroundTheme(control);
                    }
                }
                else
                {
                    // A control that opts out still keeps a TitleLabel set to UseParentBackColor
                    // matching its parent. This needs Parent to be non-null.
                    if (control is TitleLabel)
                    {
                        TitleLabel label = control as TitleLabel;
                        if (label.UseParentBackColor)
                        {
                            label.BackColor = label.Parent.BackColor;
                        }
                    }
                }

                ApplyFontSize(control, true);

                foreach (Control childControl in control.Controls)
                {
                    ApplyTheme(childControl);
                }
                // The size is stored after all children are themed, so while the children are
                // visited, GetFontSizeOffset still reads the size that was stored on the form the
                // last time.
                if (control is FormEx)
                {
                    (control as FormEx).ExtensionProperties.SetValue(THEME_FONT_SIZE, FontSize);
                }
            }
        }

        public const string THEME_FONT_SIZE = "ThemeFontSize";

       public static event LegalPartApplyThemeEventHandler LegalPartApplyThemeEvent;

        /// <summary>
        /// Matches the exact type only, as IsAccentControl does, so subclasses of these types
        /// return false.
        /// </summary>
        public static bool IsBackgroundControl(Type type)
        {
            Type[] types = new Type[]{
                typeof(Panel),
                typeof(BorderPanel),
                typeof(Label),
                typeof(TitleLabel)
            };

            foreach (Type t in types)
            {
                if (type == t) return true;
            }
            return false;
        }

        public static bool IsAccentControl(Type type)
        {
            Type[] types = new Type[]{
                typeof(Button),
                typeof(ImageButton)
            };

            foreach (Type t in types)
            {
                if (type == t) return true;
            }
            return false;
        }

        public virtual void ApplyAccentTheme(Control control)
        {
            control.BackColor = AccentColor;
            control.ForeColor = AccentForeColor;
            if (control is ImageButton)
            {
                ImageButton btn = control as ImageButton;
                btn.AnnotationForeColor = AccentForeColor;
            }
        }

        public virtual void ApplyBackgroundTheme(Control control)
        {
            // BatteryLife and TitleLabel take their parent's back colour and keep their own fore
            // colour, so Parent must be non-null. Only the first matching branch below adds
            // type-specific settings.
            if (control is BatteryLife || control is TitleLabel)
            {
                control.BackColor = control.Parent.BackColor;
            }
            else
            {
                control.BackColor = BackColor;
                control.ForeColor = ForeColor;
            }
            if (control is BorderPanel)
            {
                BorderPanel pnl = control as BorderPanel;
                pnl.BorderColor = BorderColor;
                pnl.BorderWidth = BorderWidth;
                pnl.ForeColor = ForeColor;
                pnl.TitleForeColor = ForeColor;
            }
            else if (control is TitleLabel)
            {
                TitleLabel lbl = control as TitleLabel;
                lbl.TitleForeColor = ForeColor;
                lbl.ForeColor = ForeColor;
         
                if (lbl.UseParentBackColor)
                {
                    lbl.BackColor = lbl.Parent.BackColor;
                }
            }
            else if (control is FormEx)
            {
                FormEx frm = control as FormEx;
                // The title font size is fixed at 28 and does not follow FontSize. The font it
                // replaces is released.
                Font oldTitleFont = frm.TitleFont;
                frm.TitleFont = new Font(control.Font.Name, 28, FontStyle.Regular);
                if (oldTitleFont != null) oldTitleFont.Dispose();
            }
            else if (control is ProgressBarEx)
            {
                ProgressBarEx progress = control as ProgressBarEx;
                // This branch and the DataGridEx branch read colours from ThemeService.Theme
                // rather than from this instance, so they follow whichever theme that service
                // currently holds.
                progress.BarGradientColor = ThemeService.Theme.AccentColor;
                progress.BarColor = ThemeService.Theme.AccentColor;
            }
            else if (control is DataGridEx)
            {
                DataGridEx grid = control as DataGridEx;
                grid.BorderColor = ThemeService.Theme.BorderColor;

                grid.BackColor = ThemeService.Theme.Grid.GridBackColor;
                grid.ForeColor = ThemeService.Theme.Grid.GridForeColor;

                grid.ColumnHeadersBackColor = ThemeService.Theme.Grid.GridHeaderBackColor;
                grid.ColumnHeadersForeColor = ThemeService.Theme.Grid.GridHeaderForeColor;

                grid.RowHeadersBackColor = ThemeService.Theme.Grid.GridHeaderBackColor;
                grid.RowHeadersForeColor = ThemeService.Theme.Grid.GridHeaderForeColor;

                grid.SelectionBackColor = ThemeService.Theme.Grid.SelectionBackColor;
                grid.SelectionForeColor = ThemeService.Theme.Grid.SelectionForeColor;

                // Every entry in ColumnStyles is cast to DataGridExTextBoxColumn, so a style of
                // any other type makes the loop throw an InvalidCastException.
                foreach (DataGridExTextBoxColumn column in grid.ColumnStyles)
                {
                    column.BackColor = ThemeService.Theme.Grid.GridBackColor;
                    column.AlternatingBackColor = ThemeService.Theme.Grid.GridAlternatingBackColor;
                }
            }
            else if (control is CollapsePanelTitleLabel)
            {
                ((CollapsePanelTitleLabel)control).BorderColor = BorderColor;
                ((CollapsePanelTitleLabel)control).Font = new Font(FontName, 16, FontStyle.Regular);
            }
        }

        /// <summary>
        /// className is not used; the call behaves exactly like the one-argument overload.
        /// </summary>
        public virtual void ApplyTheme(Control control, string className)
        {
            ApplyTheme(control);
        }

        /// <summary>
        /// buttonType must not be null because it is lowercased first. Unlisted types map to their
        /// own file name, so "print" loads "print.png", and "yes" and "no" share the images of "ok"
        /// and "cancel".
        /// </summary>
        public virtual void ApplyButtonStyle(ImageButton button, string buttonType)
        {
            buttonType = buttonType.ToLower();

            string imgName = null;
            switch (buttonType)
            {
                case "ok":
                case "yes":
                    imgName = "ok.png";
                    break;
                case "cancel":
                case "no":
                    imgName = "cancel.png";
                    break;
                case "exit":
                    imgName = "exit.png";
                    break;
                case "keyboard":
                    imgName = "keyboard.png";
                     // Clearing the text here makes the layout check below choose Full for the
                     // keyboard button.
                     button.Text = string.Empty;
                    break;
                default:
                    imgName = string.Format("{0}.png", buttonType);
                    break;
            }
            // The image is read from the file of that name beside the exe; without it the button
            // has none.
            button.Image = IOUtility.GetStreamImageFromFile(IOUtility.GetApplicationFilePath(imgName));

            // The layout is chosen from the text before the fallback caption below is written, so
            // a keyboard button with no image keeps the Full layout while showing "Keyboard".
            if (button.Text.Length == 0)
            {
                button.ImageLayout = ImagePosition.Full;
            }
            else
            {
                button.ImageLayout = ImagePosition.Automatic;
            }

            if (button.Image != null)
            {
                button.Padding = new Padding(0, 4, 4, 4);
            }
            else if (buttonType == "keyboard")
            {
                button.Text = "Keyboard";
            }
        }

        public virtual void ApplyFontSize(Control control)
        {

            ApplyFontSize(control, false);
        }

        public virtual void ApplyFontSize(Control control, bool selfOnly)
        {
            int changedSize = GetFontSizeOffset(control);
            if (changedSize == 0) return;
        }

        /// <summary>
        /// Returns twice the difference between the numeric value of FontSize and the size stored
        /// on the top-level FormEx. For example, a FontSize with value 2 and a stored 0 give (2 -
        /// 0) * 2 = 4. A control with no top-level control is measured against 0, a FormEx with
        /// nothing stored also counts as 0, and any other top-level control gives 0 through the -1
        /// marker.
        /// </summary>
        protected virtual int GetFontSizeOffset(Control control)
        {
            int fontSize = -1;
            if (control.TopLevelControl == null)
            {
                fontSize = 0;
            }
            else if (control.TopLevelControl is FormEx)
            {
                FormEx frm = control.TopLevelControl as FormEx;
                fontSize = UnboxingUtility.Unbox(frm.ExtensionProperties.GetValue(THEME_FONT_SIZE), 0);
            }

            if (fontSize == -1) return 0;

            int offset = 2;
            int changedSize = (((int)FontSize - fontSize) * offset);
            return changedSize;
        }

        /// <summary>
        /// Looks up a public property named UseThemeStyle on the runtime type by reflection. A
        /// control without one is themed, and a property that is not a bool makes the cast throw.
        /// </summary>
        public bool UseThemeStyle(Control control)
        {
            Type type = control.GetType();
            bool result = true;
            PropertyInfo pi = type.GetProperty("UseThemeStyle");
            if (pi != null)
            {
                result = (bool)pi.GetValue(control, null);
            }
            return result;
        }

        public class ButtonTheme
        {
            /// <summary>
            /// Computed on each read from the global ThemeService.Theme, not from the theme that
            /// owns this object, and returns one of two fixed colours depending on whether that
            /// accent equals the default accent.
            /// </summary>
            public Color SelectedBackcolor
            {
                get
                {
                    if (ThemeService.Theme.AccentColor.ToArgb() != ThemeService.DEFAULT_ACCENT_COLOR_ARGB)
                    {
                        return Color.FromArgb(255, 171, 93);
                    }
                    else
                    {
                        return Color.FromArgb(0, 172, 170);
                    }
                }
            }

            /// <summary>
            /// Of these fields, Init overwrites only HasDataBackcolor and the three dialog button
            /// colours; the rest keep the values shown.
            /// </summary>
            public Color NoDataBackcolor = Color.FromArgb(125, 125, 125);
            public Color NoDataForecolor = Color.Black;

            public Color HasDataBackcolor = Color.FromArgb(128, 192, 255);

            public Color PriorNextButtonBackColor = Color.Brown;

            public Color DialogOKButtonBackColor = Color.DimGray;
            public Color DialogCancelButtonBackColor = Color.DimGray;
            public Color DialogButtonForeColor = Color.White;
        }

        /// <summary>
        /// Init replaces every colour here except SelectionForeColor, so these defaults are seen
        /// only on a GridTheme created separately.
        /// </summary>
        public class GridTheme
        {
            public Color GridBackColor = Color.White;
            public Color GridLineColor = Color.FromArgb(ThemeService.DEFAULT_BACKGROUND_ARGB);
            public Color GridHeaderBackColor = Color.FromArgb(44, 97, 142);
            public Color GridHeaderForeColor = Color.Black;
            public Color GridAlternatingBackColor = Color.SkyBlue;
            public Color GridForeColor = Color.Black;
            public Color SelectionBackColor = Color.Gold;
            public Color SelectionForeColor = Color.White;
        }

        /// <summary>
        /// Init does not set anything here, so the warning colour is the same whatever the
        /// background.
        /// </summary>
        public class LabelTheme
        {
            public Color WarningForeColor = Color.FromArgb(230, 135, 0);
        }
    }
}
