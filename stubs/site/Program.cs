// Stand-in for the shop's web site and API, and for the foreign shop pages the app opens, which
// can't be had here: only what the app reads, with real state (tokens, favourites, cart requests).
// SITE_URL (port 80 of a loopback address), API_URL and SHOP_URL say where each listens.
using System.Collections.Concurrent;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;

var siteUrl = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://localhost");
var apiUrl = new Uri(Environment.GetEnvironmentVariable("API_URL") ?? "http://localhost:8180");
var shopUrl = new Uri(Environment.GetEnvironmentVariable("SHOP_URL") ?? "http://127.0.0.1:8181");
var htId = Environment.GetEnvironmentVariable("SITE_HT_ID") ?? "YOUR_HT_ID";
var htPwd = Environment.GetEnvironmentVariable("SITE_HT_PWD") ?? "YOUR_HT_PASSWORD";
var site = siteUrl.GetLeftPart(UriPartial.Authority);
var shop = shopUrl.GetLeftPart(UriPartial.Authority);

var builder = WebApplication.CreateSlimBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.UseUrls(site, apiUrl.GetLeftPart(UriPartial.Authority), shop);
var app = builder.Build();

var tokens = new ConcurrentDictionary<string, bool>();
var favourites = new ConcurrentDictionary<string, HashSet<string>>();
var cart = new ConcurrentQueue<(string Member, string Store, string Url, int HtmlBytes, int PngBytes)>();

var stores = new[]
{
    new Store("1", "Shop One", $"{shop}/amazon/", "", "", ""),
    new Store("2", "Shop Two", $"{shop}/shop2/", "/product/", "", ""),
    new Store("3", "Shop Three", $"{shop}/shop3/", "", "id", "product-detail"),
    new Store("4", "Shop Four", $"{shop}/macys/", "/shop/product/", "", ""),
};

bool OnPort(HttpContext c, Uri uri) => c.Connection.LocalPort == uri.Port;
string Member(HttpContext c) => c.Request.Cookies["htMberId"] ?? "";
// Login cookies last a month, so a phone keeps them across restarts.
CookieOptions LoginCookie() => new() { Path = "/", Expires = DateTimeOffset.UtcNow.AddDays(30) };
IResult Html(string title, string body, string head = "") => Results.Content(
    $"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><meta name=\"viewport\" content=\"width=device-width\"><title>{WebUtility.HtmlEncode(title)}</title>{head}</head><body>{body}</body></html>",
    "text/html; charset=utf-8");

// The web site (SITE_URL)
var web = app.MapGroup("").AddEndpointFilter(async (ctx, next) =>
    OnPort(ctx.HttpContext, siteUrl) ? await next(ctx) : Results.NotFound());

web.MapGet("/", (HttpContext c) =>
{
    var member = Member(c);
    var mine = favourites.GetValueOrDefault(member) ?? new HashSet<string>();
    var list = string.Join("", stores.Select(s => $"""
        <li><a id="store_{s.Id}" href="/store_{s.Id}">{s.Name}</a>
        <input type="hidden" id="htSsnId_{s.Id}" value="{c.Request.Cookies["sId"]}">
        <input type="hidden" id="storeId_{s.Id}" value="{s.Id}">
        <input type="hidden" id="storeName_{s.Id}" value="{s.Name}">
        <input type="hidden" id="storeUrl_{s.Id}" value="{s.Url}">
        <input type="hidden" id="bkmk_{s.Id}" value="{(mine.Contains(s.Id) ? "Y" : "N")}">
        <input type="hidden" id="prdctDtlsUrlWord_{s.Id}" value="{s.UrlWord}">
        <input type="hidden" id="prdctDtlsSlctrType_{s.Id}" value="{s.SelectorType}">
        <input type="hidden" id="prdctDtlsSlctrValue_{s.Id}" value="{s.SelectorValue}"></li>
        """));
    var who = member == "" ? "<a id=\"login\" href=\"/login?id=1001\">登录</a>" : $"<span id=\"member\">会员 {member}</span> <a id=\"logout\" href=\"/logout\">退出</a>";
    return Html("海淘首页", $"<h1>海淘首页</h1><p>{who}</p><ul>{list}</ul><p><a id=\"links\" href=\"/links\">更多</a></p>");
});

