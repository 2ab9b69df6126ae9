/*
 * Throws ArgumentException, with the given name as message, when the reference is null.
 */
using System;

namespace System.MyDiagnostics
{
    public static class Assert
    {
        public static void IsNotNull<T>(T obj, string name)
            where T : class
        {
            if (obj == null)
            {
                throw new ArgumentException(name);
            }
        }
    }
}
