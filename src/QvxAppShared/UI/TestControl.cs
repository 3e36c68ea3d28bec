/*
 * A panel whose whole content is the control built by EtoHelper.Xml() in the constructor.
 */
using Eto.Forms;
using Eto.Drawing;
using LanraVia;
using QvxAppShared.Resources;
using QvX.Extensions;
using LanraVia.Db;
using QvLoc;
using QvLoc.Resources;

namespace QvxAppShared.UI
{
    public class TestControl : Panel
    {
        public TestControl()
        {
            Content = EtoHelper.Xml();
        }
    }
}
