/*
 * Turns objects into name-to-value dictionaries by reading, through reflection, the public
 * properties of the static type T, either for one instance or for each item of a list, giving one
 * dictionary per item in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Evmeria.Business.Framework.Reflection
{
    public static class EvmeriaReflection
    {

        public static List<Dictionary<string, object>> GeneratePropertyValueDictionaryCollection<T>(List<T> collection)
        {
            var list = new List<Dictionary<string, object>>();
            try
            {
                var properties = typeof(T).GetProperties();
                // Index i matches the dictionary just added, so list[i] is always the current
                // item's dictionary.
                for (int i = 0; i < collection.Count(); i++)
                {
                    list.Add(new Dictionary<string, object>());
                    foreach (var property in properties)
                    {
                        // A null item makes GetValue throw for instance properties.
                        list[i].Add(property.Name, property.GetValue(collection[i], null));
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the public property names of the given object paired with their values.
        /// </summary>
        public static Dictionary<string, object> GeneratePropertyValueDictionary<T>(T instance)
        {
            var dictionary = new Dictionary<string, object>();
            // Uses T, not the runtime type, so properties added only by a derived class are left
            // out.
            var properties = typeof(T).GetProperties();
            foreach (var property in properties)
            {
                dictionary.Add(property.Name, property.GetValue(instance, null));
            }

            return dictionary;
        }
    }
}
