// Framework.Log: the log its callers write to; it hands on to Serilog's shared logger.
using System;

namespace Framework;

public static class Log
{
    public static Serilog.ILogger Logger => Serilog.Log.Logger;

    public static void Verbose(string messageTemplate, params object[] propertyValues) => Logger.Verbose(messageTemplate, propertyValues);

    public static void Information(string messageTemplate, params object[] propertyValues) => Logger.Information(messageTemplate, propertyValues);

    public static void Warning(string messageTemplate, params object[] propertyValues) => Logger.Warning(messageTemplate, propertyValues);

    public static void Warning(Exception exception, string messageTemplate, params object[] propertyValues) => Logger.Warning(exception, messageTemplate, propertyValues);

    public static void Error(Exception exception, string messageTemplate, params object[] propertyValues) => Logger.Error(exception, messageTemplate, propertyValues);
}
