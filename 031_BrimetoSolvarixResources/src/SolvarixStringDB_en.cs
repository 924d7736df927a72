namespace Brimeto.Solvarix.Resources {
    /// <summary>
    /// A strongly-typed resource class.
    /// </summary>
    public partial class SolvarixStringDB {
        public partial class ResourceNames
        {
            /// <summary>
            /// Explicit public constructor keeps this holder publicly constructible.
            /// </summary>
            public ResourceNames() {}
		}
	}
}
