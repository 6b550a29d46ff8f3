/*
 * Wraps five embedded resource tables (text, menu, config, image and site settings) and builds
 * lookup keys for strings and images from names, enum values and sizes. A string lookup searches
 * the text, menu and config tables in turn and yields an empty string when none has the key. Image
 * lookups return null when the key is missing or the object is not an Image, and site strings get
 * the web server address substituted in.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Core;

namespace Dorverix.CafeMessenger
{
    internal sealed class ResLocalizer
    {
        private ResourceManager _textResManager;
        internal ResourceManager TextResourceManager
        {
            get { return _textResManager; }
        }
        private ResourceManager _menuResManager;
        internal ResourceManager MenuResourceManager
        {
            get { return _menuResManager; }
        }
        private ResourceManager _confResManager;
        internal ResourceManager ConfigResourceManager
        {
            get { return _confResManager; }
        }
        private ResourceManager _imageResManager;
        internal ResourceManager ImageResourceManager
        {
            get { return _imageResManager; }
        }
        private ResourceManager _siteResManager;
        internal ResourceManager SiteResourceManager
        {
            get { return _siteResManager; }
        }

        public ResLocalizer()
        {
            CreateResourceManager();
        }

        /// <summary>
        /// Each old manager, if one exists, releases its cached resource sets before being
        /// replaced; on first construction all are null, so this only matters if the method runs
        /// again.
        /// </summary>
        private void CreateResourceManager()
        {
            if (_textResManager != null)
            {
                _textResManager.ReleaseAllResources();
            }
            _textResManager = new ResourceManager("Dorverix.CafeMessenger.LocalizationResources.LocalizationResText", typeof(ResLocalizer).Assembly);

            if (_menuResManager != null)
            {
                _menuResManager.ReleaseAllResources();
            }
            _menuResManager = new ResourceManager("Dorverix.CafeMessenger.LocalizationResources.LocalizationResMenu", typeof(ResLocalizer).Assembly);

            if (_confResManager != null)
            {
                _confResManager.ReleaseAllResources();
            }
            _confResManager = new ResourceManager("Dorverix.CafeMessenger.LocalizationResources.LocalizationResConfig", typeof(ResLocalizer).Assembly);

            if (_imageResManager != null)
            {
                _imageResManager.ReleaseAllResources();
            }
            _imageResManager = new ResourceManager("Dorverix.CafeMessenger.LocalizationResources.LocalizationResImage", typeof(ResLocalizer).Assembly);

            if (_siteResManager != null)
            {
                _siteResManager.ReleaseAllResources();
            }
            _siteResManager = new ResourceManager("Dorverix.CafeMessenger.LocalizationResources.LocalizationResSiteSetting", typeof(ResLocalizer).Assembly);
        }

        internal string GetString(StringID id)
        {
            // The enum converts to its member name, so a member named Title is looked up as
            // "Sid.Title".
            string name = "Sid." + id;

            return GetString(name);
        }

        internal string GetString(string name)
        {
            // Order matters: a key defined in several tables resolves to the text table's value,
            // and the empty-string fallback means callers never receive null.
            string value = TextResourceManager.GetString(name);

            if (value == null)
            {
                value = MenuResourceManager.GetString(name);
            }

            if (value == null)
            {
                value = ConfigResourceManager.GetString(name);
            }

            if (value == null)
            {
                value = String.Empty;
            }

            return value;
        }

        internal Image GetImage(string name)
        {
            return ImageResourceManager.GetObject(name) as Image;
        }

        internal Image GetIconImage(string name, string size)
        {
            // An empty size leaves no suffix: name "home" with size "" gives "ico_home", and with
            // "16" gives "ico_home_16". Unlike the status keys, this key is not lowercased.
            string iname = string.Format("ico_{0}{1}", name, size.Length == 0 ? string.Empty : "_" + size);
            Image img = ImageResourceManager.GetObject(iname) as Image;
            if(img != null)
                return img;

            // When the localized table has no such image, the lookup is handed to ResManager with
            // a size chosen by UIUtils.IsSilverMode; the size string passed in is not used there.
            return ResManager.GetIconImage(name, ( UIUtils.IsSilverMode ? IconSize.Silver : IconSize.Normal ));
        }

        internal Image GetStatusImage(StatusType status, int size)
        {
            // The key uses the status code name from ClientUtils rather than the enum name and is
            // then lowercased: a code name "Online" with size 16 gives "sta_online_16".
            string iname = string.Format("sta_{0}_{1}", ClientUtils.GetStatusInfo(status).CodeName, size);
            return ImageResourceManager.GetObject(iname.ToLower()) as Image;
        }

        internal Image GetStatusImageEx(StatusType status, int size)
        {
            // The Ex form inserts "ic" before the size, for example "sta_online_ic_16".
            string iname = string.Format("sta_{0}_ic_{1}", ClientUtils.GetStatusInfo(status).CodeName, size);
            return ImageResourceManager.GetObject(iname.ToLower()) as Image;
        }

        internal Image GetPhoneStatusImage(PhoneStatusType status, int size)
        {
            // Phone statuses follow the same scheme, with the "psta_" prefix and ClientUtils'
            // phone status code names.
            string iname = string.Format("psta_{0}_{1}", ClientUtils.GetPhoneStatusInfo(status).CodeName, size);
            return ImageResourceManager.GetObject(iname.ToLower()) as Image;
        }
        internal Image GetPhoneStatusImageEx(PhoneStatusType status, int size)
        {
            string iname = string.Format("psta_{0}_ic_{1}", ClientUtils.GetPhoneStatusInfo(status).CodeName, size);
            return ImageResourceManager.GetObject(iname.ToLower()) as Image;
        }

        internal Image GetButtonFaceImage(string name, int size)
        {
            string iname = string.Format("btn_face_{0}", name);

            // A size of zero or less leaves the key without a size: "ok" gives "btn_face_ok",
            // while size 24 gives "btn_face_ok_24".
            if(size>0)
            {
                iname += "_"+size;
            }
            return ImageResourceManager.GetObject(iname.ToLower()) as Image;
        }

        internal string GetSiteString(string name)
        {
            // Only the site table is searched; a missing key returns an empty string before any
            // placeholder substitution.
            string value = SiteResourceManager.GetString(name);
            if (value == null)
            {
                return String.Empty;
            }
            // The site's web server (its address and cafeWebPort) stands in the URLs as {cafeWeb}.
            return value.Replace("{cafeWeb}", SystemLoader.SiteInfo.Server.CafeWebIP + ":" + SystemLoader.SiteInfo.Server.CafeWebPort);
        }

    }

}
