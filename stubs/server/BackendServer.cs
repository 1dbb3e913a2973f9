// Stand-in for the app's PHP backend, which can't be had here (own code, written from the app's
// requests): an HTTP server on 127.0.0.1 at the port given as its argument, answering
// <any base>/scripts/getData.php, insertData.php and updateData.php over rows kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Web;

public class BackendServer
{
    static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    readonly HttpListener listener = new HttpListener();

    /// <summary>Each row: column names to values, with the id that the server gives, 1, 2, ...</summary>
    public readonly List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();

    /// <summary>Listens at once; Run answers.</summary>
    public BackendServer(int port)
    {
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
    }

    public static void Main(string[] args)
    {
        Console.WriteLine($"Backend stand-in at http://127.0.0.1:{args[0]}/");
        new BackendServer(int.Parse(args[0])).Run();
    }

    /// <summary>Answers one request at a time, until Stop.</summary>
    public void Run()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                return;
            }
            var query = HttpUtility.ParseQueryString(context.Request.Url.Query);
            string answer = Answer(context.Request.Url.AbsolutePath, query.AllKeys.Where(key => key != null).ToDictionary(key => key, key => query[key]));
            if (answer == null)
                context.Response.StatusCode = 404;
            context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer ?? string.Empty));
            context.Response.Close();
        }
    }

    public void Stop() => listener.Close();

    string Answer(string path, Dictionary<string, string> values)
    {
        if (path.EndsWith("/scripts/getData.php"))
        {
            var found = rows.FirstOrDefault(row => values.All(value => row.GetValueOrDefault(value.Key) == value.Value));
            return found == null ? "null" : JsonSerializer.Serialize(found, json);
        }
        if (path.EndsWith("/scripts/insertData.php"))
        {
            if (values.TryGetValue("email", out var email) && rows.Any(row => row.GetValueOrDefault("email") == email))
                return "existe";
            var added = new Dictionary<string, string> { ["id"] = (rows.Count + 1).ToString() };
            foreach (var value in values)
                added.TryAdd(value.Key, value.Value);
            rows.Add(added);
            return "insert";
        }
        if (path.EndsWith("/scripts/updateData.php"))
        {
            var changed = rows.FirstOrDefault(row => row["id"] == values.GetValueOrDefault("user_id"));
            if (changed == null)
                return "erro";
            foreach (var value in values.Where(value => value.Key != "user_id"))
                changed[value.Key] = value.Value;
            return "update";
        }
        return null;
    }
}
