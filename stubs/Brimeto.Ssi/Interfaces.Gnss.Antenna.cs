// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): namespaces
// Brimeto.Ssi.Interfaces.Gnss.Antenna and .DataLog, antenna set-up and receiver data logging.
using System;
using System.Collections.Generic;

namespace Brimeto.Ssi.Interfaces.Gnss.Antenna
{
    public enum MeasurementMethod
    {
        PhaseCenter,
        ARPtoAP,
        Vertical
    }

    public enum AntennaType
    {
        Internal,
        External
    }

    public class AntennaHeightConfiguration
    {
        public AntennaHeightConfiguration()
        {
        }

        public AntennaHeightConfiguration(double antennaHeight, MeasurementMethod measurementMethod)
        {
            AntennaHeight = antennaHeight;
            MeasurementMethod = measurementMethod;
        }

        public double AntennaHeight { get; set; }

        public MeasurementMethod MeasurementMethod { get; set; }
    }

    public interface IAntenna
    {
        AntennaType Type { get; }
        AntennaHeightConfiguration HeightConfiguration { get; set; }
    }

    public interface IAntennaInternal : IAntenna
    {
        int ID { get; }
    }

    public interface IAntennaExternal : IAntenna
    {
        int ID { get; set; }
    }

    public interface ISsiAntenna
    {
        IEnumerable<AntennaType> ListSupportedAntennaTypes();
        IAntenna GetAntenna(AntennaType type);
        void SetAntenna(IAntenna antenna);
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.DataLog
{
    using Brimeto.Ssi.Interfaces.Gnss.Antenna;

    public enum SurveyLogSessionType
    {
        StaticSurvey,
        DynamicSurvey
    }

    public enum LogParameterType
    {
        LogInterval,
        LogStartTime,
        LogDuration,
        LogPointName,
        LogPointCode,
        LogAntennaHeight,
        LogFastStaticTime
    }

    public interface ILogParameter
    {
        LogParameterType Type { get; }
    }

    public interface ILogIntervalParameter : ILogParameter
    {
        double Interval { get; set; }
    }

    public interface ILogStartTimeParameter : ILogParameter
    {
        DateTime StartTime { get; set; }
    }

    public interface ILogDurationParameter : ILogParameter
    {
        int Duration { get; set; }
    }

    public interface ILogPointNameParameter : ILogParameter
    {
        string Name { get; set; }
    }

    public interface ILogPointCodeParameter : ILogParameter
    {
        string Code { get; set; }
    }

    public interface ILogAntennaHeightParameter : ILogParameter
    {
        AntennaHeightConfiguration HeightConfiguration { get; set; }
    }

    public interface ILogFastStaticTimeParameter : ILogParameter
    {
        int Time4SV { get; set; }
        int Time5SV { get; set; }
        int Time6SV { get; set; }
    }

    public class LogSettings
    {
        private readonly List<ILogParameter> parameters = new List<ILogParameter>();

        public LogSettings(SurveyLogSessionType sessionType, ILogIntervalParameter interval)
        {
            SessionType = sessionType;
            parameters.Add(interval);
        }

        public SurveyLogSessionType SessionType { get; private set; }

        public IEnumerable<ILogParameter> Parameters
        {
            get { return parameters; }
        }

        public void Add(ILogParameter parameter)
        {
            parameters.Add(parameter);
        }
    }

    public interface ISsiDataLogSurvey
    {
        bool IsSupported(SurveyLogSessionType sessionType, LogParameterType parameterType);
        TParameter CreateLogParameter<TParameter>(LogParameterType type) where TParameter : class, ILogParameter;
        IAsyncResult BeginStartSurvey(LogSettings settings, AsyncCallback callback);
        void EndStartSurvey(IAsyncResult result);
        IAsyncResult BeginEndSurvey(AsyncCallback callback);
        void EndEndSurvey(IAsyncResult result);
        string CurrentLogId { get; }
        string CurrentFile { get; }
        double SamplingInterval { get; }
        double SampleOffset { get; }
        string Manufacturer { get; }
        string Receiver { get; }
        double CompletionPercent { get; }
        IEnumerable<string> FilesOnReceiver { get; }
        bool StreamingState { get; }
        bool TimestampState { get; set; }
    }
}
