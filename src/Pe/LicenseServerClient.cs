/*
 * Registers clients, devices, licence modules and their activations with a remote licensing
 * service and reads them back. Each record is serialised to JSON and posted by one of three
 * request helpers: Query deserialises the reply, QueryRaw returns it as text, and Execute parses
 * it as an integer id. The higher-level methods chain lookups and inserts, such as find, create if
 * missing, then find again. Several of them also update the shared personal data record: the
 * client id in au0 and the module list in rr6. EnsureClientRegistered has to set au0 before the
 * activation methods can tie modules to a real client id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanraVia;
using QvX.User;
using LanraVia.User;
using static QvxUserShared.User;

namespace Pe
{
    class LicenseServerClient
    {
        /// <summary>
        /// Passed as a format argument into every request body built in this class, including the
        /// device lookup.
        /// </summary>
        static string serviceDomain = "licensing.example";
        static string servicePath = "/pdxml";

        /// <summary>
        /// Returns 0 without contacting the server when the authentication is not OK. It also
        /// returns 0 when no client matches the customer number, because FindClientId maps a null
        /// reply to 0.
        /// </summary>
        internal static async Task<int> GetClientId(Authentification auth, int jtlkunde)
        {
            if (!auth.IsOk) return 0;
            try
            {
                // Only CustomerNumber is set, so the service looks the client up by that number
                // alone.
                return await FindClientId(new m44
                {
                    CustomerNumber = jtlkunde
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private static async Task<int> SaveClient(m44 client)
        {
            try
            {
                var jsonin = LanraVia.HelperX.SerialiseJsonString(client);

                // Execute throws unless the reply parses as an integer, so any value returned here
                // is the id text sent back by the server.
                var id = await Execute(mQO.HI3u(168632), jsonin);
                return id;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private static async Task<int> FindClientId(m44 client)
        {
            try
            {
                var jsonin = LanraVia.HelperX.SerialiseJsonString(client);

                var id = await Query<m44>(mQO.HI3u(168670), jsonin);
                // A reply of the literal text "null" becomes a null record, which is reported as
                // 0, meaning not found.
                return id == null ? 0 : id.Id;
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal static async Task<bool> EnsureClientRegistered(chd personaldata, Authentification auth)
        {
            // A nonzero au0 means the client is already registered, so no request is sent.
            if (personaldata.au0 != 0) return true;

            // Without a positive customer number there is nothing to register, and the method
            // returns false without a request.
            if (personaldata.mug <= 0) return false;

            var updaterecord = new m44
            {
                CustomerNumber = personaldata.mug,
                Email = auth.Username
            };

            personaldata.au0 = await SaveClient(updaterecord);

            // Registration counts as successful only for a positive id. A reply of "0" stores 0
            // and returns false, so the next call will try to register again.
            return personaldata.au0 > 0;
        }

        internal static async Task<IhZ> GetOrCreateDevice(HUw deviceid, string creator)
        {
            try
            {
                // Looks the device up first. If it is missing, it inserts the device and then
                // queries again, so the returned record is the stored one rather than the local
                // draft. The second lookup can still yield null.
                var device = await FindDevice(deviceid);
                if (device == null)
                {
                    await CreateDevice(deviceid, creator);
                    device = await FindDevice(deviceid);
                }
                return device;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        internal static async Task<HUC> GetDeviceModule(IhZ devicerecord)
        {
            // Sets the client id to 0, so a module found or created here is saved and activated
            // without a client.
            var found = DhG.Uu1(devicerecord.Id, devicerecord.Created);
            var clientid = 0;

            var userid = await FindModuleBySerial(found.Serial);

            // A module already known by this serial only gets its existing activation loaded. It
            // is not saved or activated again.
            if (userid != null)
            {
                await LoadActivation(userid, clientid, devicerecord.Id);
                return userid;
            }

            // The new module is saved first so that the activation can reference its server id.
            found.Id = await SaveModule(found);
            await ActivateModule(found, clientid, devicerecord.Id);

            return found;
        }

        private static async Task<IhZ> FindDevice(HUw deviceid)
        {
            try
            {
                // Joins the fingerprint parts with ";" and then URL-escapes them. For example,
                // parts "a" and "b" become "a;b" and then "a%3Bb".
                var deviceidstr = Uri.EscapeDataString(string.Join(";", deviceid.KsK()));
                var url2 = string.Format(mQO.HI3u(168702), deviceidstr, serviceDomain);
                var success = await LanraVia.HelperWeb.DownloadAsyncPost(mQO.HI3u(168786), url2, mQO.HI3u(168864));

                if (success.IsOk)
                {
                    // A body containing "<response>" is treated as an error message from the
                    // service and thrown with its full text.
                    if (success.ResultAsString.Contains("<response>"))
                        throw new Exception(success.ResultAsString);

                    var device = LanraVia.HelperX.DeserialiseJsonString<IhZ[]>(success.ResultAsString);
                    // The service answers with an array. An empty array or a null result gives
                    // null, which the caller takes as "device unknown".
                    return device?.FirstOrDefault();
                }
                throw new Exception(success.ErrorMessage);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static async Task<int> CreateDevice(HUw deviceid, string mashinename) => await InsertDevice(new IhZ
        {
            Fingerprint = deviceid.Psm(),
            MachineName = mashinename,
            Os = deviceid.csW(),
            Lang = deviceid.ns8()
        });

        private static async Task<int> InsertDevice(IhZ devicerecord)
        {
            try
            {
                var jsonin = LanraVia.HelperX.SerialiseJsonString(devicerecord);

                var id = await Execute(mQO.HI3u(168952), jsonin);
                return id;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Uses au0 as the client and OuH as the device. HUC.vsa is called after each successful
        /// activation, not once at the end. Modules whose status is not Activated are skipped by
        /// ActivateModule.
        /// </summary>
        internal static async Task ActivateModules(chd personaldata, Authentification auth)
        {
            foreach (var module in personaldata.rr6)
            {
                var ok = await ActivateModule(module, personaldata.au0, personaldata.OuH);
                if (ok) HUC.vsa(personaldata);
            }
        }

        internal static async Task<string> ActivateSerial(string serialno, string qvarticleno, chd personaldata)
        {
            // Available and Useless statuses use the shorter format without the serial. Every
            // other status also includes the serial number in the message.
            string StatusMessage(ModuleActivationStatus status) =>
                status == ModuleActivationStatus.Available || status == ModuleActivationStatus.Useless
                    ? string.Format(mQO.HI3u(168986), qvarticleno, status.ToString())
                    : string.Format(mQO.HI3u(169006), qvarticleno, status.ToString(), serialno);

            try
            {
                // A serial already in the local list returns its current status without any server
                // request.
                HUC module = personaldata.rr6.FirstOrDefault(r => r.Serial == serialno);
                if (module != null)
                    return StatusMessage(module.ActivationStatus);

                // When irG holds for the article number, the method reports Activated without
                // looking the serial up.
                if (qvarticleno.irG())
                    return StatusMessage(ModuleActivationStatus.Activated);

                module = await FindModuleBySerial(serialno);
                if (module == null) return StatusMessage(ModuleActivationStatus.ErrorUnknownSerialNo);
                // The serial must belong to the given article number, as checked by Vro. Otherwise
                // the module is rejected before any activation is loaded or saved.
                if (!module.QvArticleNo.Vro(qvarticleno))
                    return StatusMessage(ModuleActivationStatus.ErrorArticleNoMismatch);

                module.AdjustMapApiUsageDays();

                // Any existing activation for this client and device is attached before the status
                // is examined below. The order status and the HUC.vsa call happen before the
                // server activation is attempted.
                await LoadActivation(module, personaldata.au0, personaldata.OuH);
                module.OrderStatus = "auto";
                HUC.vsa(personaldata);

                if (module.ActivationStatus == ModuleActivationStatus.Activated)
                {
                    // The module is added to the local list only when the activation insert
                    // succeeds. A failed insert is reported as ErrorDb.
                    var ok = await ActivateModule(module, personaldata.au0, personaldata.OuH);
                    if (ok)
                    {
                        personaldata.rr6.Add(module);
                        return StatusMessage(ModuleActivationStatus.Activated);
                    }
                    else
                        return StatusMessage(ModuleActivationStatus.ErrorDb);
                }
                else if (module.ActivationStatus == ModuleActivationStatus.Available || module.ActivationStatus == ModuleActivationStatus.Useless)
                {
                    // Available or Useless modules are stored under the client and added locally,
                    // but no activation is created for them.
                    module.ClientId = personaldata.au0;
                    module.Id = await SaveModule(module);
                    personaldata.rr6.Add(module);
                }

                return StatusMessage(module.ActivationStatus);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        internal static async Task<bool> ActivateModule(HUC module, int clientid, int deviceid)
        {
            // Only modules whose status is Activated are processed. Every other status returns
            // false without a request.
            if (module.ActivationStatus == ModuleActivationStatus.Activated)
            {
                // The module is saved again when it belongs to another client or has no id yet, so
                // the activation always points at a stored module of this client.
                if (module.ClientId != clientid || module.Id == 0)
                {
                    module.ClientId = clientid;
                    module.Id = await SaveModule(module);
                }

                var activation = new C4s
                {
                    Created = module.xhv() ? module.Created : DateTime.Now,
                    ModuleId = module.Id,
                    ClientId = clientid,
                    DeviceId = deviceid
                };

                activation.Id = await InsertActivation(activation);
                // An id of 0 or less counts as a failed insert, and the activation is not attached
                // to the module.
                if (activation.Id > 0)
                {
                    module.Add(activation);
                    return true;
                }
            }
            return false;
        }

        internal static async Task SaveNewActivations(List<HUC> modules)
        {
            foreach (var module in modules)
            {
                // Only activations whose order is finished are sent; the returned ids are not stored
                // here.
                if (module.IsOrderFinished())
                    await InsertActivation(module.ls6());
            }
        }

        /// <summary>
        /// The lookup record carries only the module, client and device ids. A null reply leaves
        /// the module unchanged.
        /// </summary>
        private static async Task LoadActivation(HUC module, int clientid, int deviceid)
        {
            var activation = new C4s
            {
                    ModuleId = module.Id,
                    ClientId = clientid,
                    DeviceId = deviceid
            };

            var activationjsonin = LanraVia.HelperX.SerialiseJsonString(activation);
            var newactivation = await Query<C4s>(mQO.HI3u(169036), activationjsonin);
            if (newactivation != null)
                module.Add(newactivation);
        }

        private static async Task<int> InsertActivation(C4s activation)
        {
            var activationjsonin = LanraVia.HelperX.SerialiseJsonString(activation);
            // Stores the new id on the passed activation as well as returning it.
            activation.Id = await Execute(mQO.HI3u(169068), activationjsonin);
            return activation.Id;
        }

        internal static async Task<List<HUC>> GetClientModules(int clientid)
        {

            // Makes two round trips. The first fetches the client's modules, and the second
            // fetches all of their activations in one query keyed by the comma-joined ids, for
            // example "4,7" for modules 4 and 7.
            var modules = await Query<HUC[]>(mQO.HI3u(169098), clientid.ToString());
            if (modules != null)
            {
                var ids = string.Join(",", modules.Select(r => r.Id));
                var activations = await Query<C4s[]>(mQO.HI3u(169134), ids);

                foreach (var module in modules)
                {
                    // If the activation query returns null, every module gets an empty list
                    // instead of failing.
                    var activations2 = activations == null ? new List<C4s>() : activations.Where(r => r.ModuleId == module.Id).ToList();
                    module.AddRange(activations2);

                    // Precedence: a nonzero Locked marks the order voided regardless of serial;
                    // otherwise pU8.xsY on the serial picks "auto" or "manual".
                    module.OrderStatus = module.Locked != 0 ? "voided" : pU8.xsY(module.Serial) ? "auto" : "manual";
                }

                return modules.ToList();
            }
            else
                return new List<HUC>();
        }

        /// <summary>
        /// The record is normalised before it is sent. A MaxUsage of 0 becomes 1, and a creation
        /// year before 2000, such as an unset DateTime in year 1, is replaced with the current UTC
        /// time. These changes stay on the caller's object.
        /// </summary>
        private static async Task<int> SaveModule(HUC module)
        {
            if (module.MaxUsage == 0) module.MaxUsage = 1;

            if (module.Created.Year < 2000)
                module.Created = DateTime.UtcNow;

            var moduleintjsonstr = LanraVia.HelperX.SerialiseJsonString(module);
            return await Execute(mQO.HI3u(169190), moduleintjsonstr);
        }

        private static async Task<HUC> FindModuleBySerial(string serialno)
        {
            var userid = await Query<HUC>(mQO.HI3u(169228), serialno);
            return userid;
        }

        public static async Task<int> HGc()
        {
            throw new Exception(mQO.HI3u(169270));
        }

        public static async Task<int> sGk()
        {
            throw new Exception(mQO.HI3u(169270));
        }

        /// <summary>
        /// Sends only the device id. The ok flag selects which of two commands is posted, and the
        /// returned id is ignored.
        /// </summary>
        internal static async Task ReportDeviceStatus(int deviceid, bool ok)
        {
            try
            {
                var statusupdate = new X41
                {
                    DeviceId = deviceid
                };

                var statusupdatejsonin = LanraVia.HelperX.SerialiseJsonString(statusupdate);

                if (ok)
                    await Execute(mQO.HI3u(169318), statusupdatejsonin);
                else
                    await Execute(mQO.HI3u(169356), statusupdatejsonin);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// URL-escapes the data and formats it, together with the command and the service domain,
        /// into the POST body. A failed request throws with its error message, and a reply of the
        /// literal text "null" returns default(T), which is null for the record types used here.
        /// </summary>
        private static async Task<T> Query<T>(string query, string data)
        {
            try
            {
                var dataescaped = Uri.EscapeDataString(data);
                var postdatastring = string.Format(mQO.HI3u(169400), query, dataescaped, serviceDomain);
                var success = await LanraVia.HelperWeb.DownloadAsyncPost(mQO.HI3u(168786), postdatastring, mQO.HI3u(168864));

                if (success.IsOk)
                {
                    if (success.ResultAsString.Contains("<response>"))
                        throw new Exception(success.ResultAsString);

                    if (success.ResultAsString == "null") return default(T);

                    var resultobject = LanraVia.HelperX.DeserialiseJsonString<T>(success.ResultAsString);
                    return resultobject;
                }
                throw new Exception(success.ErrorMessage);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Works like Query but returns the reply text without deserialising it. Uhb.oG0 relies on
        /// it for commands whose answer is text.
        /// </summary>
        internal static async Task<string> QueryRaw(string query, string data)
        {
            try
            {
                var dataescaped = Uri.EscapeDataString(data);
                var postdatastring = string.Format(mQO.HI3u(169400), query, dataescaped, serviceDomain);
                var success = await LanraVia.HelperWeb.DownloadAsyncPost(mQO.HI3u(168786), postdatastring, mQO.HI3u(168864));

                if (success.IsOk)
                {
                    if (success.ResultAsString.Contains("<response>"))
                        throw new Exception(success.ResultAsString);

                    return success.ResultAsString;
                }
                throw new Exception(success.ErrorMessage);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The reply must be plain integer text. For example, "42" returns 42, while any other text
        /// is thrown as an exception message.
        /// </summary>
        private static async Task<int> Execute(string query, string data)
        {
            try
            {
                var dataescaped = Uri.EscapeDataString(data);
                var postdatastring = string.Format(mQO.HI3u(169400), query, dataescaped, serviceDomain);
                var success = await LanraVia.HelperWeb.DownloadAsyncPost(mQO.HI3u(168786), postdatastring, mQO.HI3u(168864));

                if (success.IsOk)
                {
                    if (success.ResultAsString.Contains("<response>"))
                        throw new Exception(success.ResultAsString);

                    if (!int.TryParse(success.ResultAsString, out var newid))
                        throw new Exception(success.ResultAsString);

                    return newid;
                }
                throw new Exception(success.ErrorMessage);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
