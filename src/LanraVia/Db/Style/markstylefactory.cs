/*
 * Produces platform bitmaps for mark styles and caches them. The host supplies delegates at
 * construction to decode streams, recolor, merge and render, so the class itself never touches a
 * concrete image type. GetBitmap builds a cache key and sends routes and tracks to the render
 * delegate. Other marks go to LoadBitmap, which tries sources in a fixed order: embedded PNG,
 * base64 text, renamed resource, disk file, symbol sets, render theme, then a placeholder. A web
 * URL symbol is downloaded in the background into a static base64 cache and written back into the
 * style, so a later call can decode it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using LanraVia.Files;
using LanraVia.Localization;
using LanraVia.Cyterix;

namespace LanraVia.Db.Style
{
    public class MarkStyleFactory<TBitmap>
    {
        // statics
        private static ObjectCache<string, string> _webIconCache = new ObjectCache<string,string>();
        // statics

        // fields
        ObjectCache<string, TBitmap> _bitmapCache;

        /// <summary>
        /// Receives a stream as object plus the target size in pixels.
        /// </summary>
        Func<object, int, TBitmap> _loadBitmapFunc;
        /// <summary>
        /// Called for its side effect on the bitmap; GetBitmap ignores the returned bool.
        /// </summary>
        Func<TBitmap, int, int?, bool> _changeColorsFunc;
        Func<TBitmap, TBitmap, TBitmap> _mergeIconOnImageFunc;
        Func<RenderThemeEx> _getRenderThemeFunc;
        Func<IMarkStyle, int, TBitmap> _renderStyleFunc;

        IFileOperations _fileOperations;
        /// <summary>
        /// Full manifest names; lookups match by case-insensitive substring, so the first listed
        /// name that contains the search text wins.
        /// </summary>
        List<string> _resourcesPng;
        List<string> _resourcesIco;
        Assembly _assembly;
        
        /// <summary>
        /// Built lazily by SymbolSets on first access.
        /// </summary>
        List<SymbolSet> _symbolSets;
        // fields

        // constructors
        #region constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MarkStyleFactory(
            Func<object, int, TBitmap> loadbitmapfunc,
            Func<TBitmap, int, int?, bool> changecolorsfunc,
            Func<TBitmap, TBitmap, TBitmap> mergefunc,
            Func<IMarkStyle, int, TBitmap> renderstylefunc,
            Func<RenderThemeEx> getrenderthemefunc,
            IFileOperations fileoperations)
        {
            _bitmapCache = new ObjectCache<string, TBitmap>();

            _loadBitmapFunc = loadbitmapfunc;
            _changeColorsFunc = changecolorsfunc;
            _mergeIconOnImageFunc = mergefunc;
            _getRenderThemeFunc = getrenderthemefunc;
            _renderStyleFunc = renderstylefunc;

            _fileOperations = fileoperations;

            // GetType() gives the runtime type, so resources come from the assembly of the actual
            // instance's class.
            _assembly = GetType().GetTypeInfo().Assembly;
            // EndsWith here is case-sensitive, so a resource ending in ".PNG" is not listed.
            _resourcesPng = _assembly.GetManifestResourceNames().Where(n => n.EndsWith(".png")).ToList();
            _resourcesIco = _assembly.GetManifestResourceNames().Where(n => n.EndsWith(".ico")).ToList();
        }

        #endregion constructors

        // public
        #region public

        // bitmaps from resources in this assembly
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] GetBitmapBytesResource(string symbolname)
        {
            // Uses the same first-substring-match rule as TryLoadBitmapResource but returns raw
            // bytes rather than a decoded bitmap.
            return HelperX.ReadImageFromResource(_resourcesPng.Find(r => r.ContainsCaseInvariant(symbolname)), _assembly);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TBitmap GetBitmap(string symbolname, float override_sizepixel = 0)
        {
            // The temporary MarkStyle goes through the normal path, so its string form forms the
            // cache key.
            return GetBitmap(new MarkStyle(symbolname), override_sizepixel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TBitmap GetBitmap(IMarkStyle style, float override_sizepixel = 0)
        {
            var image = default(TBitmap);
            // A null style yields default(TBitmap) and nothing is cached.
            if (style == null)
            {
                return image;
            }

            // each individual image type like emd could have own style
            if (String.IsNullOrEmpty(style.Symbol))
            {
                // Mutates the caller's style before the key is built, so the key reflects the
                // default values.
                style.SetDefaultStyle();
            }
            else if (style.Symbol.IsWebUrl())
            {
                // The download is not awaited, so this call returns default. Once it finishes,
                // style.Symbol holds base64 text, and the next call builds a new key and loads
                // through TryLoadBitmap64.
                Task.Run(async () => await LoadWebIconAsBase64(style));
                return image;
            }

            var datatype = DbHelper.Datatype(style as IMark);
            // For example, style string "S", override 24 and datatype Route give the key
            // "S_24_Route".
            var key = $"{style.GetStyleToString()}_{override_sizepixel}_{datatype.ToString()}";

            if (!_bitmapCache.ContainsKey(key))
            {
                // Routes and tracks are drawn by the render delegate, never loaded from a symbol;
                // they default to 16 px.
                if (datatype == EnumsConsts.eDatatypes.Route || datatype == EnumsConsts.eDatatypes.Track)
                {
                    var size = override_sizepixel > 0 ? override_sizepixel : 16;
                    image = _renderStyleFunc(style, (int)size);
                }
                else
                {
                    // Without an override, the size comes from the style's Size1 mapped to symbol
                    // pixels.
                    var size = override_sizepixel > 0 ? override_sizepixel : style.Size1.StyleSizeToSymbolPixel();
                    image = LoadBitmap(style, (int)size);
                    // If bit 1 is clear, the image is recolored. TryLoadFromRendertheme sets that
                    // bit during LoadBitmap, so theme images keep their own colors.
                    if (style.Flagstyle.IsFlagNotSet(1))
                    {
                        _changeColorsFunc(image, style.Color1, style.Color2);
                    }
                }
                // The result is stored even when it is default, so later calls with the same key
                // return it without retrying.
                _bitmapCache.AddItem(key, image);
            }
            return _bitmapCache[key];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TBitmap MergeIconOnImage(TBitmap image, TBitmap icon)
        {
            return _mergeIconOnImageFunc(image, icon);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task LoadWebIconAsBase64(IMarkStyle style)
        {
            var symbolwebUrl = style.Symbol;
            if (!_webIconCache.ContainsKey(symbolwebUrl))
            {
                if (symbolwebUrl.IsWebUrl())
                {
                    // Only a successful download is cached; a failed one is retried on the next
                    // call for the same URL.
                    var resulttmp = await HelperWeb.DownloadAsyncResult(symbolwebUrl, HelperWeb.eWhat.image);
                    if (resulttmp.IsOk)
                    {
                        _webIconCache.AddItem(symbolwebUrl, resulttmp.ResultAsBytes.ArrayToBase64String());
                    }
                }
                else
                {
                    // A symbol that is neither cached nor a URL leaves the style unchanged.
                    return;
                }
            }
            // Checked again so both a fresh download and an earlier cached entry reach the
            // write-back.
            if (_webIconCache.ContainsKey(symbolwebUrl))
            {
                // The style loses its URL and now carries base64, so later GetBitmap calls no
                // longer take the web branch.
                style.Symbol = _webIconCache.GetItem(symbolwebUrl);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Stream GetCursorIconStream(string cursorname)
        {
            // For example, "arrow" becomes "cursor_arrow.ico", which then matches any .ico
            // resource name containing it.
            var cursorfullname = $"cursor_{cursorname}.ico";
            var iconname = _resourcesIco.Find(r => r.ContainsCaseInvariant(cursorfullname));
            if (iconname != null)
            {
                return _assembly.GetManifestResourceStream(iconname);
            }
            // Null when no icon resource matches.
            return default(Stream);
        }

        #endregion public

        // internal
        #region private

        public List<SymbolSet> SymbolSets
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_symbolSets == null)
                {
                    // List order sets search priority in TryFindSymbolSet: the first set with a
                    // match wins.
                    _symbolSets = new List<SymbolSet>
                                    {
                                        new StandardSymbolSet(),
                                        new GarminSymbolSet(),
                                        new OsmSquareBigSymbolSet(),
                                        new OsmClassicBigSymbolSet()
                                    };
                }
                return _symbolSets;
            }
        }

        /// <summary>
        /// Null when no set is named "Garmin".
        /// </summary>
        public SymbolSet GarminSymbolSet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return SymbolSets.Find(s => s.Name == "Garmin"); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string FindSymbolFullName(string markstyle_symbol)
        {
            if (String.IsNullOrEmpty(markstyle_symbol))
            {
                // Null or empty input gives an empty string rather than the not-found text.
                return "";
            }

            SymbolSet symbolset;
            Symbol symbol;
            if (TryFindSymbolSet(markstyle_symbol, out symbolset, out symbol))
            {
                // For example, set "Garmin" with symbol "Flag" gives "Garmin, Flag".
                return symbolset.Name + ", " + symbol.Name;
            }
            // If no symbol set matches but the text is an existing path, the path itself is shown.
            if (_fileOperations.FileExists(markstyle_symbol))
            {
                return markstyle_symbol;
            }
            // Otherwise the symbol is shown followed by the localized not-found text.
            return markstyle_symbol + " " + AppResources.TextNotFound;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryFindSymbolSet(string markstyle_symbol, out SymbolSet symbolset, out Symbol symbol)
        {
            if (!string.IsNullOrEmpty(markstyle_symbol))
            {
                // exact symbol
                foreach (var currentset in SymbolSets)
                {
                    // Sets are searched in SymbolSets order and the first match returns at once.
                    var symboltmp = FindInSet(currentset, markstyle_symbol);
                    if (symboltmp != null)
                    {
                        symbolset = currentset;
                        symbol = symboltmp;
                        return true;
                    }
                }
            }

            // Both outputs are default on failure, including null or empty input.
            symbolset = default(SymbolSet);
            symbol = default(Symbol);
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        Symbol FindInSet(SymbolSet symbolset, string markstyle_symbol)
        {
            // Returns the first symbol in the set accepted by Symbol.Match, or null.
            return symbolset.Symbols.Find(s => Symbol.Match(s, markstyle_symbol));
        }

#endregion private

        // open
        #region protected

        [MethodImpl(MethodImplOptions.NoInlining)]
        TBitmap LoadBitmap(IMarkStyle style, int size)
        {
            TBitmap icon = default(TBitmap);
            var symbol = style.Symbol ?? "";

            // Order matters: an earlier source that succeeds hides every later one.
            if (TryLoadBitmapResource(symbol, size, out icon)) return icon;

            if (TryLoadBitmap64(symbol, size, out icon)) return icon;

            // try to find a replacement
            if (TryFindReplaceIcon(symbol, size, out icon)) return icon;

            // A symbol that is a path on disk is loaded only after every resource and base64
            // attempt has failed.
            if (TryLoadBitmapFile(symbol, size, out icon)) return icon;

            if (TryLoadFromSymbolSets(symbol, size, out icon)) return icon;

            // Tried last before the fallback because it rewrites the style's Symbol and flag.
            if (TryLoadFromRendertheme(style, size, out icon)) return icon;

            // Its result is ignored; icon stays default if the placeholder resource cannot be
            // loaded.
            TryNotFound(style, size, out icon);
            return icon;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool TryNotFound(IMarkStyle style, int size, out TBitmap icon)
        {
            // Route waypoints fall back to a circle; every other mark gets the "iconnotfound"
            // resource.
            if (style as IMark is RouteWaypoint)
            {
                TryLoadBitmapResource("g16a_circle", size, out icon);
            }
            else
            {
                TryLoadBitmapResource("iconnotfound", size, out icon);
            }
            // Always reports true, whatever the resource load did.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool TryLoadBitmapFile(string name, int size, out TBitmap icon)
        {
            icon = default(TBitmap);
            if (_fileOperations.FileExists(name))
            {
                // The stream is disposed after the delegate returns, so the delegate must finish
                // reading inside the call.
                using (var stream = _fileOperations.OpenRead(name))
                {
                    icon = _loadBitmapFunc(stream, size);
                }
            }
            return icon != null;
        }

        /// <summary>
        /// try to find icons in resource for replacement
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool TryFindReplaceIcon(string name, int size, out TBitmap icon)
        {
            // try different endings
            if (name.EndsWith(".gif"))
            {
                // Replace changes every ".gif" in the name, e.g. "a.gif" becomes "a.png".
                name = name.Replace(".gif", ".png");
            }
            else if (name.EndsWith(".png.png"))
            {
                // Strips one trailing ".png", e.g. "x.png.png" becomes "x.png".
                name = name.Remove(name.Length - 4);
            }

            // try a replacement with different prefix
            if (name.Contains("g16_"))
            {
                // For example, "g16_flag" becomes "g16a_flag"; TryLoadBitmapResource can then fall
                // back further to "g22_flag".
                name = name.Replace("g16_", "g16a_");
            }

            if (TryLoadBitmapResource(name, size, out icon))
            {
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool TryLoadFromSymbolSets(string markstyle_symbol, int size, out TBitmap icon)
        {
            SymbolSet symbolset;
            Symbol symbol;
            if (TryFindSymbolSet(markstyle_symbol, out symbolset, out symbol))
            {
                // Loads the symbol's Resource name, not the text the user entered.
                return TryLoadBitmapResource(symbol.Resource, size, out icon);
            }
            icon = default(TBitmap);
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool TryLoadFromRendertheme(IMarkStyle style, int size, out TBitmap icon)
        {
            icon = default(TBitmap);
            var symbol = style.Symbol;
            // Only symbols containing '=' are treated as theme references.
            if (!symbol.Contains("="))
            {
                return false;
            }

            var rendertheme = _getRenderThemeFunc();
            if (rendertheme == null)
            {
                return false;
            }

            // Mutates the style: Symbol becomes the theme's base64 image and bit 1 is set, which
            // stops recoloring in GetBitmap.
            style.Symbol = rendertheme.MapsforgeLoadImageBase64(symbol);
            style.Flagstyle |= 1;
            return TryLoadBitmap64(style.Symbol, size, out icon);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool TryLoadBitmapResource(string name, int size, out TBitmap icon)
        {
            icon = default(TBitmap);
            try
            {
                // Case-insensitive substring match; the first matching PNG name is used.
                var resource = _resourcesPng.Find(r => r.ContainsCaseInvariant(name));
                if (resource != null)
                {
                    using (var stream = _assembly.GetManifestResourceStream(resource))
                    {
                        icon = _loadBitmapFunc(stream, size);
                    }
                }
                else
                {
                    // No resource matched, so the name is retried with a "g22_" prefix. Each retry
                    // removes the matched prefix, so the recursion ends; e.g. "g16a_pin" is
                    // retried as "g22_pin".
                    if (name.ContainsCaseInvariant("g16_"))
                    {
                        return TryLoadBitmapResource(Regex.Replace(name, "g16_", "g22_", RegexOptions.IgnoreCase), size, out icon);
                    }
                    if (name.ContainsCaseInvariant("g16a_"))
                    {
                        return TryLoadBitmapResource(Regex.Replace(name, "g16a_", "g22_", RegexOptions.IgnoreCase), size, out icon);
                    }
                }
            }
            catch (Exception)
            {
            }

            // Exceptions during lookup or decoding are swallowed, leaving icon at default and
            // giving false.
            return (icon != null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool TryLoadBitmap64(string name, int size, out TBitmap icon)
        {
            icon = default(TBitmap);
            try
            {
                if (name.IsBase64())
                {
                    // Text that passes IsBase64 is decoded to bytes and passed to the load
                    // delegate as a memory stream.
                    using (var stream = new MemoryStream(name.ArrayFromBase64String()))
                    {
                        icon = _loadBitmapFunc(stream, size);
                    }
                }
            }
            catch (Exception)
            {
            }

            // Decode failures are swallowed like those in TryLoadBitmapResource, so invalid base64
            // gives false instead of throwing.
            return (icon != null);
        }

        #endregion protected
    }
}
