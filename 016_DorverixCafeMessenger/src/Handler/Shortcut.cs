namespace Dorverix.CafeMessenger.Handler
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Writes a Windows shell link (.lnk, the Shell Link binary format) to a local file or folder,
    /// with its command-line arguments, description and icon.
    /// </summary>
    internal class Shortcut
    {
        internal enum LinkType
        {
            File,
            Folder
        }

        private const int HasLinkInfo = 0x02;
        private const int HasName = 0x04;
        private const int HasWorkingDir = 0x10;
        private const int HasArguments = 0x20;
        private const int HasIconLocation = 0x40;
        private const int IsUnicode = 0x80;
        private const int SW_SHOWNORMAL = 1;
        private static readonly Guid LinkClsid = new Guid("00021401-0000-0000-C000-000000000046");

        private readonly LinkType _type;
        private string _path = string.Empty;
        private string _arguments = string.Empty;
        private string _description = string.Empty;
        private string _iconLocation = string.Empty;
        private int _iconIndex;

        public Shortcut(LinkType type)
        {
            _type = type;
        }

        public void SetPath(string path) { _path = path ?? string.Empty; }

        public void SetArguments(string arguments) { _arguments = arguments ?? string.Empty; }

        public void SetDescription(string description) { _description = description ?? string.Empty; }

        public void SetIconLocation(string path, int index)
        {
            _iconLocation = path ?? string.Empty;
            _iconIndex = index;
        }

        public void Save(string fileName)
        {
            int flags = HasLinkInfo | IsUnicode | HasWorkingDir;
            if (_description.Length > 0) flags |= HasName;
            if (_arguments.Length > 0) flags |= HasArguments;
            if (_iconLocation.Length > 0) flags |= HasIconLocation;

            using (BinaryWriter w = new BinaryWriter(File.Create(fileName)))
            {
                // ShellLinkHeader
                w.Write(0x4C);
                w.Write(LinkClsid.ToByteArray());
                w.Write(flags);
                w.Write(_type == LinkType.Folder ? 0x10 : 0x20);
                w.Write(0L); w.Write(0L); w.Write(0L);
                w.Write(0);
                w.Write(_iconIndex);
                w.Write(SW_SHOWNORMAL);
                w.Write((short)0); w.Write((short)0); w.Write(0); w.Write(0);

                // LinkInfo: a volume id and the local base path
                byte[] basePath = Encoding.Default.GetBytes(_path + "\0");
                byte[] volumeId = new byte[17];
                BitConverter.GetBytes(17).CopyTo(volumeId, 0);
                BitConverter.GetBytes(3).CopyTo(volumeId, 4);          // DRIVE_FIXED
                BitConverter.GetBytes(0x10).CopyTo(volumeId, 12);      // empty label right after
                int headerSize = 0x1C;
                int size = headerSize + volumeId.Length + basePath.Length + 1;
                w.Write(size);
                w.Write(headerSize);
                w.Write(1);                                            // VolumeIDAndLocalBasePath
                w.Write(headerSize);
                w.Write(headerSize + volumeId.Length);
                w.Write(0);
                w.Write(headerSize + volumeId.Length + basePath.Length);
                w.Write(volumeId);
                w.Write(basePath);
                w.Write((byte)0);

                // StringData
                if ((flags & HasName) != 0) WriteString(w, _description);
                WriteString(w, Path.GetDirectoryName(_path) ?? string.Empty);
                if ((flags & HasArguments) != 0) WriteString(w, _arguments);
                if ((flags & HasIconLocation) != 0) WriteString(w, _iconLocation);

                // TerminalBlock
                w.Write(0);
            }
        }

        private static void WriteString(BinaryWriter w, string value)
        {
            w.Write((ushort)value.Length);
            w.Write(Encoding.Unicode.GetBytes(value));
        }
    }
}
