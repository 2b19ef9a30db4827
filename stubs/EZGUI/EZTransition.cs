// Stand-in for EZ GUI's EZTransition: the transition a panel has just finished, by name.
public class EZTransition
{
    public string name;

    public EZTransition(string name)
    {
        this.name = name;
    }
}
