// Stand-in for the Soomla SDK: the namespace the game names (no member of it is called).
namespace Soomla
{
    public static class SoomlaUtils
    {
    }
}
