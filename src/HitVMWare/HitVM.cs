/*
 * Opens, uses and closes a session with a VimApi web service. Connect and ConnectSSPI each build a
 * new VimService with a ten-minute timeout and a cookie container, then fetch the service content
 * through the ServiceInstance reference in _svcRef. Connect then logs in with a user name and
 * password; ConnectSSPI logs in with a Windows SSPI token exchange. Connect reads _svcRef, so
 * CreateServiceRef must run before it, while ConnectSSPI sets the reference itself. GetProperties
 * and GetObjectProperty are static and work on any service passed in. Disconnect ends the session
 * and clears the shared fields.
 */
using System;
using System.Net;
using System.Management;
using System.Management.Instrumentation;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using VimApi;

namespace HitVMWare
{
    /// <summary>
    /// vimService and serviceContent are set together by Connect or ConnectSSPI and cleared
    /// together by Disconnect; both are internal, so other code in the assembly can make calls on
    /// the live session.
    /// </summary>
    public class HitVM : IDisposable
    {
        internal VimApi.VimService vimService;
        internal ServiceContent serviceContent;
        /// <summary>
        /// Stays null until CreateServiceRef runs; Connect passes it straight to
        /// RetrieveServiceContent.
        /// </summary>
        private ManagedObjectReference _svcRef;

        /// <summary>
        /// Releases nothing, so a session stays logged in after Dispose unless Disconnect was
        /// called first.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void CreateServiceRef(string svcRefVal)
        {
            _svcRef = new ManagedObjectReference();
            _svcRef.type = "ServiceInstance";
            _svcRef.Value = svcRefVal;

        }

        public void Connect(string url, string userName, string password)
        {
            vimService = new VimService();
            vimService.Url = url;
            // The timeout is in milliseconds: 600000 ms is 10 minutes per call.
            vimService.Timeout = 600000;
            // The container keeps the session cookie that the login returns, so later calls on
            // this VimService are sent with it.
            vimService.CookieContainer = new System.Net.CookieContainer();
            
            serviceContent = vimService.RetrieveServiceContent(_svcRef);
            if (serviceContent.sessionManager != null)
                vimService.Login(serviceContent.sessionManager, userName, password, null);
        }

        public void Disconnect()
        {
            if (vimService != null)
            {
                // Abort cancels any pending request first. A failing Logout is ignored, so the
                // dispose and the clearing of both fields still run.
                vimService.Abort();
                try
                {
                    vimService.Logout(serviceContent.sessionManager);
                }
                catch
                {
                }
                vimService.Dispose();
                vimService = null;
                serviceContent = null;
            }
        }


        public static object GetObjectProperty(VimApi.VimService service, ManagedObjectReference moRef, string propertyName)
        {
           // Returns the one slot of the GetProperties result, which is null when the server sends
           // no value for that property.
           return GetProperties(service, moRef, new string[] { propertyName })[0];
        }

        /*
         * 
         * service: VimService object
         * mbObject: any managedobject
         * properties: properties to be retrived
         * */
        public static object[] GetProperties(VimApi.VimService service, ManagedObjectReference moRef, string[] properties)
        {
            PropertySpec propSpec = new PropertySpec();
            propSpec.type = moRef.type;
            propSpec.pathSet = properties;

            ObjectSpec objSpec = new ObjectSpec();
            objSpec.obj = moRef;

            PropertyFilterSpec propFilterSpec = new PropertyFilterSpec();
            propFilterSpec.propSet = new PropertySpec[] { propSpec };
            propFilterSpec.objectSet = new ObjectSpec[] { objSpec };

            // A new ServiceInstance reference is built here so the static method does not depend
            // on an instance's _svcRef. Each call costs one more RetrieveServiceContent round
            // trip.
            ManagedObjectReference _svcRef = new ManagedObjectReference();
            _svcRef.type = "ServiceInstance";
            _svcRef.Value = "ServiceInstance";
            ServiceContent _sic = service.RetrieveServiceContent(_svcRef);

            ObjectContent[] ocary = service.RetrieveProperties(_sic.propertyCollector,
                                                                new PropertyFilterSpec[] { propFilterSpec });


            // Slots follow the order of properties, and names the server does not return stay
            // null. For example, {"name","overallStatus"} with only overallStatus returned gives
            // {null, value}. A name listed twice fills both slots.
            object[] ary = new object[properties.Length];
            if (ocary != null)
            {
                for (int i = 0; i < ocary.Length; i++)
                {
                    ObjectContent oc = ocary[i];
                    DynamicProperty[] dps = oc.propSet;
                    if (dps != null)
                    {
                        for (int j = 0; j < dps.Length; j++)
                        {
                            DynamicProperty dp = dps[j];
                            for (int p = 0; p < ary.Length; p++)
                            {
                                if (properties[p].Equals(dp.name))
                                {
                                    ary[p] = dp.val;
                                }
                            }
                        }
                    }
                }
            }
            return ary;
        }


        /// <summary>
        /// Connect to the server associated with the url parameter using Windows session.
        /// </summary>
        /// <param name="url">URL string</param>
        /// <returns>UserSession object</returns>
        public UserSession ConnectSSPI(string url)
        {
            vimService = new VimService();
            vimService.Url = url;
            vimService.Timeout = 600000;
            vimService.CookieContainer = new System.Net.CookieContainer();
            CreateServiceRef("ServiceInstance");
            serviceContent = vimService.RetrieveServiceContent(_svcRef);
            return LoginBySSPI();
        }


        /// <summary>
        /// Two-step SSPI handshake. The first token is made without a challenge. If the server
        /// rejects it with a SoapException, the base64 challenge in its detail feeds a second
        /// token, and the second login's exception is not caught here.
        /// </summary>
        private UserSession LoginBySSPI()
        {
            UserSession us = null;
            HitSSPI.SSPIHelper sspiHelper = new HitSSPI.SSPIHelper();
            // Initialize SSPI client first time (with null challenge)
            byte[] token;
            byte[] clientChallenge = null;
            bool continueNeeded;
            string Base64Token;

            sspiHelper.InitializeClient(out token, clientChallenge, out continueNeeded);

            Base64Token = System.Convert.ToBase64String(token);

            try
            {
                // Succeeds at once when the first token is enough; the catch runs only on a SOAP
                // fault.
                us = vimService.LoginBySSPI(serviceContent.sessionManager, Base64Token, null);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // Get server sent challenge
                string serverChallenge = e.Detail.FirstChild.InnerText;

                // decode base64 server sent string into binary
                clientChallenge = System.Convert.FromBase64String(serverChallenge);

                // Initialize SSPI client again with the binary challenge
                sspiHelper.InitializeClient(out token, clientChallenge, out continueNeeded);
                // The token from the challenge replaces the first one and goes out base64-encoded
                // like it.
                Base64Token = System.Convert.ToBase64String(token);

                // Login with the serviceContent.sessionManager and 'Base64Token'
                us = vimService.LoginBySSPI(serviceContent.sessionManager, Base64Token, null);
            }
            return us;
        }
    }
}
