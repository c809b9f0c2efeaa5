/*
 * Converts objects to JSON text and back through Newtonsoft's JsonConvert with its default
 * settings.
 */
using Newtonsoft.Json;

namespace RENLAVO
{
    public static class DDJson
    {
        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
