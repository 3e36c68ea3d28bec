/*
 * Queries the Wikidata SPARQL endpoint for places inside a box around the search center and turns
 * the JSON answer into map marks. Search fills the query text, downloads it and passes the JSON
 * and the search phrase to ParseData. ParseData deserializes the JSON into the nested result
 * classes, builds HTML info text per place, filters by phrase and drops repeated place URIs.
 * ParseLocation turns each point string into a Coordinate. Search also writes MaxResults and Url
 * back onto the job it receives.
 */
using Newtonsoft.Json;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Localization;
using LanraVia.Portal.OSM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace LanraVia.Portal
{
  public class Wikidata : IOnlinePortal
  {

    public static List<string> DefaultCategories = new List<string>() { "wikidatalocations" };

    public string Description
    {

      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return "Wikidata";
      }
    }

    public List<Category> Categories
    {

      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // A new list is built on every read, so changes a caller makes never reach later reads.
        var cl = new List<Category>();
        cl.Add(new Category() { Key = "wikidatalocations", Label = "Wikidata locations", Icon = "wikidata" });
        return cl;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    async Task<SearchResults> IOnlinePortal.Search(SearchJob thissearch)
    {
      var value = string.Empty;
      try
      {
        // The numbered slots are filled with Replace rather than string.Format, because the SPARQL
        // braces would make Format throw; {4} puts the app language ahead of the fixed fallback
        // languages.
        var query_template = @"SELECT DISTINCT ?place ?placeLabel ?placeDescription ?location WHERE
{
  SERVICE wikibase:box
  {
    ?place wdt:P625 ?location.
    bd:serviceParam wikibase:cornerWest 'Point({0} {1})'^^geo:wktLiteral.
    bd:serviceParam wikibase:cornerEast 'Point({2} {3})'^^ geo:wktLiteral.
  }
  SERVICE wikibase:label { bd:serviceParam wikibase:language '{4},en,fr,es'. }
  ?place(wdt:P31/wdt:P279*) wd:Q618123.
  {5}
}";

        // A zero radius or bad center returns an error result before any request is made.
        if (thissearch.Radius_meter == 0 || Coordinate.IsCoordinateOk(thissearch.Center) == false)
          return new SearchResults() { ErrorMessage = AppResources.SarchErrorNoArea };

        var r = thissearch.Radius_meter;
        var searchArea = new LocationArea(thissearch.Center, r);

        // West and south form the western corner, east and north the eastern one, each written
        // longitude first as the point literal needs.
        var q = query_template.Replace("{0}", Units.FormatDouble5US(searchArea.West));
        q = q.Replace("{1}", Units.FormatDouble5US(searchArea.South));
        q = q.Replace("{2}", Units.FormatDouble5US(searchArea.East));
        q = q.Replace("{3}", Units.FormatDouble5US(searchArea.North));
        q = q.Replace("{4}", AppResources.ResourceLanguage);
        q = q.Replace("{5}", ""); // noding at the moment

        // The job's MaxResults is overwritten, so the query always ends with " LIMIT 1000".
        thissearch.MaxResults = 1000;
        q += " LIMIT " + thissearch.MaxResults;
        var url = @"https://query.wikidata.org/sparql?format=json&query=";

        // The escaped full request is stored on the job so callers can see what was sent.
        thissearch.Url = Uri.EscapeUriString(url + q);

        var result = await HelperWeb.DownloadAsyncResult(thissearch.Url);
        // Download failures come back as an error result carrying the download's message.
        if (result.IsOk == false)
          return new SearchResults() { ErrorMessage = result.ErrorMessage };

        var json = result.ResultAsString;
        var results = ParseData(json, thissearch.Phrase);
        // The job's Tag is copied so a caller can match results to the search that made them.
        results.Tag = thissearch.Tag;
        return results;
      }
      catch (Exception exx)
      {
        return null;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private SearchResults ParseData(string json, string filter)
    {
      var results = new SearchResults();
      results.Marks = new List<IMarkEx>();

      try
      {

        var klist = new Dictionary<string, bool>();
        // TypeNameHandling None keeps type names inside the JSON from choosing which classes get
        // created.
        var q = JsonConvert.DeserializeObject<Rootobject>(json, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore, TypeNameHandling = TypeNameHandling.None });

        foreach (var b in q.results.bindings)
        {
          // The place URI is both the link shown in the info text and the key for dropping
          // repeats.
          var k = b.place.value;
          var mark = new PoiMark()
          {
            Coordinate = ParseLocation(b.location.value),
            Name = b.placeLabel.value,
            Symbol = "wikidata",
            Source = "@wikidata",
            Info = string.IsNullOrEmpty(b.placeDescription?.value) == false ? b.placeDescription?.value : ""
          };


          // create info text
          var infolist = new List<string>();
          infolist.Add(HelperX.HtmlLink(k, k));
          if (infolist.Count > 0)
          {
            var ichrome = string.Join("<p>", infolist.ToArray());
            var tic = "<html>{0}<p>{1}</html>";
            // The description is HTML-encoded with newlines turned into <br>, then the link
            // follows a <p>; a description "a\nb" gives "<html>a<br>b<p>" plus the link and
            // "</html>".
            mark.Info = string.Format(tic, WebUtility.HtmlEncode(mark.Info).Replace("\n", "<br>"), ichrome);
          }

          // An empty filter keeps every place; otherwise the name or the built info text, link
          // markup included, must contain the phrase.
          if (string.IsNullOrEmpty(filter) || mark.Name.ContainsCaseInvariant(filter) || mark.Info.ContainsCaseInvariant(filter))
          {
            // DISTINCT covers the location too, so a place with several coordinates returns
            // several rows; only the first is kept.
            if (klist.ContainsKey(k) == false)
            {
              var wp = new WaypointEx(mark);
              results.Marks.Add(wp);
              klist.Add(k, true);
            }
          }
        }
      }
      catch (Exception exx)
      {
        // A parse failure returns the marks gathered so far along with the error text.
        results.ErrorMessage = HelperX.CreateExeptionMessage(exx);
      }

      return results;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private Coordinate ParseLocation(string location)
    {
      var c = new Coordinate();
      // Point(15.59722 47.75)
      // longitude latitude
      var p = location.Replace("Point(", "").Replace(")", "").Split(' ');
      // Input that does not split into exactly two parts leaves the Coordinate at its defaults.
      if (p.Length == 2)
      {
        c.Longitude = Units.StringToDouble(p[0]);
        c.Latitude = Units.StringToDouble(p[1]);
      }
      return c;
    }


    // class definitions for simple way to get data from sparql json files
    public class Rootobject
    {
      public Head head { get; set; }
      public Results results { get; set; }
    }

    public class Head
    {
      public string[] vars { get; set; }
    }

    public class Results
    {
      public Binding[] bindings { get; set; }
    }

    /// <summary>
    /// Each property is named after a SELECT variable, so renaming a variable in the query stops
    /// that field from being filled.
    /// </summary>
    public class Binding
    {
      public Place place { get; set; }
      public Location location { get; set; }
      public Placelabel placeLabel { get; set; }
      public Placedescription placeDescription { get; set; }
    }

    public class Place
    {
      public string type { get; set; }
      public string value { get; set; }
    }

    public class Location
    {
      public string datatype { get; set; }
      public string type { get; set; }
      public string value { get; set; }
    }

    public class Placelabel
    {
      public string xmllang { get; set; }
      public string type { get; set; }
      public string value { get; set; }
    }

    public class Placedescription
    {
      public string xmllang { get; set; }
      public string type { get; set; }
      public string value { get; set; }
    }

  }
}
