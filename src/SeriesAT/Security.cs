/*
 * XML-serializable SOAP header in the 2002/12 WS-Security namespace. Security holds one
 * UsernameToken, whose Username, Nonce and Created serialize as child elements. Its Password
 * serializes Digest as an attribute and Text as element content.
 */
using System;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SeriesAT
{
    [XmlRoot("Security", Namespace = "http://schemas.xmlsoap.org/ws/2002/12/secext")]
    [XmlType(Namespace = "http://schemas.xmlsoap.org/ws/2002/12/secext")]
    public class Security : SoapHeader
    {
        public UsernameToken UsernameToken;

        public Security() {

            UsernameToken = new UsernameToken();
        }
    }

    [XmlType(Namespace = "http://schemas.xmlsoap.org/ws/2002/12/secext")]
    public class UsernameToken
    {
        public String Username;
        public Password Password;
        public String Nonce;
        public String Created;
    }

    [XmlType(Namespace = "http://schemas.xmlsoap.org/ws/2002/12/secext")]
    public class Password
    {
        [XmlAttribute]
        public String Digest;

        [XmlText]
        public String Text;
    }
}
