/// <summary>
/// Empty public class for the Chart Pie 1.1 web sample folder.
/// </summary>
public class ChartPie { }