web.MapGet("/login", (HttpContext c, string id) =>
{
    c.Response.Cookies.Append("htMberId", id, LoginCookie());
    c.Response.Cookies.Append("sId", "S" + id, LoginCookie());
    return Html("登录成功", $"<p>会员 {id} 已登录</p><a id=\"home\" href=\"/\">首页</a>");
});

web.MapGet("/logout", (HttpContext c) =>
{
    c.Response.Cookies.Delete("htMberId");
    c.Response.Cookies.Delete("sId");
    return Html("已退出", "<p>已退出</p><a id=\"home\" href=\"/\">首页</a>");
});

web.MapGet("/wechatlogin", (HttpContext c, string uid, string name) =>
{
    c.Response.Cookies.Append("htMberId", uid, LoginCookie());
    c.Response.Cookies.Append("sId", "S" + uid, LoginCookie());
    return Html("欢迎", $"<p id=\"welcome\">欢迎 {WebUtility.HtmlEncode(name)}</p>");
});

web.MapGet("/links", () => Html("链接", $"""
    <ul>
    <li><a id="add" href="/cart/add-to-cart">add to cart</a></li>
    <li><a id="alert" href="/alertmessage?m=%E5%95%86%E5%93%81%E5%B7%B2%E4%B8%8B%E6%9E%B6">alert</a></li>
    <li><a id="pagecart" href="{siteUrl.Host}://page=cart">cart page</a></li>
    <li><a id="openbrowser" href="openbrowser://https://www.example.org/">browser</a></li>
    <li><a id="weixin" href="weixin://dl/business/">weixin</a></li>
    <li><a id="weibo" href="sinaweibo://splash">weibo</a></li>
    <li><a id="wechatlogin" href="/wechatprocess">wechat login</a></li>
    <li><a id="sinalogin" href="/sina_app_loginprocess">sina login</a></li>
    <li><a id="shareopen" href="/share/open">share</a></li>
    <li><a id="shareclose" href="/share/close">close share</a></li>
    <li><a id="logout" href="/logout">logout</a></li>
    <li><a id="alipay" href="https://mclient.alipay.com/cashier/mobilepay.htm?alipay_exterface_invoke_assign_target=invoke_1">alipay</a></li>
    <li><a id="selfredirect" href="/self-redirect">self redirect</a></li>
    <li><a id="popup" href="#" onclick="callAppPopup(); return false;">app popup</a></li>
    </ul>
    <button id="jsconfirm" onclick="document.title = confirm('确定删除吗？') ? '已确定' : '已取消'">confirm</button>
    <button id="jsalert" onclick="alert('已提示'); document.title = '已关闭'">alert</button>
    <button id="version" onclick="document.title = '版本 ' + getAppVersion()">version</button>
    """, $"""<meta property="og:title" content="海淘链接"><meta property="og:image" content="/images/share.png">"""));

web.MapGet("/self-redirect", () => Html("自跳转", "<script>setTimeout(() => location.href = location.href, 300);</script>"));

foreach (var page in new[] { "/policies/privacy", "/policies/terms", "/cart", "/store", "/agent", "/mypage", "/upload", "/cart_manual", "/hub" })
    web.MapGet(page, (HttpContext c) =>
    {
        var items = page == "/cart"
            ? string.Join("", cart.Where(i => i.Member == Member(c)).Select(i => $"<li class=\"cart-item\">{WebUtility.HtmlEncode(i.Url)}</li>"))
            : "";
        return Html(page.TrimStart('/'), $"<h1>{page}</h1><p>{WebUtility.HtmlEncode(c.Request.QueryString.Value)}</p><ul>{items}</ul>");
    });

// The foreign shop pages (SHOP_URL). Each product page says in data-cart-answer how the API answers it.
var shopPages = app.MapGroup("").AddEndpointFilter(async (ctx, next) =>
    OnPort(ctx.HttpContext, shopUrl) ? await next(ctx) : Results.NotFound());

string Product(string title, string answer, string extra = "") => $"""
    <div data-cart-answer="{answer}">
    <h1 id="title">{title}</h1>
    <img id="main-image" src="/img/{title.Length}.png" data-midres-replacement="{shop}/img/{title.Length}-mid.png">
    <p>$19.99</p>
    <button id="add-to-cart-button" onclick="document.title='shop cart'">Add to Cart</button>
    {extra}
    </div>
    """;

