// Plain stand-in for Unity's Debug (engine not present): log lines go to stdout with a [Log]/[Warning]/[Error] prefix.
using System;

namespace UnityEngine
{
    public sealed class Debug
    {
        /// <summary>
        /// No stack trace is printed here for Log, LogWarning or LogError; Unity records one with
        /// each message by default.
        /// </summary>
        public static void Log(object message)
        {
            Write("[Log] ", Text(message), "");
        }

        public static void LogWarning(object message)
        {
            Write("[Warning] ", Text(message), "");
        }

        public static void LogError(object message)
        {
            Write("[Error] ", Text(message), "");
        }

        public static void LogException(Exception exception)
        {
            Write("[Error] ", exception.GetType().FullName + ": " + exception.Message, exception.StackTrace ?? "");
        }

        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        static void Write(string prefix, string text, string stack)
        {
            Console.WriteLine(stack.Length > 0 ? prefix + text + "\n" + stack : prefix + text);
        }
    }
}
