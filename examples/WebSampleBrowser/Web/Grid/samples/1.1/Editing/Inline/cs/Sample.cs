/// <summary>
/// Empty public class for the Grid Editing Inline 1.1 web sample folder.
/// </summary>
public class GridInline { }
