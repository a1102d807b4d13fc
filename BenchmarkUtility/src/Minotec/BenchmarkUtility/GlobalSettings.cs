namespace Minotec.BenchmarkUtility
{
    public static class GlobalSettings
    {
        /// <summary>
        /// The platform the settings are read for; a setting named "name:platform" wins over a
        /// plain "name" when its platform is this one. The run and the workload take it from the
        /// "platform" setting.
        /// </summary>
        public static class Platform
        {
            public static string Id = "";
        }
    }
}
