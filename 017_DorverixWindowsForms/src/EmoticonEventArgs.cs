using System;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// An emoticon by name (with or without its tags, "/smile/" or "smile") or by id. A lookup
    /// such as <see cref="EmoticonUtil.FromName"/> fills in the rest; HasData then tells that it
    /// was found and ImageName is the path of its image.
    /// </summary>
    public class EmoticonEventArgs : EventArgs
    {
        public EmoticonEventArgs(string name)
        {
            Name = name;
        }

        public EmoticonEventArgs(uint id, string name, string imageName)
        {
            Id = id;
            Name = name;
            ImageName = imageName;
        }

        public uint Id { get; set; }

        public string Name { get; set; }

        public string ImageName { get; set; }

        public bool HasData => !string.IsNullOrEmpty(ImageName);
    }
}
