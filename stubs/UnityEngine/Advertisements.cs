// Stand-in for Unity Ads: no ad network here; showing an ad prints [ad] on the screen.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show() { System.Console.WriteLine("[ad]"); }
    }
}