const string AmazonLocation = """
    <span class="a-button-inner"><input type="button" data-action-type="SELECT_LOCATION" value="Location"
      onclick="document.getElementById('glux').style.display='block'"></span>
    <span id="glow-ingress">Deliver to China</span>
    <div id="glux" style="display:none">
      <input id="GLUXZipUpdateInput"><button id="GLUXMobilePostalCodeSubmit"
      onclick="var z=document.getElementById('GLUXZipUpdateInput').value; document.getElementById('glow-ingress').innerText='Deliver to '+z; document.title+=' | '+z">Apply</button>
    </div>
    """;

shopPages.MapGet("/amazon/", () => Html("Shop One", "<a id=\"product\" href=\"/amazon/dp/B0001\">Widget</a> <a id=\"other\" href=\"/amazon/help\">Help</a>" + AmazonLocation));
shopPages.MapGet("/amazon/help", () => Html("Shop One help", "<p>help</p><a id=\"product\" href=\"/amazon/dp/B0001\">Widget</a>"));
shopPages.MapGet("/amazon/dp/{id}", async (HttpContext c, string id) =>
{
    if (c.Request.Query.ContainsKey("slow"))
    {
        // Headers and the page come at once, the rest of it only after 15 s, so it stays loading.
        c.Response.ContentType = "text/html; charset=utf-8";
        await c.Response.WriteAsync($"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Slow Widget</title></head><body>{Product("Slow Widget", "1", AmazonLocation)}");
        await c.Response.Body.FlushAsync();
        // The continuation swallows the cancellation when the client leaves early, so the handler
        // still goes on to its last write.
        await Task.Delay(15_000, c.RequestAborted).ContinueWith(_ => { });
        await c.Response.WriteAsync("</body></html>");
        return Results.Empty;
    }
    return Html($"Widget {id}", Product($"Widget {id}", "1", AmazonLocation + "<a id=\"slow\" href=\"/amazon/dp/B0002?slow=1\">Slow</a> <a id=\"home\" href=\"/amazon/\">Home</a>"),
        $"<meta property=\"og:title\" content=\"Widget {id}\">");
});

shopPages.MapGet("/shop2/", () => Html("Shop Two", string.Join(" ", new[] { "1", "2", "3", "4", "5", "6" }.Select(n => $"<a id=\"p{n}\" href=\"/shop2/product/{n}\">Item {n}</a>"))));
shopPages.MapGet("/shop2/product/{n}", (string n) =>
{
    var answer = n switch { "2" => "210", "3" => "220", "4" => "230", "5" => "manual", "6" => "500", _ => "1" };
    return Html($"Item {n}", Product($"Item {n}", answer), $"<meta property=\"og:title\" content=\"Item {n}\"><meta property=\"og:image\" content=\"{shop}/img/item{n}.png\">");
});

shopPages.MapGet("/shop3/", () => Html("Shop Three", "<a id=\"item\" href=\"/shop3/item?id=7\">Item 7</a>"));
shopPages.MapGet("/shop3/item", (string id) => Html($"Item {id}", $"<div id=\"product-detail\">{Product($"Item {id}", "1")}</div>"));

shopPages.MapGet("/macys/", () => Html("Shop Four", "<a id=\"product\" href=\"/macys/shop/product/shirt\">Shirt</a>"));
shopPages.MapGet("/macys/shop/product/{name}", (string name) => Html(name, """
    <button aria-label="menu">menu</button>
    <button class="shipping-to" onclick="document.getElementById('country').style.display='block'">Ship to China</button>
    <div id="country" style="display:none"><select name="intl-cntx-countries" onchange="document.title='ship to '+this.value">
      <option value="CN">China</option><option value="US">United States</option></select>
      <button onclick="document.getElementById('country').style.display='none'">Save &amp; Continue</button></div>
    """ + Product(name, "1")));

// Every image name gets the same bytes, so no picture differs from another.
shopPages.MapGet("/img/{name}", () => Results.Bytes(Convert.FromBase64String(
    "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="), "image/png"));

