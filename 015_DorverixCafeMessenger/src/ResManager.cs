/*
 * Loads bitmaps, icons and strings embedded in this assembly from four resource sets: icons,
 * images, emoticons and Mcid. Each set has a static property that creates its ResourceManager on
 * first access and reuses it afterwards, and every getter goes through one of these properties.
 * Most getters build the resource name from a prefix such as "ico_", "bg_" or "cap_", the caller's
 * name, and an optional size or "_silver" suffix, then cast the result of GetObject. A name that
 * is not found comes back as null from GetObject.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;

namespace Dorverix.CafeMessenger {
	/// <summary>
	/// S16 through S48 take the values 0 to 3, and every alias shares one of those values, so
	/// switches and parses on the underlying number see only four sizes.
	/// </summary>
	public enum IconSize { S16 = 0, S24, S32, S48,
		// The names the messenger uses: the normal-mode sizes take 16, the silver-mode sizes 24.
		Size16 = S16, Normal = S16, BaseSize = S16, Small = S16, ExtraSmall = S16,
		Size24 = S24, Silver = S24, SilverSize = S24, Middle = S24,
		/// <summary>
		/// Only the name S48 maps to 48, because no alias points to it.
		/// </summary>
		Large = S32 };

	public class ResManager {
        private static ResourceManager iconResMan = null;
        private static ResourceManager imgResMan = null;
        private static ResourceManager emoticonResMan = null;
        private static ResourceManager mcidResMan = null;

        public static ResourceManager IconManager {
            get {
                if( ReferenceEquals( iconResMan, null ) ) {
                    // The base name must match the embedded .resources name exactly, or the first
                    // GetObject call throws MissingManifestResourceException.
                    ResourceManager mng = new ResourceManager( "Dorverix.CafeMessenger.Icons", typeof( ResManager ).Assembly );
                    iconResMan = mng;
                }
                return iconResMan;
            }
        }

        public static ResourceManager ImageManager {
            get {
                if( ReferenceEquals( imgResMan, null ) ) {
                    ResourceManager mng = new ResourceManager( "Dorverix.CafeMessenger.Images", typeof( ResManager ).Assembly );
                    imgResMan = mng;
                }
                return imgResMan;
            }
        }

        public static ResourceManager EmoticonManager {
            get {
                if( ReferenceEquals( emoticonResMan, null ) ) {
                    ResourceManager mng = new ResourceManager( "Dorverix.CafeMessenger.Emoticons", typeof( ResManager ).Assembly );
                    emoticonResMan = mng;
                }
                return emoticonResMan;
            }
        }
        public static ResourceManager McidResManager {
            get {
                if(ReferenceEquals(mcidResMan, null)) {
                    ResourceManager mng = new ResourceManager("Dorverix.CafeMessenger.Mcid", typeof(ResManager).Assembly);
                    mcidResMan = mng;
                }

                return mcidResMan;
            }
        }

        /// <summary>
        /// For example, GetIconImage("send", IconSize.Silver) maps Silver to S24, which gives "24"
        /// and then the name "ico_send_24".
        /// </summary>
        public static Bitmap GetIconImage(string name, IconSize size) {
			string sizestr = IconSizeString(size);
			return GetIconImage(name, sizestr);
		}

        public static Bitmap GetIconImage(string name) {
            // An empty size makes the overload below leave out the underscore, so this looks up
            // "ico_" plus the name with no suffix.
            return GetIconImage(name, string.Empty);
        }

        /// <summary>
        /// Another library's size enum (such as Gallatia.Forms.IconSize) is taken by member name.
        /// </summary>
        public static Bitmap GetIconImage(string name, Enum size) {
            // The conversion is by member name and not by number: ToString gives the foreign
            // member's name, and Enum.Parse throws ArgumentException if IconSize has no member
            // with that exact, case-sensitive name.
            return GetIconImage(name, (IconSize)Enum.Parse(typeof(IconSize), size.ToString()));
        }

        public static Bitmap GetIconImage(string name, string size) {
            // "ico_{name}_{size}" when size is not empty, for example "ico_close_16", and
            // "ico_close" when it is.
            string iconname = string.Format("ico_{0}{1}", name, size.Length == 0 ? string.Empty : "_" + size);
            object image = IconManager.GetObject(iconname);
            return (Bitmap)image;
        }

        public static Icon GetIcon(string name) {
            // The prefix here is "icon_", not "ico_", so Icon resources and Bitmap icon images
            // live under separate names in the same set.
            string iconname = string.Format("icon_{0}", name);
            object image = IconManager.GetObject(iconname);
            return (Icon)image;
        }

        private static string IconSizeString( IconSize size ) {
            string ret;
            switch( size ) {
                case IconSize.S16:	ret = "16";		break;
                case IconSize.S24:	ret = "24";		break;
                case IconSize.S32:	ret = "32";		break;
                case IconSize.S48:	ret = "48";		break;
                // Only reached by values cast from numbers outside 0 to 3, such as (IconSize)7,
                // which then produce the unsuffixed name.
                default:			ret = "";		break;
            }
            return ret;
        }

        public static Bitmap GetBackgroundImage( string name ) {
            return GetBackgroundImage( name, false );
        }

        public static Bitmap GetBackgroundImage( string name, bool isSilver ) {
            string imgName = string.Format( "bg_{0}", name );
            // The suffix follows the name, so GetBackgroundImage("main", true) looks up
            // "bg_main_silver".
            if( isSilver ) imgName += "_silver";
            object image = ImageManager.GetObject( imgName );
            return (Bitmap)image;
        }

        public static Bitmap GetControlImage( string name ) {
            return GetControlImage( name, false );
        }

        public static Bitmap GetControlImage( string name, bool isSilver ) {
            string imgName = string.Format( "ctrl_{0}", name );
            if( isSilver ) imgName += "_silver";
            object image = ImageManager.GetObject( imgName );
            return (Bitmap)image;
        }

        public static Bitmap GetShapeImage( string name ) {
            return GetShapeImage( name, false );
        }

        public static Bitmap GetShapeImage( string name, bool isSilver ) {
            string imgName = string.Format( "shape_{0}", name );
            if( isSilver ) imgName += "_silver";
            object image = ImageManager.GetObject( imgName );

            return (Bitmap)image;
        }

        public static Bitmap GetImage( string name ) {
            return ResManager.GetImage( name, false );
        }

        public static Bitmap GetImage( string name, bool isSilver ) {
            // No prefix is added here, so the caller passes the full resource name, for example
            // "logo", which becomes "logo_silver" in silver mode.
            string imgName = name;
            if( isSilver ) imgName += "_silver";
            object image = ImageManager.GetObject( imgName );

            return (Bitmap)image;
        }

        public static string GetString( string name ) {
            // Strings are read from the Images set, not the Icons set.
            string ret = ImageManager.GetString( name );
            // A missing string becomes an empty string, so callers never get null from this
            // method.
            if( ret == null ) ret = string.Empty;
            return ret;
        }

        public static Bitmap GetEmoticon( string name ) {
            return (Bitmap)EmoticonManager.GetObject( name );
        }

        public static Bitmap GetMcidImage( string name ) {
            object imgObj = McidResManager.GetObject( name );
            if( imgObj == null ) return null;
            return (Bitmap)imgObj;
        }

        public static string GetMcidString( string name ) {
            // Unlike GetString, a missing name returns null here.
            string strRes = McidResManager.GetString( name );
            return strRes;
        }

        public static Bitmap GetCapImage( string name ) {
            // For example, GetCapImage("top") looks up "cap_top" in the Images set.
            object obj = ImageManager.GetObject( "cap_" + name );
            if( obj == null ) return null;
            return (Bitmap)obj;
        }
	}
}
