// Replacement for macOS AppKit (Xamarin.Mac), which runs only on macOS: the members the first commit calls, doing
// the work on Linux. NSWorkspace opens the folder of the items with xdg-open; NSPasteboard holds typed data.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Foundation;

namespace AppKit
{
    public class NSApplication
    {
        // Cocoa needs its shared application set up before any window; the headless Eto platform needs nothing.
        public static void Init()
        {
        }
    }

    public class NSWorkspace
    {
        public static NSWorkspace SharedWorkspace { get; } = new NSWorkspace();

        // Shows the items in the file manager: each folder itself, the folder that holds each file.
        public void ActivateFileViewer(NSUrl[] fileUrls)
        {
            foreach (var folder in fileUrls.Select(u => Directory.Exists(u.Path) ? u.Path : Path.GetDirectoryName(u.Path)).Distinct())
            {
                Process.Start(new ProcessStartInfo("xdg-open") { ArgumentList = { folder }, UseShellExecute = false });
            }
        }
    }

    public enum NSDragOperation : ulong
    {
        Copy = 1,
    }

    public class NSDraggingInfo
    {
        public NSDraggingInfo(NSPasteboard pasteboard)
        {
            DraggingPasteboard = pasteboard;
        }

        public NSPasteboard DraggingPasteboard { get; }
    }

    public class NSPasteboard
    {
        // The uniform type identifiers of the pasteboard types.
        public static NSString NSStringType { get; } = new NSString("public.utf8-plain-text");
        public static NSString NSFilenamesType { get; } = new NSString("NSFilenamesPboardType");
        public static NSString NSUrlType { get; } = new NSString("public.url");

        readonly IDictionary<string, NSData> _items;

        public NSPasteboard(IDictionary<string, NSData> items)
        {
            _items = items;
        }

        public NSData GetDataForType(string dataType)
        {
            return _items.TryGetValue(dataType, out var data) ? data : null;
        }
    }
}