// The API (API_URL): every call but /token needs the bearer token that /token issued.
var api = app.MapGroup("").AddEndpointFilter(async (ctx, next) =>
{
    var c = ctx.HttpContext;
    if (!OnPort(c, apiUrl)) return Results.NotFound();
    if (c.Request.Path != "/token")
    {
        var auth = c.Request.Headers.Authorization.ToString();
        if (!auth.StartsWith("Bearer ") || !tokens.ContainsKey(auth["Bearer ".Length..])) return Results.Unauthorized();
    }
    return await next(ctx);
});

api.MapPost("/token", (Credentials login) =>
{
    // Only the credentials from SITE_HT_ID and SITE_HT_PWD get a token, and tokens live only in
    // memory, so a restart of this site makes earlier ones unknown.
    if (login?.htId != htId || login.htPwd != htPwd) return Results.Unauthorized();
    var token = Guid.NewGuid().ToString("N");
    tokens[token] = true;
    return Results.Json(new { responseCode = 1, httpStatusCode = 200, responseData = new { token, storeExpsr = 1 } });
});

async Task<Favourite> ReadFavourite(HttpRequest request) =>
    await JsonSerializer.DeserializeAsync<Favourite>(request.Body) ?? new Favourite("", "", "");

api.MapPost("/bkmk", async (HttpRequest request) =>
{
    var f = await ReadFavourite(request);
    if (string.IsNullOrEmpty(f.htMberId) || stores.All(s => s.Id != f.storeId)) return Results.Json(new { responseCode = 0, httpStatusCode = 200 });
    // The lock keeps two adds to one member's HashSet, which is not thread-safe, from running at
    // once.
    lock (favourites) favourites.GetOrAdd(f.htMberId, _ => new()).Add(f.storeId);
    return Results.Json(new { responseCode = 1, httpStatusCode = 200 });
});

api.MapDelete("/bkmk", async (HttpRequest request) =>
{
    var f = await ReadFavourite(request);
    bool removed;
    lock (favourites) removed = favourites.GetValueOrDefault(f.htMberId ?? "")?.Remove(f.storeId ?? "") == true;
    return Results.Json(new { responseCode = removed ? 1 : 0, httpStatusCode = 200 });
});

api.MapPost("/store_cart", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    var html = await ReadFile(form.Files["html"]);
    var png = await ReadFile(form.Files["file"]);
    var page = System.Text.Encoding.UTF8.GetString(html);
    // The answer comes from the marker in the uploaded HTML, with or without a backslash before
    // the quote as in JSON-escaped text. For example, data-cart-answer=\"210\" gives 210, which is
    // answered as responseCode 210 with nothing added to the cart.
    var answer = Regex.Match(page, "data-cart-answer=\\\\?\"(\\w+)").Groups[1].Value;
    var complete = new[] { form["htMberId"], form["storeId"], form["url"] }.All(v => !string.IsNullOrEmpty(v))
        && html.Length > 0 && png.Length > 8 && png[1] == 'P' && png[2] == 'N' && png[3] == 'G';
    if (!complete || answer is "" or "manual")
        return Results.Json(new
        {
            responseCode = 200, httpStatusCode = 200,
            responseLinkUrl = "/cart_manual?url=" + Uri.EscapeDataString(form["url"].ToString()),
            errors = new[] { new { defaultMessage = "无法自动识别商品，请手动加购" } },
        });
    if (answer != "1") return Results.Json(new { responseCode = int.Parse(answer), httpStatusCode = 200 });
    cart.Enqueue((form["htMberId"], form["storeId"], form["url"], html.Length, png.Length));
    Console.WriteLine($"[site] cart {form["htMberId"]} {form["storeId"]} {form["url"]}");
    return Results.Json(new { responseCode = 1, httpStatusCode = 200 });
}).DisableAntiforgery();

static async Task<byte[]> ReadFile(IFormFile file)
{
    if (file == null) return Array.Empty<byte>();
    using var buffer = new MemoryStream();
    await file.CopyToAsync(buffer);
    return buffer.ToArray();
}

Console.WriteLine($"[site] site {site}, api {apiUrl.GetLeftPart(UriPartial.Authority)}, shop {shop}");
app.Run();

record Store(string Id, string Name, string Url, string UrlWord, string SelectorType, string SelectorValue);
record Credentials(string htId, string htPwd);
record Favourite(string htMberId, string htSsnId, string storeId);
