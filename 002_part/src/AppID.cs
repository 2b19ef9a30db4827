/*
 * A class marked Serializable that declares no fields or methods.
 */
using System;

[Serializable]
public class AppID
{
}
