public enum Platform
{
}
