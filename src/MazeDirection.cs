// El orden lo fija CornersMazeSystem.ConnectCornerts: arriba, abajo, izquierda, derecha
public enum MazeDirection
{
    Up,
    Down,
    Left,
    Right,
    None
}
