/// <summary>
/// The claw machines; the value indexes per-machine arrays such as Player.get_total_grabs().
/// </summary>
public enum MACHINE_TYPE
{
    ARCADE = 0,
    SPACE = 1,
}
