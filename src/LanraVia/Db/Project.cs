/*
 * Represents a project as an IMark that SQLite stores and Json.NET serializes, with attributes
 * deciding which properties each one sees. Name and Info raise PropertyChanged only when the new
 * value differs from the old one. Links is not stored directly but goes through the LinksXml
 * string column. Source, Summary, Visible, Selected, Rating and DatetimeLocal throw
 * NotImplementedException and are excluded from both storage and JSON.
 */
using System;
using SQLite;
using Newtonsoft.Json;
using System.ComponentModel;

namespace LanraVia.Db
{
    public class Project : IMark, INotifyPropertyChanged
    {
        /// <summary>
        /// JsonIgnore keeps the database key out of serialized JSON, while SQLite still assigns it
        /// on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement, JsonIgnore]
        public int Id
        {
            get; set;
        }
        [Indexed, JsonIgnore]
        public int IdCat
        {
            get; set;
        }
        [Indexed, JsonIgnore]
        public bool Deleted
        {
            get; set;
        }
        private string _name;
        [Indexed]
        public string Name {
            get { return _name; }
            set
            {
                // String != compares values, so assigning an equal string raises no event.
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        private string _info;
        [JsonIgnore]
        public string Info
        {
            get { return _info; }
            set
            {
                if (value != _info)
                {
                    _info = value;
                    NotifyPropertyChanged("Info");
                }
            }
        }

        public int Flags
        {
            get; set;
        }

        [JsonIgnore]
        public DateTime Modified
        {
            get; set;
        }

        public DateTime Created
        {
            get; set;
        }

        [Ignore, JsonIgnore]
        public IMark Clone
        {
            get {
                // MemberwiseClone copies fields shallowly, so the copy shares references,
                // including the PropertyChanged handlers. Id and IdCat are reset to 0, so the copy
                // is no longer tied to this row or its category.
                var i = (IMark)this.MemberwiseClone();
                i.Id = 0;
                i.IdCat = 0;
                return i;
            }
        }

        [Ignore]
        public Links Links
        {
            // Each get rebuilds the value from LinksXml through Links.Create, and assigning null
            // sets LinksXml to null.
            get { return Links.Create(LinksXml); }
            set { LinksXml = value?.ToXml(); }
        }

        /// <summary>
        /// Serves as the stored column behind Links, and it also goes into JSON because it has no
        /// JsonIgnore.
        /// </summary>
        public string LinksXml { get; set; }


        [Ignore, JsonIgnore]
        public string Source { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }

        [Ignore, JsonIgnore]
        public string Summary { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }

        [Ignore, JsonIgnore]
        public bool Visible { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }

        [Ignore, JsonIgnore]
        public bool Selected { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }

        [Ignore, JsonIgnore]
        public int Rating { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }

        private int layer;

        /// <summary>
        /// Layer lives only in memory, since Ignore and JsonIgnore keep it out of both SQLite and
        /// JSON.
        /// </summary>
        [Ignore, JsonIgnore]
        public int Layer
        {
            get { return layer; }

            set
            {
                layer = value;
            }
        }

        [Ignore, JsonIgnore]
        public DateTime DatetimeLocal
        {
            get { throw new NotImplementedException(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            // Nothing is raised when no handler is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


    }
}
