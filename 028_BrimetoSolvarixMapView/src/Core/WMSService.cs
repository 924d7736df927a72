/*
 * Holds the service-level metadata of a WMS capabilities document: title, online resource,
 * abstract, fees, constraints, keywords and contact details. Parse reads these fields from a
 * service node using XPath queries with the sm and xlink prefixes. The XmlNamespaceManager passed
 * to either constructor must map both prefixes before Parse is called. The constructor that takes
 * a title and online resource builds a service directly with empty defaults instead of parsing.
 */
using System.Xml;

namespace Brimeto.Solvarix.MapView.Core
{
    public class WMSService
    {
        public struct WMSContactInformation
        {
            public struct ContactPerson
            {
                public string Organisation;
                public string Person;
            }
            public struct ContactAddress
            {
                public string Address;
                public string AddressType;
                public string City;
                public string Country;
                public string PostCode;
                public string StateOrProvince;
            }
            public ContactPerson PersonPrimary;
            public string Position;
            public ContactAddress Address;
            public string VoiceTelephone;
            public string FacsimileTelephone;
            public string ElectronicMailAddress;
        }
        public string Abstract;
        public string AccessConstraints;
        public WMSContactInformation ContactInformation;
        public string Fees;
        public string[] Keywords;
        public int LayerLimit;
        public int MaxHeight;
        public int MaxWidth;
        public string OnlineResource;
        public string Title;

        /// <summary>
        /// Shared by every XPath query in Parse, where it resolves the sm and xlink prefixes.
        /// </summary>
        XmlNamespaceManager nsmgr;

        /// <summary>
        /// Leaves every metadata field at its default (null or zero) until Parse fills them.
        /// </summary>
        public WMSService(XmlNamespaceManager nsmgr)
        {
            this.nsmgr = nsmgr;
        }

        public WMSService(string title, string onlineResource, XmlNamespaceManager nsmgr)
        {
            Title = title;
            OnlineResource = onlineResource;
            Abstract = "";
            // Keywords stays null rather than an empty array when no keyword list is given.
            Keywords = null;
            ContactInformation = new WMSContactInformation();
            AccessConstraints = "";
            Fees = "";
            // Parse does not set these three limits either, so they stay zero unless they are
            // assigned elsewhere.
            MaxWidth = 0;
            MaxHeight = 0;
            LayerLimit = 0;
            this.nsmgr = nsmgr;
        }

        /// <summary>
        /// Each missing element sets its field to null and overwrites any earlier value, so a
        /// second parse keeps no text from the first. The method always returns true.
        /// </summary>
        public bool Parse(XmlNode serviceDescription)
        {
            var node = serviceDescription.SelectSingleNode("sm:Title", nsmgr);
            Title = node != null ? node.InnerText : null;

            // The URL is taken from the xlink:href attribute of OnlineResource rather than its
            // text; InnerText of an attribute node returns the attribute's value.
            node = serviceDescription.SelectSingleNode("sm:OnlineResource/@xlink:href", nsmgr);
            OnlineResource = node != null ? node.InnerText : null;

            node = serviceDescription.SelectSingleNode("sm:Abstract", nsmgr);
            Abstract = node != null ? node.InnerText : null;

            node = serviceDescription.SelectSingleNode("sm:Fees", nsmgr);
            Fees = node != null ? node.InnerText : null;

            node = serviceDescription.SelectSingleNode("sm:AccessConstraints", nsmgr);
            AccessConstraints = node != null ? node.InnerText : null;

            var kwlist = serviceDescription.SelectNodes("sm:KeywordList/sm:Keyword", nsmgr);
            // SelectNodes returns an empty list when nothing matches, so an absent KeywordList
            // gives a zero-length array, unlike the null set by the constructor.
            if (kwlist != null)
            {
                Keywords = new string[kwlist.Count];
                for (int i = 0; i < kwlist.Count; i++)
                    Keywords[i] = kwlist[i].InnerText;
            }

            // WMSContactInformation and its nested parts are structs, so the assignments below
            // write in place into this field; copying ContactInformation to a local first would
            // lose the updates.
            ContactInformation = new WMSContactInformation();
            node = serviceDescription.SelectSingleNode("sm:ContactInformation/sm:ContactAddress/sm:Address", nsmgr);
            ContactInformation.Address.Address = node != null ? node.InnerText : null;
            node = serviceDescription.SelectSingleNode("sm:ContactInformation/sm:ContactAddress/sm:AddressType", nsmgr);
            ContactInformation.Address.AddressType = node != null ? node.InnerText : null;
            node = serviceDescription.SelectSingleNode("sm:ContactInformation/sm:ContactAddress/sm:City", nsmgr);
            ContactInformation.Address.City = node != null ? node.InnerText : null;
            node = serviceDescription.SelectSingleNode("sm:ContactInformation/sm:ContactAddress/sm:Country", nsmgr);
            ContactInformation.Address.Country = node != null ? node.InnerText : null;
            node = serviceDescription.SelectSingleNode("sm:ContactInformation/sm:ContactAddress/sm:PostCode", nsmgr);
            ContactInformation.Address.PostCode = node != null ? node.InnerText : null;
            node = serviceDescription.SelectSingleNode("sm:ContactInformation/sm:ContactAddress/sm:StateOrProvince", nsmgr);
            ContactInformation.Address.StateOrProvince = node != null ? node.InnerText : null;
            node = serviceDescription.SelectSingleNode("sm:ContactInformation/sm:ContactElectronicMailAddress", nsmgr);
            ContactInformation.ElectronicMailAddress = node != null ? node.InnerText : null;
            node = serviceDescription.SelectSingleNode("sm:ContactInformation/sm:ContactFacsimileTelephone", nsmgr);
            ContactInformation.FacsimileTelephone = node != null ? node.InnerText : null;
            node = serviceDescription.SelectSingleNode("sm:ContactInformation/sm:ContactPersonPrimary/sm:ContactOrganisation", nsmgr);
            ContactInformation.PersonPrimary.Organisation = node != null ? node.InnerText : null;
            node = serviceDescription.SelectSingleNode("sm:ContactInformation/sm:ContactPersonPrimary/sm:ContactPerson", nsmgr);
            ContactInformation.PersonPrimary.Person = node != null ? node.InnerText : null;
            node = serviceDescription.SelectSingleNode("sm:ContactInformation/sm:ContactVoiceTelephone", nsmgr);
            ContactInformation.VoiceTelephone = node != null ? node.InnerText : null;
            return true;
        }
    }
}
