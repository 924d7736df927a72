// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): the RTK survey of the stand-in
// receiver. Corrections come over the controller's internet link: an NTRIP caster or a direct IP source is really
// connected to and every byte received is reported; the survey and the source report their state as they go.
// Sources that need hardware or a service this machine lacks (radio, GSM modem, Brimeto hub) fail to start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Base;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;

namespace Brimeto.Ssi
{
    internal partial class ReceiverSensor : ISsiRtkSurvey
    {
        private SurveyState surveyState = SurveyState.Stopped;
        private TcpClient correctionClient;

        public event EventHandler<SurveyStateChangedEventArgs> SurveyStateChanged;
        public event EventHandler<CorrectionDataReceivedEventArgs> DataReceived;
        public event EventHandler<DatumRtcmParametersEventArgs> DatumRTCMParametersUpdate;
        public event EventHandler<DatumRtcmGridResidualsEventArgs> DatumRTCMGridResidualsUpdate;

        public SurveyState SurveyState
        {
            get { return surveyState; }
        }

        private void SetSurveyState(SurveyState state)
        {
            surveyState = state;
            SurveyStateChanged?.Invoke(this, new SurveyStateChangedEventArgs(state));
        }

        /// <summary>The receiver reaches correction sources only through the controller's internet connection.</summary>
        public IEnumerable<LinkParameterType> ListSupportedLinkParameterTypes()
        {
            return new[] { LinkParameterType.ControllerInternet };
        }

        public IEnumerable<RtkFeatureType> ListSupportedRtkFeatureTypes(CorrectionDataSourceType correctionDataSourceType)
        {
            return new RtkFeatureType[0];
        }

        public ILinkParameter CreateLinkParameter(LinkParameterType type)
        {
            if (!ListSupportedLinkParameterTypes().Contains(type))
                throw new NotSupportedException("Link " + type + " is not supported by this receiver");
            return new LinkParameter(type);
        }

        public ICorrectionDataSource CreateCorrectionDataSource(CorrectionDataSourceType type)
        {
            return new CorrectionSource(type);
        }

        public IRtkFeature CreateRtkFeature(RtkFeatureType type)
        {
            throw new NotSupportedException("RTK feature " + type + " is not supported by this receiver");
        }

        public void StartSurvey(SurveySettings settings)
        {
            RunSurvey(settings);
        }

        public IAsyncResult BeginStartSurvey(SurveySettings settings, AsyncCallback callback)
        {
            Task task = Task.Run(() => RunSurvey(settings));
            if (callback != null)
                task.ContinueWith(t => callback(t));
            return task;
        }

        public void EndStartSurvey(IAsyncResult result)
        {
            ((Task)result).GetAwaiter().GetResult();
        }

        public void CancelStartSurvey()
        {
            StopSurvey();
        }

        public void EndSurvey()
        {
            StopSurvey();
        }

        private void StopSurvey()
        {
            TcpClient client = Interlocked.Exchange(ref correctionClient, null);
            if (client != null)
                client.Dispose();
            if (surveyState != SurveyState.Stopped)
                SetSurveyState(SurveyState.Stopped);
        }

        private void RunSurvey(SurveySettings settings)
        {
            RequireSetting();
            if (settings == null)
                throw new ArgumentNullException("settings");
            if (surveyState != SurveyState.Stopped)
                throw new InvalidOperationException("A survey is already running");
            CorrectionSource source = settings.CorrectionDataSource as CorrectionSource;
            if (settings.LinkParameter == null || !ListSupportedLinkParameterTypes().Contains(settings.LinkParameter.Type) || source == null)
                throw new NotSupportedException("The survey settings name a link or correction source this receiver does not have");
            SetSurveyState(SurveyState.Starting);
            source.Report(GPRSNtripStartStatus.Starting);
            TcpClient client = null;
            try
            {
                if (source.Type != CorrectionDataSourceType.Ntrip && source.Type != CorrectionDataSourceType.DirectIp)
                    throw new InvalidOperationException("No " + source.Type + " correction link on this receiver");
                client = new TcpClient();
                client.Connect(source.ServerAddress, source.ServerPort);
                NetworkStream stream = client.GetStream();
                if (source.Type == CorrectionDataSourceType.Ntrip)
                    Negotiate(source, stream);
                source.Report(GPRSNtripStartStatus.Started);
                correctionClient = client;
                SetSurveyState(SurveyState.Connected);
                Thread reader = new Thread(() => ReadCorrections(client, stream)) { IsBackground = true };
                reader.Start();
            }
            catch (Exception)
            {
                if (client != null)
                    client.Dispose();
                source.Report(GPRSNtripStartStatus.NotStarted);
                SetSurveyState(SurveyState.Stopped);
                throw;
            }
        }

