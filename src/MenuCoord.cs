using UnityEngine;

public class MenuCoord : MonoBehaviour {

    public float X;
    public float Y;
    public float XMargin = 0.2f;
    public float YMargin = 0.7f;
    public float xoffset = 0.08f;
    public float yoffset = 0.1f;

	// Use this for initialization
	void Start () {
             
        // Grid slot (X, Y) is offset from the parent "Menu" position, e.g. X 2, Y 1 gives (0.36,
        // 0.6) with the default values.
        transform.position = new Vector3(XMargin + xoffset * X, YMargin - yoffset * Y, transform.position.z) + GameplayTools.findParentWithTag("Menu", transform).position;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
