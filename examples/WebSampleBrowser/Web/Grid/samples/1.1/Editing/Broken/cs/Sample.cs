/// <summary>
/// Public class GridBroken for the Grid Editing Broken web sample folder.
/// </summary>
public class GridBroken { int }
