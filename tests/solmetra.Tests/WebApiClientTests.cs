/*
 * Tests WebApiClient against a one-shot local HttpListener. Exchange picks a free port, runs the
 * call with a bearer token set, answers the first request with a chosen status and body, and
 * returns what the server received together with the call's result. The tests check that a form
 * object becomes named multipart parts, that JSON bodies go with both POST and DELETE, that
 * failures give a default result plus an error message, and that a failed download throws.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using solmetra.cn;
using solmetra.cn.Http;
using solmetra.cn.Models;
using woolaalab;
using Xunit;

namespace solmetra.Tests;

public class WebApiClientTests
{
    public class Part { public string Name { get; set; } }

    /// <summary>
    /// The defaults cover each kind of property the multipart writer meets: string, nested object,
    /// array with a null entry, list, int array, three byte arrays, bool, UTC DateTime and a null
    /// string.
    /// </summary>
    public class Form
    {
        public string htMberId { get; set; } = "m1";
        public Part Owner { get; set; } = new() { Name = "n1" };
        public Part[] tags { get; set; } = [new() { Name = "a" }, null, new() { Name = "c" }];
        public List<string> names { get; set; } = ["x", "y"];
        public int[] counts { get; set; } = [3];
        public byte[] html { get; set; } = Encoding.UTF8.GetBytes("<html></html>");
        public byte[] file { get; set; } = [0x89, 0x50, 0x4E, 0x47];
        public byte[] other { get; set; } = [1];
        public bool flag { get; set; } = true;
        public DateTime when { get; set; } = new(2026, 12, 13, 8, 30, 0, DateTimeKind.Utc);
        public string missing { get; set; }
    }

    /// <summary>
    /// What the listener saw: the method, content type, Authorization header and body text.
    /// </summary>
    internal sealed record Received(string Method, string ContentType, string Authorization, string Body);

    /// <summary>Runs the call against a local server that answers with the status and body, and hands back what it received.</summary>
    internal static async Task<(Received Request, T Result)> Exchange<T>(Func<WebApiClient, Task<T>> call, int status = 200, string reply = """{"responseCode":1}""")
    {
        // Port 0 lets the system choose a free port, which is read and released so HttpListener
        // can bind it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using var server = new HttpListener();
        server.Prefixes.Add($"http://127.0.0.1:{port}/");
        server.Start();
        var client = new WebApiClient(Options.Create(new WebApiClientOptions { BaseAddress = $"http://127.0.0.1:{port}" }), NullLogger<WebApiClient>.Instance);
        client.SetBearerToken("t1");
        // Listening starts before the call runs, so its request is not missed.
        var pending = server.GetContextAsync();
        var result = call(client);
        // When the call finishes and no request ever arrived, there is nothing received to report,
        // so the Received value is null.
        if (await Task.WhenAny(pending, result) == result && !pending.IsCompleted) return (null, await result);
        var context = await pending;
        var body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
        context.Response.StatusCode = status;
        await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(reply));
        // Closing sends the reply, which the call's await depends on.
        context.Response.Close();
        return (new Received(context.Request.HttpMethod, context.Request.ContentType, context.Request.Headers["Authorization"], body), await result);
    }

    [Fact]
    public async Task Multipart_body_names_nested_list_and_file_parts_and_writes_plain_values()
    {
        var (request, result) = await Exchange(c => c.PostAsync<Form, BaseResponseModel>("/store_cart", new Form(), WebApiClient.ContentType.MultipartFormData));
        Assert.Equal(1, result.responseCode);
        Assert.StartsWith("multipart/form-data", request.ContentType);
        Assert.Equal("Bearer t1", request.Authorization);
        // Splits the body on the boundary dashes and keeps the one part that names this field. The
        // name ends the line for a value part or is followed by ";" for a file part, and bracketed
        // names are passed quoted.
        string Part(string name) => request.Body.Split("--").Single(p => p.Contains($"name={name}\r") || p.Contains($"name={name};"));
        Assert.Contains("m1", Part("htMberId"));
        Assert.Contains("n1", Part("\"Owner[Name]\""));
        // Nested and indexed names use brackets; the null tags[1] entry writes no part, and the
        // other entries keep their indices 0 and 2.
        Assert.Contains("\r\n\r\na\r\n", Part("\"tags[0][Name]\""));
        Assert.Contains("\r\n\r\nc\r\n", Part("\"tags[2][Name]\""));
        Assert.DoesNotContain("tags[1]", request.Body);
        Assert.Contains("\r\n\r\ny\r\n", Part("\"names[1]\""));
        Assert.Contains("\r\n\r\n3\r\n", Part("\"counts[0]\""));
        // Byte arrays become file parts: html and file get generated names made of a letter, 32
        // hex digits and an extension, while other keeps its property name.
        Assert.Matches("filename=h[0-9a-f]{32}\\.html", Part("html"));
        Assert.Matches("filename=f[0-9a-f]{32}\\.png", Part("file"));
        Assert.Contains("filename=other", Part("other"));
        Assert.Contains("\r\n\r\ntrue\r\n", Part("flag"));
        // DateTime is written in round-trip form, with Z for UTC.
        Assert.Contains("2026-12-13T08:30:00.0000000Z", Part("when"));
        // A null property still writes a part, with an empty value.
        Assert.EndsWith("\r\n\r\n\r\n", Part("missing"));
    }

    [Fact]
    public async Task Json_body_goes_with_post_and_delete()
    {
        var (post, _) = await Exchange(c => c.PostAsync<FavoriteStoreRequestModel, BaseResponseModel>("/bkmk", new() { htMberId = "m1", storeId = "2" }));
        Assert.Equal("POST", post.Method);
        Assert.StartsWith("application/json", post.ContentType);
        Assert.Contains("\"storeId\":\"2\"", post.Body);
        // DELETE carries the same JSON body as POST.
        var (delete, _) = await Exchange(c => c.DeleteAsync<FavoriteStoreRequestModel, BaseResponseModel>("/bkmk", new() { htMberId = "m1", storeId = "2" }));
        Assert.Equal("DELETE", delete.Method);
        Assert.Contains("\"htMberId\":\"m1\"", delete.Body);
    }

    [Fact]
    public async Task A_failed_request_gives_the_default_result_and_the_error_message()
    {
        var errors = new List<string>();
        var recipient = new object();
        // Errors arrive as WebAPIErrorMessage on the default messenger; the recipient object only
        // keys the registration, which is dropped after both calls.
        WeakReferenceMessenger.Default.Register<WebAPIErrorMessage>(recipient, (r, m) => errors.Add(m.Value));
        // A 500 gives null and a message with the status name and body, "Error
        // InternalServerError: down".
        var (_, refused) = await Exchange(c => c.PostAsync<object, BaseResponseModel>("/token", new { }), 500, "down");
        Assert.Null(refused);
        // A 200 whose body deserializes to null also gives null, with a deserialization message.
        var (_, empty) = await Exchange(c => c.GetAsync<BaseResponseModel>("/x"), 200, "null");
        Assert.Null(empty);
        WeakReferenceMessenger.Default.Unregister<WebAPIErrorMessage>(recipient);
        Assert.Equal("Error InternalServerError: down", errors[0]);
        Assert.StartsWith("Failed to deserialize response: null", errors[1]);
    }

    [Fact]
    public async Task A_failed_download_reaches_the_caller_and_leaves_no_file()
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        // A 404 on download throws HttpRequestException out of the call instead of returning a
        // default, and no file is left at the path.
        await Assert.ThrowsAsync<HttpRequestException>(() => Exchange(async c => { await c.DownloadFileAsync("/file", path); return 0; }, 404, "missing"));
        Assert.False(File.Exists(path));
    }
}
