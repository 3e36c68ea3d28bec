using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eto.Forms;
using LanraVia.Portal;
using LanraVia.Search;

namespace QvxAppShared
{
    public partial class QvxApp
    {
        /// <summary>
        /// The main window's search: a text (the search settings' last one to start with), run as the search settings
        /// describe it (where, the databases' marks, fields, region and radius, and the online portal their parameter
        /// names); the hits are listed in a message.
        /// </summary>
        static void ShowSearch()
        {
            var parameter = Settings.Search.Parameter ?? (Settings.Search.Parameter = new SearchParameter());
            var text = new TextBox { Text = parameter.TextToSearch };
            var dialog = new Dialog { Title = "Search", Content = new StackLayout { Items = { text } } };
            var find = new Button { Text = "Find" };
            find.Click += async (s, e) => { parameter.TextToSearch = text.Text; Helper.ShowMessage(await Search(parameter.TextToSearch)); };
            ((StackLayout)dialog.Content).Items.Add(find);
            dialog.ShowModal(MainWindow);
        }

        static async Task<string> Search(string text)
        {
            var search = Settings.Search;
            var center = search.Parameter.Center;
            // Where the search settings page says (the databases, online); in the databases the marks FindDbFilter names.
            var where = search.FindDbFilterMappage;
            var results = !where.HasFlag(eSearchInWhichDbsMappage.LocalDbs) ? new SearchResults()
                : await SearchTools.SeachDatabasesLocal(text, search.FindRegionFilterMap, search.FindRadiusMeter, center, center, search.SearchDbFlags, search.FindDbFilter, DatabaseFactory);
            foreach (var portal in where.HasFlag(eSearchInWhichDbsMappage.OnlinePortal) ? SearchParameter.GetSearchWhichPortal(search.Parameter.Where) : new List<eSearchWhere>())
                results.Join(await SearchTools.SeachAddressOnline(text, search.FindRegionFilterMap, search.FindRadiusMeter, center, center, portal));
            return results.ErrorMessage ?? string.Join("\n", results.Marks.Select(m => m.Mark.Name));
        }
    }
}