        /// <summary>Asks the caster for the mount point (NTRIP 1.0) and reads its answer.</summary>
        private static void Negotiate(CorrectionSource source, NetworkStream stream)
        {
            source.Report(GPRSNtripStartStatus.Negotiating);
            StringBuilder request = new StringBuilder();
            request.Append("GET /").Append(source.MountPoint ?? string.Empty).Append(" HTTP/1.0\r\n");
            request.Append("User-Agent: NTRIP Brimeto.Ssi\r\n");
            if (!string.IsNullOrWhiteSpace(source.User))
                request.Append("Authorization: Basic ").Append(Convert.ToBase64String(Encoding.ASCII.GetBytes(source.User + ":" + source.Password))).Append("\r\n");
            request.Append("\r\n");
            byte[] bytes = Encoding.ASCII.GetBytes(request.ToString());
            stream.Write(bytes, 0, bytes.Length);
            string status = ReadLine(stream);
            if (status == null)
                throw new IOException("The caster closed the connection");
            if (status.StartsWith("SOURCETABLE", StringComparison.OrdinalIgnoreCase))
            {
                List<string> mountPoints = new List<string>();
                string line;
                while ((line = ReadLine(stream)) != null && !line.StartsWith("ENDSOURCETABLE", StringComparison.OrdinalIgnoreCase))
                {
                    if (line.StartsWith("STR;", StringComparison.OrdinalIgnoreCase))
                        mountPoints.Add(line.Split(';')[1]);
                }
                source.RequestMountPoint(mountPoints);
                throw new InvalidOperationException("Mount point " + source.MountPoint + " not found on the caster");
            }
            if (!status.Contains(" 200 "))
                throw new InvalidOperationException("The caster refused the request: " + status);
            if (status.StartsWith("HTTP", StringComparison.OrdinalIgnoreCase))
            {
                string header;
                while (!string.IsNullOrEmpty(header = ReadLine(stream)))
                {
                }
            }
            source.Report(GPRSNtripStartStatus.Negotiated);
        }

        private static string ReadLine(NetworkStream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                if (b == '\n')
                    return line.ToString().TrimEnd('\r');
                line.Append((char)b);
            }
            return line.Length > 0 ? line.ToString() : null;
        }

        private void ReadCorrections(TcpClient client, NetworkStream stream)
        {
            byte[] buffer = new byte[4096];
            try
            {
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (surveyState == SurveyState.Connected)
                        SetSurveyState(SurveyState.DataIsAvailable);
                    DataReceived?.Invoke(this, new CorrectionDataReceivedEventArgs((uint)count));
                }
            }
            catch (Exception)
            {
            }
            if (Interlocked.CompareExchange(ref correctionClient, null, client) == client)
            {
                client.Dispose();
                SetSurveyState(SurveyState.Stopped);
            }
        }

        private class LinkParameter : ILinkParameterInternalInternetSettings
        {
            public LinkParameter(LinkParameterType type)
            {
                Type = type;
            }

            public LinkParameterType Type { get; private set; }
            public string APN { get; set; }
            public string Pin { get; set; }
            public string User { get; set; }
            public string Password { get; set; }
        }
    }

    /// <summary>A correction source; it carries the settings of every source kind and reports its connection status.</summary>
    internal class CorrectionSource : ICorrectionDataSourceNTRIPSettings, ICorrectionDataSourceDirectIPSettings,
        ICorrectionDataSourceTCPSettings, ICorrectionDataSourceBrimetoHubSettings, ICorrectionDataSourceGSMInternalSettings,
        ICorrectionDataSourceGSMExternalSettings, ICorrectionDataSourceRadioBaseSettings, ICorrectionDataSourceRadioRoverSettings
    {
        public CorrectionSource(CorrectionDataSourceType type)
        {
            Type = type;
        }

        public CorrectionDataSourceType Type { get; private set; }

        public event EventHandler<NtripConnectionStatusChangedEventArgs> ConnectionStatusChanged;
        public event EventHandler<MountPointRequestedEventArgs> MountPointRequested;
        public event EventHandler<DialInStatusChangedEventArgs> DialInStatusChanged;

        public CorrectionDataFormat DataFormat { get; set; }
        public string ServerAddress { get; set; }
        public int ServerPort { get; set; }
        public string MountPoint { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public bool UseRTXFallBack { get; set; }
        public bool UseSurveyMonitor { get; set; }
        public bool UseLocalSettings { get; set; }
        public string DialInNumber { get; set; }
        public string DialCommand { get; set; }
        public string DialInitCommand { get; set; }
        public string HangUpCommand { get; set; }
        public Coordinates Coordinates { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public int BaseStationIndex { get; set; }

        public IEnumerable<CorrectionDataFormat> ListSupportedCorrectionDataFormats()
        {
            return new[] { CorrectionDataFormat.Cmr, CorrectionDataFormat.CmrPlus, CorrectionDataFormat.CmrX, CorrectionDataFormat.Rtcm2, CorrectionDataFormat.Rtcm3 };
        }

        internal void Report(GPRSNtripStartStatus status)
        {
            ConnectionStatusChanged?.Invoke(this, new NtripConnectionStatusChangedEventArgs(status));
        }

        internal void RequestMountPoint(IEnumerable<string> mountPoints)
        {
            MountPointRequested?.Invoke(this, new MountPointRequestedEventArgs(mountPoints));
        }
    }
}
