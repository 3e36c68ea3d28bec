using System;
using System.Text;

namespace LanraVia.User
{
    /// <summary>A user's login to the shop, kept as one base64 text of "user:password".</summary>
    public class Authentification
    {
        public string UserPassword64 { get; set; }

        /// <summary>The user part of the login; "" when there is none.</summary>
        public string Username => Split()[0];

        /// <summary>True when the login holds both a user and a password.</summary>
        public bool IsOk
        {
            get
            {
                var parts = Split();
                return parts[0].Length > 0 && parts[1].Length > 0;
            }
        }

        string[] Split()
        {
            try
            {
                var text = Encoding.UTF8.GetString(Convert.FromBase64String(UserPassword64 ?? ""));
                int colon = text.IndexOf(':');
                return colon < 0 ? new[] { text, "" } : new[] { text.Substring(0, colon), text.Substring(colon + 1) };
            }
            catch (FormatException)
            {
                return new[] { "", "" };
            }
        }
    }
}
