/// <summary>
/// Input handler for a button, given the pointer that touched it.
/// </summary>
public delegate void InputDelegate(ref POINTER_INFO ptr);
