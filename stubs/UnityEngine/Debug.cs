// Plain stand-in for Unity's Debug (engine not present): log lines go to stdout with a [Log]/[Warning]/[Error] prefix.
using System;

namespace UnityEngine
{
    public sealed class Debug
    {
        // (condition, stack trace, type) of every log line; Application.logMessageReceived forwards it, tests may hook it.
        internal static event Action<string, string, LogType> Logged;

        public static void Log(object message)
        {
            Write(LogType.Log, "[Log] ", Text(message), "");
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, "[Warning] ", Text(message), "");
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, "[Error] ", Text(message), "");
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, "[Error] ", exception.GetType().FullName + ": " + exception.Message, exception.StackTrace ?? "");
        }

        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        static void Write(LogType type, string prefix, string text, string stack)
        {
            Console.WriteLine(stack.Length > 0 ? prefix + text + "\n" + stack : prefix + text);
            Logged?.Invoke(text, stack, type);
        }
    }
}
