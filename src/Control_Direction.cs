/// <summary>
/// Four directions, up, down, left and right, as a plain enum.
/// </summary>
public enum Control_Direction {
	Up,
    Down,
    Left,
    Right,
}
