/*
 * Holds a named set of theme colors keyed by ColorElement and converts it to and from a one-line
 * "Name:AARRGGBB,AARRGGBB,..." text. Every color property reads and writes one private dictionary,
 * and an element never set reads as Color.Empty. The setters are private, so outside code obtains
 * a filled instance only through FromString. FromString assigns the listed colors to ColorElement
 * values 1, 2, 3 … in order, and ToString walks the same numeric sequence back out. Hex conversion
 * in both directions goes through ColorUtil.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Dorverix.Drawing
{
    public class ColorThemeInfo
    {
        #region Inner Variables
        /// <summary>
        /// One entry per element that has been set; created in the constructor, so it is not null
        /// afterwards.
        /// </summary>
        private Dictionary<ColorElement, Color> _colorList = null;
        #endregion
        #region Properties
        public string Name
        {
            get;
            private set;
        }
        public Color BorderColor
        {
            get { return GetColor(ColorElement.Border); }
            private set { SetColor(ColorElement.Border, value); }
        }
        public Color BorderDarkColor
        {
            get { return GetColor(ColorElement.BorderDark); }
            private set { SetColor(ColorElement.BorderDark, value); }
        }
        public Color StartColor
        {
            get { return GetColor(ColorElement.Start); }
            private set { SetColor(ColorElement.Start, value); }
        }
        public Color EndColor
        {
            get { return GetColor(ColorElement.End); }
            private set { SetColor(ColorElement.End, value); }
        }
        public Color FloatingBorderColor
        {
            get { return GetColor(ColorElement.FloatingBorder); }
            private set { SetColor(ColorElement.FloatingBorder, value); }
        }
        public Color FloatingStartColor
        {
            get { return GetColor(ColorElement.FloatingStart); }
            private set { SetColor(ColorElement.FloatingStart, value); }
        }
        public Color FloatingEndColor
        {
            get { return GetColor(ColorElement.FloatingEnd); }
            private set { SetColor(ColorElement.FloatingEnd, value); }
        }
        public Color LcdBorderStartColor
        {
            get { return GetColor(ColorElement.LcdBorderStart); }
            private set { SetColor(ColorElement.LcdBorderStart, value); }
        }
        public Color LcdBorderEndColor
        {
            get { return GetColor(ColorElement.LcdBorderEnd); }
            private set { SetColor(ColorElement.LcdBorderEnd, value); }
        }
        public Color LcdColorBlend1
        {
            get { return GetColor(ColorElement.LcdColorBlend1); }
            private set { SetColor(ColorElement.LcdColorBlend1, value); }
        }
        public Color LcdColorBlend2
        {
            get { return GetColor(ColorElement.LcdColorBlend2); }
            private set { SetColor(ColorElement.LcdColorBlend2, value); }
        }
        public Color LcdColorBlend3
        {
            get { return GetColor(ColorElement.LcdColorBlend3); }
            private set { SetColor(ColorElement.LcdColorBlend3, value); }
        }
        public Color LcdColorBlend4
        {
            get { return GetColor(ColorElement.LcdColorBlend4); }
            private set { SetColor(ColorElement.LcdColorBlend4, value); }
        }
        #endregion
        #region Construction
        public ColorThemeInfo()
        {
            _colorList = new Dictionary<ColorElement, Color>();
        }
        #endregion
        #region Methods
        #region Get colors
        /// <summary>
        /// An element that was never set yields Color.Empty, whose ToArgb is 0.
        /// </summary>
        private Color GetColor(ColorElement name)
        {
            Color c;
            if (_colorList.TryGetValue(name, out c))
            {
                return c;
            }
            return Color.Empty;
        }
        #endregion
        #region Set value
        /// <summary>
        /// Adds or overwrites, so setting an element twice keeps only the last value.
        /// </summary>
        private void SetColor(ColorElement name, Color color)
        {
            if (_colorList.ContainsKey(name))
            {
                _colorList[name] = color;
            }
            else
            {
                _colorList.Add(name, color);
            }
        }

        #endregion
        #region Serialize
        public override string ToString()
        {
            // Slot i holds ColorElement value i + 1. Example: with opaque red under 1 and opaque
            // blue under 2, the result is "Name:FFFF0000,FF0000FF". The text covers every entry
            // only when the keys run without gaps from 1. A gap leaves color as Color.Empty, which
            // writes "00000000", and keys above Count are not written.
            string[] arr = new string[_colorList.Count];
            for (int i = 0; i < _colorList.Count; i++)
			{
                Color color;
                _colorList.TryGetValue((ColorElement)(i + 1), out color);
                arr[i] = ColorUtil.ColorToHexString(color);
			}

            return string.Format("{0}:{1}", this.Name, string.Join(",", arr));
        }

        public static ColorThemeInfo FromString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            // Empty pieces are removed before the count check. So ":FF000000" (no name), "Name:"
            // (no colors) and a name containing a colon all yield other than two parts and return
            // null.
            string[] arr = value.Split(new char[]{':'}, StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length != 2)
            {
                return null;
            }
            ColorThemeInfo ctf = new ColorThemeInfo(){
                Name = arr[0].Trim()
            };

            // A color part made only of spaces gives a named theme with no colors.
            if (!string.IsNullOrEmpty(arr[1].Trim()))
            {
                // Entries are not trimmed, so " FF000000" is nine characters and gets
                // ColorFromHexString's light-gray fallback. Blank entries between commas are
                // dropped, which shifts later colors to lower element numbers.
                arr = arr[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int i = 1;
                foreach (string element in arr)
                {
                    Color color = ColorUtil.ColorFromHexString(element);
                    // Add cannot collide, because the instance is fresh and i grows by one per
                    // entry.
                    ctf._colorList.Add((ColorElement)i, color);
                    i++;
                }
            }
            return ctf;
        }

        #endregion
        #endregion
 
    }
}
