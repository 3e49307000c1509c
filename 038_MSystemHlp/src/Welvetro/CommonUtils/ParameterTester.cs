using System;

namespace Welvetro.CommonUtils
{
    public static class ParameterTester
    {
        /// <summary>
        /// Throws ArgumentNullException naming the position of the first null argument.
        /// </summary>
        public static void TestObjectArgumentsOnNull(params object[] args)
        {
            if (args == null)
                throw new ArgumentNullException("args");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == null)
                    throw new ArgumentNullException("argument " + i);
            }
        }

        /// <summary>
        /// Throws ArgumentException naming the position of the first null or empty string.
        /// </summary>
        public static void TestStringArgumentsOnNullOrEmpty(params string[] args)
        {
            if (args == null)
                throw new ArgumentNullException("args");
            for (int i = 0; i < args.Length; i++)
            {
                if (string.IsNullOrEmpty(args[i]))
                    throw new ArgumentException("argument " + i + " is null or empty");
            }
        }

        /// <summary>
        /// Wraps the exception in an ApplicationException with the message and throws it when
        /// doThrow is set; otherwise only writes it to the debug output.
        /// </summary>
        public static void generateApplicationException(Exception ex, bool doThrow, string message)
        {
            Welvetro.MSystemHlp.OutputHelper.WriteLine("ApplicationException: " + message + " " + ex);
            if (doThrow)
                throw new ApplicationException(message, ex);
        }
    }
}
