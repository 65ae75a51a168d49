using Microsoft.Extensions.Logging;

namespace APIServices.Tests;

// Keeps each message the library logs, formatted as a logging provider would write it.
public class RecordingLogger<T> : ILogger<T>
{
    public List<string> Messages { get; } = new();

    /// <summary>
    /// Scopes are not recorded.
    /// </summary>
    public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

    /// <summary>
    /// Every level is enabled, so each message is kept.
    /// </summary>
    public bool IsEnabled(LogLevel logLevel) => true;

    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
        => Messages.Add(formatter(state, exception));
}
