using System.Net;
using System.Text.RegularExpressions;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace NorleRio.Tests;

/// <summary>A file chosen in a FileUpload field.</summary>
public sealed record Upload(string FileName, byte[] Data, string ContentType);

/// <summary>
/// Drives the running site as a browser would: keeps cookies, follows redirects and posts the
/// page's form back with its hidden fields. Fields are named by the end of their unique name.
/// </summary>
public sealed class Browser
{
    /// <summary>
    /// NORLERIO_URL overrides the default local address.
    /// </summary>
    static readonly Uri Root = new Uri(Environment.GetEnvironmentVariable("NORLERIO_URL") ?? "http://127.0.0.1:8080/");
    static int counter;

    /// <summary>
    /// Each instance has its own cookie container, so every Browser is a separate session.
    /// </summary>
    readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
    {
        BaseAddress = Root,
        Timeout = TimeSpan.FromMinutes(3)
    };

    public string Html { get; private set; }
    public Uri Url { get; private set; }

    /// <summary>
    /// For example, the second name with prefix "reg" in process 12345 is "reg345x2". The process
    /// part keeps names apart between runs against the same database.
    /// </summary>
    public static string NewName(string prefix) => prefix + Environment.ProcessId % 1000 + "x" + Interlocked.Increment(ref counter);

    public static byte[] Png(int size = 0)
    {
        byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");
        // Pads with zero bytes up to size. A size no larger than the image returns the image
        // unchanged.
        return size <= png.Length ? png : png.Concat(new byte[size - png.Length]).ToArray();
    }

    public Browser Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, path));

    /// <summary>
    /// Bypasses Send, so Html and Url stay as they were and error codes do not throw.
    /// </summary>
    public HttpStatusCode Status(string path) => http.GetAsync(path).Result.StatusCode;

    /// <summary>Registers a new account through the CreateUserWizard; the browser stays logged in.</summary>
    public static Browser Registered(string name, string password = "heslo123")
    {
        var b = new Browser().Get("Registration/RegUser.aspx");
        return b.Submit("StepNextButtonButton", ("UserName", name), ("Password", password), ("ConfirmPassword", password), ("Email", name + "@example.cz")).Get("Default.aspx");
    }

    static bool adminRegistered;

    /// <summary>A browser logged in as the site's administrator, the user named admin.</summary>
    public static Browser Admin()
    {
        // The static flag relies on tests running one at a time, which the assembly attribute
        // enforces. Later calls log in with the default password.
        if (adminRegistered)
            return new Browser().Get("Login.aspx").Submit("LoginButton", ("UserName", "admin"), ("Password", "heslo123"));
        adminRegistered = true;
        return Registered("admin");
    }

    /// <summary>Clicks a submit button, setting the given fields first.</summary>
    public Browser Submit(string button, params (string Field, object Value)[] fields)
    {
        var form = Fields(fields);
        // WebForms raises a button's click when its name is posted, whatever the value.
        form.Add((Name(button), "x"));
        return PostForm(form);
    }

    /// <summary>Clicks a link button (a __doPostBack link), setting the given fields first.</summary>
    public Browser Click(string linkButton, params (string Field, object Value)[] fields)
    {
        var form = Fields(fields);
        // Drops the page's empty __EVENTTARGET hidden field so that only the link's name is
        // posted.
        form.RemoveAll(f => f.Name == "__EVENTTARGET");
        form.Add(("__EVENTTARGET", Name(linkButton)));
        return PostForm(form);
    }

    public string Name(string suffix)
    {
        // The first name attribute or __doPostBack argument ending in the suffix wins. The
        // lookahead stops "Password" from matching "ConfirmPassword" or any longer name ending.
        var m = Regex.Match(Html, @"(?:name=""|__doPostBack\(&#39;|__doPostBack\(')([\w$]*?\b" + Regex.Escape(suffix) + @")(?=[""&'])");
        if (!m.Success)
            throw new InvalidOperationException("No field " + suffix + " on " + Url);
        return m.Groups[1].Value;
    }

    List<(string Name, object Value)> Fields((string Field, object Value)[] overrides)
    {
        var form = new List<(string Name, object Value)>();
        foreach (Match input in Regex.Matches(Html, @"<input[^>]*>"))
        {
            string type = Attribute(input.Value, "type") ?? "text", name = Attribute(input.Value, "name");
            // Mirrors a browser: buttons and file inputs post nothing unless given, unchecked
            // boxes are left out, and a checked box without a value posts "on".
            if (name == null || type is "submit" or "image" or "button" or "file")
                continue;
            if (type is "checkbox" or "radio" && !input.Value.Contains("checked"))
                continue;
            form.Add((name, Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : "")));
        }
        foreach (Match area in Regex.Matches(Html, @"<textarea[^>]*name=""([^""]*)""[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            form.Add((area.Groups[1].Value, WebUtility.HtmlDecode(area.Groups[2].Value)));
        foreach (Match select in Regex.Matches(Html, @"<select[^>]*name=""([^""]*)""[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            // Needs selected to come right before value, as WebForms renders it. Otherwise the
            // first option is posted.
            var option = Regex.Match(select.Groups[2].Value, @"<option selected=""selected"" value=""([^""]*)""");
            if (!option.Success)
                option = Regex.Match(select.Groups[2].Value, @"<option[^>]*value=""([^""]*)""");
            form.Add((select.Groups[1].Value, WebUtility.HtmlDecode(option.Groups[1].Value)));
        }
        // Overrides replace the page's values. A null value removes the field entirely.
        foreach (var (field, value) in overrides)
        {
            string name = Name(field);
            form.RemoveAll(f => f.Name == name);
            if (value != null)
                form.Add((name, value));
        }
        return form;
    }

    static string Attribute(string tag, string name)
    {
        var m = Regex.Match(tag, @"\b" + name + @"=""([^""]*)""");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    Browser PostForm(List<(string Name, object Value)> form)
    {
        // Always multipart, so files and plain fields go in one body.
        var content = new MultipartFormDataContent();
        foreach (var (name, value) in form)
        {
            if (value is Upload upload)
            {
                var file = new ByteArrayContent(upload.Data);
                file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(upload.ContentType);
                content.Add(file, name, upload.FileName);
            }
            else
                content.Add(new StringContent((string)value), name);
        }
        // The form's action is relative, so it is resolved against the current page URL.
        string action = Attribute(Regex.Match(Html, @"<form[^>]*>").Value, "action");
        return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action)) { Content = content });
    }

    Browser Send(HttpRequestMessage request)
    {
        var response = http.SendAsync(request).Result;
        Html = response.Content.ReadAsStringAsync().Result;
        // HttpClientHandler follows redirects, so this is the final URL after them.
        Url = response.RequestMessage.RequestUri;
        // Html and Url are set before throwing, and the error message carries the page.
        if (!response.IsSuccessStatusCode)
            throw new InvalidOperationException((int)response.StatusCode + " at " + Url + "\n" + Html);
        return this;
    }
}
