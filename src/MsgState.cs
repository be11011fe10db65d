using UnityEngine;

/// <summary>
/// A received type byte is read as its character and compared against these values.
/// </summary>
public class MsgState
{

	public const string UPDATE = "U";
	public const string FINISH = "F";

}
