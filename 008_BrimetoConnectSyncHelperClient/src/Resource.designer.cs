#pragma warning disable 1591

namespace Brimeto.Connect.SyncHelper.Client {
	
	
	/// <summary>
	///  Fallback resource definitions for unbound library references
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public partial class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
	}
}
#pragma warning restore 1591
