using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Dorverix.Drawing;
using Dorverix.Windows.Forms.Skin;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// The skin settings every skin control shares: main theme, colour theme, default font and
    /// skin colours, with the events that tell the controls to repaint, and the shape helpers for
    /// rounded borders.
    /// </summary>
    public static class SkinUtil
    {
        private const string MalgunGothic = "맑은 고딕";

        private static MainTheme _mainTheme = MainTheme.Default;
        private static ColorTheme _colorTheme = ColorTheme.Silver;
        private static string _colorThemeVer5 = string.Empty;
        private static ColorThemeInfo[] _colorThemes = new ColorThemeInfo[0];
        private static ColorThemeInfo _currentColorTheme;
        private static bool _useDefaultFont = true;
        private static bool? _hasMalgunGothic;

        public static event EventHandler MainThemeChanged;
        public static event EventHandler ColorThemeChanged;
        public static event EventHandler DefaultFontChanged;

        public static MainTheme MainTheme
        {
            get { return _mainTheme; }
            set
            {
                if (_mainTheme != value)
                {
                    _mainTheme = value;
                    MainThemeChanged?.Invoke(null, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The main theme by name ("Default", "BlueSky", ...). A name that is no MainTheme leaves the
        /// theme as it is.
        /// </summary>
        public static string MainThemeVer5
        {
            get { return _mainTheme.ToString(); }
            set
            {
                MainTheme theme;
                if (Enum.TryParse(value, true, out theme)) MainTheme = theme;
            }
        }

        public static ColorTheme ColorTheme
        {
            get { return _colorTheme; }
            set
            {
                if (_colorTheme != value)
                {
                    _colorTheme = value;
                    ColorThemeChanged?.Invoke(null, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Name of the current colour theme among those given to <see cref="SetColorThemeInfoList"/>.
        /// While no theme of that name is known, the skin's default colours apply.
        /// </summary>
        public static string ColorThemeVer5
        {
            get { return _colorThemeVer5; }
            set
            {
                _colorThemeVer5 = value ?? string.Empty;
                SelectColorTheme();
            }
        }

        public static void SetColorThemeInfoList(ColorThemeInfo[] list)
        {
            _colorThemes = list ?? new ColorThemeInfo[0];
            SelectColorTheme();
        }

        private static void SelectColorTheme()
        {
            _currentColorTheme = Array.Find(_colorThemes,
                t => t != null && string.Equals(t.Name, _colorThemeVer5, StringComparison.OrdinalIgnoreCase));
            ColorThemeChanged?.Invoke(null, EventArgs.Empty);
        }

        public static Color StartColor => ThemeColor(t => t.StartColor, Color.FromArgb(250, 250, 250));

        public static Color EndColor => ThemeColor(t => t.EndColor, Color.FromArgb(229, 229, 229));

        public static Color BorderColor => ThemeColor(t => t.BorderColor, Color.FromArgb(217, 217, 217));

        public static Color ControlBorderColor => ThemeColor(t => t.BorderDarkColor, Color.FromArgb(109, 109, 109));

        private static Color ThemeColor(Func<ColorThemeInfo, Color> color, Color defaultColor)
        {
            if (_currentColorTheme == null) return defaultColor;
            Color c = color(_currentColorTheme);
            return c.IsEmpty ? defaultColor : c;
        }

        /// <summary>
        /// True when the Korean system font Malgun Gothic is installed.
        /// </summary>
        public static bool HasMalgunGothic
        {
            get
            {
                if (_hasMalgunGothic == null)
                {
                    using (InstalledFontCollection fonts = new InstalledFontCollection())
                    {
                        _hasMalgunGothic = Array.Exists(fonts.Families,
                            f => f.Name == MalgunGothic || f.Name == "Malgun Gothic");
                    }
                }
                return _hasMalgunGothic.Value;
            }
        }

        /// <summary>
        /// Whether the skin's default font is used instead of the fonts set on the controls.
        /// </summary>
        public static bool UseDefaultFont
        {
            get { return _useDefaultFont; }
            set
            {
                if (_useDefaultFont != value)
                {
                    _useDefaultFont = value;
                    DefaultFontChanged?.Invoke(null, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Malgun Gothic where it is installed, otherwise the system's default font.
        /// </summary>
        public static string DefaultFontName => HasMalgunGothic ? MalgunGothic : SystemFonts.DefaultFont.FontFamily.Name;

        /// <summary>
        /// Text equality where null and empty text count as equal.
        /// </summary>
        public static bool StringEquals(string a, string b)
        {
            return string.Equals(a ?? string.Empty, b ?? string.Empty);
        }

        /// <summary>
        /// Tells whether a control's rectangle has an area to paint: the skin controls paint their
        /// canvas only when this is true.
        /// </summary>
        public static bool IsRectangleEmpty(Rectangle rect)
        {
            return rect.Width > 0 && rect.Height > 0;
        }

        /// <summary>
        /// The window region of a control with rounded corners, or null when no corner is rounded.
        /// </summary>
        public static Region GetControlRegion(Rectangle rect, SkinBorderRound round)
        {
            if (round == null || rect.Width <= 0 || rect.Height <= 0) return null;
            if (Radius(round.Top) == 0 && Radius(round.Bottom) == 0) return null;
            using (GraphicsPath path = GetBorderGraphicsPath(rect, round, 0))
            {
                return new Region(path);
            }
        }

        /// <summary>
        /// The outline of a border with rounded corners. The right and bottom edges are pulled in
        /// by <paramref name="width"/>, so a line of that width drawn on the path stays inside the
        /// rectangle.
        /// </summary>
        public static GraphicsPath GetBorderGraphicsPath(Rectangle rect, SkinBorderRound round, int width)
        {
            float l = rect.Left, t = rect.Top, r = rect.Right - width, b = rect.Bottom - width;
            int top = round == null ? 0 : Math.Min(Radius(round.Top), (int)Math.Min(r - l, b - t) / 2);
            int bottom = round == null ? 0 : Math.Min(Radius(round.Bottom), (int)Math.Min(r - l, b - t) / 2);
            float topPull = round == null || round.Top == null ? 0 : round.Top.Tension;
            float bottomPull = round == null || round.Bottom == null ? 0 : round.Bottom.Tension;

            GraphicsPath path = new GraphicsPath();
            AddCorner(path, new PointF(l, t + top), new PointF(l, t), new PointF(l + top, t), topPull);
            AddCorner(path, new PointF(r - top, t), new PointF(r, t), new PointF(r, t + top), topPull);
            AddCorner(path, new PointF(r, b - bottom), new PointF(r, b), new PointF(r - bottom, b), bottomPull);
            AddCorner(path, new PointF(l + bottom, b), new PointF(l, b), new PointF(l, b - bottom), bottomPull);
            path.CloseFigure();
            return path;
        }

        private static int Radius(BorderRound round)
        {
            return round == null ? 0 : Math.Max(round.Radius, 0);
        }

        /// <summary>
        /// A corner from start to end around the corner point; the curve's control points lie
        /// toward the corner by the given tension.
        /// </summary>
        private static void AddCorner(GraphicsPath path, PointF start, PointF corner, PointF end, float tension)
        {
            if (start == end)
            {
                path.AddLine(corner, corner);
                return;
            }
            PointF c1 = new PointF(start.X + (corner.X - start.X) * tension, start.Y + (corner.Y - start.Y) * tension);
            PointF c2 = new PointF(end.X + (corner.X - end.X) * tension, end.Y + (corner.Y - end.Y) * tension);
            path.AddBezier(start, c1, c2, end);
        }

        /// <summary>
        /// Fixed colours of the skin controls.
        /// </summary>
        public static class SkinColors
        {
            public static Color ActiveBorder => Color.FromArgb(109, 109, 109);
            public static Color InactiveBorder => Color.FromArgb(180, 180, 180);
            public static Color Control => Color.FromArgb(240, 240, 240);
            public static Color ControlDark => Color.FromArgb(160, 160, 160);
            public static Color ControlDarkDark => Color.FromArgb(105, 105, 105);
            public static Color Window => Color.White;
            public static Color WindowText => Color.Black;
            public static Color ActiveProgressBar => Color.FromArgb(61, 161, 230);
            public static Color ActiveProgressBarBack => Color.White;
            public static Color ActiveProgressBarBorder => Color.FromArgb(160, 160, 160);
        }
    }
}
