// Stand-in for EZ GUI's MENU_DIRECTION: the direction a panel manager moves in.
public enum MENU_DIRECTION
{
    Forwards,
    Backwards,
    Auto
}
