// Plain stand-in for the NGUI interface kit: panel, button, camera and anchor components.
using UnityEngine;

public class UIPanel : MonoBehaviour {
}

public class UIButton : MonoBehaviour {
}

public class UICamera : MonoBehaviour {
}

public class UIAnchor : MonoBehaviour {
	public Vector2 pixelOffset;
}
