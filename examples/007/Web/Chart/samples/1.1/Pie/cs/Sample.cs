public class ChartPie { }
