/*
 * Base for settings classes: subclasses set ConfigureFile, and LoadConfigure hands it to the
 * static AppConfigManager only when that file exists.
 */
using System.IO;

namespace CafeRemote.Core.Configure
{   
    public abstract class AppConfigure
    {
        public string ConfigureFile { get; protected set; }   

        public virtual void LoadConfigure()
        {
            if(File.Exists(ConfigureFile) == true)
                AppConfigManager.Load(ConfigureFile);
        }
    }
}
