using UnityEngine;

/// <summary>
/// A received type byte is turned into decimal text and compared against these values.
/// </summary>
public class MsgState
{

	public const string UPDATE = "U";
	public const string FINISH = "F";

}
