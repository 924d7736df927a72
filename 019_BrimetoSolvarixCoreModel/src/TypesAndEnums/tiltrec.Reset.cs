namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public partial class tiltrec
    {
        /// <summary>
        /// Returns every field to its default value, as a new record has it.
        /// </summary>
        public void Reset()
        {
            wgs84Phase.reset();
            hPrecisionPhase = 0.0f;
            vPrecisionPhase = 0.0f;
            Roll = 0.0f;
            Pitch = 0.0f;
            Yaw = 0.0f;
            sRoll = 0.0f;
            sPitch = 0.0f;
            sYaw = 0.0f;
            MagneticDisturbanceDir = 0;
            MagneticDisturbanceStr = 0;
        }
    }
}
