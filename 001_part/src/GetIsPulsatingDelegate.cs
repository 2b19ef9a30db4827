/// <summary>
/// Tells whether a pulsating text should keep pulsating.
/// </summary>
public delegate bool GetIsPulsatingDelegate();
