/*
 * Starts the Mac build by initializing Cocoa, setting up Eto, then running QvxApp with the
 * arguments.
 */
using System;

using AppKit;

namespace QvxAppShared.Mac
{
    public class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            NSApplication.Init();
            EtoStuffMac.SetupEto();

            new QvxApp(new Eto.Mac.Platform(), args).Run();


        }


    }
}
