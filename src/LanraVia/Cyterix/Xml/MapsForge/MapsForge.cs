/*
 * Classes shaped for System.Xml.Serialization.XmlSerializer that read and write two XML formats: a
 * render theme with root element rendertheme, and a tag mapping with root element tag-mapping,
 * each bound to its own XML namespace. A rendertheme holds top-level rule elements. Each
 * renderthemeRule holds nested rules plus the drawing children circle, area, line, caption,
 * lineSymbol, symbol and pathText as objects. The serializer builds each object with its
 * parameterless constructor and then sets a property for each attribute or element it finds.
 * Values are kept as read: nothing here checks colours, sizes or zoom ranges.
 */
namespace LanraVia.Cyterix.Xml.MapsForge
{
    /// <summary>
    /// No element name is given, so the root element must be named rendertheme, after the class,
    /// and must be in this namespace. If the root has another name or namespace, Deserialize throws
    /// InvalidOperationException. IsNullable = false means a null root is not written as an xsi:nil
    /// element.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://mapsforge.org/renderTheme", IsNullable = false)]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://mapsforge.org/renderTheme")]
    public class rendertheme
    {

        /// <summary>
        /// Top-level rules in the order they appear in the document. The field is null on a fresh
        /// object, so code that walks the tree must handle a null array.
        /// </summary>
        private renderthemeRule[] ruleField;

        /// <summary>
        /// A missing version attribute leaves 0. Text that is not an integer from 0 to 255 makes
        /// deserialization fail, because the type is byte.
        /// </summary>
        private byte versionField;

        /// <summary>
        /// Colour text stays exactly as written; it is not parsed into a colour here.
        /// </summary>
        private string mapbackgroundField;

        /// <summary>
        /// Holds the text of the info attribute. The property that exposes it is named ThemeInfo,
        /// not after the attribute.
        /// </summary>
        private string themeinfoField;

        /// <summary>
        /// Decimal attributes are read in the XML invariant format, so the separator is always '.'
        /// whatever the thread culture. A missing value reads as 0. With no Specified companion, a
        /// 0 is still written back out.
        /// </summary>
        private decimal basestrokewidthField;

        /// <summary>
        /// Same reading rules as the base stroke width: '.' as separator, and 0 when the attribute
        /// is missing.
        /// </summary>
        private decimal basetextsizeField;

        /// <summary>
        /// Free text with no check on its value. Any string round-trips unchanged.
        /// </summary>
        private string qvrendermodeField;

        /// <summary>
        /// XmlElement on an array means repeated rule children directly under the root, with no
        /// wrapper element around them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("rule")]
        public renderthemeRule[] rule
        {
            // NoInlining only stops the JIT from inlining this accessor; the value stored and
            // returned is unaffected. The same attribute sits on every accessor below.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.ruleField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.ruleField = value;
            }
        }

