// Stand-in for DevExpress (DevExpress.LookAndFeel and DevExpress.Skins), which no package registry
// serves. Skins are registered by name; the controls keep the Windows Forms look under Mono.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat }

    /// <summary>The look of a control, or of the whole program through Default.</summary>
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public LookAndFeelStyle Style { get; set; }
    }
}

namespace DevExpress.Skins
{
    /// <summary>
    /// Keeps the skins registered from skin assemblies. A skin assembly holds a public class with a
    /// string[] property named SkinInfo...: index 0 is the skin name, index 1 its resource prefix.
    /// </summary>
    public class SkinManager
    {
        private readonly List<string> _skinNames = new List<string>();

        public static SkinManager Default { get; } = new SkinManager();

        /// <summary>Title bars are drawn by the window manager here, so there is nothing to switch on.</summary>
        public static void EnableFormSkins() { }

        public void RegisterAssembly(Assembly assembly)
        {
            foreach (Type type in assembly.GetExportedTypes())
            {
                foreach (PropertyInfo property in type.GetProperties())
                {
                    if (!property.Name.StartsWith("SkinInfo") || property.PropertyType != typeof(string[]))
                        continue;
                    string[] info = (string[])property.GetValue(Activator.CreateInstance(type), null);
                    if (info != null && info.Length > 0 && !_skinNames.Contains(info[0]))
                        _skinNames.Add(info[0]);
                }
            }
        }
    }
}
