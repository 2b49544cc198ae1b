namespace Domin.Mods
{
    /// <summary>
    /// Resources ship in the application assembly, so they are addressed by pack URI.
    /// </summary>
    public static class GlobalPath
    {
        public static string RessourcePath(string relative) => "pack://application:,,,/" + relative;
    }
}
