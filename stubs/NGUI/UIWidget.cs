// Plain stand-in for the NGUI interface kit: widgets, only the members the scripts use.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName;
}

public class UITexture : UIWidget {
}
