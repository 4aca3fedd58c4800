public class GridBasic { }
