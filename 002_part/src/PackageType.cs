/// <summary>
/// Content packages that ResourceLoader reads from; General is the Resources folder itself.
/// </summary>
public enum PackageType
{
    General,
}
