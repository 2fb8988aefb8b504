// Stand-in: RestSharp's Newtonsoft.Json serializer adapter for RestSharp 110+ is not served here
// (only the 108 build, whose extension takes a RestClient). This is a small working replacement
// of the one extension CipherRestClient calls, over Newtonsoft.Json.
using Newtonsoft.Json;

namespace RestSharp.Serializers.NewtonsoftJson;

public static class SerializerConfigExtensions
{
    public static SerializerConfig UseNewtonsoftJson(this SerializerConfig config, JsonSerializerSettings settings) =>
        config.UseSerializer(() => new NewtonsoftJsonSerializer(settings));
}

public class NewtonsoftJsonSerializer : IRestSerializer, ISerializer, IDeserializer
{
    private readonly JsonSerializerSettings settings;

    public NewtonsoftJsonSerializer(JsonSerializerSettings settings) => this.settings = settings;

    public ContentType ContentType { get; set; } = ContentType.Json;

    public string? Serialize(object? obj) => obj == null ? null : JsonConvert.SerializeObject(obj, settings);

    public string? Serialize(Parameter parameter) => Serialize(parameter.Value);

    public T? Deserialize<T>(RestResponse response) =>
        response.Content == null ? default : JsonConvert.DeserializeObject<T>(response.Content, settings);

    public ISerializer Serializer => this;
    public IDeserializer Deserializer => this;
    public string[] AcceptedContentTypes => ContentType.JsonAccept;
    public SupportsContentType SupportsContentType => contentType => contentType.Value.Contains("json");
    public DataFormat DataFormat => DataFormat.Json;
}
