namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum BrimetoEndpointType
    {
        /// <summary>
        /// Production is 0, so the default value selects Production.
        /// </summary>
        Production,
        Staging,
        QA
    }
}
