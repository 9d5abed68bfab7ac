namespace OTH.Common
{
    /// <summary>Reflection helpers.</summary>
    public static class O
    {
        /// <summary>Value of the named public property of the object; null when the object or property is missing.</summary>
        public static object GetValueProperty(object obj, string propertyName)
        {
            if (obj == null)
                return null;
            System.Reflection.PropertyInfo property = obj.GetType().GetProperty(propertyName);
            return property == null ? null : property.GetValue(obj, null);
        }
    }
}
