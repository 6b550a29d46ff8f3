namespace CafeRemote.Core.Properties
{
    /// <summary>
    /// Strongly typed access to Properties/Resources.resx (public, because CafeRemote.Client reads it).
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("CafeRemote.Core.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        public static global::System.Drawing.Icon ico_Remote
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("ico_Remote"); }
        }
    }
}
