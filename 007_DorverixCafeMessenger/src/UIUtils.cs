using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Skins;
using System.Drawing.Imaging;
using System.Threading;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 메신저의 사용자 인터페이스에 대한 유틸리티 함수를 정의합니다.
    /// 메신저 UI의 기본 크기나 기본 폰트를 정의하고
    /// UI 개체를 생성할 때 각 메신저 크기모드에 맞게 적당한 크기의 인스턴스를 반환합니다.
    /// </summary>
    public static class UIUtils
    {
        #region Private Fields

        /// <summary>
        /// Backing delegates for the custom event accessors below; they are changed only through
        /// Interlocked.CompareExchange.
        /// </summary>
        static EventHandler sizeModeChanged;
        static EventHandler topMostChanged;
        private static bool _topMost = false;
        private static SizeMode sizeMode = SizeMode.Normal;

        #endregion Private Fields

        #region Public Fields

        /// <summary>
        /// The font familly name for default font in this library.
        /// </summary>
        public const string DefaultFontFamily = "맑은 고딕";

        /// <summary>
        /// Represent the default normal size mode zoom factor. This is constant
        /// field and the value is 1f.
        /// </summary>
        public const Single DefaultZoomFactor = 1f;

        /// <summary>
        /// Represent the default silver size mode zoom factor. This is constant
        /// field and the value is 1.7f.
        /// </summary>
        public const Single SilverZoomFactor = 1.7f;

        /// <summary>
        /// Represent the default font size for normal size mode. This is constant
        /// field and the value is 9f.
        /// </summary>
        public const Single DefaultFontSize = 9f;

        /// <summary>
        /// Represent the default font size for silver size mode. This is constant
        /// field and the value is 12f.
        /// </summary>
        public const Single SilverFontSize = 12f;

        /// <summary>
        /// Gets or sets the current display mode that every parameterless size getter in this class
        /// reads. It starts as SizeMode.Normal.
        /// </summary>
        public static SizeMode SizeMode
        {
            get { return sizeMode; }
            set
            {
                // The event fires only on an actual change, so assigning the current mode again
                // raises nothing.
                if (sizeMode != value)
                {
                    sizeMode = value;
                    // The field is updated before handlers run, so handlers that read SizeMode or
                    // the size getters already see the new mode.
                    OnSizeModeChanged();
                }
            }
        }

        /// <summary>
        /// Gets a value determined whether the size mode is the SizeMode.Silver.
        /// </summary>
        /// <value>
        /// true if the current UIUtils object's SizeMode.Silver is set, otherwise false.
        /// </value>
        public static Boolean IsSilverMode
        {
            // Any mode other than SizeMode.Silver counts as normal for the size getters.
            get { return SizeMode == SizeMode.Silver ? true : false; }
        }

        /// <summary>
        /// Gets a width of status icon in user group tree view item. This value
        /// depends on the current size mode. If size mode is normal then 24,
        /// or silver is enabled then 34.
        /// </summary>
        /// <value>
        /// The current size mode's icon width.
        /// </value>
        public static Int32 StatusIconWidth
        {
            // These fixed pixel sizes are not derived from SilverZoomFactor; for example 24 × 1.7
            // would be 40.8, not 34.
            get { return IsSilverMode ? 34 : 24; }
        }

        /// <summary>
        /// Gets or sets a value determined whether the message window always places above the all
        /// other windows.
        /// </summary>
        public static Boolean TopMost
        {
            get { return _topMost; }
            set
            {
                // Unlike SizeMode, the event is raised on every assignment, even when the value
                // does not change.
                _topMost = value;
                // Handlers receive a null sender because the class is static.
                if (topMostChanged != null)
                    topMostChanged(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Ocurrs when changed the current size mode.
        /// </summary>
        public static event EventHandler SizeModeChanged
        {
            // The add and remove accessors swap the delegate with Interlocked.CompareExchange in a
            // retry loop, so concurrent subscribers from several threads cannot overwrite each
            // other's change. The loop repeats until the field still holds the value it started
            // from.
            add
            {
                EventHandler eventHandlerRef;
                EventHandler eventHandler = sizeModeChanged;
                do
                {
                    eventHandlerRef = eventHandler;
                    // Delegate.Combine returns a new delegate, so readers holding the old
                    // invocation list keep a consistent snapshot.
                    EventHandler eventHandlerT = (EventHandler)Delegate.Combine(eventHandlerRef, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange
                        <EventHandler>(ref sizeModeChanged, eventHandlerT, eventHandlerRef);
                } while (eventHandler != eventHandlerRef);
            }
            remove
            {
                EventHandler eventHandlerRef;
                EventHandler eventHandler = sizeModeChanged;
                do
                {
                    eventHandlerRef = eventHandler;
                    // Delegate.Remove returns null when the last handler is removed, which leaves
                    // the field null so the raise checks skip the call. Removing a handler that
                    // was never added leaves the list unchanged.
                    EventHandler eventHandlerT = (EventHandler)Delegate.Remove(eventHandlerRef, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(
                                    ref sizeModeChanged, eventHandlerT, eventHandlerRef);
                } while (eventHandler != eventHandlerRef);
            }
        }

        /// <summary>
        /// Ocurrs when changed the TopMost property.
        /// </summary>
        public static event EventHandler TopMostChanged
        {
            // Uses the same lock-free compare-and-swap pattern as SizeModeChanged, applied to
            // topMostChanged.
            add
            {
                EventHandler eventHandlerRef;
                EventHandler eventHandler = topMostChanged;
                do
                {
                    eventHandlerRef = eventHandler;
                    EventHandler eventHandlerT = (EventHandler)Delegate.Combine(eventHandlerRef, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange
                        <EventHandler>(ref topMostChanged, eventHandlerT, eventHandlerRef);
                } while (eventHandler != eventHandlerRef);
            }
            remove
            {
                EventHandler eventHandlerRef;
                EventHandler eventHandler = topMostChanged;
                do
                {
                    eventHandlerRef = eventHandler;
                    EventHandler eventHandlerT = (EventHandler)Delegate.Remove(eventHandlerRef, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(
                                    ref topMostChanged, eventHandlerT, eventHandlerRef);
                } while (eventHandler != eventHandlerRef);
            }
        }
        #endregion Public Fields

        #region Public Methods

        /// <summary>
        /// Return the flat button height for each size mode.
        /// </summary>
        /// <param name="isSilver">true if the current size mode is silver, or false is normal.</param>
        /// <returns>
        /// The flat button heigh value between each size mode.
        /// </returns>
        public static Int32 GetFlatButtonHeight(Boolean isSilver)
        {
            // Flat buttons are square, so height and width share the same values: 28 in silver
            // mode and 22 in normal mode.
            return isSilver ? 28 : 22;
        }

        /// <summary>
        /// Return the flat button height for correct size mode.
        /// </summary>
        /// <returns>
        /// The flat button heigh value between each size mode.
        /// </returns>
        public static Int32 GetFlatButtonHeight()
        {
            return GetFlatButtonHeight(IsSilverMode);
        }

        /// <summary>
        /// Return the flat button width for each size mode.
        /// </summary>
        /// <param name="isSilver">true if the current size mode is silver, or false is normal.</param>
        /// <returns>
        /// The flat button width value between each size mode.
        /// </returns>
        public static Int32 GetFlatButtonWidth(Boolean isSilver)
        {
            return isSilver ? 28 : 22;
        }
      
        /// <summary>
        /// Return the flat button width for correct size mode.
        /// </summary>
        /// <returns>
        /// The flat button width value between each size mode.
        /// </returns>
        public static Int32 GetFlatButtonWidth()
        {
            return GetFlatButtonWidth(IsSilverMode);
        }

        /// <summary>
        /// Return the large flat button height for each size mode.
        /// </summary>
        /// <param name="isSilver">true if the current size mode is silver, or false is normal.</param>
        /// <returns>
        /// The flat button heigh value between each size mode.
        /// </returns>
        public static Int32 GetLFlatButtonHeight(Boolean isSilver)
        {
            // Large flat buttons are also square, at 36 or 28; width uses the same values.
            return isSilver ? 36 : 28;
        }

        /// <summary>
        /// Return the large flat button height for correct size mode.
        /// </summary>
        /// <returns>
        /// The flat button heigh value between each size mode.
        /// </returns>
        public static Int32 GetLFlatButtonHeight()
        {
            return GetLFlatButtonHeight(IsSilverMode);
        }

        /// <summary>
        /// Return the large flat button width for each size mode.
        /// </summary>
        /// <param name="isSilver">true if the current size mode is silver, or false is normal.</param>
        /// <returns>
        /// The flat button width value between each size mode.
        /// </returns>
        public static Int32 GetLFlatButtonWidth(Boolean isSilver)
        {
            return isSilver ? 36 : 28;
        }

        /// <summary>
        /// Return the large flat button width for correct size mode.
        /// </summary>
        /// <returns>
        /// The flat button width value between each size mode.
        /// </returns>
        public static Int32 GetLFlatButtonWidth()
        {
            return GetLFlatButtonWidth(IsSilverMode);
        }

        /// <summary>
        /// Return the extra large flat button height for each size mode.
        /// </summary>
        /// <param name="isSilver">true if the current size mode is silver, or false is normal.</param>
        /// <returns>
        /// The flat button heigh value between each size mode.
        /// </returns>
        public static Int32 GetXLFlatButtonHeight(Boolean isSilver)
        {
            // Extra large buttons grow only from 48 to 52 in silver mode, far less than the 1.7
            // zoom factor.
            return isSilver ? 52 : 48;
        }

        /// <summary>
        /// Return the extra large flat button height for correct size mode.
        /// </summary>
        /// <returns>
        /// The flat button heigh value between each size mode.
        /// </returns>
        public static Int32 GetXLFlatButtonHeight()
        {
            return GetXLFlatButtonHeight(IsSilverMode);
        }

        /// <summary>
        /// Return the extra large flat button width for each size mode.
        /// </summary>
        /// <param name="isSilver">true if the current size mode is silver, or false is normal.</param>
        /// <returns>
        /// The flat button width value between each size mode.
        /// </returns>
        public static Int32 GetXLFlatButtonWidth(Boolean isSilver)
        {
            return isSilver ? 52 : 48;
        }

        /// <summary>
        /// Return the extra large flat button width for correct size mode.
        /// </summary>
        /// <returns>
        /// The flat button width value between each size mode.
        /// </returns>
        public static Int32 GetXLFlatButtonWidth()
        {
            return GetXLFlatButtonWidth(IsSilverMode);
        }

        /// <summary>
        /// Return the top panel height for each size mode.
        /// </summary>
        /// <returns>
        /// The top panel height value between each size mode.
        /// </returns>
        public static Int32 GetTopPanelHeight()
        {
            return IsSilverMode ? 32 : 25;
        }

        /// <summary>
        /// Return the bottom panel height for each size mode
        /// </summary>
        /// <returns>
        /// The bottom panel height value between each size mode.
        /// </returns>
        public static Int32 GetBottomPanelHeight()
        {
            return IsSilverMode ? 40 : 35;
        }

        /// <summary>
        /// Return the icon size for each size mode
        /// </summary>
        /// <returns>
        /// The icon size of normal or silver size mode.
        /// </returns>
        public static Int32 GetIconSize()
        {
            return IsSilverMode ? 24 : 16;
        }

        /// <summary>
        /// Return the large icon size for each size mode
        /// </summary>
        /// <returns>
        /// The icon size of normal or silver size mode.
        /// </returns>
        public static Int32 GetLIconSize()
        {
            return IsSilverMode ? 32 : 24;
        }

        /// <summary>
        /// Return the extreme large icon size for each size mode
        /// </summary>
        /// <returns>
        /// The icon size of normal or silver size mode.
        /// </returns>
        public static Int32 GetXLIconSize()
        {
            return IsSilverMode ? 48 : 32;
        }

        /// <summary>
        /// Return the list item height for each size mode
        /// </summary>
        /// <returns>
        /// The list item height size of normal or silver size mode.
        /// </returns>
        public static Int32 GetListItemHeight()
        {
            return IsSilverMode ? 26 : 20;
        }

        /// <summary>
        /// Return zoom factor for specifed size mode.
        /// </summary>
        /// <param name="size">Size mode to get the zoom factor.</param>
        /// <returns>
        /// The zoom factor for specific size mode if size is SizeMode.Normal then 
        /// the return value is DefaultZoomFactor, if size is SizeMode.Silver then
        /// SilverZoomFactor.
        /// </returns>
        public static Single GetSizeZoomFactor(SizeMode size)
        {
            // Any value other than SizeMode.Normal yields SilverZoomFactor. For example, a
            // 16-pixel item scaled by 1.7 gives 27.2.
            return size == SizeMode.Normal ? DefaultZoomFactor : SilverZoomFactor;
        }

        /// <summary>
        /// Return zoom factor for current size mode.
        /// </summary>
        /// <returns>
        /// The zoom factor for specific size mode if size is SizeMode.Normal then 
        /// the return value is DefaultZoomFactor, if size is SizeMode.Silver then
        /// SilverZoomFactor.
        /// </returns>
        public static Single GetSizeZoomFactor()
        {
            return GetSizeZoomFactor(SizeMode);
        }

        /// <summary>
        /// 메신저의 기본 폰트 크기를 반환합니다. 만일 폰트 인스턴스를 생성해야 할 경우
        /// GetFontClone() 메소드를 호출하여 전용 Font 복사본을 얻으시기 바랍니다.
        /// </summary>
        /// <param name="size">폰트 크기를 결정할 메신저의 크기모드를 지정합니다.</param>
        /// <returns>
        /// 지정된 크기모드에 따른 메신저의 기본 폰트크기를 반환합니다.
        /// </returns>
        public static Single GetFontSize(SizeMode size)
        {
            // Any value other than SizeMode.Normal yields SilverFontSize, which is 12 instead of
            // 9.
            return size == SizeMode.Normal ? DefaultFontSize : SilverFontSize;
        }

        /// <summary>
        /// Return default font size for current size mode.
        /// This method returns the font size value depend on current size mode.
        /// </summary>
        /// <returns>
        /// The default font size depend on SizeMode.
        /// </returns>
        public static Single GetFontSize()
        {
            return GetFontSize(SizeMode);
        }

        /// <summary>
        /// Return default font instance depend on the size mode and
        /// system dialog font(Malgun Gothic).
        /// </summary>
        /// <returns>
        /// Default font instance for size mode.
        /// </returns>
        public static Font GetFontClone()
        {
            // A new Font is created on each call, and the caller owns it and must dispose it. If
            // the family is not installed, GDI+ substitutes another font instead of failing.
            return new Font(DefaultFontFamily, IsSilverMode ? SilverFontSize : DefaultFontSize);
        }

        /// <summary>
        /// Return horizontal margin between left and right control.
        /// </summary>
        /// <param name="left">Left side control use to calculate.</param>
        /// <param name="right">Right side control use to calculate.</param>
        /// <returns></returns>
        public static Int32 GetHorzMargin(Control left, Control right)
        {
            // The sum of the facing margins, for example 3 + 3 = 6 with default control margins. A
            // null left or right throws NullReferenceException.
            return left.Margin.Right + right.Margin.Left;
        }

        /// <summary>
        /// Return vertical margin between top and bottom control.
        /// </summary>
        /// <param name="top">Top control use to calculate.</param>
        /// <param name="bottom">Bottom control use to calculate.</param>
        /// <returns></returns>
        public static Int32 GetVertMargin(Control top, Control bottom)
        {
            // The sum of the facing margins, for example 3 + 3 = 6 with default margins. A null
            // argument throws.
            return top.Margin.Bottom + bottom.Margin.Top;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Raise the size mode changed event. This method directly call the event.
        /// </summary>
        private static void OnSizeModeChanged()
        {
            // The field is read once for the null check and again for the call, so a handler
            // removed on another thread in between could leave the call on null.
            if (sizeModeChanged != null)
            {
                sizeModeChanged(null, EventArgs.Empty);
            }
        }

        #endregion Private Methods

        #region Extensions

        /// <summary>
        /// Returns a new control of type T whose writable public properties are set from
        /// controlToClone. A null controlToClone makes the first GetValue call throw.
        /// </summary>
        public static T ControlClone<T>(this T controlToClone)
          where T : Control
        {
            // Only public instance properties declared or inherited by T are copied, so extra
            // members of a subclass passed as a base T are not. Values are assigned by reference,
            // so a property holding an object ends up with the same object in both controls.
            System.Reflection.PropertyInfo[] controlProperties =
                typeof(T).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            // Activator.CreateInstance<T> requires T to have a public parameterless constructor;
            // otherwise it throws at run time even though the constraint only asks for Control.
            T instance = Activator.CreateInstance<T>();

            foreach (var propInfo in controlProperties)
            {
                // Read-only properties such as Handle or Controls are skipped, so child controls
                // are not carried over to the clone.
                if (propInfo.CanWrite)
                {
                    // WindowTarget is excluded by name; every other writable property is assigned
                    // in reflection order, and a getter or setter that throws aborts the whole
                    // clone with no partial result returned.
                    if (propInfo.Name != "WindowTarget")
                        propInfo.SetValue(instance, propInfo.GetValue(controlToClone, null), null);
                }
            }

            return instance;
        }

        #endregion Extensions
    }
}
