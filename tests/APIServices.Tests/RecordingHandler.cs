/*
 * Fakes the HTTP layer for the service tests: SendAsync captures each request's verb, path with
 * query and body text into Requests and replies with the current Status and Answer as JSON, while
 * Sent asserts against the latest capture.
 */
using System.Net;
using System.Text;
using Xunit;

namespace APIServices.Tests;

// Stands in for the API under the library's HttpClient: records each request and answers with Status and Answer.
public class RecordingHandler : HttpMessageHandler
{
    public List<(string Method, string Url, string? Body)> Requests { get; } = new();
    public HttpStatusCode Status { get; set; } = HttpStatusCode.OK;
    public string Answer { get; set; } = "{}";

    public HttpClient Client() => new(this) { BaseAddress = new Uri("http://marvin.test/") };

    public void Sent(string method, string url, string? body = null)
    {
        var last = Requests[^1];
        Assert.Equal((method, url), (last.Method, last.Url));
        if (body != null)
            Assert.Equal(body, last.Body);
    }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // Requests without content, such as GETs, record a null body, which Sent ignores unless a
        // body is expected.
        var body = request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
        Requests.Add((request.Method.Method, request.RequestUri!.PathAndQuery, body));
        return new HttpResponseMessage(Status) { Content = new StringContent(Answer, Encoding.UTF8, "application/json") };
    }
}
