namespace Brimeto.Solvarix.CoordinateSystem
{
    public static class ObjectTypeHelper
    {
        /// <summary>
        /// A helper extension, to get the Instance property of an object
        /// </summary>
        /// <typeparam name="T">the type of the object</typeparam>
        /// <param name="obj"></param>
        /// <returns>The Instance object</returns>
        public static T Cast<T>(this object obj) where T : class
        {
            var pis = obj.GetType().GetProperty("Instance");

            if (pis != null)
                return pis.GetValue(obj, null) as T;
            return default;
        }
    }
}
