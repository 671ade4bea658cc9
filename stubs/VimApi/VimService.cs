// Stand-in for VMware's vSphere SDK client classes (VimApi), which can't be had here, and for the
// vCenter server they talk to. It is not vSphere: VimService answers in-process from a small
// inventory, the text file that its Url names (file:///...), with only the members that
// HitVMWare.HitVM calls. The inventory holds one entry a line:
//   account <user> <password>
//   object <type> <value> <property>=<value> ...
// Login refuses any other user and password with a SoapException, as the SDK's Login does.
// LoginBySSPI answers a first token with a SoapException whose detail carries a challenge, and a
// token that answers that challenge (the Windows security stand-in's "NTLMSSP-AUTH:" followed by
// the challenge) with the session of the process's own user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml;

namespace VimApi
{
    public class ManagedObjectReference
    {
        public string type;
        public string Value;
    }

    public class ServiceContent
    {
        public ManagedObjectReference sessionManager;
        public ManagedObjectReference propertyCollector;
    }

    public class UserSession
    {
        public string key;
        public string userName;
        public DateTime loginTime;
    }

    public class PropertySpec
    {
        public string type;
        public string[] pathSet;
    }

    public class ObjectSpec
    {
        public ManagedObjectReference obj;
    }

    public class PropertyFilterSpec
    {
        public PropertySpec[] propSet;
        public ObjectSpec[] objectSet;
    }

    public class DynamicProperty
    {
        public string name;
        public object val;
    }

    public class ObjectContent
    {
        public ManagedObjectReference obj;
        public DynamicProperty[] propSet;
    }

    public class VimService : IDisposable
    {
        private const string AuthPrefix = "NTLMSSP-AUTH:";
        private byte[] challenge;
        private UserSession session;

        public string Url { get; set; }
        /// <summary>
        /// Timeout and CookieContainer are stored but never read here. The SDK's SOAP client
        /// applies them to each HTTP request it sends.
        /// </summary>
        public int Timeout { get; set; }
        public CookieContainer CookieContainer { get; set; }

        private IEnumerable<string[]> Inventory(string kind)
        {
            foreach (string line in File.ReadAllLines(new Uri(Url).LocalPath))
            {
                string[] fields = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length > 0 && fields[0] == kind) yield return fields;
            }
        }

        public ServiceContent RetrieveServiceContent(ManagedObjectReference serviceInstance)
        {
            if (serviceInstance == null || serviceInstance.type != "ServiceInstance")
                throw new SoapException("The object has already been deleted or has not been completely created",
                    SoapException.ClientFaultCode);
            ServiceContent content = new ServiceContent();
            content.sessionManager = new ManagedObjectReference { type = "SessionManager", Value = "SessionManager" };
            content.propertyCollector = new ManagedObjectReference { type = "PropertyCollector", Value = "propertyCollector" };
            return content;
        }

        public UserSession Login(ManagedObjectReference sessionManager, string userName, string password, string locale)
        {
            foreach (string[] account in Inventory("account"))
                if (account.Length == 3 && account[1] == userName && account[2] == password)
                    return session = NewSession(userName);
            throw new SoapException("Cannot complete login due to an incorrect user name or password.", SoapException.ClientFaultCode);
        }

        public UserSession LoginBySSPI(ManagedObjectReference sessionManager, string base64Token, string locale)
        {
            string token = Encoding.ASCII.GetString(Convert.FromBase64String(base64Token));
            if (challenge != null && token == AuthPrefix + Convert.ToBase64String(challenge))
            {
                challenge = null;
                return session = NewSession(Environment.UserName);
            }
            challenge = Guid.NewGuid().ToByteArray();
            XmlDocument document = new XmlDocument();
            XmlElement detail = document.CreateElement(SoapException.DetailElementName.Name);
            XmlElement fault = document.CreateElement("SSPIChallengeFault");
            fault.InnerText = Convert.ToBase64String(challenge);
            detail.AppendChild(fault);
            throw new SoapException("A challenge is needed to complete the login.", SoapException.ClientFaultCode, Url, detail);
        }

        public void Logout(ManagedObjectReference sessionManager)
        {
            if (session == null)
                throw new SoapException("The session is not authenticated.", SoapException.ClientFaultCode);
            session = null;
        }

        public ObjectContent[] RetrieveProperties(ManagedObjectReference propertyCollector, PropertyFilterSpec[] specSet)
        {
            List<ObjectContent> contents = new List<ObjectContent>();
            foreach (PropertyFilterSpec spec in specSet)
                foreach (ObjectSpec objectSpec in spec.objectSet)
                    foreach (string[] entry in Inventory("object"))
                    {
                        if (entry.Length < 3 || entry[1] != objectSpec.obj.type || entry[2] != objectSpec.obj.Value) continue;
                        List<DynamicProperty> properties = new List<DynamicProperty>();
                        foreach (PropertySpec propertySpec in spec.propSet)
                            foreach (string path in propertySpec.pathSet)
                                for (int i = 3; i < entry.Length; i++)
                                    if (entry[i].StartsWith(path + "="))
                                        properties.Add(new DynamicProperty { name = path, val = entry[i].Substring(path.Length + 1) });
                        contents.Add(new ObjectContent { obj = objectSpec.obj, propSet = properties.ToArray() });
                    }
            return contents.ToArray();
        }

        /// <summary>
        /// Has an empty body in this stub, so nothing is cancelled. The SDK's client inherits Abort
        /// from the .NET SOAP client, where it cancels the request in progress.
        /// </summary>
        public void Abort()
        {
        }

        public void Dispose()
        {
            session = null;
        }

        private static UserSession NewSession(string userName)
        {
            return new UserSession { key = Guid.NewGuid().ToString(), userName = userName, loginTime = DateTime.Now };
        }
    }
}
