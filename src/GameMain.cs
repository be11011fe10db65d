/*
 * A Unity component that passes Start, Update and FixedUpdate on to the Game singleton and draws
 * its debug text in a top-left label; Escape quits before that frame's update.
 */
using UnityEngine;

public class GameMain : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
        Game.GetInstance().InitGame();
    }

    // Update is called once per frame
    void Update ()
    {
         if (Input.GetKeyDown (KeyCode.Escape)) {
            Application.Quit ();
            return;
        }

        Game.GetInstance ().Update ();
    }

    void FixedUpdate ()
    {
        Game.GetInstance ().FixedUpdate ();
    }

    void OnGUI ()
    {
        GUI.Label (new Rect (0, 0, 200, 200), Game.GetInstance ().GetDebugLog ());
    }
}
