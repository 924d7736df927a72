namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum BrimetoEndpointType
    {
        /// <summary>
        /// Production is 0, so the default value selects Production.
        /// </summary>
        Production,
        Staging,
        QA,
        // Read by the receiver driver's licensing (018) under this name, which stands under no name here.
        Development
    }
}
