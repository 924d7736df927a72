// Stand-in for Independentsoft.Webdav (WebDAV client library, not served): the session holds the
// credentials that every request of a Resource made with it sends.
using System.Net;

namespace Independentsoft.Webdav
{
    public class WebdavSession
    {
        public WebdavSession()
        {
        }

        public WebdavSession(NetworkCredential credential)
        {
            Credentials = credential;
        }

        public ICredentials Credentials { get; set; }
    }
}
