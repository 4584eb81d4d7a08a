/*
 * Declares an asynchronous web client: generic POST, GET, PUT and DELETE calls returning a typed
 * response, a file download, and a bearer-token setter.
 */
using System.Threading.Tasks;

public interface IWebApiClient
{

    /// <summary>
    /// Calls that carry a request body, DELETE included, take a content type that defaults to Json.
    /// </summary>
    Task<TResponse> PostAsync<TRequest, TResponse>(string url, TRequest content, WebApiClient.ContentType contentType = WebApiClient.ContentType.Json);

    Task<TResponse> GetAsync<TResponse>(string url);

    Task<TResponse> PutAsync<TRequest, TResponse>(string url, TRequest content, WebApiClient.ContentType contentType = WebApiClient.ContentType.Json);

    Task<TResponse> DeleteAsync<TRequest, TResponse>(string url, TRequest content, WebApiClient.ContentType contentType = WebApiClient.ContentType.Json);

    Task DownloadFileAsync(string requestUri, string destinationPath);

    void SetBearerToken(string token);

    string htId { get; set; }
    string htPwd { get; set; }

}
