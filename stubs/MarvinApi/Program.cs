// A plain stand-in for the Marvin platform's REST server (its database, blob storage,
// machine-learning and language-model parts are not part of this project). It has none of the
// server's logic: it keeps what it is sent, in memory, by path and query string, and answers with it.
// PUT keeps the body at that path; POST adds it to the posts at that path and answers with the value
// PUT there, else with the body; GET answers the value, else the posts as a JSON array, else 404;
// DELETE forgets both. An empty or null body answers 400 with a problem-details object.
var app = WebApplication.Create(args);
var values = new Dictionary<string, (byte[] Body, string? ContentType)>(StringComparer.OrdinalIgnoreCase);
var posts = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

app.Map("{**path}", async (HttpRequest request) =>
{
    var key = request.Path.Value!.Trim('/') + request.QueryString;
    var stream = new MemoryStream();
    await request.Body.CopyToAsync(stream);
    var bytes = stream.ToArray();
    var body = System.Text.Encoding.UTF8.GetString(bytes);
    lock (values)
    {
        if (HttpMethods.IsPut(request.Method) || HttpMethods.IsPost(request.Method))
        {
            if (body.Trim() is "" or "null")
                return Results.Problem(statusCode: 400, title: "The request body is missing.");
            if (HttpMethods.IsPut(request.Method))
                values[key] = (bytes, request.ContentType);
            else
            {
                if (!posts.TryGetValue(key, out var sent))
                    posts[key] = sent = new List<string>();
                sent.Add(body);
                if (!values.ContainsKey(key))
                    return Results.Bytes(bytes, request.ContentType);
            }
            return Results.Bytes(values[key].Body, values[key].ContentType);
        }
        if (HttpMethods.IsDelete(request.Method))
            return values.Remove(key) | posts.Remove(key) ? Results.Ok() : Results.NotFound();
        if (values.TryGetValue(key, out var value))
            return Results.Bytes(value.Body, value.ContentType);
        if (posts.TryGetValue(key, out var list))
            return Results.Content("[" + string.Join(",", list) + "]", "application/json");
        return Results.NotFound();
    }
});

app.Run();
