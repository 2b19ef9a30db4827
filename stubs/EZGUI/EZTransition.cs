// Stand-in for EZ GUI's EZTransition: the transition a panel has just finished.
public class EZTransition
{
}
