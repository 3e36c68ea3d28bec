/*
 * Holds one string key per cloud provider in a dictionary that is created lazily on first write,
 * so reads and removals must tolerate a null map.
 */
using System.Collections.Generic;
using LanraVia.Live.Cloud;

namespace QvxAppShared.Settings
{
    public class CloudSettings
    {
        public Dictionary<Providers, string> Keys { get; set; }

        public string GetKey(Providers p)
        {
            if (Keys != null && Keys.ContainsKey(p))
            {
                return Keys[p];
            }
            // A missing provider or a still-null map both yield an empty string rather than null.
            return string.Empty;
        }

        public void SetKey(Providers p, string key)
        {
            if (Keys == null)
            {
                Keys = new Dictionary<Providers, string>();
            }
            Keys[p] = key;
        }

        public void RemoveKey(Providers p)
        {
            if (Keys != null && Keys.ContainsKey(p))
            {
                Keys.Remove(p);
            }
        }

        public CloudSettings()
        {
        }
    }
}
