/*
 * Turns the camera's parent about the world up axis with one-finger drags and, when
 * NetworkGameManager's netLog flag is on, draws a smoothed frame time and frame rate in red.
 * Update applies the touch rotation and folds each frame's duration into deltaTime, which OnGUI
 * reads.
 */
using UnityEngine;

public class MainCameraBeh : MonoBehaviour {
    float deltaTime = 0.0f;
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        InpByTouch();
        // Each frame moves deltaTime a tenth of the way toward the latest frame time, e.g. 0.020
        // and a 0.030 frame give 0.021.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }
    void OnGUI()
    {
        if (NetworkGameManager.sInstance.netLog == true)
        {
            int w = Screen.width, h = Screen.height;
            GUIStyle style = new GUIStyle();

            Rect rect = new Rect(0, h * 2 / 15, w, h * 2 / 100);
            style.alignment = TextAnchor.UpperLeft;
            style.fontSize = h * 2 / 100;
            style.normal.textColor = Color.red;
            float msec = deltaTime * 1000.0f;
            float fps = 1.0f / deltaTime;
            string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
            GUI.Label(rect, text, style);
        }
    }
    /// <summary>Функция управления камерой с сенсорных экранов</summary>
    void InpByTouch()
    {
        if (Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 tp = Input.GetTouch(0).deltaPosition;
                // Touch y counts up from the bottom, so lower-half drags turn one way and
                // upper-half drags the other; a 50 px horizontal move turns 10 degrees.
                if (Input.GetTouch(0).position.y < Screen.height / 2)
                {
                    transform.parent.Rotate(Vector3.up, tp.x / 5);
                }
                else
                {
                    transform.parent.Rotate(Vector3.up, -tp.x / 5);
                }


            }
    } }
