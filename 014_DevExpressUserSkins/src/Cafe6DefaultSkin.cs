/*
 * Exposes two fixed skin identifier strings through a stateless class.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;

namespace DevExpress.UserSkins {
    public class Cafe6DefaultSkin {
        public Cafe6DefaultSkin() { }
        /// <summary>
        /// Each read returns a new array, so changes by one caller never reach another.
        /// </summary>
        public string[] SkinInfo1 { get { return new string[] {"Cafe6_Default_Skin","cafe6_default_skin."};} }
    }
}
