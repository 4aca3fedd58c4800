public class GridInline { }
