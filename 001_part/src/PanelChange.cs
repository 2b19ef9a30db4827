public enum PanelChange
{
}
