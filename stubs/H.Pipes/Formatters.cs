// Stand-in for the packages H.Formatters and H.Formatters.System.Text.Json (not served): the formatter the pipes use to turn
// messages into bytes, here JSON by System.Text.Json.
using System.Text.Json;

namespace H.Formatters
{
    /// <summary>Turns a message into bytes and back.</summary>
    public interface IFormatter
    {
        byte[] Serialize(object obj);

        T Deserialize<T>(byte[] bytes);
    }

    /// <summary>Messages as UTF-8 JSON.</summary>
    public class SystemTextJsonFormatter : IFormatter
    {
        public byte[] Serialize(object obj) => JsonSerializer.SerializeToUtf8Bytes(obj, obj?.GetType() ?? typeof(object));

        public T Deserialize<T>(byte[] bytes) => bytes == null || bytes.Length == 0 ? default : JsonSerializer.Deserialize<T>(bytes);
    }
}
