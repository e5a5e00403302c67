/*
 * Holds an upload reply; the constructor creates an empty Value, so a reply lacking a "Value" key
 * still exposes an empty object instead of null.
 */
using Newtonsoft.Json;

namespace HxClStorage.Models
{
    public class FileUploadResponse
    {
        public FileUploadResponse()
        {
            Value = new Value();
        }

        [JsonProperty("ContentType")]
        public string ContentType { get; set; }

        [JsonProperty("Value")]
        public Value Value { get; set; }
    }
}
