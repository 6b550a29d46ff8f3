namespace Dorverix.CafeMessenger.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dorverix.CafeMessenger.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static global::System.Drawing.Bitmap btn_DropDown {
            get {
                object obj = ResourceManager.GetObject("btn_DropDown", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap btn_face_defult_50 {
            get {
                object obj = ResourceManager.GetObject("btn_face_defult_50", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap btn_mainMenu_16 {
            get {
                object obj = ResourceManager.GetObject("btn_mainMenu_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap btn_refresh_16 {
            get {
                object obj = ResourceManager.GetObject("btn_refresh_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap btn_splitter_gray {
            get {
                object obj = ResourceManager.GetObject("btn_splitter_gray", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ctrl_call {
            get {
                object obj = ResourceManager.GetObject("ctrl_call", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ctrl_recvadd {
            get {
                object obj = ResourceManager.GetObject("ctrl_recvadd", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ctrl_recvlist {
            get {
                object obj = ResourceManager.GetObject("ctrl_recvlist", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ctrl_emoticon_tab_btn {
            get {
                object obj = ResourceManager.GetObject("ctrl_emoticon_tab_btn", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ctrl_unibox_all_del {
            get {
                object obj = ResourceManager.GetObject("ctrl_unibox_all_del", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ctrl_unibox_down {
            get {
                object obj = ResourceManager.GetObject("ctrl_unibox_down", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ctrl_unibox_search {
            get {
                object obj = ResourceManager.GetObject("ctrl_unibox_search", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ctrl_unibox_sel_del {
            get {
                object obj = ResourceManager.GetObject("ctrl_unibox_sel_del", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ctrl_unibox_splitter {
            get {
                object obj = ResourceManager.GetObject("ctrl_unibox_splitter", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ico_check_16 {
            get {
                object obj = ResourceManager.GetObject("ico_check_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ico_check_24 {
            get {
                object obj = ResourceManager.GetObject("ico_check_24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ico_file_save_16 {
            get {
                object obj = ResourceManager.GetObject("ico_file_save_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ico_layout_left_collapsed_16 {
            get {
                object obj = ResourceManager.GetObject("ico_layout_left_collapsed_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ico_layout_left_collapsed_24 {
            get {
                object obj = ResourceManager.GetObject("ico_layout_left_collapsed_24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ico_unified_history_16 {
            get {
                object obj = ResourceManager.GetObject("ico_unified_history_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ico_unified_history_24 {
            get {
                object obj = ResourceManager.GetObject("ico_unified_history_24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ico_unified_history_32 {
            get {
                object obj = ResourceManager.GetObject("ico_unified_history_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ico_unified_history_48 {
            get {
                object obj = ResourceManager.GetObject("ico_unified_history_48", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ico_user_add_16 {
            get {
                object obj = ResourceManager.GetObject("ico_user_add_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ico_user_add_24 {
            get {
                object obj = ResourceManager.GetObject("ico_user_add_24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap img_loginlogo {
            get {
                object obj = ResourceManager.GetObject("img_loginlogo", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mo_img_00 {
            get {
                object obj = ResourceManager.GetObject("mo_img_00", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mo_img_01 {
            get {
                object obj = ResourceManager.GetObject("mo_img_01", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mo_img_02 {
            get {
                object obj = ResourceManager.GetObject("mo_img_02", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mo_img_03 {
            get {
                object obj = ResourceManager.GetObject("mo_img_03", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mo_img_04 {
            get {
                object obj = ResourceManager.GetObject("mo_img_04", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mo_img_05 {
            get {
                object obj = ResourceManager.GetObject("mo_img_05", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mo_img_06 {
            get {
                object obj = ResourceManager.GetObject("mo_img_06", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mo_img_07 {
            get {
                object obj = ResourceManager.GetObject("mo_img_07", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static byte[] PhotoNone {
            get {
                object obj = ResourceManager.GetObject("PhotoNone", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
