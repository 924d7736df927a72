using System;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// Status codes for the RTCM datum transformation. The values 0x00 to 0x0E are setup and file
    /// errors, and values from 0x0F up report the initialised state and transform outcomes.
    /// </summary>
    public enum DatumRTCMState
    {
        //Enum Values
        DATUMRTCM_NeverInitialisedSinceCreation = 0x00, // DatumRTCM has never been initialised since class creation
        DATUMRTCM_ParamsNotYetLoaded = 0x01, // Transformation parameters not yet loaded
        DATUMRTCM_ResidualsNotYetLoaded = 0x02, // Residual grid file not yet loaded
        DATUMRTCM_CoordOutsideValidArea = 0x03, // Coordinate outside valid area of transformation
        DATUMRTCM_CoordOutsideProvidedData = 0x04, // Coordinate outside Grid Data provided
        DATUMRTCM_FileNotFound = 0x05, // File not found
        DATUMRTCM_FileReadError = 0x06, // Error reading file
        DATUMRTCM_FileContentsError = 0x07, // Error in file contents
        DATUMRTCM_FileVersionError = 0x08, // Error in file version - otherwise valid contents
        DATUMRTCM_MemoryAllocError = 0x09, // Error in memory allocation
        DATUMRTCM_AppSetupError = 0x0A, // Error in setup of application
        DATUMRTCM_FileCreationError = 0x0B, // Error creating file
        DATUMRTCM_FileWriteError = 0x0C, // Write error
        DATUMRTCM_GridDimensionError = 0x0D, // Grid dimensions exceeded
        DATUMRTCM_InvalidInterpolationMethod = 0x0E, // Parameter passed was not a valid interpolation method

        // Enum Values - added for visual version
        DATUMRTCM_Initialised = 0x0F, // DatumRTCM has been initialised
        DATUMRTCM_CoordsTransformedOkNoGrid = 0x10, // Coordinates transformed (No RTCM Grid)
        DATUMRTCM_CoordsTransformedOkWithGrid = 0x11, // Coordinates transformed (RTCM Grid File Provided)
        /// <summary>
        /// Even though the transform completed, the output heights must not be trusted.
        /// </summary>
        DATUMRTCM_COORD_INVALID_HEIGHT = 0x12 // Coordinates transformed (Invalid output heights)
    }
}
