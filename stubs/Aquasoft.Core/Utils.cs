// Stand-in for the utility part of the Aquasoft.Core framework (not served by any package registry).
using System;
using System.Text;

namespace Aquasoft.Core.Utils
{
    public static class ArrayUtils
    {
        public static T[] NullToEmpty<T>(T[] array) => array ?? new T[0];

        public static bool IsNullOrEmpty(string value) => string.IsNullOrEmpty(value);
    }

    public static class ExceptionUtils
    {
        /// <summary>
        /// The messages of the exception and of all its inner exceptions, one per line.
        /// </summary>
        public static string GetCompleteExceptionMessage(Exception exception)
        {
            var message = new StringBuilder();
            for (var e = exception; e != null; e = e.InnerException)
                message.AppendLine(e.Message);
            return message.ToString();
        }
    }
}
