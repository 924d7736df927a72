/*
 * Registers lookups from Java package names to managed types with TypeManager; both lists passed
 * are empty, so no mapping is added.
 */
namespace Java.Interop
{
	class __TypeRegistrations
	{
		public static void RegisterPackages ()
		{
			global::Java.Interop.TypeManager.RegisterPackages (
					new string[]{},
					new global::System.Converter<string, global::System.Type> [] {
					}
			);
		}

		static global::System.Type Lookup (string[] mappings, string javaType)
		{
			// Returns null when the mappings lack javaType.
			var type = global::Java.Interop.TypeManager.LookupTypeMapping (mappings, javaType);
			if (type == null) {
				return null;
			}
			return global::System.Type.GetType (type);
		}
	}
}
