/*
 * Starts the Windows Forms application with one FontFactory window placed at screen position 100,
 * 100 and runs it until it closes.
 */
using System;

static class MainProgram
{
    /// <summary>
    /// Held statically so that NXFont.PathToNXStrokeScale can read this window's TrueType font.
    /// </summary>
    public static FontFactory.FontFactory myFontFactory;
    [STAThread]
    static void Main()
    {
        System.Windows.Forms.Application.EnableVisualStyles();
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
        myFontFactory = new FontFactory.FontFactory();
        myFontFactory.Left = 100;
        myFontFactory.Top = 100;
        System.Windows.Forms.Application.Run(myFontFactory);

    }
}
