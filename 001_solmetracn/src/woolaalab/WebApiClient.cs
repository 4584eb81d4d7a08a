/*
 * Sends JSON or multipart requests to a web API and turns JSON replies into typed results, and
 * streams file downloads to disk. The public Post, Get, Put and Delete methods all pass through
 * SendAsync. SendAsync serializes the body, sends it on one shared HttpClient, and deserializes
 * the reply. AddPropertiesToFormData flattens an object into multipart parts by walking its
 * properties recursively. The client and its authorization header are shared by every call on an
 * instance, so SetBearerToken affects all later requests.
 */
using System.Text.Json;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using solmetra.cn;

namespace woolaalab;

public class WebApiClient(IOptions<WebApiClientOptions> options, ILogger<WebApiClient> logger) : IWebApiClient
{
    /// <summary>
    /// Built once per instance from options; relative urls passed to the methods below resolve
    /// against BaseAddress, and Timeout applies to every call.
    /// </summary>
    private readonly HttpClient _httpClient = new HttpClient
    {
        BaseAddress = new Uri(options.Value.BaseAddress),
        Timeout = options.Value.Timeout
    };
    private readonly ILogger<WebApiClient> _logger = logger;
    /// <summary>
    /// Replaces the default Authorization header, so it also applies to DownloadFileAsync and to
    /// requests already being prepared.
    /// </summary>
    public void SetBearerToken(string token)
    {
        _httpClient.DefaultRequestHeaders.Authorization =
            new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
    }
    /// <summary>
    /// 应用分享日志
    /// </summary>
    public string htId { get; set; } = options.Value.htId;
    /// <summary>
    /// 应用加密串
    /// </summary>
    public string htPwd { get; set; } = options.Value.htPwd;
    public async Task<TResponse?> PostAsync<TRequest, TResponse>(string url, TRequest content, ContentType contentType = ContentType.Json)
    {
        return await SendAsync<TRequest, TResponse>(HttpMethod.Post, url, content, contentType);
    }
    public async Task<TResponse?> GetAsync<TResponse>(string url)
    {
        // A null body means the request is sent with no content.
        return await SendAsync<object, TResponse>(HttpMethod.Get, url, null);
    }
    public async Task<TResponse?> PutAsync<TRequest, TResponse>(string url, TRequest content, ContentType contentType = ContentType.Json)
    {
        return await SendAsync<TRequest, TResponse>(HttpMethod.Put, url, content, contentType);
    }
    public async Task<TResponse?> DeleteAsync<TRequest, TResponse>(string url, TRequest content, ContentType contentType = ContentType.Json)
    {
        return await SendAsync<object, TResponse>(HttpMethod.Delete, url, content, contentType);
    }
    /// <summary>
    /// Reads only headers before returning, so the body streams straight to disk instead of being
    /// buffered. Unlike SendAsync, errors propagate to the caller and no error message is sent. The
    /// status check runs before File.Create, so a failed request leaves any existing file
    /// untouched; a successful one overwrites it.
    /// </summary>
    public async Task DownloadFileAsync(string requestUri, string destinationPath)
    {
        using HttpResponseMessage response = await _httpClient.GetAsync(requestUri, HttpCompletionOption.ResponseHeadersRead);
        response.EnsureSuccessStatusCode();

        using Stream contentStream = await response.Content.ReadAsStreamAsync();
        using FileStream fileStream = File.Create(destinationPath);
        await contentStream.CopyToAsync(fileStream);
    }
    /// <summary>
    /// Every failure is caught below, reported as a WebAPIErrorMessage and turned into default.
    /// These failures include an error status, an unsupported content type, a timeout and a reply
    /// that deserializes to null. Callers therefore get null or default rather than an exception.
    /// </summary>
    private async Task<TResponse?> SendAsync<TRequest, TResponse>(HttpMethod method, string url, TRequest? content, ContentType contentType = ContentType.Json)
    {
        try
        {

            HttpContent httpContent = null;

            if (content != null)
            {
                switch (contentType)
                {
                    case ContentType.Json:
                        httpContent = new StringContent(JsonSerializer.Serialize(content), System.Text.Encoding.UTF8, "application/json");
                        break;
                    case ContentType.MultipartFormData:
                        httpContent = new MultipartFormDataContent();
                        // An empty prefix makes top-level property names the part names as they
                        // are.
                        AddPropertiesToFormData(content, (MultipartFormDataContent)httpContent, "");
                        break;
                    default:
                        throw new ArgumentException($"Unsupported content type: {contentType}", nameof(contentType));
                }
            }

            using var request = new HttpRequestMessage(method, url)
            {
                Content = httpContent
            };

            using var response = await _httpClient.SendAsync(request);
            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadAsStringAsync();
                // Default serializer options match property names case-sensitively; a body of
                // literal null gives null and takes the throw path.
                var r = JsonSerializer.Deserialize<TResponse>(responseContent);
                if (r != null)
                    return r;
                else
                    throw new HttpRequestException("Failed to deserialize response: " + responseContent);
            }
            else
            {
                var errorContent = await response.Content.ReadAsStringAsync();
                _logger.LogError($"Error {response.StatusCode}: {errorContent}");
                throw new HttpRequestException($"Error {response.StatusCode}: {errorContent}");
            }
        }
        catch (Exception exc)
        {
            WeakReferenceMessenger.Default.Send(new WebAPIErrorMessage(exc.Message));
            return default;
        }

    }

    /// <summary>
    /// Names nest in brackets: property Name inside property Author becomes "Author[Name]".
    /// </summary>
    private void AddPropertiesToFormData<T>(T? content, MultipartFormDataContent formData, string prefix)
    {
        if (content == null)
            return;
        foreach (var property in content.GetType().GetProperties())
        {
            var value = property.GetValue(content);
            var name = string.IsNullOrEmpty(prefix) ? property.Name : prefix + "[" + property.Name + "]";
            if (value is Stream inmem_stream)
            {
                // A stream is added with no file name.
                formData.Add(new StreamContent(inmem_stream), name);
            }
            else if (value is byte[] byteArray)
            {
                // The comparison uses the full bracketed name, so only a top-level html or file
                // property gets a generated name such as "h" plus 32 hex digits plus ".html".
                // Nested ones use their own name as file name.
                if (name.Equals("html", StringComparison.OrdinalIgnoreCase))
                {
                    formData.Add(new ByteArrayContent(byteArray), name, $"h{Guid.NewGuid():N}.html");
                }
                else if (name.Equals("file", StringComparison.OrdinalIgnoreCase))
                {
                    formData.Add(new ByteArrayContent(byteArray), name, $"f{Guid.NewGuid():N}.png");
                }
                else
                {
                    formData.Add(new ByteArrayContent(byteArray), name, name);
                }
            }
            else if (value is System.Collections.IEnumerable enumerable && value is not string)
            {
                int index = 0;
                foreach (var item in enumerable)
                {
                    // Items are named "tags[0]", "tags[1]" and so on. A null item adds no part but
                    // still uses up its index; a string or number item is a part of its own.
                    if (item is string || item is ValueType) formData.Add(new StringContent(item.ToString()), $"{name}[{index++}]");
                    else AddPropertiesToFormData(item, formData, $"{name}[{index++}]");
                }
            }
            else if (value != null && value.GetType().IsClass && value is not string)
            {
                if (name.Equals("html", StringComparison.OrdinalIgnoreCase))
                {
                    // Children of a class-valued html property are named like "html.html[X]".
                    AddPropertiesToFormData(value, formData, $"{name}.html");
                }
                else
                {
                    AddPropertiesToFormData(value, formData, name);
                }
            }
            else
            {
                // A DateTime becomes round-trip ISO 8601 text and a bool becomes lowercase. A null
                // still adds a part, with empty text.
                string stringValue = value switch
                {
                    DateTime dateTime => dateTime.ToString("o"),
                    bool boolValue => boolValue ? "true" : "false",
                    _ => value?.ToString() ?? ""
                };
                formData.Add(new StringContent(stringValue), name);
            }
        }
    }
    /// <summary>
    /// Selects how SendAsync encodes a non-null body; any other value throws and is caught there.
    /// </summary>
    public enum ContentType
    {
        Json,
        MultipartFormData
    }
}
