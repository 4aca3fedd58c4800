public class GridBroken { int }
