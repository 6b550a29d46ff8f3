/*
 * Assembly-level attribute holding the application version, parsed from text such as
 * "3.1.42-AB.7": Major.Func.Build before the first dash and SiteCode.SiteBuild after it. ToString
 * produces the same format. If parsing throws, SetVersion re-parses the previous ToString text to
 * restore the old values.
 */
namespace Dorverix.CafeMessenger
{
   using System;
   using System.Linq;

   [AttributeUsage(AttributeTargets.Assembly)]
   public class Version : Attribute
   {
      public Version() : this(string.Empty) { }

      public Version(string version)
      {
         SetVersion(version);
      }

      public int Major { get; internal set; }
      public int Func { get; internal set; }
      public int Build { get; internal set; }
      public string SiteCode { get; internal set; }
      public int SiteBuild { get; internal set; }

      /// <summary>
      /// Returns false for null or empty input without changing anything. A numeric part that fails
      /// to parse keeps its old value, so "2.x.5" sets Major 2 and Build 5 and leaves Func. Text
      /// without a dash clears SiteCode and sets SiteBuild to 0.
      /// </summary>
      internal bool SetVersion(string version)
      {
         if (string.IsNullOrEmpty(version))
         {
            return false;
         }
         var preVersion = this.ToString();
         var splitVersion = version.Split('-');
         var splitCode = splitVersion[0].Split('.');
         try
         {
            var tmpInt = Major;
            if (int.TryParse(splitCode[0], out tmpInt))
            {
               Major = tmpInt;
            }
            if (splitCode.Count() > 1)
            {
               tmpInt = Func;
               if (int.TryParse(splitCode[1], out tmpInt))
               {
                  Func = tmpInt;
               }
            }
            if (splitCode.Count() > 2)
            {
               tmpInt = Build;
               if (int.TryParse(splitCode[2], out tmpInt))
               {
                  Build = tmpInt;
               }
            }

            if (splitVersion.Count() > 1)
            {
               // Only the part between the first and second dash is read, and only its first two
               // dot-separated fields.
               var siteCodeArray = splitVersion[1].Split('.');
               SiteCode = siteCodeArray[0];
               if (siteCodeArray.Count() > 1)
               {
                  tmpInt = SiteBuild;
                  if (int.TryParse(siteCodeArray[1], out tmpInt))
                  {
                     SiteBuild = tmpInt;
                  }
               }
            }
            else
            {
               SiteCode = string.Empty;
               SiteBuild = 0;
            }
            return true;
         }
         catch (Exception ex)
         {
            LogUtil.ERROR("[Version.SetVersion] Version Parse Error! version:{0}  Ex:{1}", version, ex);
         }
         SetVersion(preVersion);
         return false;
      }

      public override string ToString()
      {
         var versionString = string.Format("{0}.{1}.{2}", Major, Func, Build);
         // The site part is appended only when SiteCode is non-empty. For example, 1.2.3 with site
         // AB build 4 gives "1.2.3-AB.4".
         if (!string.IsNullOrEmpty(SiteCode))
         {
            versionString += string.Format("-{0}.{1}", SiteCode, SiteBuild);
         }
         return versionString;
      }
   }
}
