using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// A Windows shortcut (.lnk) written through the shell's ShellLink COM object.
    /// </summary>
    public sealed class ShellLink : IDisposable
    {
        [ComImport, Guid("00021401-0000-0000-C000-000000000046")]
        private class CShellLink
        {
        }

        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("000214F9-0000-0000-C000-000000000046")]
        private interface IShellLinkW
        {
            void GetPath([MarshalAs(UnmanagedType.LPWStr)] StringBuilder file, int maxPath, IntPtr findData, uint flags);
            void GetIDList(out IntPtr idList);
            void SetIDList(IntPtr idList);
            void GetDescription([MarshalAs(UnmanagedType.LPWStr)] StringBuilder name, int maxName);
            void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string name);
            void GetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)] StringBuilder dir, int maxPath);
            void SetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)] string dir);
            void GetArguments([MarshalAs(UnmanagedType.LPWStr)] StringBuilder args, int maxPath);
            void SetArguments([MarshalAs(UnmanagedType.LPWStr)] string args);
            void GetHotkey(out short hotkey);
            void SetHotkey(short hotkey);
            void GetShowCmd(out int showCmd);
            void SetShowCmd(int showCmd);
            void GetIconLocation([MarshalAs(UnmanagedType.LPWStr)] StringBuilder iconPath, int maxPath, out int icon);
            void SetIconLocation([MarshalAs(UnmanagedType.LPWStr)] string iconPath, int icon);
            void SetRelativePath([MarshalAs(UnmanagedType.LPWStr)] string relativePath, uint reserved);
            void Resolve(IntPtr hwnd, uint flags);
            void SetPath([MarshalAs(UnmanagedType.LPWStr)] string file);
        }

        private IShellLinkW link = (IShellLinkW)new CShellLink();

        public string Arguments { get; set; }

        public string WorkingDirectory { get; set; }

        public string Target { get; set; }

        public string Description { get; set; }

        public string IconPath { get; set; }

        public void Save(string linkFile)
        {
            link.SetPath(Target);
            link.SetArguments(Arguments);
            link.SetWorkingDirectory(WorkingDirectory);
            link.SetDescription(Description);
            link.SetIconLocation(IconPath, 0);
            ((IPersistFile)link).Save(linkFile, true);
        }

        public void Dispose()
        {
            if (link != null)
            {
                Marshal.ReleaseComObject(link);
                link = null;
            }
        }
    }
}
