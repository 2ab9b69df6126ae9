namespace Realtime.Common.Resources.Struct
{
    // Callers only import this namespace (a using directive); this type makes it exist.
    internal static class NamespaceHolder
    {
    }
}
