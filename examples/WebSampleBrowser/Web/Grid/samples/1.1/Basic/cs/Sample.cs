/// <summary>
/// Empty public class for the Grid Basic 1.1 web sample folder.
/// </summary>
public class GridBasic { }
