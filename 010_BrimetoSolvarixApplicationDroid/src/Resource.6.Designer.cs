#pragma warning disable 1591

namespace Brimeto.Solvarix.Application.Droid {
	
	
	public partial class Resource {
		
		public partial class String {
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
