public enum Arrows
{
}
