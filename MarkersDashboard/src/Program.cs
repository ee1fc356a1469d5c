namespace MarkersDashboard
{
    static class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // To customize application configuration such as set high DPI settings or default font,
            // see https://aka.ms/applicationconfiguration.

            ApplicationConfiguration.Initialize();
            // The form owns its Plotter; all plotting is driven from the form's events.
            Application.Run(new DashboardForm());
        }
    }
}
