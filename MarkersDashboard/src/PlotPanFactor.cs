namespace MarkersDashboard
{
    /// <summary>
    /// Where Plotter.Pan moves the window of plotted messages: to the first or last page, or one
    /// page to the left or right of the current one.
    /// </summary>
    public enum PlotPanFactor
    {
        start,
        end,
        left,
        right
    }
}
