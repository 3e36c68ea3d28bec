/*
 * Static drag-and-drop handlers for macOS: draggingUpdated accepts every drag as a copy, and
 * performDragOperation decodes dropped text or filenames from the pasteboard as UTF-8 and logs
 * them.
 */
using System;
using AppKit;
using Foundation;

namespace QvxAppShared.UI.DragDrop
{
    public class DragDropMac
    {
        /// <summary>
        /// Returns Copy whatever the sender holds.
        /// </summary>
        public static NSDragOperation draggingUpdated(NSDraggingInfo sender)
        {
            return NSDragOperation.Copy;
        }

        public static void performDragOperation(NSDraggingInfo sender)
        {
            string filename = "";
            var x = sender.DraggingPasteboard.GetDataForType((string)NSPasteboard.NSStringType);
            if (x != null)
            {
                string t = (string)NSString.FromData(x, NSStringEncoding.UTF8);
                System.Console.WriteLine("mac drop {0}", t);
                filename = t;
            }

            // Read after the string type, so when both are present the filenames data replaces the
            // string value.
            var y = sender.DraggingPasteboard.GetDataForType((string)NSPasteboard.NSFilenamesType);
            if (y != null)
            {
                string fname = (string)NSString.FromData(y, NSStringEncoding.UTF8);
                System.Console.WriteLine("mac drop {0}", fname);
                filename = fname;
            }

            NSData z = sender.DraggingPasteboard.GetDataForType((string)NSPasteboard.NSUrlType);
            if (filename != "")
            {
                Helper.Todo("need to test instead of isWindowLoaded, which is probably redundant, since we're registering draggingdropped after window has been loaded anyway" + filename);
            }
        }
    }
}
