/*
 * Inspects which styles a font family offers and turns that into enable and checked states for
 * bold and italic toggles. Test records regular, bold and italic availability, plus which styles
 * must stay forced on when no regular face exists, in an immutable FontTestInfo. TestAndSetting
 * applies that result to four ref flags owned by the caller.
 */
using System;
using System.Drawing;

namespace Dorverix.Drawing
{
    public class FontTest
    {
        /// <summary>
        /// Returns null whenever anything throws, for example when no family can be created for
        /// fontName, so callers must check for null.
        /// </summary>
        public static FontTestInfo Test(string fontName)
        {
            FontTestInfo info =null;
            try
            {
                FontFamily oFamily = new FontFamily(fontName);
                bool hasRegularStyle = oFamily.IsStyleAvailable(FontStyle.Regular);
                bool hasBoldStyle = oFamily.IsStyleAvailable(FontStyle.Bold);
                bool hasItalicStyle = oFamily.IsStyleAvailable(FontStyle.Italic);
                bool hasBoldItalicStyle = oFamily.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic);

                bool isBoldHold = false;
                bool isItalicHold = false;
                // Forced styles are worked out only when no regular face exists. Bold without
                // italic forces bold; italic plus bold italic, without bold, forces italic; bold
                // italic alone forces both. Any other mix, such as bold plus italic, forces
                // nothing.
                if (!hasRegularStyle)
                {
                    if (hasBoldStyle && !hasItalicStyle)
                    {
                        isBoldHold = true;
                    }
                    else if (!hasBoldStyle && hasItalicStyle != false && hasBoldItalicStyle != false)
                    {
                        isItalicHold = true;
                    }
                    else if (!hasBoldStyle && !hasItalicStyle)
                    {
                        if (hasBoldItalicStyle)
                        {
                            isBoldHold = true;
                            isItalicHold = true;
                        }
                    }
                }
                info = new FontTestInfo(
                    hasRegularStyle,
                    hasBoldStyle,
                    hasItalicStyle,
                    isBoldHold,
                    isItalicHold);
            }
            catch (Exception)
            {
            }
            return info;
        }

        /// <summary>
        /// Leaves all four flags untouched when Test returns null. Without a regular face, forced
        /// styles are checked and locked and the others are unchecked and enabled. For example, a
        /// bold-only family gives boldChecked true, boldEnable false, italicChecked false and
        /// italicEnable true. With a regular face only the enable flags change, following
        /// availability, and the checked flags keep the caller's values.
        /// </summary>
        public static void TestAndSetting(string fontName,
            ref bool boldEnable, ref bool boldChecked,
            ref bool italicEnable, ref bool italicChecked)
        {
            FontTestInfo info = Test(fontName);
            if (info != null)
            {
                if (!info.IsRegularAvailable)
                {
                    boldChecked = info.IsBoldHold;
                    boldEnable = !info.IsBoldHold;
                    italicChecked = info.IsItalicHold;
                    italicEnable = !info.IsItalicHold;
                }
                else
                {
                    boldEnable = info.IsBoldAvailable;
                    italicEnable = info.IsItalicAvailable;
                }
            }
        }
    }

    /// <summary>
    /// Immutable result of Test; the internal constructor means only this assembly creates it.
    /// Bold-italic availability feeds Test's decision but is not kept here.
    /// </summary>
    public sealed class FontTestInfo
    {
        #region Inner Variables
        private bool _isRegularAvailable;
        private bool _isBoldAvailable;
        private bool _isItalicAvailable;
        private bool _isBoldHold;
        private bool _isItalicHold;
        #endregion
        #region Properties
        public bool IsRegularAvailable
        {
            get { return _isRegularAvailable; }
        }
        public bool IsBoldAvailable
        {
            get { return _isBoldAvailable; }
        }
        public bool IsItalicAvailable
        {
            get { return _isItalicAvailable; }
        }
        public bool IsBoldHold
        {
            get { return _isBoldHold; }
        }
        public bool IsItalicHold
        {
            get { return _isItalicHold; }
        }
        #endregion
        #region Construction
        internal FontTestInfo(
            bool isRegular,
            bool isBold,
            bool isItalic,
            bool isBoldHold,
            bool isItalicHold)
        {
            _isRegularAvailable = isRegular;
            _isBoldAvailable = isBold;
            _isItalicAvailable = isItalic;
            _isBoldHold = isBoldHold;
            _isItalicHold = isItalicHold;
        }
        #endregion 
    }
}
