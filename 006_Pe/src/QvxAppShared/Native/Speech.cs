using AppKit;
using Pe;

namespace QvxAppShared.Native
{

    public class Speech
    {
        public static void Speak(string text, bool blocking)
        {

        }
    }

}
