/*
 * A details panel that shows and saves nothing, used as the base that other panels override.
 */
using System.Collections.Generic;
using Eto.Forms;
using LanraVia.Db;

namespace QvxAppShared.UI.Xplorer
{
    public class MoreInfoNone : Panel, IDetails
    {
        #region Constructor

        public MoreInfoNone()
        {
        }

        #endregion

        #region IDetails

        /// <summary>
        /// Each read returns a new empty list.
        /// </summary>
        public virtual List<Command> ToolbarCommands => new List<Command>();

        public virtual void Refresh()
        {
        }

        public virtual void SaveChanges(ref WhatsChanging changesSaved)
        {
        }

        #endregion
    }
}
