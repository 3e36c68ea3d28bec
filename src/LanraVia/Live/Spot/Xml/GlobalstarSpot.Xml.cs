/*
 * Classes that XmlSerializer fills from a feed reply whose root element is <response>. The root
 * holds either a feedMessageResponse block, with counts, a feed description and a messages array,
 * or an errors block. Each class is a set of private fields behind public get/set properties. On
 * deserialising, each child element whose name matches a property exactly, including case, sets
 * that property. Elements missing from the reply leave the default value: null, 0 or false. Both
 * nested classes are anonymous types, so a generated schema has no named types for them.
 */
using System;
using System.Xml.Serialization;

namespace LanraVia.Live.Spot.Xml
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public partial class response
    {
        /// <summary>
        /// Filled from the XML reply. A successful reply carries this and an error reply carries
        /// errors.
        /// </summary>
        private responseFeedMessageResponse feedMessageResponseField;
        /// <summary>
        /// Stays null when the reply has no &lt;errors&gt; element, as on a successful reply.
        /// </summary>
        private responseErrors errorsField;
        /// <summary>
        /// lasterror and answertime are set by GetMessages after deserialising rather than read
        /// from the feed. Since they are public, XmlSerializer would also accept matching elements
        /// if the XML contained them.
        /// </summary>
        private string lasterrorField;
        /// <summary>
        /// Stays at default(DateTime) on replies built for download failures or exceptions. Those
        /// never reach the cache.
        /// </summary>
        private DateTime answertimeField;
        /// <summary>
        /// Read from a &lt;feedMessageResponse&gt; child of &lt;response&gt;; the property name is
        /// the element name.
        /// </summary>
        public responseFeedMessageResponse feedMessageResponse
        {
            get
            {
                return this.feedMessageResponseField;
            }
            set
            {
                this.feedMessageResponseField = value;
            }
        }

        public responseErrors errors
        {
            get
            {
                return this.errorsField;
            }
            set
            {
                this.errorsField = value;
            }
        }

        public string lasterror
        {
            get
            {
                return this.lasterrorField;
            }
            set
            {
                this.lasterrorField = value;
            }
        }

        public DateTime answertime
        {
            get
            {
                return this.answertimeField;
            }
            set
            {
                this.answertimeField = value;
            }
        }
    }


    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class responseFeedMessageResponse
    {

        /// <summary>
        /// Parsed as an XML integer. Text that is not an integer, such as "12a", makes Deserialize
        /// throw InvalidOperationException rather than leaving 0.
        /// </summary>
        private int countField;

        private responseFeedMessageResponseFeed feedField;

        /// <summary>
        /// Kept separately from count, and nothing here links the two values or checks them against
        /// messages.Length.
        /// </summary>
        private int totalCountField;

        private int activityCountField;

        /// <summary>
        /// Stays null when the reply has no &lt;messages&gt; element, so code reading messages must
        /// check for null before using Length or iterating.
        /// </summary>
        private responseFeedMessageResponseMessage[] messagesField;

        public int count
        {
            get
            {
                return this.countField;
            }
            set
            {
                this.countField = value;
            }
        }

        public responseFeedMessageResponseFeed feed
        {
            get
            {
                return this.feedField;
            }
            set
            {
                this.feedField = value;
            }
        }

        public int totalCount
        {
            get
            {
                return this.totalCountField;
            }
            set
            {
                this.totalCountField = value;
            }
        }

        public int activityCount
        {
            get
            {
                return this.activityCountField;
            }
            set
            {
                this.activityCountField = value;
            }
        }

        /// <summary>
        /// Each &lt;message&gt; child of &lt;messages&gt; becomes one element of the array. Null
        /// elements are not written when serialising.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("message", IsNullable = false)]
        public responseFeedMessageResponseMessage[] messages
        {
            // After GetMessages this array is in reverse of the order it had in the XML.
            get
            {
                return this.messagesField;
            }
            set
            {
                this.messagesField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class responseFeedMessageResponseFeed
    {

        /// <summary>
        /// Kept as text, not parsed, so an id with leading zeros or letters survives unchanged.
        /// </summary>
        private string idField;

        private string nameField;

        private string descriptionField;

        /// <summary>
        /// Kept as free text with no fixed set of values.
        /// </summary>
        private string statusField;

        /// <summary>
        /// Same integer rule as count: non-numeric content makes the whole deserialisation fail.
        /// </summary>
        private int usageField;

        /// <summary>
        /// Parsed as an int like usage; no range is enforced, so 0 or negative values are stored as
        /// given.
        /// </summary>
        private int daysRangeField;

        /// <summary>
        /// Parsed as an XML boolean, which accepts only "true", "false", "1" or "0". Any other
        /// text, such as "True" or "yes", makes Deserialize throw InvalidOperationException.
        /// </summary>
        private bool detailedMessageShownField;

        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        public string status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }

        public int usage
        {
            get
            {
                return this.usageField;
            }
            set
            {
                this.usageField = value;
            }
        }

        public int daysRange
        {
            get
            {
                return this.daysRangeField;
            }
            set
            {
                this.daysRangeField = value;
            }
        }

        /// <summary>
        /// Serialises back as "true" or "false", never as "1" or "0".
        /// </summary>
        public bool detailedMessageShown
        {
            get
            {
                return this.detailedMessageShownField;
            }
            set
            {
                this.detailedMessageShownField = value;
            }
        }
    }

}