        /// <summary>
        /// No name is given, so the attribute name is the property name, version. Renaming this
        /// property would change the XML it matches.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte version
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.versionField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.versionField = value;
            }
        }

        /// <summary>
        /// The XML name is fixed by this string, so the property can be renamed without changing
        /// the format, but editing the string changes which attribute is read.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("map-background")]
        public string mapbackground
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.mapbackgroundField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.mapbackgroundField = value;
            }
        }

        /// <summary>
        /// The property name and the XML attribute name differ here. Documents must use info;
        /// ThemeInfo never appears in the XML.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("info")]
        public string ThemeInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.themeinfoField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.themeinfoField = value;
            }
        }

        /// <summary>
        /// Maps the hyphenated XML attribute base-stroke-width onto a decimal. Decimal keeps a
        /// value such as 0.1 exact, which float would not.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("base-stroke-width")]
        public decimal basestrokewidth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.basestrokewidthField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.basestrokewidthField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("base-text-size")]
        public decimal basetextsize
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.basetextsizeField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.basetextsizeField = value;
            }
        }

        /// <summary>
        /// The hyphenated XML attribute qv-render-mode maps onto a plain string, stored without any
        /// check on its value.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("qv-render-mode")]
        public string qvrendermode
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.qvrendermodeField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.qvrendermodeField = value;
            }
        }
    }

    /// <summary>
    /// One node of the rule tree. Rules nest through their own rule array, so a theme can be any
    /// depth the document gives. Each node has its own zoom range and drawing children.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://mapsforge.org/renderTheme")]
    public class renderthemeRule
    {

        /// <summary>
        /// Child rules of this rule. XmlElement("rule") makes them repeated rule elements inside
        /// this one, the same shape as at the root.
        /// </summary>
        private renderthemeRule[] ruleField;

        /// <summary>
        /// The e, k, v and closed attributes are stored as raw text. No matching against map data
        /// happens in this class.
        /// </summary>
        private string eField;

        private string kField;

        private string vField;

        private string closedField;

        /// <summary>
        /// A missing zoom-min leaves 0.
        /// </summary>
        private byte zoomminField;

        /// <summary>
        /// The initializer runs when the serializer constructs the object, before any attributes
        /// are applied, so a rule without zoom-max keeps 32. Example: zoom-min="12" alone gives the
        /// range 12 to 32. Nothing checks that zoommin is not above zoommax. When written back,
        /// zoom-max="32" appears even if the source omitted it.
        /// </summary>
        private byte zoommaxField = 32;

        /// <summary>
        /// A rule holds at most one circle. If the element is missing, the field stays null.
        /// </summary>
        private renderthemeRuleCircle circleField;

        /// <summary>
        /// area, line and caption are kept in separate arrays. When these elements are interleaved
        /// in a rule, each array keeps the order of its own kind, but the order between kinds is
        /// not recorded anywhere.
        /// </summary>
        private renderthemeRuleArea[] areaField;

        private renderthemeRuleLine[] lineField;

        private renderthemeRuleCaption[] captionField;

        /// <summary>
        /// The lineSymbol, symbol and pathText children are single objects, like circle, and are
        /// null when their element is missing.
        /// </summary>
        private renderthemeRuleLineSymbol lineSymbolField;

        private renderthemeRuleSymbol symbolField;

        private renderthemeRulePathText pathTextField;

        [System.Xml.Serialization.XmlElementAttribute("rule")]
        public renderthemeRule[] rule
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.ruleField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.ruleField = value;
            }
        }

        /// <summary>
        /// These four properties have no name argument, so the XML attributes are exactly e, k, v
        /// and closed. The match is case-sensitive.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string e
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.eField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.eField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string k
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.kField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.kField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string v
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.vField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.vField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string closed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.closedField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.closedField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("zoom-min")]
        public byte zoommin
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.zoomminField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.zoomminField = value;
            }
        }

        /// <summary>
        /// A value outside 0 to 255 fails deserialization, so an explicit zoom-max cannot exceed
        /// 255.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("zoom-max")]
        public byte zoommax
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.zoommaxField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.zoommaxField = value;
            }
        }

        /// <summary>
        /// No XmlElement attribute is present, so the serializer uses the property name as the
        /// element name: circle. The same holds for lineSymbol, symbol and pathText, so renaming
        /// any of these properties changes which element it reads, and the match is case-sensitive.
        /// </summary>
        public renderthemeRuleCircle circle
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.circleField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.circleField = value;
            }
        }

        /// <summary>
        /// Each area element in the rule becomes one entry. A rule with no area elements leaves
        /// this null on a fresh object.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("area")]
        public renderthemeRuleArea[] area
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.areaField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.areaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("line")]
        public renderthemeRuleLine[] line
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.lineField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.lineField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("caption")]
        public renderthemeRuleCaption[] caption
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.captionField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.captionField = value;
            }
        }

        /// <summary>
        /// Mapped to an element named lineSymbol, with the capital S, because the property has no
        /// attribute and its name is used as the element name.
        /// </summary>
        public renderthemeRuleLineSymbol lineSymbol
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.lineSymbolField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.lineSymbolField = value;
            }
        }

        public renderthemeRuleSymbol symbol
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.symbolField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.symbolField = value;
            }
        }

        public renderthemeRulePathText pathText
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.pathTextField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.pathTextField = value;
            }
        }
    }

    /// <summary>
    /// Circle drawing data: a radius, a scale-radius flag and a fill colour string.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://mapsforge.org/renderTheme")]
    public class renderthemeRuleCircle
    {

        private decimal radiusField;

        /// <summary>
        /// scale-radius accepts the xs:boolean forms true, false, 1 and 0; any other text fails
        /// deserialization. A missing attribute leaves false.
        /// </summary>
        private bool scaleradiusField;

        private string fillField;

        /// <summary>
        /// A missing radius reads as 0. Nothing here rejects negative values.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal radius
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.radiusField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.radiusField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("scale-radius")]
        public bool scaleradius
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.scaleradiusField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.scaleradiusField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fill
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.fillField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.fillField = value;
            }
        }
    }

    /// <summary>
    /// Text label drawing data. k and src are plain strings, and the font and stroke values are
    /// kept as written.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://mapsforge.org/renderTheme")]
    public class renderthemeRuleCaption
    {

        private string srcField;

        /// <summary>
        /// dy is a float, unlike the decimal sizes around it. It follows XmlConvert float rules, so
        /// INF, -INF and NaN are accepted. A missing dy leaves 0.
        /// </summary>
        private float dyField;

        private string kField;

        private string fontstyleField;

        /// <summary>
        /// A missing font-size reads as 0, and that 0 is written back, since no Specified flag
        /// exists here.
        /// </summary>
        private decimal fontsizeField;

        private string fillField;

        private string strokeField;

        /// <summary>
        /// Unlike renderthemeRuleArea, this type has no strokewidthSpecified, so a missing
        /// stroke-width and an explicit 0 look the same after reading.
        /// </summary>
        private decimal strokewidthField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string src
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.srcField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.srcField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float dy
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.dyField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.dyField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string k
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.kField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.kField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("font-style")]
        public string fontstyle
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.fontstyleField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.fontstyleField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("font-size")]
        public decimal fontsize
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.fontsizeField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.fontsizeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fill
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.fillField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.fillField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stroke
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.strokeField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.strokeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("stroke-width")]
        public decimal strokewidth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.strokewidthField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.strokewidthField = value;
            }
        }
    }

    /// <summary>
    /// Stroke drawing data for a line. Draworder is not read from or written to XML.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://mapsforge.org/renderTheme")]
    public class renderthemeRuleLine
    {

        private string srcField;

        private string strokeField;

        private decimal strokewidthField;

        /// <summary>
        /// The dash pattern stays one string; it is not split into numbers here.
        /// </summary>
        private string strokedasharrayField;

        /// <summary>
        /// The line cap text is stored as written, without a check against known cap styles.
        /// </summary>
        private string strokelinecapField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string src
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.srcField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.srcField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stroke
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.strokeField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.strokeField = value;
            }
        }

        /// <summary>
        /// Same reading as the other decimal widths: '.' as separator, and 0 when missing.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("stroke-width")]
        public decimal strokewidth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.strokewidthField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.strokewidthField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("stroke-dasharray")]
        public string strokedasharray
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.strokedasharrayField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.strokedasharrayField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("stroke-linecap")]
        public string strokelinecap
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.strokelinecapField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.strokelinecapField = value;
            }
        }

        /// <summary>
        /// Declared without an access modifier, so the field is private like the others.
        /// </summary>
        int draworderField;

        /// <summary>
        /// XmlIgnore keeps this out of both reading and writing. It is 0 after deserialization
        /// until some other code sets it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int Draworder
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.draworderField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.draworderField = value;
            }
        }
    }

    /// <summary>
    /// Area drawing data. It is the only shape here whose stroke-width has a presence flag.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://mapsforge.org/renderTheme")]
    public class renderthemeRuleArea
    {

        private string srcField;

        private string strokeField;

        /// <summary>
        /// This value is meaningful only when strokewidthFieldSpecified is true. Otherwise it is 0
        /// from construction.
        /// </summary>
        private decimal strokewidthField;

        /// <summary>
        /// Records whether stroke-width was present. Through strokewidthSpecified it lets an
        /// explicit 0 be told apart from a missing attribute.
        /// </summary>
        private bool strokewidthFieldSpecified;

        private string fillField;

        private int draworderField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string src
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.srcField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.srcField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stroke
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.strokeField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.strokeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("stroke-width")]
        public decimal strokewidth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.strokewidthField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.strokewidthField = value;
            }
        }

        /// <summary>
        /// XmlSerializer pairs a bool property named after a member plus Specified with that
        /// member; XmlIgnore here does not stop that pairing. On read, the flag becomes true when
        /// stroke-width is present. On write, stroke-width is written only if the flag is true.
        /// Example: an area with only fill gives strokewidth 0 and flag false. Setting strokewidth
        /// in code without setting the flag drops the attribute on write.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool strokewidthSpecified
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.strokewidthFieldSpecified;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.strokewidthFieldSpecified = value;
            }
        }

        /// <summary>
        /// Fill colour text, not parsed here.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fill
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.fillField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.fillField = value;
            }
        }

        /// <summary>
        /// Like the Draworder on renderthemeRuleLine, this is ignored by the serializer and starts
        /// at 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Draworder
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.draworderField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.draworderField = value;
            }
        }
    }

    /// <summary>
    /// Holds only an image reference in src. No size or placement attributes are mapped.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://mapsforge.org/renderTheme")]
    public class renderthemeRuleLineSymbol
    {

        private string srcField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string src
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.srcField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.srcField = value;
            }
        }
    }

    /// <summary>
    /// Same shape as renderthemeRuleLineSymbol, with a single src attribute. It is mapped from the
    /// symbol element instead.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://mapsforge.org/renderTheme")]
    public class renderthemeRuleSymbol
    {

        private string srcField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string src
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.srcField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.srcField = value;
            }
        }
    }

    /// <summary>
    /// Text drawn along a path. It carries the caption text attributes except src and dy.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://mapsforge.org/renderTheme")]
    public class renderthemeRulePathText
    {

        private string kField;

        private string fontstyleField;

        /// <summary>
        /// A missing font-size reads as 0, just as in renderthemeRuleCaption.
        /// </summary>
        private decimal fontsizeField;

        private string fillField;

        private string strokeField;

        /// <summary>
        /// No Specified flag exists, so a missing stroke-width and an explicit 0 both read as 0.
        /// </summary>
        private decimal strokewidthField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string k
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.kField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.kField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("font-style")]
        public string fontstyle
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.fontstyleField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.fontstyleField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("font-size")]
        public decimal fontsize
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.fontsizeField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.fontsizeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fill
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.fillField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.fillField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stroke
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.strokeField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.strokeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("stroke-width")]
        public decimal strokewidth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.strokewidthField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.strokewidthField = value;
            }
        }
    }

    /// <summary>
    /// A second root type in its own namespace, with the hyphenated element name given explicitly.
    /// It needs its own XmlSerializer(typeof(tagmapping)). A serializer for rendertheme rejects
    /// this root, and the reverse also holds.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("tag-mapping", Namespace = "http://mapsforge.org/tag-mapping", IsNullable = false)]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://mapsforge.org/tag-mapping")]
    public class tagmapping
    {

        /// <summary>
        /// With XmlArrayItem and no XmlArray attribute, the items sit inside a wrapper element
        /// named pois, and each item is an osm-tag element.
        /// </summary>
        private tagmappingOsmtag[] poisField;

        /// <summary>
        /// Item elements here are also named osm-tag, but they are built as a different class. The
        /// wrapper, pois or ways, decides which class each item becomes.
        /// </summary>
        private tagmappingOsmtag1[] waysField;

        /// <summary>
        /// A missing default-zoom-appear leaves 0. Values above 255 fail deserialization.
        /// </summary>
        private byte defaultzoomappearField;

        private string profilenameField;

        /// <summary>
        /// IsNullable = false means null items are not written as xsi:nil elements.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("osm-tag", IsNullable = false)]
        public tagmappingOsmtag[] pois
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.poisField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.poisField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("osm-tag", IsNullable = false)]
        public tagmappingOsmtag1[] ways
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.waysField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.waysField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("default-zoom-appear")]
        public byte defaultzoomappear
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.defaultzoomappearField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.defaultzoomappearField = value;
            }
        }

        /// <summary>
        /// The profile name is stored as plain text from the hyphenated profile-name attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("profile-name")]
        public string profilename
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.profilenameField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.profilenameField = value;
            }
        }
    }


}
