// Stand-in for EZ GUI's PanelShowHideType: how a UIPanel slides in (th) and out (tp); the scene sets it.
public enum PanelShowHideType
{
    None,
    Pos_slidetop,
    Neg_slidebottom
}
