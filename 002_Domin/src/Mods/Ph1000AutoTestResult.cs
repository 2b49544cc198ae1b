namespace Domin.Mods
{
    /// <summary>
    /// One step of the PH1000 grid self-test: threshold and reading, each as value and trip time.
    /// </summary>
    public class Ph1000AutoTestResult
    {
        public string Name { get; set; }
        public string ThreValue { get; set; }
        public string ThreTime { get; set; }
        public string ReadingValue { get; set; }
        public string ReadingTime { get; set; }
        public string Result { get; set; }
    }
}
