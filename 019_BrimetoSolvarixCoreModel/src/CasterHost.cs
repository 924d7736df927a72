namespace Brimeto.Solvarix.Core.Model
{
    /// <summary>
    /// Address and port of a correction server, both kept as strings; the default constructor fills
    /// placeholder values rather than leaving them null.
    /// </summary>
    public class CasterHost
    {
        public string Address;

        public string Port;

        public CasterHost()
        {
            Address = "0.0.0.0";
            Port = "0";
        }

        public CasterHost(string add, string port)
        {
            Address = add;
            Port = port;
        }
    }
}
