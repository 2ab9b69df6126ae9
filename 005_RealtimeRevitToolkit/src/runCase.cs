/*
 * Shared static case slot: flushValue resets it to -100, after which only the first fixValue call
 * sets it.
 */
namespace Realtime.Revit.Toolkit
{
    class runCase
    {
        public static void fixValue(int x)
        {
            if(value == -100)
            {
                value = x;
            }
        }
        public static void flushValue()
        {
            value = -100;
        }
        public static int value = -100;
    }
}
