/*
 * Declares a datum transformation between WGS84 and user coordinates. It can be initialised from a
 * file or from RTCM data, and has setters for residual grids and parameters passed by ref.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IRtcmOnlineTransformation
    {
        DatumRTCMState State { get; set; }

        bool UseRTCMOnlineTrafo { get; set; }

        bool Initialised { get; set; }

        string FileName { get; set; }

        string CurrentFileName { get; }

        /// <summary>
        /// Both directions return a bool and deliver the converted earthcoord through an out
        /// parameter.
        /// </summary>
        bool WGS84ToUser(earthcoord wgs84, out earthcoord user);

        bool UserToWGS84(earthcoord user, out earthcoord wgs84);

        bool InitialiseFromFile(string filename);

        void InitialiseFromRTCM();
        
        bool CreateNewRTCMTrafoFile(string filename);

        bool SetResiduals(ref DatumRTCMResGrid r);

        bool SetParameters(ref DatumRTCMParameters p);
    }
}
