/*
 * Turns a Mapsforge-style XML render theme into drawing styles for vector map items, and can also
 * import such a theme with its icons for storage. SetRenderTheme parses the stored XML and icon
 * blob, numbers line and area instructions for draw order, and clears cached styles.
 * GetStyleRender and MapsforgeGetStyle then match an item's tag string against the rule tree and
 * turn each matching instruction into a SingleStyle. The result is kept on the shared Style object
 * so later calls reuse it. The import constructor, Save and AddIcon form a separate path that
 * embeds icon bytes, read through a caller-supplied reader, into a RenderTheme record added to a
 * VectorMap.
 */
using Newtonsoft.Json;
using LanraVia.Cyterix.Xml.MapsForge;
using LanraVia.Cyterix.Qmf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace LanraVia.Cyterix
{
    public class RenderThemeEx
    {
        /// <summary>
        /// Only the import constructor and Save use this record.
        /// </summary>
        RenderTheme _renderThemeDb = null;
        /// <summary>
        /// Parsed theme tree, set by SetRenderTheme or Save. Every rule lookup reads it, so styles
        /// can only come from rules after one of those has run.
        /// </summary>
        rendertheme _renderThemeMapsforge = null;

        #region Render Styles

        /// <summary>
        /// Fixed entries are added first. Id 100001 draws the bounding box as a thin green line. Id
        /// 100002 draws selection at size 15 with draw order 1000000, far above any theme order. Id
        /// 100000 is the fallback with empty tags, used for any StyleId not in the table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RenderThemeEx(IEnumerable<StyleTags> styletags)
        {
            // The table must exist before AddLineStyle, which adds into it.
            _renderStyles = new Dictionary<int, Style>();

            //render mbr box
            AddLineStyle(new StyleTags() { Id = 100001, Tags = "map_boundingbox" }, HelperX.Rgb2Color(0, 255, 0), 1, 0);
            //render selected
            AddLineStyle(new StyleTags() { Id= 100002, Tags = "selected" }, HelperX.Argb2Color(128, 0, 0, 255), 15, 1000000);
            //render unknown style ids (no tags, so they get the default styles)
            _renderStyles.Add(100000, new Style() { Tags = new StyleTags() { Id = 100000, Tags = "" } });
            //render default icon
            _defaultImage = HelperX.ReadImageFromResource($"{typeof(RenderThemeEx).Namespace}.default_undefined.png", null);

            // Caller entries are added afterwards and skipped when their Id is already present.
            // They cannot replace the three fixed ids, and a repeated Id keeps its first tags.
            foreach (var a in styletags)
                if (!_renderStyles.ContainsKey(a.Id))
                    _renderStyles.Add(a.Id, new Style() { Tags = a });
        }


        /// <summary>
        /// A null theme is ignored and the current one stays. Otherwise the XML and icon blob are
        /// decoded, both lazy caches are dropped, and draw orders are numbered before any style is
        /// built, because GetStyleFromRules reads those Draworder values. Styles with ids below
        /// 100000 or from 10000000 up are reset so they are rebuilt from the new rules. Ids from
        /// 100000 to 9999999 keep what they hold, including fallback styles added earlier.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRenderTheme(RenderTheme rendertheme, Func<string, byte[]> readiconfunc = null)
        {
            if (rendertheme == null)
                return;
            Name = rendertheme.Name;
            _renderThemeMapsforge = HelperX.DeserialiseXmlString<rendertheme>(rendertheme.Xml, out _);
            _icons = HelperX.DeserialiseJsonBinary<Dictionary<string, byte[]>>(rendertheme.Icons);
            _readIconFunc = readiconfunc;
            // Without this, caches built from the previous theme would keep its styles and keys.
            _mapsforgeStyleCache = null;
            _mapsforgeAllKeys = null;
            // One counter is shared by the whole recursive walk, so numbers keep rising across
            // nested rules.
            int draworder = 0;
            ComputeDraworders(_renderThemeMapsforge.rule, ref draworder);
            // reset render styles
            foreach (var style in _renderStyles)
                if (style.Key < 100000 || style.Key >= 10000000)
                    style.Value.Reset();
            // Without a mapbackground attribute, BackColor keeps whatever value it had before.
            if (!string.IsNullOrEmpty(_renderThemeMapsforge.mapbackground))
                BackColor = ToIntARGB(_renderThemeMapsforge.mapbackground);
            // Set from whether qvrendermode contains overlayrenderall, checked through
            // ContainsCaseInvariant.
            OverlayRenderAreas = _renderThemeMapsforge.qvrendermode.ContainsCaseInvariant("overlayrenderall");
        }

        #endregion


        #region Properties

        /// <summary>
        /// Stays null until a theme with mapbackground is set; the value comes from ToIntARGB.
        /// </summary>
        public int? BackColor { get; set; }
        public bool OverlayRenderAreas { get; set; }
        public string Name { get; private set; }

        #endregion


        #region Styles

        /// <summary>
        /// For a Poi, returns the image of the first style marked IsPoi, building node styles on
        /// first use. Other item types, and styles without such an image, give null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] GetStyleIconPoi(IVectorMapItem item)
        {
            if (item is Poi)
                return GetStyleRender(item).Styles.Where(s => s.IsPoi).FirstOrDefault()?.Image;
            return null;
        }

        #endregion


        #region geojson

        /// <summary>
        /// Ignores keyvalue and returns a new style on each call: red, size 5, Flagstyle 0, draw
        /// order 100.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SingleStyle GetStyleMapsforge(string keyvalue)
        {
            return new SingleStyle() { Color = HelperX.Rgb2Color(255, 0, 0), Size = 5, Flagstyle = 0, Draworder = 100 };
        }

        #endregion


        #region Renderstyles

        /// <summary>
        /// Looks up the Style by StyleId, falling back to 100000, and fills it lazily. A Line gets
        /// way styles and a Poi gets node styles from the theme rules on first request. If the
        /// rules give none, fixed defaults are added and Unknown is set, so the rules are not
        /// searched again until SetRenderTheme resets that style. Because the Style object is
        /// shared, every item with the same StyleId, and every unknown id through 100000, sees the
        /// same styles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Style GetStyleRender(IVectorMapItem item)
        {
            var styles = _renderStyles.ContainsKey(item.StyleId) ? _renderStyles[item.StyleId] : _renderStyles[100000];
            if (item is Line)
            {
                if (!styles.HasWayStyles)
                {
                    // try to find in renderstyles
                    GetStyleFromRules(styles, "way");
                    if (!styles.HasWayStyles)
                    {
                        // create default styles
                        styles.AddStyle(new SingleStyle() { Flagstyle = 0, Color = black, Size = 1, Draworder = 100000, Dashes=new int[] { 1, 1 } }, "way");
                        styles.Unknown = true;
                    }
                }
                return styles;
            }

            if (item is Poi)
            {
                if (!styles.HasNodeStyles)
                {
                    // try to find in renderstyles
                    GetStyleFromRules(styles, "node");
                    // If no rule matched, the default node look is the fallback image at order
                    // 20000 plus a size-10 black caption style at 29990.
                    if (!styles.HasNodeStyles)
                    {
                        // create default styles
                        styles.AddStyle(new SingleStyle() { Flagstyle = 3, Draworder = 20000, Image = _defaultImage, ImageSrc = "defaultimage" }, "node");
                        styles.AddStyle(new SingleStyle() { Flagstyle = 2, Draworder = 29990, Size=10, Color=black }, "node");
                        styles.Unknown = true;
                    }
                }

                return styles;
            }

            // The type check is exact, so types derived from Tile get no tile style. The Flagstyle
            // 20 entry is added once per Style.
            if (item.GetType() == typeof(Tile) && !styles.HasTileStyles)
            {
                styles.AddStyle(new SingleStyle() { Flagstyle = 20, Draworder = 0 }, "tile");
                return styles;
            }

            return styles;
        }

        /// <summary>
        /// Plain lookup with the same fallback to 100000, but without filling styles from rules.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Style GetStyleRender_old(IVectorMapItem item)
        {
            if (!_renderStyles.ContainsKey(item.StyleId))
                return _renderStyles[100000];
            var styles = _renderStyles[item.StyleId];
            return styles;
        }

        #endregion


        #region Mapsforge

        /// <summary>
        /// Distinct rule keys of the whole theme, in first-seen order. The list is built on first
        /// read, dropped by SetRenderTheme, and needs a loaded theme.
        /// </summary>
        public List<string> MapsforgeAllKeys
        { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_mapsforgeAllKeys == null)
                {
                    _mapsforgeAllKeys = new List<string>();
                    CollectAllKeys(_mapsforgeAllKeys, _renderThemeMapsforge.rule);
                }
                return _mapsforgeAllKeys;
            }
        }

        /// <summary>
        /// Builds styles for a raw tag string that has no StyleId and caches them by that string;
        /// null or empty input gives null. The cache key holds only keyvalues, so once a string has
        /// been requested as way, a later node request returns the way-built style.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Style MapsforgeGetStyle(string keyvalues, string way_or_node)
        {
            if (string.IsNullOrEmpty(keyvalues))
                return null;

            if (_mapsforgeStyleCache == null)
                _mapsforgeStyleCache = new Dictionary<string, Style>();

            if (!_mapsforgeStyleCache.ContainsKey(keyvalues))
            {
                var styles = new Style() { Tags = new StyleTags() { Tags = keyvalues } };
                GetStyleFromRules(styles, way_or_node);
                _mapsforgeStyleCache.Add(keyvalues, styles);
            }
            return _mapsforgeStyleCache[keyvalues];
        }

        /// <summary>
        /// Resolves the string as a node and returns its first IsPoi image as base64, or null when
        /// there is none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string MapsforgeLoadImageBase64(string keyvalues)
        {
            var image = MapsforgeGetStyle(keyvalues, "node")?.Styles.Where(s => s.IsPoi).FirstOrDefault()?.Image;
            if (image == null)
                return null;
            return image.ArrayToBase64String();
        }

        #endregion

        #region private

        /// <summary>
        /// Parses the tag string and gathers every matching render instruction in theme order, each
        /// with its rule's zoom range. It then appends one SingleStyle per instruction, or one per
        /// caption, to styles under way_or_node. A tag string containing land-polygons skips line
        /// strokes and area outlines, so only fills and symbols are kept for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetStyleFromRules(Style styles, string way_or_node)
        {
            bool unhibywanderer = styles.Tags.Tags.Contains("land-polygons");
            var ris = new List<Tuple<object, byte, byte>>();
            var tagslist = new TagsList(styles.Tags.Tags);
            CollectAllRenderInstructions(ris, way_or_node, tagslist, _renderThemeMapsforge.rule);
            // The layer tag is scaled by 100 and added only to line draw orders. For example,
            // layer 2 moves a line numbered 10005 to 10205, and negative layers move it down.
            int layer = tagslist.GetValueInt("layer") * 100;
            
            foreach (var ri in ris)
            {
                byte minzoom = ri.Item2;
                byte maxzoom = ri.Item3;
                // A maxzoom of 0 is taken as no upper limit and widened to 32.
                if (maxzoom == 0)
                    maxzoom = 32;
                // The type comparison is exact, so each instruction goes to at most one branch
                // below. Captions arrive as the rule's whole array.
                var tt = ri.Item1.GetType();
                if (tt == typeof(renderthemeRuleLine) && !unhibywanderer)
                {
                    var xx = ri.Item1 as renderthemeRuleLine;
                    // A pattern image takes precedence over a stroke color; a line with neither
                    // adds nothing.
                    if (!string.IsNullOrEmpty(xx.src))
                        styles.AddStyle(new SingleStyle() { ImageSrc = xx.src, Image= ToImage(xx.src), Size = ToSize(xx.strokewidth), Flagstyle = 0, Draworder = xx.Draworder + layer, MinZoom = minzoom, MaxZoom = maxzoom }, way_or_node);
                    else if (!string.IsNullOrEmpty(xx.stroke))
                        styles.AddStyle(new SingleStyle() { Color = ToIntARGB(xx.stroke), Size = ToSize(xx.strokewidth), Dashes = ToDashes(xx.strokedasharray), Flagstyle = 0, Draworder = xx.Draworder + layer, MinZoom = minzoom, MaxZoom = maxzoom }, way_or_node);
                    continue;
                }
                if (tt == typeof(renderthemeRuleLineSymbol))
                {
                    var xx = ri.Item1 as renderthemeRuleLineSymbol;
                    // Line symbols get the fixed order 29999, below path text and captions.
                    if (!string.IsNullOrEmpty(xx.src))
                        styles.AddStyle(new SingleStyle() { ImageSrc = xx.src, Image = ToImage(xx.src), Flagstyle = 0, Draworder = 29999, MinZoom = minzoom, MaxZoom = maxzoom }, way_or_node);
                    continue;
                }
                if (tt == typeof(renderthemeRuleArea))
                {
                    var xx = ri.Item1 as renderthemeRuleArea;
                    // The outline uses Flagstyle 11 and the fill Flagstyle 1, both at the area's
                    // own order with no layer offset. A fill color wins over a pattern image.
                    if (xx.stroke != null && !unhibywanderer)
                        styles.AddStyle(new SingleStyle() { Color = ToIntARGB(xx.stroke), Size = ToSize(xx.strokewidth), Flagstyle = 11, Draworder = xx.Draworder, MinZoom = minzoom, MaxZoom = maxzoom }, way_or_node);
                    if (xx.fill != null)
                        styles.AddStyle(new SingleStyle() { Color = ToIntARGB(xx.fill), Size = 1, Flagstyle = 1, Draworder = xx.Draworder, MinZoom = minzoom, MaxZoom = maxzoom }, way_or_node);
                    else if (!string.IsNullOrEmpty(xx.src) )
                        styles.AddStyle(new SingleStyle() { ImageSrc = xx.src, Image = ToImage(xx.src), Size = 1, Flagstyle = 1, Draworder = xx.Draworder, MinZoom = minzoom, MaxZoom = maxzoom }, way_or_node);
                    continue;
                }

                if (tt == typeof(renderthemeRuleSymbol))
                {
                    var xx = ri.Item1 as renderthemeRuleSymbol;
                    if (!string.IsNullOrEmpty(xx.src))
                    {
                        string src = xx.src;
                        // The placeholder icon_tag_value takes the file name from the item's own
                        // icon tag.
                        if (src == "icon_tag_value")
                            src = tagslist.GetValueString("icon"); 
                        styles.AddStyle(new SingleStyle() { ImageSrc = src, Image = ToImage(src), Flagstyle = 3, Draworder = 20000, MinZoom = minzoom, MaxZoom = maxzoom }, way_or_node);
                    }
                    continue;
                }
                if (tt == typeof(renderthemeRulePathText))
                {
                    var xx = ri.Item1 as renderthemeRulePathText;
                    // This exact combination (no fill, dark stroke, width 0.9) becomes dark text
                    // with a white stroke. The change is written onto the rule object itself, so
                    // it persists for later lookups and the condition no longer matches
                    // afterwards.
                    if (xx.fill == null && xx.stroke == "#3a3836" && (float)xx.strokewidth == 0.9f)
                    { 
                        xx.fill = "#3a3836";
                        xx.stroke = "#ffffff";
                    }
                    styles.AddStyle(new SingleStyle() { Size = (float)xx.fontsize, Color = ToIntARGB(xx.fill), Bold = xx.fontstyle == "bold", Size2 = (float)xx.strokewidth, Color2 = ToIntARGB(xx.stroke), Flagstyle = 4, Draworder = 30000, MinZoom = minzoom, MaxZoom = maxzoom, K = xx.k }, way_or_node);
                    continue;
                }
                if (tt == typeof(renderthemeRuleCaption[]))
                {
                    foreach (var caption in (ri.Item1 as renderthemeRuleCaption[]))
                    {
                        var style = new SingleStyle() { ImageSrc = caption.src, Image = ToImage(caption.src), Dy = (int)caption.dy, Size = (float)caption.fontsize, Color = ToIntARGB(caption.fill), Bold = caption.fontstyle == "bold", Size2 = (float)caption.strokewidth, Color2 = ToIntARGB(caption.stroke), Flagstyle = 2, MinZoom = minzoom, MaxZoom = maxzoom, K = caption.k };
                        // Text-only captions are ordered by size: font size 12 gives 29988, so
                        // larger text gets a lower order. Captions with an image go to 35000,
                        // above all text.
                        style.Draworder = style.Image == null ? 30000 - (int)caption.fontsize : 35000;
                        styles.AddStyle(style, way_or_node);
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// Walks every rule regardless of matching and gathers its '|'-separated keys, skipping
        /// empty keys and '*'. The Contains check keeps the list free of duplicates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CollectAllKeys(List<string> keys, renderthemeRule[] rules)
        {
            foreach (var xxx in rules)
            {
                if (!string.IsNullOrEmpty(xxx.k) && xxx.k != "*")
                    foreach (var yyy in xxx.k.Split('|'))
                        if (!keys.Contains(yyy))
                            keys.Add(yyy);
                if (xxx.rule != null)
                    CollectAllKeys(keys, xxx.rule);
            }
        }

        /// <summary>
        /// Walks the rule tree depth-first. Children are visited only when their parent matches,
        /// and a matched rule with closed set to yes is skipped together with its children. Each
        /// instruction carries the zoom range of the rule that directly holds it, not of its
        /// ancestors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CollectAllRenderInstructions(List<Tuple<object, byte, byte>> ris, string e, TagsList tagslist, renderthemeRule[] rules)
        {
            foreach (var rule in rules)
            {
                if (MatchAll(rule, e, tagslist))
                {
                    if (!string.IsNullOrEmpty(rule.closed) && rule.closed == "yes")
                        continue;

                    if (rule.line != null)
                        foreach (var line in rule.line)
                            ris.Add(Tuple.Create<object, byte, byte>(line, rule.zoommin, rule.zoommax));

                    if (rule.area != null)
                        foreach (var area in rule.area)
                            ris.Add(Tuple.Create<object, byte, byte>(area, rule.zoommin, rule.zoommax));

                    if (rule.pathText != null)
                        ris.Add(Tuple.Create<object, byte, byte>(rule.pathText, rule.zoommin, rule.zoommax));

                    if (rule.caption != null)
                        ris.Add(Tuple.Create<object, byte, byte>(rule.caption, rule.zoommin, rule.zoommax));

                    if (rule.symbol != null)
                        ris.Add(Tuple.Create<object, byte, byte>(rule.symbol, rule.zoommin, rule.zoommax));

                    if (rule.lineSymbol != null)
                        ris.Add(Tuple.Create<object, byte, byte>(rule.lineSymbol, rule.zoommin, rule.zoommax));

                    if (rule.rule != null)
                        CollectAllRenderInstructions(ris, e, tagslist, rule.rule);
                }
            }
        }

        /// <summary>
        /// A rule matches when its element is any or equals e, and at least one tag pair satisfies
        /// both its k and v patterns. A v containing '~' also matches when rule.k is not found in
        /// tagslist.AllKeyValues, which lets the rule accept items that lack the key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool MatchAll(renderthemeRule rule, string e, TagsList tagslist)
        {
            bool match = rule.e == "any" || rule.e == e;
            if (!match)
                return false;
            if (rule.v.Contains("~"))
            {
                if (!tagslist.AllKeyValues.Contains(rule.k))
                    return true;
            }
            for (int i = 0; i < tagslist.Count; i++)
                if (MatchContains(rule.k, tagslist.K[i]) && MatchContains(rule.v, tagslist.V[i]))
                    return true;
            return false;
        }

        /// <summary>
        /// Patterns are checked in this order. '*' matches anything. A leading '!' matches when v
        /// is not in the '|' list after it. A trailing '*' removes every '*' and does a prefix
        /// test, so motor* matches motorway. Otherwise v must equal one entry of the '|' list, such
        /// as primary|secondary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool MatchContains(string values, string v)
        {
            if (values == "*")
                return true;
            if (values.StartsWith("!") )
                return !values.Substring(1).Split('|').Contains(v);
            if (values.EndsWith("*"))
                return v.StartsWith(values.Replace("*", ""));
            return values.Split('|').Contains(v);
        }

        /// <summary>
        /// Empty input gives 0. The length check counts any '#', so #ff0000 (7 characters) gets
        /// alpha forced to 0xFF and becomes 0xFFFF0000, while #80ff0000 (9 characters) keeps its
        /// own alpha 0x80.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ToIntARGB(string hex)
        {
            if (string.IsNullOrEmpty(hex))
                return 0;
            var i = Convert.ToInt32(hex.Replace("#", ""), 16);
            if (hex.Length < 8)
                i |= unchecked((int)0xFF000000);
            return i;
        }

        /// <summary>
        /// Splits comma-separated integer dash lengths. Entries that fail to parse, or are zero,
        /// become 1, so "10,0,x" gives {10,1,1}. Null or empty input gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int[] ToDashes(string dashes)
        {
            if (!string.IsNullOrEmpty(dashes))
            {
                var idashes = dashes.Split(',');
                var ixd = new int[idashes.Length];
                for (int i = 0; i < idashes.Length; i++)
                {
                    int.TryParse(idashes[i], out ixd[i]);
                    if (ixd[i] == 0)
                        ixd[i] = 1;
                }
                return ixd;
            }
            return null;
        }

        /// <summary>
        /// Scales theme widths by 2.8 with a floor of 0.1: 0.5 gives 1.4, and 0 gives 0.1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private float ToSize(decimal size)
        {
            var zz = (float)size * 2.8f;
            if (zz < 0.1f)
                zz = 0.1f;
            return zz;
        }

        /// <summary>
        /// Empty sources, and sources containing shield, give null without the default image.
        /// Otherwise the theme's icon table is used when one exists. Only when there is no table at
        /// all are icons fetched through the reader and kept in _imageCache, which SetRenderTheme
        /// does not clear. Any source still unresolved gets _defaultImage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] ToImage(string src)
        {
            byte[] image = null;
            if (!string.IsNullOrEmpty(src))
                if (!src.Contains("shield"))
                {
                    if (_icons != null && _icons.ContainsKey(src))
                    {
                        image = _icons[src];
                    }
                    else
                    if (_icons == null && _readIconFunc != null)
                    {
                        if (!_imageCache.ContainsKey(src))
                        {
                            image = _readIconFunc(src);
                            _imageCache.AddItem(src, image);
                        }
                        image = _imageCache.GetItem(src);
                    }
                    if (image == null)
                        image = _defaultImage;
                }

            return image;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ComputeDraworders(renderthemeRule[] rules, ref int draworder)
        {
            foreach (var rule in rules)
            {
                if (rule.line != null)
                foreach (var line in rule.line)
                {
                    draworder++;
                    line.Draworder = 10000 + draworder;
                }
                if (rule.area != null)
                foreach (var area in rule.area)
                {
                    draworder++;
                    area.Draworder = 1000 + draworder;
                }
                if (rule.rule != null)
                    ComputeDraworders(rule.rule, ref draworder);
            }
        }

        /// <summary>
        /// Dictionary.Add throws if the Id is already present.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddLineStyle(StyleTags styletag, int color, int size, int draworder)
        {
            var style = new Style() { Tags = styletag };
            style.AddStyle(new SingleStyle() { Color = color, Size = size, Flagstyle = 0, Draworder = draworder }, "way");
            _renderStyles.Add(styletag.Id, style);
        }
        #endregion


        #region Variables

        private Dictionary<int, Style> _renderStyles { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Colors used by the fallback way and node styles.
        /// </summary>
        int black = HelperX.Rgb2Color(0, 0, 0);
        int white = HelperX.Rgb2Color(255, 255, 255);
        /// <summary>
        /// Icon bytes keyed by the src string written in the theme. SetRenderTheme decodes them, or
        /// AddIcon fills them on import.
        /// </summary>
        Dictionary<string, byte[]> _icons;
        /// <summary>
        /// Reader results by src, used only when no icon table exists.
        /// </summary>
        private ObjectCache<string, byte[]> _imageCache = new ObjectCache<string, byte[]>();
        byte[] _defaultImage;
        private Func<string, byte[]> _readIconFunc;
        /// <summary>
        /// Lazy caches, null until first use and set back to null by SetRenderTheme.
        /// </summary>
        List<string> _mapsforgeAllKeys = null;
        Dictionary<string, Style> _mapsforgeStyleCache = null;
        #endregion


        #region public static

        /// <summary>
        /// Only looks for the substring &lt;rendertheme through ContainsCaseInvariant; the XML is
        /// not parsed here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsValidRendertheme(string file_content_xml)
        {
            return file_content_xml.ContainsCaseInvariant("<rendertheme");
        }

        #endregion


        #region Import

        /// <summary>
        /// Keeps the file name without extension and the raw XML only when the content contains
        /// &lt;rendertheme; otherwise _renderThemeDb stays null. This constructor leaves the style
        /// table unset, so the render methods need the other constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RenderThemeEx(string file, string file_content_xml, Func<string, byte[]> readiconfunc)
        {
            _icons = new Dictionary<string, byte[]>();
            _readIconFunc = readiconfunc;
            if (IsValidRendertheme(file_content_xml))
                _renderThemeDb = new RenderTheme()
                {
                    Name = Path.GetFileNameWithoutExtension(file),
                    Xml = file_content_xml,
                    Icons = null
                };
        }

        /// <summary>
        /// Parses the stored XML and throws any parse error before anything is stored. It then
        /// embeds every icon the rules reference as a JSON binary blob and adds the record to
        /// vecmap. It needs the import constructor to have accepted the XML.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save(VectorMap vecmap)
        {
            try
            {
                _renderThemeMapsforge = HelperX.DeserialiseXmlString<rendertheme>(_renderThemeDb.Xml, out var ex);
                if (ex != null)
                    throw ex;
                CollectAllIcons(_renderThemeMapsforge.rule);
                _renderThemeDb.Icons = HelperX.SerialiseJsonBinary(_icons);
                vecmap.AddRenderTheme(_renderThemeDb);
                HelperX.DeserialiseJsonBinary<Dictionary<string, byte[]>>(_renderThemeDb.Icons);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Visits the line, area, symbol, caption and lineSymbol sources of every rule recursively,
        /// whether or not they would match any item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CollectAllIcons(renderthemeRule[] rules)
        {
            foreach (var rule in rules)
            {
                if (rule.line != null)
                    foreach (var line in rule.line)
                        AddIcon(line.src);
                if (rule.area != null)
                    foreach (var area in rule.area)
                        AddIcon(area.src);
                if (rule.symbol != null)
                    AddIcon(rule.symbol.src);
                if (rule.caption != null)
                    foreach (var caption in rule.caption)
                        AddIcon(caption.src);
                if (rule.lineSymbol != null)
                    AddIcon(rule.lineSymbol.src);
                if (rule.rule != null)
                    CollectAllIcons(rule.rule);
            }
        }

        /// <summary>
        /// Keys the icon by the full src but reads the bare file name after the last '/' or ':',
        /// with .svg swapped for .png, so file:icons/bus.svg loads bus.png. Empty or repeated
        /// sources are skipped. The reader must be set, and a null result is still stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddIcon(string src)
        {
            if (!string.IsNullOrEmpty(src) && !_icons.ContainsKey(src))
            {
                var p1 = src.LastIndexOf('/') + 1;
                var p2 = src.LastIndexOf(':') + 1;
                var p = Math.Max(p1, p2);
                var icon = src.Substring(p);
                icon = icon.Replace(".svg", ".png");
                _icons.Add(src, _readIconFunc(icon));
            }
        }
        #endregion
    }
}
