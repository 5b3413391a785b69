// Stand-in for Borland's unit classes (namespace Borland.Vcl.Units) that the plug-ins call, and for
// the namespaces Borland.Vcl.Design and Borland.Delphi.Units that they import.
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Borland.Vcl.Units
{
    public static class ComObj
    {
    }

    public static class SysUtils
    {
        public static void Sleep(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }
    }

    public static class Controls
    {
        public const int mrOk = 1;
    }

    public static class Windows
    {
        public const uint MB_OK = 0;
        public const uint MB_ICONINFORMATION = 0x40;

        /// <summary>
        /// Copies a file, reading '\' as the directory separator; false on any failure.
        /// </summary>
        public static bool CopyFile(string lpExistingFileName, string lpNewFileName, bool bFailIfExists)
        {
            try
            {
                File.Copy(lpExistingFileName.Replace('\\', Path.DirectorySeparatorChar), lpNewFileName.Replace('\\', Path.DirectorySeparatorChar), !bFailIfExists);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The MB_ button and icon flags have the values of MessageBoxButtons and MessageBoxIcon,
        /// and the button pressed (IDOK 1, ...) that of DialogResult.
        /// </summary>
        public static int MessageBox(IntPtr hWnd, string lpText, string lpCaption, uint uType)
        {
            return (int)System.Windows.Forms.MessageBox.Show(Control.FromHandle(hWnd), lpText, lpCaption, (MessageBoxButtons)(uType & 0xF), (MessageBoxIcon)(uType & 0xF0));
        }
    }
}

namespace Borland.Vcl.Design
{
    // Makes the namespace exist for the plug-ins' using directives.
    internal static class DesignUnit
    {
    }
}

namespace Borland.Delphi.Units
{
    // Makes the namespace exist for the plug-ins' using directives.
    internal static class DelphiUnit
    {
    }
}
