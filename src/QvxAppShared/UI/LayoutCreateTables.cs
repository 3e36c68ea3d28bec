/*
 * Offers one checkbox-and-name row for each of five table types, each prefilled with a suggested
 * new table name. Selected converts between the ticked rows and a combined eDatatypes value.
 * NewTableNames returns the typed name of each ticked type.
 */
using System.Collections.Generic;
using Eto.Forms;
using LanraVia.Db;
using LanraVia.Db.Tables;
using LanraVia.Db.Views;
using LanraVia;
using QvxAppShared.Resources;
using static LanraVia.Db.EnumsConsts;
using QvxAppShared.Properties;
using LanraVia.Db.Objects;
using LanraVia.Db.Import;

namespace QvxAppShared.UI
{
    public class LayoutCreateTables:StackLayout
    {

        List<CheckboxTextbox<eDatatypes>> chkTables;

        public LayoutCreateTables(eDatatypes selected)
        {
            chkTables = new List<CheckboxTextbox<eDatatypes>>();
            chkTables.Add(CreateChkTable(eDatatypes.QvPois));
            chkTables.Add(CreateChkTable(eDatatypes.QvVectors));
            chkTables.Add(CreateChkTable(eDatatypes.Geopackages));
            chkTables.Add(CreateChkTable(eDatatypes.qvRasters));
            chkTables.Add(CreateChkTable(eDatatypes.QvRoutes));
            // This runs after all rows exist, because the setter only touches rows already in the
            // list. Ticking a row also enables its name box through the CheckboxTextbox handler.
            Selected = selected;

            Spacing = 6;
            Orientation = Orientation.Vertical;
            foreach (var c in chkTables) Items.Add(c);
        }

        private CheckboxTextbox<eDatatypes> CreateChkTable(eDatatypes eType)
        {
            // These are fixed pixel widths: 100 for the type label and 200 for the table name box.
            var w1 = 100;
            var w2 = 200;
            return new CheckboxTextbox<eDatatypes>(eType, DbHelper.DatatypesToString(eType), DbHelper.NewTableName(eType),w1, w2);
        }

        public Dictionary<eDatatypes, string> NewTableNames
        {
            get
            {
                var lst = new Dictionary<eDatatypes, string>();
                foreach (var c in chkTables)
                {
                    // Unticked rows are left out, so nothing ticked gives an empty dictionary.
                    // Each type is added only once, so keys cannot collide.
                    if (c.Checkbox.Checked.Value)
                    {
                        lst.Add(c.Data, c.Textbox.Text);
                    }
                }
                return lst;
            }
        }

        public eDatatypes Selected
        {
            get
            {
                eDatatypes selected = eDatatypes.None;
                foreach (var c in chkTables)
                {
                    if (c.Checkbox.Checked.Value == true)
                    {
                        // For example, with only the QvPois and QvRoutes rows ticked, the result
                        // is QvPois | QvRoutes. With no row ticked it stays None.
                        selected |= c.Data;
                    }
                }
                return selected;
            }
            set
            {
                foreach (var c in chkTables)
                {
                    // Every row is set, not only the matching ones, so rows whose type
                    // HelperX.IsFlagSet does not find in value get unticked.
                    c.Checkbox.Checked = HelperX.IsFlagSet((int)value, (int)c.Data);
                }
            }
        }
    }
}
