/*
 * Defines four plain data classes that Newtonsoft.Json reads and writes through the JsonProperty
 * names on their public properties. Each class has an int Id plus Created and Updated timestamps,
 * and each property simply wraps a private field. License and DeviceEntry also hold int fields
 * that carry other record ids, but no member looks those ids up or checks them. License is the
 * only class with behaviour, a method that copies an instance.
 */
using System;
using System.ComponentModel;

namespace MacApi
{
    /// <summary>
    /// When incoming JSON lacks a property, it keeps its default: 0 for Id, DateTime.MinValue for
    /// the timestamps and null for each string.
    /// </summary>
    public class Device
    {
        private int id;

        private DateTime created;

        private DateTime updated;

        private string fingerprint;

        private string machineName;

        private string os;

        private string lang;

        [Newtonsoft.Json.JsonPropertyAttribute("Id")]
        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("Created")]
        public System.DateTime Created
        {
            get { return this.created; }
            set { this.created = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("Updated")]
        public System.DateTime Updated
        {
            get { return this.updated; }
            set { this.updated = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("Fingerprint")]
        public string Fingerprint
        {
            get { return this.fingerprint; }
            set { this.fingerprint = value; }
        }

        /// <summary>
        /// The JSON key "Mashinename" is spelled differently from the property name. Payloads must
        /// use exactly this key, so changing the attribute string stops matching existing data,
        /// while renaming the C# property alone does not.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("Mashinename")]
        public string MachineName
        {
            get { return this.machineName; }
            set { this.machineName = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("Os")]
        public string Os
        {
            get { return this.os; }
            set { this.os = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("Lang")]
        public string Lang
        {
            get { return this.lang; }
            set { this.lang = value; }
        }
    }

    /// <summary>
    /// Same default rules as Device: 0 for the ints, DateTime.MinValue for the timestamps and null
    /// for Email and Password when JSON omits them.
    /// </summary>
    public class Client
    {
        private int id;

        private DateTime created;

        private DateTime updated;

        private string email;

        private string password;

        private int customerNumber;

        [Newtonsoft.Json.JsonPropertyAttribute("Id")]
        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("Created")]
        public System.DateTime Created
        {
            get { return this.created; }
            set { this.created = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("Updated")]
        public System.DateTime Updated
        {
            get { return this.updated; }
            set { this.updated = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("Email")]
        public string Email
        {
            get { return this.email; }
            set { this.email = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("Password")]
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        /// <summary>
        /// The JSON key "JtlKunde" maps to CustomerNumber. As with the Device key above, keep this
        /// string as is or serialized data stops matching.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("JtlKunde")]
        public int CustomerNumber
        {
            get { return this.customerNumber; }
            set { this.customerNumber = value; }
        }
    }

    /// <summary>
    /// ClientId, DeviceId and ModuleId are plain ints. Nothing here checks them against existing
    /// Client or Device records, so any value, including 0 from missing JSON, is accepted.
    /// </summary>
    public class License
    {
        private int id;

        private DateTime created;

        private DateTime updated;

        private int clientId;

        private int deviceId;

        private int moduleId;

        /// <summary>
        /// Status is stored as a bare int with no defined or checked codes, so any integer
        /// round-trips unchanged.
        /// </summary>
        private int status;

        [Newtonsoft.Json.JsonPropertyAttribute("Id")]
        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("Created")]
        public System.DateTime Created
        {
            get { return this.created; }
            set { this.created = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("Updated")]
        public System.DateTime Updated
        {
            get { return this.updated; }
            set { this.updated = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("ClientId")]
        public int ClientId
        {
            get { return this.clientId; }
            set { this.clientId = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("DeviceId")]
        public int DeviceId
        {
            get { return this.deviceId; }
            set { this.deviceId = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("ModuleId")]
        public int ModuleId
        {
            get { return this.moduleId; }
            set { this.moduleId = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("Status")]
        public int Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        /// <summary>
        /// MemberwiseClone copies every field. All fields of License are int or DateTime value
        /// types, so the copy shares no state with the original and changing one never shows in the
        /// other. MemberwiseClone keeps the runtime type, so the as cast never yields null here.
        /// </summary>
        public License Clone()
        {
            return base.MemberwiseClone() as License;
        }
    }

    /// <summary>
    /// Holds only an id, timestamps and a DeviceId, with the same default rules as the other
    /// classes.
    /// </summary>
    public class DeviceEntry
    {
        private int id;

        private DateTime created;

        private DateTime updated;

        private int deviceId;

        [Newtonsoft.Json.JsonPropertyAttribute("Id")]
        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("Created")]
        public System.DateTime Created
        {
            get { return this.created; }
            set { this.created = value; }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("Updated")]
        public System.DateTime Updated
        {
            get { return this.updated; }
            set { this.updated = value; }
        }

        /// <summary>
        /// DeviceId is just an int; nothing here confirms it matches an existing Device.Id.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("DeviceId")]
        public int DeviceId
        {
            get { return this.deviceId; }
            set { this.deviceId = value; }
        }
    }
}
