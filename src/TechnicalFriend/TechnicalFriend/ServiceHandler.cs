/*
 * Fetches a URL with one shared HttpClient and turns the JSON body into the caller's type. A
 * non-success status throws HttpRequestException before any body is read.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace TechnicalFriend
{
    public static class ServiceHandler
    {
        static readonly HttpClient client = new HttpClient();

        public static async Task<T> GetAjaxAsync<T>(string url)
        {
            var response = await client.GetAsync(url);
            response.EnsureSuccessStatusCode();
            // The whole body is read as a string before Json.NET parses it. A body of JSON null
            // gives default(T), and text that does not fit T throws.
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }
    }
}
