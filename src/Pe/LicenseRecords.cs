// The licence service's records under the names the licence code calls them: they are the readable records of
// MacApi/Jugemuapi.cs (client, device, device entry); C4s (the licence record with its guids) is in C4s.cs.
global using m44 = MacApi.Client;
global using IhZ = MacApi.Device;
global using X41 = MacApi.DeviceEntry;
