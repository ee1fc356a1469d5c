namespace MarkersDashboard
{
    /// <summary>
    /// The .NET 6 Windows Forms template generates this class; .NET Framework 4.8 has none, so
    /// Program.Main finds the same start-up settings here.
    /// </summary>
    internal static class ApplicationConfiguration
    {
        //--------------------------
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
