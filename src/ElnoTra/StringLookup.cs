// Stand-in for the program's hidden string table. The program reads some of its texts by key
// from a table that hides them from a reader; they stay hidden: each key gives its own number
// as text (Get(20) is "20").
namespace StringLookup
{
    public static class Strings
    {
        public static string Get(int key)
        {
            return key.ToString();
        }
    }
}

namespace Utilities
{
    public static class StaticInitializer
    {
        /// <summary>
        /// The stand-in table needs no set-up.
        /// </summary>
        public static void Initialize()
        {
        }
    }
}
